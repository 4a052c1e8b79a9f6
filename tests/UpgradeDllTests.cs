using System.Collections.Generic;
using System.IO;
using UpgradeDll;
using Xunit;

namespace ServoSelection.Tests
{
    public class UpgradeDllTests
    {
        [Fact]
        public void IniStringAndFileRoundTrip()
        {
            IniData ini = new IniData();
            ini.LoadIniString("language=2052\n bad line \n key = a=b \n");
            Assert.Equal("2052", ini.GetString("language"));
            Assert.Equal("a=b", ini.GetString("key"));
            Assert.Equal("", ini.GetString("missing"));
            Assert.Equal("x", ini.GetString("missing", "x"));

            ini.SetString("language", "1033");
            ini.SetString("", "ignored");
            string file = Path.GetTempFileName();
            ini.SaveIniData(file);
            IniData back = new IniData();
            Assert.True(back.LoadIniData(file));
            Assert.Equal("1033", back.GetString("language"));
            Assert.Equal("a=b", back.GetString("key"));
            back.Clear();
            Assert.Equal("", back.GetString("language"));
            File.Delete(file);
            Assert.False(back.LoadIniData(file));
        }

        [Fact]
        public void JsonRoundTrip()
        {
            UpgradeInfo info = new UpgradeInfo { name = "ServoSelection", version = "1.2.9" };
            info.listDesc.Add(new NameData { Name_2052 = "修复", Name_1033 = "Fix" });
            string json = HttpsRequest.ObjectToJson(info);
            LitJson.JsonData data = HttpsRequest.JsonToObject(json);
            Assert.Equal("1.2.9", data["version"].ToString());
            Assert.Equal("Fix", data["listDesc"][0]["Name_1033"].ToString());
            Assert.Equal("", HttpsRequest.ObjectToJson(null));
            Assert.Null(HttpsRequest.JsonToObject(""));
        }

        [Fact]
        public void DownloadFailureLeavesNoFile()
        {
            string file = Path.GetTempFileName();
            File.Delete(file);
            Assert.Null(HttpsRequest.DownloadFile("http://127.0.0.1:1/none", false));
            Assert.False(UpgradeFun.DownloadFile("http://127.0.0.1:1/none", file, false));
            Assert.False(File.Exists(file));
            Assert.Null(UpgradeFun.GetLastVersion("http://127.0.0.1:1/none", "ServoSelection"));
        }
    }
}
