/*
 * Runs each library feature once against an upgrade server whose base URL comes from the first
 * argument, prints one ok or FAILED line per step, and returns 1 when any step reported a failure.
 * Some steps depend on earlier ones. The downloads fetch the image the upload just sent and
 * compare its length with the file on disk. The INI check reloads a file written earlier in the
 * same run. The final download takes its file name from the upgrade list posted just before.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using UpgradeDll;

namespace UpgradeDllExample
{
    /**
	 * UpgradeDll 的示例：对升级服务器（默认为本机的 stubs/update_server.py）依次调用库的各项功能
	 */
    static class Program
    {
        /// <summary>
        /// Counted by Report and turned into the exit code at the end.
        /// </summary>
        static int failures = 0;

        static void Report(string strJob, bool bOk, string strInfo)
        {
            Console.WriteLine((bOk ? "ok     " : "FAILED ") + strJob + ": " + strInfo);
            if (!bOk) failures++;
        }

        [STAThread]
        static int Main(string[] args)
        {
            string strServer = (args.Length > 0 ? args[0] : "http://127.0.0.1:8765").TrimEnd('/');
            string strDir = Path.Combine(Path.GetTempPath(), "UpgradeDllExample");
            Directory.CreateDirectory(strDir);

            // JSON: POST 后再 GET（带请求头）同一地址
            Dictionary<string, string> data = new Dictionary<string, string> { { "name", "ServoSelection" }, { "note", "example" } };
            LitJson.JsonData posted = HttpsRequest.PostReturnJson(strServer + "/example/data", HttpsRequest.ObjectToJson(data));
            Report("PostReturnJson", posted != null && posted["note"].ToString() == "example", HttpsRequest.ObjectToJson(data));
            LitJson.JsonData got = HttpsRequest.GetReturnJson(strServer + "/example/data", new Dictionary<string, string> { { "X-Example", "1" } });
            Report("GetReturnJson", got != null && got["name"].ToString() == "ServoSelection", got == null ? "no answer" : got.ToJson());

            // 上传文件、下载文件和图片（带进度窗口）
            string strImage = Path.Combine(strDir, "example.png");
            using (Bitmap bmp = new Bitmap(64, 32))
            {
                bmp.Save(strImage, ImageFormat.Png);
            }
            Report("UploadFile", HttpsRequest.UploadFile(strServer + "/upload", strImage, "example.png"), "example.png");
            byte[] aBufs = HttpsRequest.DownloadFile(strServer + "/example.png");
            // The downloaded byte count must equal the size of the PNG written above.
            Report("DownloadFile", aBufs != null && aBufs.Length == new FileInfo(strImage).Length, aBufs == null ? "none" : aBufs.Length + " bytes");
            Image image = HttpsRequest.DownloadImage(strServer + "/example.png");
            Report("DownloadImage", image != null && image.Width == 64, image == null ? "none" : image.Width + "x" + image.Height);

            // INI 文本与文件
            IniData ini = new IniData();
            ini.LoadIniString("language=2052\nserver=" + strServer);
            ini.SetString("version", "1.2.8");
            string strIni = Path.Combine(strDir, "example.ini");
            ini.SaveIniData(strIni);
            // Cleared before reloading, so the check below sees only what came back from the file
            // and not values still held in memory.
            ini.Clear();
            Report("IniData", ini.LoadIniData(strIni) && ini.GetString("version") == "1.2.8" && ini.GetString("language") == "2052", File.ReadAllText(strIni).Replace(Environment.NewLine, "; "));

            // 注册表
            GlobalFun.SetRegVal("Software\\UpgradeDllExample", "value", "42");
            Report("Registry", GlobalFun.GetRegVal("Software\\UpgradeDllExample", "value") == "42", "Software\\UpgradeDllExample value");

            // 升级信息：先把升级列表放到服务器上，再查找并下载其中的文件
            HttpsRequest.PostJson(strServer + "/example/Upgrade.json", "[{\"name\":\"ServoSelection\",\"version\":\"1.2.9\",\"filename\":\"example.png\",\"type\":\"\",\"listDesc\":[]}]");
            UpgradeInfo info = UpgradeFun.GetLastVersion(strServer + "/example/Upgrade.json", "ServoSelection");
            Report("GetLastVersion", info != null && info.version == "1.2.9", info == null ? "none" : info.name + " " + info.version);
            string strSaved = Path.Combine(strDir, "downloaded.png");
            // If GetLastVersion found nothing, the URL falls back to the server root followed by a
            // slash.
            Report("UpgradeFun.DownloadFile", UpgradeFun.DownloadFile(strServer + "/" + (info == null ? "" : info.filename), strSaved, true) && File.Exists(strSaved), strSaved);

            // Exit code 0 only when every Report call passed.
            return failures == 0 ? 0 : 1;
        }
    }
}
