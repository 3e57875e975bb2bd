/*
 * Provides buffered file logging, random digit strings, ListView column sorting, GB2312
 * re-encoding and DES string encryption. FileLogger queues entries in memory, and a timer created
 * at type initialization drains the queue every three seconds into a daily file under the relative
 * log folder; close drains once more, then stops writing. ToolsForm.writeLogo writes to the same
 * daily file name directly, opening and closing it on each call. Encrypt and Decrypt share one
 * fixed IV and the same key rule, so text decrypts only with the key that encrypted it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
//================================================
namespace PBX
{

  public class FileLogger
  {
     /// <summary>
     /// One queued entry; time is taken when the entry is queued, not when it is written.
     /// </summary>
     class LogInfo
     {
       public string title { get; set; }
       public string content { get; set; }
       public DateTime time { get; set; }
     }
     static StreamWriter _writer;
     static string _fileName;
     /// <summary>
     /// Pending entries; every add and the batch copy in writeIn lock on this list.
     /// </summary>
     static List<LogInfo> _logs = new List<LogInfo>();
     /// <summary>
     /// Fires immediately and then every 3000 ms on a thread-pool thread; it exists once FileLogger
     /// is first touched, so nothing needs to start it.
     /// </summary>
     static System.Threading.Timer _timer = new System.Threading.Timer(writeIn, null, 0, 3000);
     /// <summary>
     /// Set by close; afterwards writeIn returns at once and any rest of a running batch is
     /// skipped.
     /// </summary>
     static bool _closed = false;

     static StreamWriter Writer
     {
       get
       {
         string relpath = "log";
         if (!Directory.Exists(relpath))
         {
              Directory.CreateDirectory(relpath);
         }
         string tfileName = "ServerLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
         // When the yyyyMMdd stamp differs from the cached name, the old writer is closed so the
         // next entry opens the new day's file.
         if (!tfileName.Equals(_fileName))
         {
           _fileName = tfileName;
           if (_writer != null)
           {
             _writer.Close();
             _writer = null;
           }
         }
         // A null writer, including one discarded after a write error, reopens the same file in
         // append mode.
         if (_writer != null) return _writer;

         _writer = File.AppendText(relpath + "\\" + _fileName);
         return _writer;
       }
     }

     /// <summary>
     /// Synchronized locks on the FileLogger type, so an overlapping timer tick or a call from
     /// close waits instead of writing concurrently.
     /// </summary>
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
     static void writeIn(object state)
     {
       if (_closed) return;

       List<LogInfo> rlogs = null;
       lock (_logs)
       {
         // Copying and clearing under the lock lets callers keep queuing while the batch is
         // written outside it.
         rlogs = _logs.ToList();
         _logs.Clear();
       }
       rlogs.ForEach(x =>
       {
         // Rechecked per entry so close can stop a batch part way through.
         if (!_closed)
         {
           try
           {
             Writer.Write(x.title);
             Writer.WriteLine(x.time.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + x.content);
             Writer.Flush();
           }
           catch (Exception)
           {
             // A failed write drops that entry and discards the writer; the next entry reopens the
             // file through Writer.
             if (_writer != null) { _writer.Dispose(); _writer = null; }
           }
           // Pauses 100 ms after each entry, so a batch of 30 entries holds the type lock for at
           // least three seconds.
           System.Threading.Thread.Sleep(100);
         }
       });
     }

     public static void writeLogo(string title, string info)
     {
       lock (_logs)
       {
         _logs.Add(new LogInfo { time = DateTime.Now, title = title, content = info });
       }
     }
     public static void writeLogo(int ch, string title, string info)
     {
       lock (_logs)
       {
         // Prefixes the channel label and number, joined to the title by "--".
         _logs.Add(new LogInfo { time = DateTime.Now, title = "通道号：" + ch.ToString() + "--" + title, content = info });
       }
     }

     public static void close()
     {
       // Drains what is queued before setting _closed, since writeIn returns early once it is set.
       writeIn(null);
       _closed = true;
       try
       {
         if (_writer != null) _writer.Dispose();
       }
       catch (Exception) { }
       try
       {
         if (_timer != null) _timer.Dispose();
       }
       catch (Exception) { }
     }

  }

  /// <summary>
  /// 对ListView的子项排序的类，仅作了解
  /// </summary>
  public class ListViewItemComparer : IComparer
  {
    /// <summary>
    /// Index of the SubItem compared; it must exist in every item sorted.
    /// </summary>
    public int column;
    public SortOrder order;
    public ListViewItemComparer(int _column, SortOrder _so)
    {
      order = _so; column = _column;
    }
    public int Compare(object x, object y)
    {
      // None falls back to ascending; String.Compare is culture-sensitive text comparison, so "10"
      // sorts before "9".
      if (order == SortOrder.Ascending)
        return String.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
      else if (order == SortOrder.Descending)
        return String.Compare(((ListViewItem)y).SubItems[column].Text, ((ListViewItem)x).SubItems[column].Text);
      else
        return String.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
    }
  }

  public static class Tool
  {
    /// <summary>
    /// Nums holds only 0 to 9, so maxValue above 10 can index past it. The first digit ignores
    /// minValue and draws from 1 to maxValue-1, so it is never 0; (0, 10, 4) gives four digits
    /// starting with 1 to 9.
    /// </summary>
    public static string GetRandom4(int minValue, int maxValue, int count)
    {
      string RandomNumber = "";
      int[] nums = new int[10];
      for (int i = 0; i < 10; i++)
      {
        nums[i] = i;
      }
      int[] TempArray = new int[count];
      Random random = new Random();
      for (int i = 0; i < count; i++)
      {
        int index = random.Next(minValue, maxValue);
        if (i == 0)
        {
          index = random.Next(1, maxValue);
          TempArray[i] = nums[index];
        }
        else
        TempArray[i] = nums[index];
        RandomNumber += TempArray[i].ToString();
      }
      return RandomNumber;
    }
    /// <summary>
    /// 中文格式转换成国标
    /// </summary>
    public static string gb2312_iso8859(string src)
    {
      System.Text.Encoding iso88591_encoder = System.Text.Encoding.GetEncoding("iso8859-1");
      System.Text.Encoding gb2312_encoder = System.Text.Encoding.GetEncoding("gb2312");
      // Same conversion as MyCode.gb2312_iso8859 but without the isutf8 check; a null src throws.
      byte[] gb2312_encoder_bytes = gb2312_encoder.GetBytes(src);
      string gb2312_src = iso88591_encoder.GetString(gb2312_encoder_bytes);
      return gb2312_src;
    }
  }

  class ToolsForm
  {
    /// <summary>
    /// nums[i] is i+minValue and index stays below maxValue-minValue, so each value lies in
    /// minValue to maxValue-1; (1, 10, 4) draws four values from 1 to 9, e.g. "3917". Values above
    /// 9 add several chars.
    /// </summary>
    public static string GetRandom(int minValue, int maxValue, int count)
    {
      string RandomNumber = "";
      int[] nums = new int[maxValue];
      for (int i = 0; i < maxValue; i++)
      {
        nums[i] = i + minValue;
      }
      int[] TempArray = new int[count];

      int IndexCount = maxValue - minValue;
      Random random = new Random();
      for (int i = 0; i < count; i++)
      {
        int index = random.Next(0, IndexCount);
        TempArray[i] = nums[index];
        RandomNumber += TempArray[i].ToString();
      }
      return RandomNumber;
    }
    /// <summary>
    /// 写日志文件
    /// </summary>
    /// <param name="title"></param>
    /// <param name="info"></param>
    public static void writeLogo(string title, string info)
    {
      string relpath = "log";
      if (!Directory.Exists(relpath))
      {
        Directory.CreateDirectory(relpath);
      }
      try
      {
        // Opening and closing per call means each entry reaches disk at once; any IO error is
        // swallowed and that entry is lost.
        StreamWriter sw = File.AppendText(relpath + "\\ServerLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
        sw.Write(title);
        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + info);
        sw.Close();
      }
      catch
      {

      }
    }
    public static void writeLogo(int ch, string title, string info)
    {
      string relpath = "log";
      if (!Directory.Exists(relpath))
      {
        Directory.CreateDirectory(relpath);
      }
      try
      {
        StreamWriter sw = File.AppendText(relpath + "\\ServerLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
        sw.Write("通道号：" + ch.ToString() + "--" + title);
        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + info);
        sw.Close();
      }
      catch
      {

      }
    }
    /// <summary>
    /// 对称加密 
    /// </summary>
    /// <param name="strText">明文</param>
    /// <param name="strEncrKey">加密密钥：必须为8位</param>
    /// <returns>密文</returns>
    public static string Encrypt(string strText, string strEncrKey)
    {
      byte[] byKey = { };
      // Fixed 8-byte IV, matching Decrypt, so equal plaintext and key always give equal output.
      byte[] IV = { 0X12, 0X34, 0X56, 0X78, 0X90, 0XAB, 0XCD, 0XEF };
      try
      {
        // Only the first eight characters are used, and they must encode to eight UTF-8 bytes for
        // a DES key; a key shorter than eight characters throws from Substring.
        byKey = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] inputByteArray = Encoding.UTF8.GetBytes(strText);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(byKey, IV), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        // Output is Base64 of padded 8-byte blocks, so 5 input bytes give one block and a 12-char
        // string.
        return Convert.ToBase64String(ms.ToArray());
      }
      catch (System.Exception)
      {
        throw;
      }
    }
    /// <summary>
    /// 对称解密
    /// </summary>
    /// <param name="strText">密文</param>
    /// <param name="sDecrKey">解密密钥：必须为8位</param>
    /// <returns>明文</returns>
    public static string Decrypt(string strText, string sDecrKey)
    {
      byte[] byKey = { };
      byte[] IV = { 0X12, 0X34, 0X56, 0X78, 0X90, 0XAB, 0XCD, 0XEF };
      // Overwritten by the Base64 decode below.
      byte[] inputByteArray = new byte[strText.Length];

      try
      {
        byKey = System.Text.Encoding.UTF8.GetBytes(sDecrKey.Substring(0, 8));
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Invalid Base64, a wrong key or bad padding can throw, and the catch rethrows it
        // unchanged.
        inputByteArray = Convert.FromBase64String(strText);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(byKey, IV), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        return Encoding.UTF8.GetString(ms.ToArray());
      }
      catch (System.Exception)
      {
        throw;
      }
    }
  }
}
