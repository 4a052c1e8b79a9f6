/*
 * Drives the UpgradeSoft program against a StubServer from test code. UpgradeSoftRun lives in its
 * own AppDomain, based at the Upgrade folder of a fresh copy of the built ServoSelection output,
 * with a config whose update URL points at the stub; calls on the returned proxy run in that
 * domain against its own static state. Each test publishes an update list with Publish, opens
 * FrmUpgrade and compares the texts read back, and Dispose unloads every domain created. Some
 * tests also start real processes under mono or sleep.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using UpgradeDll;
using UpgradeSoft;
using Xunit;

namespace ServoSelection.Tests
{
    /// <summary>
    /// Runs UpgradeSoft inside a copy of the built ServoSelection folder, in an application domain
    /// whose base is that copy's Upgrade folder and whose settings point at the stub server, as the
    /// program runs when ServoSelection starts it.
    /// </summary>
    public class UpgradeSoftRun : MarshalByRefObject
    {
        /// <summary>
        /// Every domain Start creates, kept statically across tests so Dispose can unload them all.
        /// </summary>
        public static readonly System.Collections.Generic.List<AppDomain> Domains = new System.Collections.Generic.List<AppDomain>();
        /// <summary>
        /// The Program type is looked up by name from FrmUpgrade's assembly; its static fields and
        /// methods are reached through Priv by name.
        /// </summary>
        internal static readonly Type Program = typeof(FrmUpgrade).Assembly.GetType("UpgradeSoft.Program");
        /// <summary>
        /// The window opened by Open; State, Upgrade, ChooseLanguage and Close use it, so Open
        /// comes first.
        /// </summary>
        FrmUpgrade form;

        public static UpgradeSoftRun Start(string appFolder, string serverUrl)
        {
            string upgrade = Path.Combine(appFolder, "Upgrade");
            // Each start gets its own config file under a GUID name, copied from the shipped one
            // with the fixed loopback URL replaced by serverUrl, so each domain reads its own
            // settings.
            string config = Path.Combine(upgrade, Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(upgrade, "UpgradeSoft.exe.config")).Replace("http://127.0.0.1:8765/Upgrade.json", serverUrl));
            AppDomain domain = AppDomain.CreateDomain("UpgradeSoft", null, new AppDomainSetup { ApplicationBase = upgrade + "/", ConfigurationFile = config });
            Domains.Add(domain);
            // Loads this test assembly into the new domain and returns a proxy; because the class
            // derives from MarshalByRefObject, its methods run there, where the program's statics
            // are separate from the test domain's.
            return (UpgradeSoftRun)domain.CreateInstanceFromAndUnwrap(typeof(UpgradeSoftRun).Assembly.Location, typeof(UpgradeSoftRun).FullName);
        }

        public static string CopyOfServoSelection()
        {
            string source = Repo.File("ServoSelection/bin/Debug");
            string target = Temp.Dir("app");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting source.Length + 1 characters drops the source folder and its separator,
                // keeping the relative path: source/x/y.dll becomes target/x/y.dll.
                string dest = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest);
            }
            return target;
        }

        /// <summary>Opens the window in a language; returns title, current and latest version, log, Upgrade enabled.</summary>
        public string[] Open(string language)
        {
            // The language is set in Program's static field before the form is built, so the new
            // form is created in that language.
            Priv.Set(Program, "g_strLan", language);
            form = new FrmUpgrade();
            form.Show();
            return State();
        }

        public string[] State()
        {
            // Instead of throwing, a missing or disposed form yields a one-item array naming that
            // state, which then shows in a failed comparison.
            if (form == null || form.IsDisposed) return new[] { "form " + (form == null ? "null" : "disposed") };
            return new[] { form.Text, Control("tbCurrent").Text, Control("tbLast").Text, Control("tbInfo").Text, Control("btnUpdate").Enabled.ToString() };
        }

        Control Control(string name) { return form.Controls[name]; }

        /// <summary>Clicks Upgrade; returns the messages shown.</summary>
        public string[] Upgrade()
        {
            // The click handler is invoked by name inside Dialogs.Run, and the texts of its
            // Messages are what the tests compare.
            return Dialogs.Run(() => Priv.Click(form, "btnUpdate_Click")).Messages.ToArray();
        }

        /// <summary>Picks a language in FrmLanguage; returns the window's state afterwards.</summary>
        public string[] ChooseLanguage(bool english)
        {
            new Dialogs
            {
                // Other receives the forms shown during the click; for FrmLanguage it ticks the
                // chosen radio button and presses OK, so the dialog closes with that choice.
                Other = f =>
                {
                    if (!(f is FrmLanguage)) return;
                    ((RadioButton)f.Controls[english ? "rbEnglish" : "rbChinese"]).Checked = true;
                    ((Button)f.Controls["btnOK"]).PerformClick();
                }
            }.During(() => Priv.Click(form, "pictureBoxLang_Click"));
            return State();
        }

        /// <summary>Starts the program as its Main does; returns the language it settles on.</summary>
        public string StartWith(string[] args)
        {
            // Clearing the language first makes the result come only from what Main decides, such
            // as an argument or the saved registry value.
            Priv.Set(Program, "g_strLan", "");
            // Any FrmUpgrade other than the one from Open is closed as it appears, so Main can
            // return.
            new Dialogs { Other = f => { if (f is FrmUpgrade && f != form) f.Close(); } }.During(() => Priv.Call(Program, "Main", new object[] { args }));
            return Priv.Get<string>(Program, "g_strLan");
        }

        /// <summary>
        /// Disposing lets Open be called again in the same domain.
        /// </summary>
        public void Close() { form.Dispose(); }
    }

    public class UpgradeSoftTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own stub and its own copy of
        /// the program folder.
        /// </summary>
        readonly StubServer stub = new StubServer();
        readonly string app = UpgradeSoftRun.CopyOfServoSelection();

        public void Dispose()
        {
            stub.Dispose();
            // Domains are unloaded and then the static list is cleared, so none carry over into
            // the next test.
            UpgradeSoftRun.Domains.ForEach(AppDomain.Unload);
            UpgradeSoftRun.Domains.Clear();
        }

        void Publish(string version, string package)
        {
            // The list starts with a byte order mark; the UpgradeSoft entry comes first at 9.9,
            // and the ServoSelection entry takes version and filename from the arguments, with two
            // log lines in both languages.
            File.WriteAllText(Path.Combine(stub.Folder, "Upgrade.json"), "\uFEFF[{\"name\":\"UpgradeSoft\",\"version\":\"9.9\",\"filename\":\"u.zip\",\"type\":\"\",\"listDesc\":[]}," +
                "{\"name\":\"ServoSelection\",\"version\":\"" + version + "\",\"filename\":\"" + package + "\",\"type\":\"exe\",\"listDesc\":[{\"Name_2052\":\"新增型号\",\"Name_1033\":\"New models\"},{\"Name_2052\":\"修复\",\"Name_1033\":\"Fixes\"}]}]");
        }

        [Fact]
        public void StartShowsVersionsAndLogInEitherLanguage()
        {
            Publish("1.2.9", "p.zip");
            UpgradeSoftRun run = UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json");
            // The copied build is expected to report 1.2.8; log lines are joined with \r\n in list
            // order, and Upgrade is on because 1.2.9 is published.
            Assert.Equal(new[] { "Software Upgrade", "1.2.8", "1.2.9", "New models\r\nFixes", "True" }, run.Open("1033"));
            run.Close();
            // After Close the same domain opens again, now in Chinese.
            Assert.Equal(new[] { "软件更新", "1.2.8", "1.2.9", "新增型号\r\n修复", "True" }, run.Open("2052"));
        }

        [Fact]
        public void UpgradeIsOffWhenVersionsMatchOrAreUnknown()
        {
            Publish("1.2.8", "p.zip");
            // Index 4 is the Upgrade button: off when the published version equals the current
            // one.
            Assert.Equal("False", UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json").Open("1033")[4]);
            // Skip(2) leaves latest, log and enabled; dropping index 1, the log, leaves latest and
            // enabled, so a missing list shows latest as "--" with Upgrade off.
            Assert.Equal(new[] { "--", "False" }, UpgradeSoftRun.Start(app, stub.Url + "/none.json").Open("1033").Skip(2).Where((s, i) => i != 1).ToArray());
            File.Delete(Path.Combine(app, "ServoSelection.exe"));
            // With ServoSelection.exe deleted, Skip(1) then dropping index 2, the log, leaves
            // current, latest and enabled, expected as "--", "--", "False".
            Assert.Equal(new[] { "--", "--", "False" }, UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json").Open("1033").Skip(1).Where((s, i) => i != 2).ToArray());
        }

        [Fact]
        public void UpgradeEndsServoSelectionAndCopiesThePackage()
        {
            string package = Temp.Dir("package");
            Directory.CreateDirectory(Path.Combine(package, "drawing"));
            File.WriteAllText(Path.Combine(package, "drawing", "NEW-1.pdf"), "pdf");
            File.WriteAllText(Path.Combine(package, "motorcondition.scfg"), "new catalogue");
            // Entries are relative to the package folder, so the drawing and catalogue files are
            // expected at the same relative paths in the program folder.
            ZipFile.CreateFromDirectory(package, Path.Combine(stub.Folder, "ServoSelection-1.2.9.zip"));
            Publish("1.2.9", "ServoSelection-1.2.9.zip");
            // A running ServoSelection is started first; the upgrade is expected to end it.
            Process running = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(app, "ServoSelection.exe") + "\"") { UseShellExecute = false });

            UpgradeSoftRun run = UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json");
            run.Open("1033");
            Assert.Equal(new[] { "Upgrade successful, please reopen the software!" }, run.Upgrade());

            // The program has to exit within 5 seconds, the package contents have to sit in the
            // program folder, and the Upgrade folder keeps neither the Temp folder nor the
            // downloaded zip.
            Assert.True(running.WaitForExit(5000));
            Assert.Equal("new catalogue", File.ReadAllText(Path.Combine(app, "motorcondition.scfg")));
            Assert.True(File.Exists(Path.Combine(app, "drawing", "NEW-1.pdf")));
            Assert.False(Directory.Exists(Path.Combine(app, "Upgrade", "Temp")));
            Assert.False(File.Exists(Path.Combine(app, "Upgrade", "ServoSelection-1.2.9.zip")));
        }

        [Fact]
        public void AProcessThatEndsWhileItIsLookedAtIsNotTheProgram()
        {
            // sleep 0.2 is looked up by id while still alive; after it exits, IsProgram on that
            // stale Process object must return false.
            Process child = Process.Start(new ProcessStartInfo("sleep", "0.2") { UseShellExecute = false });
            Process listed = Process.GetProcessById(child.Id);
            child.WaitForExit();
            Assert.False((bool)Priv.Call(UpgradeSoftRun.Program, "IsProgram", listed, "ServoSelection"));
        }

        [Fact]
        public void ASecondStartEndsQuietlyAndLeavesTheFirstRunning()
        {
            // The first start asks the update server when its window loads, after its own check.
            System.Net.Sockets.TcpListener server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // The listener never accepts, so a pending connection only shows the first start has
            // reached its request to the update server.
            server.Start();
            string config = Path.Combine(app, "Upgrade", "UpgradeSoft.exe.config");
            // The shipped config itself is edited, since these starts read it directly rather than
            // a per-domain copy.
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8765", "127.0.0.1:" + ((System.Net.IPEndPoint)server.LocalEndpoint).Port));
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "Upgrade", "UpgradeSoft.exe") + "\"") { UseShellExecute = false };
            Process first = Process.Start(start);
            try
            {
                // Polls up to 300 times at 100 ms, 30 seconds in all, for the first start's
                // connection.
                for (int i = 0; i < 300 && !server.Pending(); i++) System.Threading.Thread.Sleep(100);
                Assert.True(server.Pending());
                // The second start has to exit with code 0 within 30 seconds while the first is
                // still running.
                Process second = Process.Start(start);
                Assert.True(second.WaitForExit(30000));
                Assert.Equal(0, second.ExitCode);
                Assert.False(first.HasExited);
            }
            finally
            {
                // The first start is killed and the listener stopped whatever the outcome.
                first.Kill();
                server.Stop();
            }
        }

        [Fact]
        public void DownloadAndUnzipFailuresShowTheirMessages()
        {
            // The package named in the list is not on the stub, so the download fails.
            Publish("1.2.9", "missing.zip");
            UpgradeSoftRun run = UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json");
            run.Open("1033");
            Assert.Equal(new[] { "Download failed, please check and try again!" }, run.Upgrade());

            // Plain text, not a zip, so the download works but unzipping fails; in 2052 the
            // message is in Chinese, and the downloaded file must be gone afterwards.
            File.WriteAllText(Path.Combine(stub.Folder, "broken.zip"), "not a zip");
            Publish("1.2.9", "broken.zip");
            run = UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json");
            run.Open("2052");
            Assert.Equal(new[] { "解压失败，请检查重试！" }, run.Upgrade());
            Assert.False(File.Exists(Path.Combine(app, "Upgrade", "broken.zip")));
        }

        [Fact]
        public void LanguageChoiceRelabelsAndIsKeptForTheNextStart()
        {
            Publish("1.2.9", "p.zip");
            UpgradeSoftRun run = UpgradeSoftRun.Start(app, stub.Url + "/Upgrade.json");
            run.Open("2052");
            // Choosing English relabels the open window; indexes 0 and 3 are the title and the
            // log.
            Assert.Equal(new[] { "Software Upgrade", "New models\r\nFixes" }, run.ChooseLanguage(true).Where((s, i) => i == 0 || i == 3).ToArray());
            // The choice is saved in the registry under Software\UpgradeSoft as the value
            // language.
            Assert.Equal("1033", GlobalFun.GetRegVal("Software\\UpgradeSoft", "language"));
            // With no arguments Main picks the saved 1033.
            Assert.Equal("1033", run.StartWith(new string[0]));
            Assert.Equal("软件更新", run.ChooseLanguage(false)[0]);
            // After choosing Chinese, 2052 is saved and picked.
            Assert.Equal("2052", run.StartWith(new string[0]));
            // A language= argument wins over the saved 2052.
            Assert.Equal("1033", run.StartWith(new[] { "language=1033" }));
        }
    }
}
