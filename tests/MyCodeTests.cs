/*
 * Checks GB2312-to-ISO-8859 transcoding in both directions. It also checks that with isutf8 set to
 * 1 in configuration, both directions return the text unchanged.
 */
using System;
using System.IO;
using PBX;
using Xunit;

public class MyCodeTests
{
  [Fact]
  public void Gb2312TextTravelsAsIso8859Characters()
  {
    string iso = MyCode.gb2312_iso8859("中文");
    Assert.Equal("\u00D6\u00D0\u00CE\u00C4", iso);
    Assert.Equal(iso, Tool.gb2312_iso8859("中文"));
    Assert.Equal("中文", MyCode.iso8859_gb2312(iso));
  }

  [Fact]
  public void Utf8SettingHandsTextBackUnchanged()
  {
    string config = Path.GetTempFileName();
    File.WriteAllText(config, "<configuration><appSettings><add key=\"isutf8\" value=\"1\" /></appSettings></configuration>");
    AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
    // A separate AppDomain reads the temporary config file, so the setting applies only there.
    AppDomain domain = AppDomain.CreateDomain("isutf8", null, setup);
    domain.DoCallBack(TranscodeInDomain);
    Assert.Equal("中文|中文", domain.GetData("result"));
    AppDomain.Unload(domain);
  }

  static void TranscodeInDomain()
  {
    // The result returns through domain data because this callback runs inside the other domain.
    AppDomain.CurrentDomain.SetData("result", MyCode.gb2312_iso8859("中文") + "|" + MyCode.iso8859_gb2312("中文"));
  }
}
