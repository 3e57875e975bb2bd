/*
 * Checks that ToolsForm writes entries to today's file at once, while FileLogger writes them only
 * on its timer and drops writes after close. A fresh GUID title keeps each run's entries apart in
 * the shared file.
 */
using System;
using System.IO;
using System.Threading;
using PBX;
using Xunit;

// 两种日志写同一个文件，放在同一个类里依次运行
public class LogTests
{
  /// <summary>
  /// Matches the timestamp between title and message, such as 2023-11-14 17:13:20.123 followed by a
  /// space.
  /// </summary>
  const string Time = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} ";

  static string ReadLog()
  {
    return File.ReadAllText("log\\ServerLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
  }

  [Fact]
  public void DirectLogAppendsAtOnce()
  {
    string title = Guid.NewGuid().ToString();
    ToolsForm.writeLogo(title, "direct");
    ToolsForm.writeLogo(5, title, "direct");
    string log = ReadLog();
    Assert.Matches("(?m)^" + title + Time + "direct", log);
    Assert.Matches("通道号：5--" + title + Time + "direct", log);
  }

  [Fact]
  public void TimedLogWritesOnItsTimerUntilClosed()
  {
    string title = Guid.NewGuid().ToString();
    FileLogger.writeLogo(title, "timed");
    FileLogger.writeLogo(7, title, "timed");
    Thread.Sleep(3500);
    FileLogger.close();
    string log = ReadLog();
    Assert.Matches("(?m)^" + title + Time + "timed", log);
    Assert.Matches("通道号：7--" + title + Time + "timed", log);

    string after = Guid.NewGuid().ToString();
    FileLogger.writeLogo(after, "closed");
    FileLogger.writeLogo(8, after, "closed");
    // Waits as long as before, so an entry written after close would have appeared by now.
    Thread.Sleep(3500);
    Assert.DoesNotContain(after, ReadLog());
  }
}
