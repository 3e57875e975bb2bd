/*
 * Checks three things about time conversion. A Unix time converts to local time, to the
 * current-culture string and back to the same integer, in both winter and summer time. Zero gives
 * an empty string, and only date-time text counts as a time.
 */
using System;
using Xunit;

public class ConvertTimeTests
{
  // 冬令时与夏令时各一个（TZ=America/New_York）
  [Theory]
  [InlineData(1700000000u)]
  [InlineData(1689000000u)]
  public void UnixTimeToLocalTimeAndBack(uint time_t)
  {
    DateTime local = ConvertTime.ToDateTime(time_t);
    Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(time_t).LocalDateTime, local);
    Assert.Equal(Convert.ToString(local), ConvertTime.ToTimeString(time_t));
    Assert.Equal((int)time_t, ConvertTime.To_time_t(local));
  }

  [Fact]
  public void ZeroGivesEmptyString()
  {
    Assert.Equal("", ConvertTime.ToTimeString(0));
  }

  [Fact]
  public void IstimeAcceptsOnlyDateTimeText()
  {
    Assert.True(ConvertTime.Istime("2023-11-14 17:13:20"));
    Assert.False(ConvertTime.Istime("中文"));
    Assert.False(ConvertTime.Istime(""));
  }
}
