/*
 * Converts between Unix seconds and local DateTime values, checks whether a string parses as a
 * date, and reinterprets strings between GB2312 and ISO-8859-1 bytes. All three time conversions
 * count from one cached local epoch and then apply the current zone's daylight-saving delta, which
 * To_time_t subtracts where ToDateTime and ToTimeString add it. The encoding methods read the
 * isutf8 app setting on every call and return text untouched when it is "1".
 */
using System;
using System.Text;

public sealed class ConvertTime
{
  /// <summary>
  /// Private constructor: the class exposes only static members.
  /// </summary>
  private ConvertTime() { }
  //
  //将time_t转换为DateTime类型
  //
  static DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
  //将unix时间戳转为DateTime:
  public static DateTime ToDateTime(uint time_t)
  {
    // Whole seconds become ticks, so 3600 yields origin plus one hour; a uint covers about 136
    // years past the epoch.
    DateTime time_n = origin + new TimeSpan(time_t * TimeSpan.TicksPerSecond);
    // A result that falls in daylight saving time gets that year's DST delta added on top.
    if (System.TimeZone.CurrentTimeZone.IsDaylightSavingTime(time_n))
    {
      System.Globalization.DaylightTime dl = TimeZone.CurrentTimeZone.GetDaylightChanges(time_n.Year);
      time_n = time_n + dl.Delta;
    }
    return time_n;
  }

  /// <summary>
  /// 将time_t转化成字符串型
  /// </summary>
  /// <param name="time_t"></param>
  /// <returns></returns>
  public static string ToTimeString(uint time_t)
  {
    // Zero maps to an empty string instead of the epoch.
    if (time_t == 0)
    {
      return "";
    }

    DateTime time_n = origin + new TimeSpan(time_t * TimeSpan.TicksPerSecond);
    System.Globalization.DaylightTime dl = TimeZone.CurrentTimeZone.GetDaylightChanges(time_n.Year);
    if (System.TimeZone.CurrentTimeZone.IsDaylightSavingTime(time_n))
      time_n = time_n + dl.Delta;
    // Formats with the current culture's default date and time pattern.
    return Convert.ToString(time_n);

  }

  /// <summary>
  /// 将DateTime类型转换为time_t
  /// </summary>
  /// <param name="time"></param>
  /// <returns></returns>
  public static int To_time_t(DateTime time)
  {
    DateTime time_o = time;
    // Subtracting the delta undoes what ToDateTime adds for daylight-saving dates.
    if (System.TimeZone.CurrentTimeZone.IsDaylightSavingTime(time_o))
    {
      System.Globalization.DaylightTime dl = TimeZone.CurrentTimeZone.GetDaylightChanges(time_o.Year);
      time_o = time_o - dl.Delta;
    }
    // Dividing ticks truncates toward zero, so origin plus 90.5 seconds yields 90.
    long lTime = (time_o.Ticks - origin.Ticks);
    return (int)(lTime / TimeSpan.TicksPerSecond);

  }

  /// <summary>
  /// 是否是时间
  /// </summary>
  /// <param name="time"></param>
  /// <returns></returns>
  public static bool Istime(string time)
  {
    // The parse exception is the answer; a null string returns true because Convert.ToDateTime
    // maps null to DateTime.MinValue.
    try
    {
      Convert.ToDateTime(time);
      return true;
    }
    catch
    {
      return false;
    }
  }
}

/// <summary>
/// 尝试编码方式的转换而已
/// </summary>
public sealed class MyCode
{
  private MyCode() { }
  /// <summary>
  /// 解吗32的iso8859-1的编码
  /// </summary>
  /// <param name="src"></param>
  /// <returns></returns>
  public static string iso8859_gb2312(string src)
  {
    // Any isutf8 value other than "1", or no value at all, takes the conversion path.
    if (System.Configuration.ConfigurationManager.AppSettings["isutf8"] != null)
    {
      if (System.Configuration.ConfigurationManager.AppSettings["isutf8"] == "1")
      {
        return src;
      }
      else
      {
        // Null becomes empty here, but the "1" branch returns null unchanged.
        if (src == null) src = "";
        Encoding iso88591_encoder = System.Text.Encoding.GetEncoding("iso8859-1");
        Encoding gb2312_encoder = System.Text.Encoding.GetEncoding("gb2312");
        // Each char up to U+00FF becomes one byte, and the bytes are decoded as GB2312, so two
        // Latin-1 chars forming a GB2312 pair become one Chinese character.
        byte[] gb2312_encoder_bytes = iso88591_encoder.GetBytes(src);
        string gb2312_src = gb2312_encoder.GetString(gb2312_encoder_bytes);
        return gb2312_src;
      }
    }
    else
    {
      if (src == null) src = "";
      Encoding iso88591_encoder = System.Text.Encoding.GetEncoding("iso8859-1");
      Encoding gb2312_encoder = System.Text.Encoding.GetEncoding("gb2312");
      byte[] gb2312_encoder_bytes = iso88591_encoder.GetBytes(src);
      string gb2312_src = gb2312_encoder.GetString(gb2312_encoder_bytes);
      return gb2312_src;
    }
  }

  /// <summary>
  /// gb2312->iso-8859-1
  /// </summary>
  /// <param name="src"></param>
  /// <returns></returns>
  public static string gb2312_iso8859(string src)
  {
    if (System.Configuration.ConfigurationManager.AppSettings["isutf8"] != null)
    {
      if (System.Configuration.ConfigurationManager.AppSettings["isutf8"] == "1")
      {
        return src;
      }
      else
      {
        if (src == null) src = "";
        Encoding iso88591_encoder = System.Text.Encoding.GetEncoding("iso8859-1");
        Encoding gb2312_encoder = System.Text.Encoding.GetEncoding("gb2312");
        // GB2312 bytes, two per Chinese character, each map to one Latin-1 char, so Chinese text
        // comes back twice as long.
        byte[] gb2312_encoder_bytes = gb2312_encoder.GetBytes(src);
        string gb2312_src = iso88591_encoder.GetString(gb2312_encoder_bytes);
        return gb2312_src;
      }
    }
    else
    {
      if (src == null) src = "";
      Encoding iso88591_encoder = System.Text.Encoding.GetEncoding("iso8859-1");
      Encoding gb2312_encoder = System.Text.Encoding.GetEncoding("gb2312");
      byte[] gb2312_encoder_bytes = gb2312_encoder.GetBytes(src);
      string gb2312_src = iso88591_encoder.GetString(gb2312_encoder_bytes);
      return gb2312_src;
    }
  }
  
}

public class MyEnum
{
  public MyEnum() { }
  /// <summary>
  /// One DBHelper instance, created when MyEnum initializes and shared by every caller of this
  /// static field.
  /// </summary>
  public static DBUtility.DBHelper DBDB = new DBUtility.DBHelper();
}
