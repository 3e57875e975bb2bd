namespace DBUtility
{
  /// <summary>
  /// 共享的数据库帮助类，由MyEnum.DBDB创建
  /// </summary>
  public class DBHelper
  {
    public DBHelper() { }
  }
}
