/*
 * Drives the servo selection main window through its private event handlers and checks the grid,
 * combo boxes, config.xml and message texts after each step. Every test body runs inside
 * ServoDomain.Run and builds a fresh Servo, which rewrites config.xml and copies the catalogue
 * before making the form. Modal message boxes and file dialogs are answered by Dialogs, whose
 * Messages list is compared in order with the expected texts. Opening a drawing and starting the
 * upgrader are observed from outside, through a stub opener placed first on PATH and through the
 * process list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ServoSelection.Tests
{
    /// <summary>
    /// Tests share the statics Global and Language and the config.xml in the test folder. The Servo
    /// constructor resets ResultList and hasModify, and several tests also set them directly.
    /// </summary>
    public class ServoSelectionTests
    {
        [Fact]
        public void StartCreatesConfigAndFillsFiltersAndEmptyGrid()
        {
            ServoDomain.Run(() =>
            {
                // A null language deletes config.xml and writes none, so this checks the file the
                // program creates for itself.
                using (Servo s = new Servo(language: null))
                {
                    // The program has written a config.xml with every code at zero.
                    Assert.Contains("language=\"0\" currency=\"0\" selection=\"0\"", File.ReadAllText(Servo.Config));
                    Assert.Equal("ZALTENIX-伺服选型软件", s.Form.Text);
                    // The type items come from the catalogue, with the "all" entry first.
                    Assert.Equal(new object[] { "全部", "低惯量电机", "中惯量电机" }, s.Combo("TypeCombo").Items.Cast<object>());
                    Assert.Equal("全部", s.Combo("BrakeCombo").Text);
                    // The grid has 15 columns. Later tests click column 12 to view a drawing and
                    // column 13 to download one.
                    Assert.Equal(15, s.Grid.Columns.Count);
                    Assert.Empty(s.Motors);
                    Assert.Equal("电机列表(0)", s.Title);
                }
            });
        }

        [Fact]
        public void ShippedCatalogueLoadsEveryListAndBrokenOrMissingOneIsRefused()
        {
            ServoDomain.Run(() =>
            {
                // The original catalogue text is kept so the finally block can restore it after
                // the file is truncated and then deleted.
                string file = Path.Combine(Servo.Base, "motorcondition.scfg");
                string kept = File.ReadAllText(file);
                using (Servo s = new Servo())
                {
                    // InitInputInfo returns true when the shipped catalogue parses.
                    Assert.True((bool)Priv.Call(s.Form, "InitInputInfo", "zh-CN"));
                    // The first item of each list has an id that is a multiple of 100, in list
                    // order. For example, TypeList starts at 100, VoltageList at 200 and BrakeList
                    // at 1200. The loop pairs all[i] with lists[i] and also requires more than one
                    // item.
                    int[] all = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };
                    string[] lists = { "TypeList", "VoltageList", "PowerList", "FlangeList", "RatedTorqueList", "MaxTorqueList", "RatedSpeedList", "MaxSpeedList", "InertiaList", "EncoderList", "ShaftList", "BrakeList" };
                    for (int i = 0; i < lists.Length; i++)
                    {
                        List<inputitem> list = Priv.Get<List<inputitem>>(s.Form, lists[i]);
                        Assert.True(list.Count > 1 && list[0].id == all[i], lists[i]);
                    }
                    // The same load fills these Global collections as well, and each must hold at
                    // least one entry.
                    Assert.All(new System.Collections.ICollection[] { Global.InverterType, Global.PowerLength, Global.PowerDiameter, Global.PowerMaterial, Global.EncoderLength,
                        Global.EncoderMaterial, Global.EncoderBattery, Global.BreakLength, Global.BreakMaterial, Global.CanopenCable, Global.EthercatCable, Global.ProfinetCable,
                        Global.ResistanceList, Global.MotorOption, Global.MotorList, Global.InverterList, Global.DriverList, Global.ResistorList }, l => Assert.NotEmpty(l));
                    try
                    {
                        // Half of the text is no longer a complete catalogue, so the load must
                        // fail.
                        File.WriteAllText(file, kept.Substring(0, kept.Length / 2));
                        // Dialogs answers the error box with OK, because no answer is queued, and
                        // records its text.
                        Dialogs d = Dialogs.Run(() => Assert.False((bool)Priv.Call(s.Form, "InitInputInfo", "zh-CN")));
                        File.Delete(file);
                        // The same Dialogs is reused so that the texts from the truncated file and
                        // the missing file gather in one list.
                        d.During(() => Assert.False((bool)Priv.Call(s.Form, "InitInputInfo", "zh-CN")));
                        // A broken catalogue and a missing one produce the same message.
                        Assert.Equal(new[] { "配置文件丢失或已损坏，软件无法启动！", "配置文件丢失或已损坏，软件无法启动！" }, d.Messages);
                    }
                    finally { File.WriteAllText(file, kept); }
                }
            });
        }

        [Fact]
        public void IndependentFiltersAndSearchFillTheGrid()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    // With every filter on its first entry, a search lists all five motors of the
                    // shipped catalogue, and the group title carries the count.
                    s.Click("SearchButton_Click");
                    Assert.Equal(5, s.Motors.Length);
                    Assert.Equal("电机列表(5)", s.Title);
                    // In the default independent mode (selection "0"), choosing a filter refilters
                    // the grid at once.
                    s.Choose("TypeCombo", "中惯量电机");
                    Assert.Equal(new[] { "SM130-D150-15-BK1", "SM130-D200-15-BK0" }, s.Motors);
                    s.Choose("BrakeCombo", "带刹车");
                    Assert.Equal(new[] { "SM130-D150-15-BK1" }, s.Motors);
                    // In independent mode the other combos keep their full item lists; they are
                    // not narrowed.
                    Assert.Equal("全部", s.Combo("TypeCombo").Items[0]);
                    // Medium inertia combined with 220V matches nothing. Choosing it just empties
                    // the grid, while a search also shows the no-match message and sets the title
                    // count to 0.
                    s.Choose("VoltageCombo", "220V");
                    Assert.Empty(s.Motors);
                    Assert.Equal(new[] { "没有符合条件的电机！" }, Dialogs.Run(() => s.Click("SearchButton_Click")).Messages);
                    Assert.Equal("电机列表(0)", s.Title);
                }
            });
        }

        [Fact]
        public void OrderedFiltersCascadeAndResetTheLaterOnes()
        {
            ServoDomain.Run(() =>
            {
                // Selection "1" starts the ordered mode, in which each filter narrows the items of
                // the filters after it.
                using (Servo s = new Servo(selection: "1"))
                {
                    s.Choose("TypeCombo", "低惯量电机");
                    // After the type is chosen, the voltage and power combos hold only the values
                    // of low-inertia motors.
                    Assert.Equal(new object[] { "全部", "220V" }, s.Combo("VoltageCombo").Items.Cast<object>());
                    Assert.Equal(new object[] { "全部", "100W", "400W", "750W" }, s.Combo("PowerCombo").Items.Cast<object>());
                    s.Choose("PowerCombo", "750W");
                    Assert.Equal(new[] { "SM80-D075-30-AK1" }, s.Motors);
                    // The brake combo is narrowed by both the earlier choices, leaving only the
                    // brake option of the one remaining motor.
                    Assert.Equal(new object[] { "全部", "带刹车" }, s.Combo("BrakeCombo").Items.Cast<object>());
                    // Changing an earlier filter resets the later ones to the "all" entry and
                    // refills their items from the new type.
                    s.Choose("TypeCombo", "中惯量电机");
                    Assert.Equal("全部", s.Combo("PowerCombo").Text);
                    Assert.Equal(new object[] { "全部", "1.5kW", "2kW" }, s.Combo("PowerCombo").Items.Cast<object>());
                    // Both medium-inertia motors match again once power is back to "all".
                    Assert.Equal(2, s.Motors.Length);
                }
            });
        }

        [Fact]
        public void SearchByModelListsMotorsWhoseModelHoldsTheText()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    string text = "d0";
                    Dialogs d = new Dialogs
                    {
                        Other = f =>
                        {
                            // Only the model-text form is worked; any other form shown meanwhile
                            // is left alone.
                            if (!(f is MotorModelText)) return;
                            Priv.Get<TextBox>(f, "textBoxModel").Text = text;
                            // A null text presses Cancel instead of OK.
                            Priv.Get<Button>(f, text == null ? "buttonCancel" : "buttonOK").PerformClick();
                        }
                    };
                    // The surrounding spaces and lower case still match "D075" in the model names,
                    // as the result below shows.
                    text = " d075 ";
                    d.During(() => s.Click("SearchModel_Click"));
                    Assert.Equal(new[] { "SM80-D075-30-AK1" }, s.Motors);
                    text = null;
                    d.During(() => s.Click("SearchModel_Click"));
                    // Cancelling leaves the grid as the previous search left it.
                    Assert.Equal(new[] { "SM80-D075-30-AK1" }, s.Motors);
                }
            });
        }

        [Fact]
        public void ClearResetsFiltersAndGrid()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Choose("TypeCombo", "中惯量电机");
                    // Clear empties the grid, puts every combo back on index 0 and marks the
                    // project as modified.
                    s.Click("ClearButton_Click");
                    Assert.Empty(s.Motors);
                    Assert.Equal("电机列表(0)", s.Title);
                    Assert.Equal(0, s.Combo("TypeCombo").SelectedIndex);
                    Assert.True(Global.hasModify);
                }
            });
        }

        /// <summary>
        /// Returns the path the program handed to xdg-open, as logged by the stub, or null if
        /// nothing was logged.
        /// </summary>
        static string Opened(Action click)
        {
            // A fresh folder per call means a log from an earlier call cannot be read back as this
            // one.
            string log = Path.Combine(Temp.Dir("open"), "xdg-open.log");
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            string stubs = Path.GetDirectoryName(Repo.File("stubs/xdg-open"));
            // The stub folder is put first on PATH once, using ':' as the separator, so it shadows
            // any real xdg-open.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs + ":"))
                Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            click();
            // The opener runs as a separate process. The loop waits up to 5 s (50 × 100 ms) until
            // the log exists and ends with a newline, which marks it as fully written.
            for (int i = 0; i < 50 && !(File.Exists(log) && File.ReadAllText(log).EndsWith("\n")); i++) Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllText(log).Trim() : null;
        }

        [Fact]
        public void ViewDrawingOpensThePdfOfTheLanguage()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    // Column 12 opens the drawing. In language "0" the file comes from the drawing
                    // folder.
                    Assert.Equal(Path.Combine(Servo.Base, "drawing", "SM60-D040-30-AK0.pdf"), Opened(() => s.CellClick("SM60-D040-30-AK0", 12)));
                    // The brake model BK1 opens the file named K1, so the drawing name differs
                    // from the motor model.
                    Assert.Equal(Path.Combine(Servo.Base, "drawing", "SM130-D150-15-K1.pdf"), Opened(() => s.CellClick("SM130-D150-15-BK1", 12)));
                    // A motor without a PDF gets a message, and nothing is opened.
                    Assert.Equal(new[] { "该电机没有PDF图纸！" }, Dialogs.Run(() => s.CellClick("SM80-D075-30-AK1", 12)).Messages);
                }
                using (Servo s = new Servo(language: "1"))
                {
                    s.Click("SearchButton_Click");
                    // Language "1" takes the drawing from the drawing-En folder.
                    Assert.Equal(Path.Combine(Servo.Base, "drawing-En", "SM60-D040-30-AK0.pdf"), Opened(() => s.CellClick("SM60-D040-30-AK0", 12)));
                    // This motor's drawing still comes from the drawing folder in language "1".
                    Assert.Equal(Path.Combine(Servo.Base, "drawing", "SM130-D150-15-K1.pdf"), Opened(() => s.CellClick("SM130-D150-15-BK1", 12)));
                }
            });
        }

        [Fact]
        public void DownloadCopiesPdfAndStepWithTheRightMessage()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    // The folder dialog opened by column 13 is given this path. Each download goes
                    // into a subfolder named after the motor.
                    Dialogs d = new Dialogs { Path = Temp.Dir("download") };
                    foreach (string motor in new[] { "SM60-D040-30-AK0", "SM130-D150-15-BK1", "SM80-D075-30-AK1", "SM130-D200-15-BK0" })
                    {
                        d.During(() => s.CellClick(motor, 13));
                    }
                    // The four messages cover, in order: both files, PDF only, STEP only, and
                    // nothing to download.
                    Assert.Equal(new[] { "图纸和模型下载成功！", "已下载PDF图纸，该电机没有STEP模型。", "已下载STEP模型，该电机没有PDF图纸。", "该电机没有可下载的图纸！" }, d.Messages);
                    Func<string, string[]> files = m => Directory.GetFiles(Path.Combine(d.Path, m)).Select(Path.GetFileName).OrderBy(n => n).ToArray();
                    Assert.Equal(new[] { "SM60-D040-30-AK0.pdf", "SM60-D040-30-AK0.step" }, files("SM60-D040-30-AK0"));
                    Assert.Equal(new[] { "SM130-D150-15-BK1.pdf" }, files("SM130-D150-15-BK1"));
                    // A file with the .stp extension counts as the STEP model.
                    Assert.Equal(new[] { "SM80-D075-30-AK1.stp" }, files("SM80-D075-30-AK1"));
                    // When there is nothing to download, no motor folder is created.
                    Assert.False(Directory.Exists(Path.Combine(d.Path, "SM130-D200-15-BK0")));
                }
            });
        }

        [Fact]
        public void ProjectFilesSaveOpenNewAndExitAskToSave()
        {
            ServoDomain.Run(() =>
            {
                string file = Path.Combine(Temp.Dir("project"), "p.sdat");
                using (Servo s = new Servo())
                {
                    s.Choose("TypeCombo", "低惯量电机");
                    s.Choose("BrakeCombo", "带刹车");
                    // A result row is added directly so the saved project carries something beyond
                    // the filters.
                    Global.ResultList.Add(new selectionitem { selctionname = "选型1", motorname = "SM80-D075-30-AK1", motornum = 3 });
                    // Save As takes the path from the file dialog, and a successful save clears
                    // the modified flag.
                    Dialogs d = new Dialogs { Path = file }.During(() => s.Click("SaveAs_Click"));
                    Assert.True(File.Exists(file));
                    Assert.False(Global.hasModify);
                    s.Click("ClearButton_Click");
                    Global.ResultList.Clear();
                    // Clear left the project modified, so Open first asks whether to save. The
                    // answer No skips saving, and the file then restores the filters, the grid and
                    // the result list.
                    d.During(() => s.Click("Open_Click"), DialogResult.No);
                    Assert.Equal("低惯量电机", s.Combo("TypeCombo").Text);
                    Assert.Equal("带刹车", s.Combo("BrakeCombo").Text);
                    Assert.Equal(new[] { "SM80-D075-30-AK1" }, s.Motors);
                    Assert.Equal(3, Global.ResultList.Single().motornum);
                    // A save that fails is reported, and New and Exit then keep the project.
                    Priv.Set(s.Form, "OpenFile", Path.Combine(file, "no", "p.sdat"));
                    Global.hasModify = true;
                    // Yes tries to save, the save fails and is reported, and New then keeps the
                    // project.
                    d.During(() => s.Click("New_Click"), DialogResult.Yes);
                    // Closing asks as well. The failed save keeps the window open, and the result
                    // row is still there.
                    d.During(() => s.Form.Close(), DialogResult.Yes);
                    Assert.Single(Global.ResultList);
                    Assert.True(s.Form.Visible);
                    // A file that holds another type is refused before an object of it is made.
                    string other = Path.Combine(Temp.Dir("project"), "other.sdat");
                    using (FileStream stream = File.Create(other))
                    {
                        // The file holds thirteen serialized integers and then a Foreign object,
                        // so opening it reaches an instance of a type the program does not expect.
                        for (int i = 0; i < 12; i++) new BinaryFormatter().Serialize(stream, 0);
                        new BinaryFormatter().Serialize(stream, 1);
                        new BinaryFormatter().Serialize(stream, new Foreign());
                    }
                    d.Path = other;
                    d.During(() => s.Click("Open_Click"), DialogResult.No);
                    // Made stays false, which shows the Foreign object was refused before its
                    // deserialization callback could run.
                    Assert.False(Foreign.Made);
                    d.Path = file;
                    Global.hasModify = true;
                    // No answer is queued, so the save prompt is closed with OK. After that, New
                    // clears the result list and resets the filters.
                    d.During(() => s.Click("New_Click"));
                    Assert.Empty(Global.ResultList);
                    Assert.Equal(0, s.Combo("TypeCombo").SelectedIndex);
                    Global.hasModify = true;
                    d.During(() => s.Form.Close());
                    // The expected texts follow the prompts and results of the steps above in
                    // order, including the two reported failed saves.
                    Assert.Equal(new[] { "保存成功！", "选型已修改，打开前是否保存？", "文件打开成功！", "选型已修改，新建前是否保存？", "保存失败！",
                        "选型已修改，退出前是否保存？", "保存失败！", "选型已修改，打开前是否保存？", "文件打开失败！", "选型已修改，新建前是否保存？", "选型已修改，退出前是否保存？" }, d.Messages);
                }
            });
        }

        /// <summary>
        /// Made is set only if an instance of this type finishes deserializing.
        /// </summary>
        [Serializable]
        class Foreign : IDeserializationCallback
        {
            public static bool Made;
            public void OnDeserialization(object sender) { Made = true; }
        }

        [Fact]
        public void LanguageChoiceIsStoredAndTheRestartReadsInThatLanguage()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    // The answer No to the restart prompt keeps this window running. The choice is
                    // already stored, with currency also switched to code 1.
                    Assert.Equal(new[] { "语言已更改，是否立即重启软件？" }, Dialogs.Run(() => s.Click("EnglishButton_Click"), DialogResult.No).Messages);
                    Assert.Contains("language=\"1\" currency=\"1\"", File.ReadAllText(Servo.Config));
                }
                string config = File.ReadAllText(Servo.Config);
                // Each row holds a language code, the File menu text, the low-inertia type name
                // and the no-match message in that language.
                foreach (var lang in new[] { new[] { "1", "File", "Low inertia motor", "No motor matches the conditions!" },
                                             new[] { "2", "Dosya", "Düşük ataletli motor", "Koşullara uyan motor yok!" },
                                             new[] { "3", "Файл", "Двигатель малой инерции", "Нет двигателей, отвечающих условиям!" } })
                {
                    using (Servo s = new Servo(language: lang[0]))
                    {
                        Assert.Equal(lang[1], s.Get<ToolStripMenuItem>("FileMenu").Text);
                        Assert.Equal(lang[2], s.Combo("TypeCombo").Items[1]);
                        s.Choose("TypeCombo", lang[2]);
                        // Low inertia combined with 380V matches nothing, so each language shows
                        // its own no-match text.
                        s.Choose("VoltageCombo", "380V");
                        Assert.Equal(new[] { lang[3] }, Dialogs.Run(() => s.Click("SearchButton_Click")).Messages);
                    }
                }
            });
        }

        [Fact]
        public void CurrencyAndSelectionModeAreStored()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    // Choosing USD stores currency code 1 and checks the menu item.
                    s.Click("UsdButton_Click");
                    Assert.Contains("currency=\"1\"", File.ReadAllText(Servo.Config));
                    Assert.True(s.Get<ToolStripMenuItem>("UsdButton").Checked);
                    s.Choose("TypeCombo", "中惯量电机");
                    // Switching to ordered mode stores selection code 1, updates
                    // Language.selectType, empties the grid and resets the type combo.
                    s.Click("OrderButton_Click");
                    Assert.Contains("selection=\"1\"", File.ReadAllText(Servo.Config));
                    Assert.Equal("1", Language.selectType);
                    Assert.Empty(s.Motors);
                    Assert.Equal(0, s.Combo("TypeCombo").SelectedIndex);
                    s.Click("RmbButton_Click");
                    s.Click("DisorderButton_Click");
                    // Switching back stores code 0 for both settings.
                    Assert.Contains("currency=\"0\" selection=\"0\"", File.ReadAllText(Servo.Config));
                }
            });
        }

        [Fact]
        public void ConfigFileRoundTripAndFallbacks()
        {
            ServoDomain.Run(() =>
            {
                // CheckXmlFile loads the settings into Language's statics.
                Language.CheckXmlFile(Servo.Config);
                // Storing "ru" succeeds; re-reading the file then gives ru together with USD and
                // the ordered mode stored next.
                Assert.True(Language.SetDefaultLanguage("ru"));
                Language.SetDefaultSelectType("1");
                Language.CheckXmlFile(Servo.Config);
                Assert.Equal(new[] { "ru", "USD", "1" }, new[] { Language.appLang, Language.currency, Language.selectType });
                // Unknown codes fall back to zh-CN and RMB.
                File.WriteAllText(Servo.Config, "<config><parameter language=\"7\" currency=\"9\" /></config>");
                Language.CheckXmlFile(Servo.Config);
                Assert.Equal(new[] { "zh-CN", "RMB" }, new[] { Language.appLang, Language.currency });
                // An unparsable file falls back to every default, selection included.
                File.WriteAllText(Servo.Config, "<config>");
                Language.CheckXmlFile(Servo.Config);
                Assert.Equal(new[] { "zh-CN", "RMB", "0" }, new[] { Language.appLang, Language.currency, Language.selectType });
                // Storing a language fails while the file cannot be parsed.
                Assert.False(Language.SetDefaultLanguage("en-US"));
                File.Delete(Servo.Config);
            });
        }

        [Fact]
        public void UpdateCheckStartsUpgradeSoftOnlyForAnotherVersion()
        {
            ServoDomain.Run(() =>
            {
                using (StubServer stub = new StubServer())
                {
                    // The upgrader's files are copied from the build output into the test folder,
                    // and the finally block removes them again.
                    string upgrade = Path.Combine(Servo.Base, "Upgrade");
                    Directory.CreateDirectory(upgrade);
                    foreach (string f in Directory.GetFiles(Repo.File("ServoSelection/bin/Debug/Upgrade")))
                        File.Copy(f, Path.Combine(upgrade, Path.GetFileName(f)), true);
                    try
                    {
                        // A listed version of 1.2.8 starts no prompt.
                        File.WriteAllText(Path.Combine(stub.Folder, "Upgrade.json"), "[{\"name\":\"ServoSelection\",\"version\":\"1.2.8\",\"filename\":\"p.zip\",\"type\":\"\",\"listDesc\":[]}]");
                        using (Servo s = new Servo(server: stub.Url + "/Upgrade.json"))
                        {
                            Assert.Empty(Dialogs.Run(() => Priv.Call(s.Form, "UpgradeSoft")).Messages);
                        }
                        File.WriteAllText(Path.Combine(stub.Folder, "Upgrade.json"), "[{\"name\":\"ServoSelection\",\"version\":\"1.3.0\",\"filename\":\"p.zip\",\"type\":\"\",\"listDesc\":[]}]");
                        // No upgrader is running before the prompt is answered, so any process
                        // found later was started by this check.
                        Assert.Empty(UpgradeSofts());
                        using (Servo s = new Servo(server: stub.Url + "/Upgrade.json"))
                        {
                            // Version 1.3.0 brings the update prompt, and Yes starts the upgrader.
                            Assert.Equal(new[] { "发现新版本，是否立即更新？" }, Dialogs.Run(() => Priv.Call(s.Form, "UpgradeSoft"), DialogResult.Yes).Messages);
                        }
                        Process started = null;
                        // The upgrader starts asynchronously, so the loop polls for up to 5 s (50
                        // × 100 ms).
                        for (int i = 0; i < 50 && started == null; i++) { Thread.Sleep(100); started = UpgradeSofts().FirstOrDefault(); }
                        Assert.NotNull(started);
                        // The command line is read from /proc, which is Linux only, and must carry
                        // the language argument.
                        Assert.Contains("language=2052", File.ReadAllText("/proc/" + started.Id + "/cmdline"));
                        started.Kill();
                    }
                    finally { Directory.Delete(upgrade, true); }
                }
            });
        }

        /// <summary>
        /// Uses the upgrader's own private IsProgram test to pick its processes, leaving out the
        /// test host itself.
        /// </summary>
        static Process[] UpgradeSofts()
        {
            Type program = typeof(UpgradeSoft.FrmUpgrade).Assembly.GetType("UpgradeSoft.Program");
            return Process.GetProcesses().Where(p => (bool)Priv.Call(program, "IsProgram", p, "UpgradeSoft") && p.Id != Process.GetCurrentProcess().Id).ToArray();
        }
    }
}
