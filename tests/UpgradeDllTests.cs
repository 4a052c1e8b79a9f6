/*
 * Exercises the UpgradeDll helpers end to end against a StubServer on loopback: JSON posts and
 * gets, upload and download, INI parsing and saving, registry values, update lookup from a JSON
 * list, and the example program run under mono. Files the tests put in stub.Folder are fetched by
 * name under stub.Url, and uploads land there too. Most tests wrap their body in ServoDomain.Run;
 * the INI, registry and example tests do not. Failure cases use missing paths, a missing local
 * file or loopback port 1, and check each call's empty answer: "", null or false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UpgradeDll;
using Xunit;

namespace ServoSelection.Tests
{
    public class UpgradeDllTests
    {
        [Fact]
        public void JsonPostedIsAnsweredAndReadBackWithHeaders()
        {
            ServoDomain.Run(() =>
            {
                using (StubServer stub = new StubServer())
                {
                    string json = HttpsRequest.ObjectToJson(new UpgradeInfo { name = "ServoSelection", version = "1.2.9" });
                    // The stub is expected to answer /data with the body posted, so PostJson
                    // returns the JSON unchanged, and GetJson below returns it again with or
                    // without extra headers.
                    Assert.Equal(json, HttpsRequest.PostJson(stub.Url + "/data", json));
                    // PostReturnJson parses that same answer, so indexing by "version" gives back
                    // the value serialized above.
                    Assert.Equal("1.2.9", HttpsRequest.PostReturnJson(stub.Url + "/data", json)["version"].ToString());
                    Assert.Equal(json, HttpsRequest.GetJson(stub.Url + "/data", new Dictionary<string, string> { { "X-Token", "t" } }));
                    Assert.Equal("ServoSelection", HttpsRequest.GetReturnJson(stub.Url + "/data")["name"].ToString());
                    // An unknown path gives an empty string from GetJson and null from
                    // GetReturnJson rather than an exception.
                    Assert.Equal("", HttpsRequest.GetJson(stub.Url + "/missing"));
                    Assert.Null(HttpsRequest.GetReturnJson(stub.Url + "/missing"));
                    // No listener is expected on loopback port 1, so the connection fails and
                    // PostJson reports it as an empty string.
                    Assert.Equal("", HttpsRequest.PostJson("http://127.0.0.1:1/data", json));
                    Assert.Equal("", HttpsRequest.ObjectToJson(null));
                }
            });
        }

        [Fact]
        public void UploadStoresTheFileAndReportsTheAnswer()
        {
            ServoDomain.Run(() =>
            {
                using (StubServer stub = new StubServer())
                {
                    string file = Path.Combine(Temp.Dir("upload"), "local.bin");
                    // 300000 bytes from a Random seeded with 1, so the content is the same every
                    // run and the upload is checked byte for byte.
                    byte[] data = new byte[300000];
                    new Random(1).NextBytes(data);
                    File.WriteAllBytes(file, data);
                    Assert.True(HttpsRequest.UploadFile(stub.Url + "/upload", file, "saved.bin"));
                    Assert.Equal(data, File.ReadAllBytes(Path.Combine(stub.Folder, "saved.bin")));
                    // Both failures return false: an unreachable server, and a local file that
                    // does not exist.
                    Assert.False(HttpsRequest.UploadFile("http://127.0.0.1:1/upload", file, "x.bin"));
                    Assert.False(HttpsRequest.UploadFile(stub.Url + "/upload", file + ".missing", "x.bin"));
                }
            });
        }

        [Fact]
        public void DownloadFileAndImage()
        {
            ServoDomain.Run(() =>
            {
                using (StubServer stub = new StubServer())
                {
                    // 3 * 1024 * 1024 = 3,145,728 seeded random bytes, compared whole after
                    // download.
                    byte[] data = new byte[3 * 1024 * 1024];
                    new Random(2).NextBytes(data);
                    File.WriteAllBytes(Path.Combine(stub.Folder, "big.bin"), data);
                    // A 40 by 20 PNG; DownloadImage has to decode it, so only its size is
                    // compared.
                    using (Bitmap bmp = new Bitmap(40, 20)) bmp.Save(Path.Combine(stub.Folder, "p.png"), ImageFormat.Png);
                    Assert.Equal(data, HttpsRequest.DownloadFile(stub.Url + "/big.bin"));
                    Assert.Equal(new Size(40, 20), HttpsRequest.DownloadImage(stub.Url + "/p.png").Size);
                    Assert.Null(HttpsRequest.DownloadFile(stub.Url + "/missing.bin"));
                    Assert.Null(HttpsRequest.DownloadImage(stub.Url + "/missing.png"));
                }
                // A chunked answer has no length; an answer cut short of its length is no file.
                Assert.Equal("hello", Encoding.ASCII.GetString(HttpsRequest.DownloadFile(Answer("Transfer-Encoding: chunked\r\n\r\n5\r\nhello\r\n0\r\n\r\n"), false)));
                // The answer promises 100 bytes but sends 10 and closes; it runs on a task with a
                // 20 second limit so a download that waits forever fails the test instead of
                // blocking it.
                Task<byte[]> cut = Task.Run(() => HttpsRequest.DownloadFile(Answer("Content-Length: 100\r\n\r\n0123456789"), false));
                Assert.True(cut.Wait(20000));
                Assert.Null(cut.Result);
            });
        }

        /// <summary>A loopback server that answers one request with status 200 and the given rest, then closes.</summary>
        static string Answer(string rest)
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint for the URL;
            // Start runs before returning, so the caller's connection can queue before the thread
            // accepts it.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // IsBackground keeps this thread from holding the test process open if no request ever
            // arrives.
            new Thread(() =>
            {
                using (TcpClient client = server.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // The request is read once, up to 4096 bytes, and never parsed; whatever was
                    // asked gets the same answer.
                    stream.Read(new byte[4096], 0, 4096);
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n" + rest);
                    stream.Write(answer, 0, answer.Length);
                }
                server.Stop();
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/f";
        }

        [Fact]
        public void IniStringAndFileRoundTrip()
        {
            IniData ini = new IniData();
            // Keys and values are trimmed and only the first '=' splits, so " key = a=b " gives
            // key "key" with value "a=b"; the line without '=' must not break loading.
            ini.LoadIniString("language=2052\n bad line \n key = a=b \n");
            Assert.Equal("2052", ini.GetString("language"));
            Assert.Equal("a=b", ini.GetString("key"));
            Assert.Equal("", ini.GetString("missing"));
            // A missing key reads as "" unless a default is given.
            Assert.Equal("x", ini.GetString("missing", "x"));
            ini.SetString("language", "1033");
            // An empty key is expected to be passed over without an error.
            ini.SetString("", "ignored");
            string file = Path.Combine(Temp.Dir("ini"), "a.ini");
            ini.SaveIniData(file);
            IniData back = new IniData();
            Assert.True(back.LoadIniData(file));
            Assert.Equal("1033", back.GetString("language"));
            Assert.Equal("a=b", back.GetString("key"));
            // Clear empties the loaded values, so a key read afterwards falls back to "".
            back.Clear();
            Assert.Equal("", back.GetString("language"));
            Assert.False(back.LoadIniData(file + ".missing"));
        }

        [Fact]
        public void RegistryValuesRoundTrip()
        {
            // A fresh subkey per run, named by a GUID in "N" form (32 hex digits), so earlier runs
            // leave nothing to read.
            string path = "Software\\ServoSelectionTests\\" + Guid.NewGuid().ToString("N");
            // An absent key reads as "", while an absent value under an existing key reads as
            // null.
            Assert.Equal("", GlobalFun.GetRegVal(path, "language"));
            GlobalFun.SetRegVal(path, "language", "2052");
            GlobalFun.SetRegVal(path, "language", "1033");
            Assert.Equal("1033", GlobalFun.GetRegVal(path, "language"));
            Assert.Null(GlobalFun.GetRegVal(path, "other"));
        }

        [Fact]
        public void UpdateLookupFindsTheEntryByNameAndDownloadsItsFile()
        {
            ServoDomain.Run(() =>
            {
                using (StubServer stub = new StubServer())
                {
                    // The list starts with a byte order mark and holds two entries; GetLastVersion
                    // has to pick the one whose name matches, not the first.
                    File.WriteAllText(Path.Combine(stub.Folder, "Upgrade.json"), "\uFEFF[{\"name\":\"UpgradeSoft\",\"version\":\"2.0\",\"filename\":\"u.zip\",\"type\":\"\",\"listDesc\":[]}," +
                        "{\"name\":\"ServoSelection\",\"version\":\"1.2.9\",\"filename\":\"s.zip\",\"type\":\"exe\",\"listDesc\":[{\"Name_2052\":\"修复\",\"Name_1033\":\"Fixes\"}]}]");
                    File.WriteAllText(Path.Combine(stub.Folder, "bad.json"), "not json");
                    UpgradeInfo info = UpgradeFun.GetLastVersion(stub.Url + "/Upgrade.json", "ServoSelection");
                    Assert.Equal(new[] { "1.2.9", "s.zip", "Fixes" }, new[] { info.version, info.filename, info.listDesc[0].Name_1033 });
                    // An unknown name, or content that is not JSON, gives null.
                    Assert.Null(UpgradeFun.GetLastVersion(stub.Url + "/Upgrade.json", "Other"));
                    Assert.Null(UpgradeFun.GetLastVersion(stub.Url + "/bad.json", "ServoSelection"));

                    File.WriteAllText(Path.Combine(stub.Folder, "s.zip"), "package");
                    string saved = Path.Combine(Temp.Dir("saved"), "s.zip");
                    // The file exists before the download, so success shows DownloadFile replaced
                    // it, and the failed download below shows it is left as it was.
                    File.WriteAllText(saved, "old");
                    Assert.True(UpgradeFun.DownloadFile(stub.Url + "/s.zip", saved, false));
                    Assert.Equal("package", File.ReadAllText(saved));
                    Assert.False(UpgradeFun.DownloadFile(stub.Url + "/none.zip", saved, true));
                    Assert.Equal("package", File.ReadAllText(saved));
                }
            });
        }

        [Fact]
        public void ExampleProgramRunsEveryJobAgainstTheStub()
        {
            using (StubServer stub = new StubServer())
            {
                // The example program gets the stub URL as its only argument and runs as its own
                // mono process.
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Repo.File("UpgradeDll/example/bin/Debug/UpgradeDllExample.exe") + "\" " + stub.Url)
                { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process example = Process.Start(start))
                {
                    string output = example.StandardOutput.ReadToEnd();
                    example.WaitForExit();
                    // The output is passed as the failure message, so a non-zero exit shows what
                    // was printed.
                    Assert.True(example.ExitCode == 0, output);
                    // Counts '\n' characters: nine lines ending in a newline are expected.
                    Assert.Equal(9, output.Split('\n').Length - 1);
                }
            }
        }
    }
}
