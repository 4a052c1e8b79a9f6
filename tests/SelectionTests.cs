/*
 * Drives the selection forms end to end inside ServoDomain.Run. A Servo instance's Click and
 * CellClick trigger the main window's handlers. Dialogs hands each form shown during an action to
 * its Other callback, answers prompts from its DialogResult list in order, and keeps the message
 * texts in Messages. The assertions compare control texts, those messages and Global.ResultList.
 * The small helpers find controls by name, pick combo items by prefix and read grid columns, while
 * Select and Export wrap the recurring open-work-add and open-export-read sequences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ServoSelection.Tests
{
    /// <summary>Drive selection, resistor details, the results list and the export.</summary>
    public class SelectionTests
    {
        /// <summary>
        /// Searches all nested controls and takes the first match; a name with no match throws
        /// IndexOutOfRangeException.
        /// </summary>
        static Control Find(Control form, string name) { return form.Controls.Find(name, true)[0]; }
        static string Text(Control form, string name) { return Find(form, name).Text; }
        static void Pick(Control form, string combo, string prefix)
        {
            ComboBox box = (ComboBox)Find(form, combo);
            // Setting SelectedIndex raises SelectedIndexChanged as a user pick would; a prefix
            // that matches no item yields -1, which clears the selection instead of failing.
            box.SelectedIndex = box.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(prefix));
        }
        static string[] Column(Control form, string grid, int column)
        {
            // Empty cells read as "" since Convert.ToString turns null into an empty string.
            return ((DataGridView)Find(form, grid)).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }
        static string[] Codes(Control f)
        {
            // The four codes in a fixed order: cbInvName, PowerName, EncoderName, BreakName,
            // matching the expected arrays below.
            return new[] { Text(f, "cbInvName"), Text(f, "PowerName"), Text(f, "EncoderName"), Text(f, "BreakName") };
        }

        /// <summary>Opens the drive selection of a motor, works it, and clicks Add.</summary>
        static Dialogs Select(Servo s, string motor, Action<Form> work, params DialogResult[] answers)
        {
            // Only the InterverForm opened by clicking column 14 of the motor's row is worked;
            // other forms pass untouched, and the answers go to the prompts Add raises.
            return new Dialogs(answers)
            {
                Other = f =>
                {
                    if (!(f is InterverForm)) return;
                    work(f);
                    ((Button)Find(f, "InvAdd")).PerformClick();
                    // Add may close the form itself; if it is still open, it is closed here so the
                    // CellClick call can return.
                    if (f.Visible) f.Close();
                }
            }.During(() => s.CellClick(motor, 14));
        }

        [Fact]
        public void DriveSelectionShowsTheMotorsRowAndAddsTheSelection()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    string[] shown = null, accessories = null;
                    Dialogs d = Select(s, "SM60-D040-30-AK0", f =>
                    {
                        // Read before any edit, so these are the codes and texts the form fills in
                        // for this motor's row.
                        shown = Codes(f).Concat(new[] { Text(f, "InvType"), Text(f, "DriverRatedCurrent"), Text(f, "MotorRatedCurrent"), Text(f, "BreakTip"), Text(f, "SelectionName") }).ToArray();
                        accessories = Column(f, "OtherCableList", 2);
                        Find(f, "MotorNum").Text = "2";
                        Find(f, "MotorNote").Text = "axis X";
                        Find(f, "PowerNum").Text = "3";
                        // Pasted text passes by the key filter: other text keeps the count, too many digits cap it.
                        Find(f, "MotorNum").Text = "two";
                        Find(f, "EncoderNum").Text = "12345678901";
                    });
                    Assert.Equal(new[] { "SD700-2R8A-EA", "CP250-0300-S4G1A", "EN04-0300-AA", "", "E:EtherCAT总线", "2.8A", "2.8", "该电机不带刹车，无需刹车电缆。", "选型1" }, shown);
                    Assert.Equal(new[] { "OPT-BAT-01", "OPT-FLG-01", "ECT-RJ45-0300" }, accessories);
                    selectionitem added = Global.ResultList.Single();
                    // Trace of the edits: MotorNum stays 2 after "two", EncoderNum "12345678901"
                    // is capped to 999999, invnum keeps 1, and breaknum is 0 because BreakName is
                    // empty.
                    Assert.Equal(new object[] { "选型1", 2, "axis X", 1, 3, 999999, 0, 3 }, new object[] { added.selctionname, added.motornum, added.motornote, added.invnum, added.powernum, added.encodernum, added.breaknum, added.otherlist.Count });
                    Assert.Equal(new[] { "添加成功！" }, d.Messages);
                    // A motor with no matching drive shows only this message and opens no
                    // selection form.
                    Assert.Equal(new[] { "该电机没有匹配的驱动器！" }, Dialogs.Run(() => s.CellClick("SM130-D200-15-BK0", 14)).Messages);
                }
            });
        }

        [Fact]
        public void DriveSelectionControlsRewriteTheCodes()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    List<string[]> steps = new List<string[]>();
                    string[] diameters = null;
                    Dialogs d = Select(s, "SM60-D040-30-AK0", f =>
                    {
                        // The diameter choices offered before any change; the first is marked
                        // standard.
                        diameters = ((ComboBox)Find(f, "PowerDiameter")).Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        // Each Pick is followed by a snapshot, so steps[i] holds the codes after
                        // the i-th change.
                        Pick(f, "PowerLen", "1000"); steps.Add(Codes(f));
                        Pick(f, "PowerMaterial", "B"); steps.Add(Codes(f));
                        Pick(f, "PowerDiameter", "400"); steps.Add(Codes(f));
                        Pick(f, "EncoderBattery", "D"); steps.Add(Codes(f));
                        Pick(f, "InvType", "C"); steps.Add(Codes(f).Concat(Column(f, "OtherCableList", 2)).ToArray());
                        Pick(f, "cbInvName", "SD910"); steps.Add(Codes(f).Concat(Column(f, "OtherCableList", 2)).ToArray());
                        Pick(f, "EncoderBattery", "D"); steps.Add(Codes(f).Concat(Column(f, "OtherCableList", 2)).ToArray());
                        Pick(f, "EncoderLen", "0300"); steps.Add(Codes(f));
                    }, DialogResult.Yes, DialogResult.Yes);
                    Assert.Equal(new[] { "250:Φ2.5mm(标准)", "400:Φ4.0mm" }, diameters);
                    // Changing the power length also rewrites the encoder length: 0300 becomes
                    // 1000 in both codes.
                    Assert.Equal(new[] { "SD700-2R8A-EA", "CP250-1000-S4G1A", "EN04-1000-AA", "" }, steps[0]);
                    // The material pick changes both cables: S4G1A becomes F4G1B in the power
                    // code, and the encoder's second letter A becomes B.
                    Assert.Equal(new[] { "SD700-2R8A-EA", "CP250-1000-F4G1B", "EN04-1000-AB", "" }, steps[1]);
                    Assert.Equal(new[] { "SD700-2R8A-EA", "CP400-1000-F4G1B", "EN04-1000-AB", "" }, steps[2]);
                    // Battery class D rewrites the encoder's digits and letter, so EN04-1000-AB
                    // becomes EN06-1000-DB, while power is unchanged.
                    Assert.Equal(new[] { "SD700-2R8A-EA", "CP400-1000-F4G1B", "EN06-1000-DB", "" }, steps[3]);
                    // Letter C changes the drive to SD700-2R8A-CA, swaps ECT-RJ45-0300 for
                    // CAN-RJ45-0300 and adds a RES- entry to the accessories.
                    Assert.Equal(new[] { "SD700-2R8A-CA", "CP400-1000-F4G1B", "EN06-1000-DB", "", "OPT-BAT-01", "OPT-FLG-01", "CAN-RJ45-0300", "RES-200W-30R" }, steps[4]);
                    // Picking another drive reloads that drive's own codes and drops all earlier
                    // edits: lengths return to 0500, material to S and letters to A.
                    Assert.Equal(new[] { "SD910-2R8A-EA", "CP250-0500-S4G1A", "EN04-0500-AA", "", "OPT-BAT-01", "OPT-FLG-01", "ECT-RJ45-0300" }, steps[5]);
                    Assert.Equal(new[] { "SD910-2R8A-EA", "CP250-0500-S4G1A", "EN06-0500-DA", "", "OPT-BAT-01", "OPT-FLG-01", "ECT-RJ45-0300", "RES-100W-50R" }, steps[6]);
                    // Only the encoder length moves back to 0300 while power stays 0500, which
                    // leads to the mismatch prompt when Add is clicked.
                    Assert.Equal(new[] { "SD910-2R8A-EA", "CP250-0500-S4G1A", "EN06-0300-DA", "" }, steps[7]);
                    // Both prompts are answered Yes from the list given to Select; the diameter
                    // prompt comes first, then the mismatch prompt.
                    Assert.Equal(new[] { "所选线径不是标准线径，是否继续？", "各电缆的长度或材质不一致，是否继续？", "添加成功！" }, d.Messages);
                    Assert.Equal("EN06-0300-DA", Global.ResultList.Single().encodername);

                    // A power list shorter than the drive list takes its first entry; the encoder
                    // list still takes the entry at the drive's position.
                    Global.InverterList.Single(i => i.motor == "SM80-D075-30-AK1").encoder = "EN04-0500-AA;EN06-0500-DA";
                    // With the two encoder entries set above, the SD910 pick yields the second
                    // one, EN06-0500-DA, while the power code is CP250-0500-S4G1A.
                    Select(s, "SM80-D075-30-AK1", f => { Pick(f, "cbInvName", "SD910"); steps.Add(Codes(f)); });
                    Assert.Equal(new[] { "SD910-5R5A-EA", "CP250-0500-S4G1A", "EN06-0500-DA", "CB-0500-1A" }, steps[8]);
                }
            });
        }

        [Fact]
        public void CrossSectionOrHiddenCablesAndBatteryClasses()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    List<string> seen = new List<string>();
                    Select(s, "SM40-D010-30-AK0", f =>
                    {
                        seen.Add(Text(f, "PowerTip"));
                        seen.Add(Find(f, "groupBox5").Visible.ToString());
                        seen.Add(string.Join("|", ((ComboBox)Find(f, "EncoderBattery")).Items.Cast<object>()));
                        seen.Add(Text(f, "EncoderBattery"));
                        Pick(f, "EncoderBattery", "N06");
                        seen.Add(Text(f, "EncoderName"));
                    });
                    Select(s, "SM130-D150-15-BK1", f =>
                    {
                        seen.Add(Text(f, "BreakTip"));
                        seen.Add(Find(f, "PowerDiameter").Visible.ToString());
                        seen.Add(string.Join("|", Codes(f)));
                    });
                    // The SM40 motor shows a cable tip with a cross-section instead of groupBox5,
                    // and offers battery classes N04 and N06 with N04 preselected; picking N06
                    // changes only the encoder code. The SM130 motor hides PowerDiameter, shows a
                    // cross-section in BreakTip and leaves BreakName empty.
                    Assert.Equal(new[] { "请自备电缆，线径：0.75mm²", "False", "N04:无电池短电缆|N06:带电池短电缆", "N04:无电池短电缆", "EN06-0300-AA",
                        "请自备电缆，线径：1.0mm²", "False", "SD700-3R5D-NA|CP400-0300-S4G1A|EN06-0300-DA|" }, seen);
                    // Both works end in Add, so the list gains one item per motor.
                    Assert.Equal(2, Global.ResultList.Count);
                }
            });
        }

        [Fact]
        public void ResistorDetailsFollowTheDrive()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    List<string[]> shown = new List<string[]>();
                    // ResistorForm text boxes, read in this order into each entry of shown.
                    string[] fields = { "textBoxModel", "textBoxVoltage", "textBoxIn", "textBoxMin", "textBoxMax", "textBoxPower", "textBoxExternal" };
                    Action<Form> resistor = f => ((Button)Find(f, "ResistorButton")).PerformClick();
                    Dialogs d = new Dialogs
                    {
                        Other = f =>
                        {
                            // A ResistorForm opens from within the InterverForm's handling; its
                            // fields are captured and it is closed so that handling can continue.
                            if (f is ResistorForm) { shown.Add(fields.Select(n => Text(f, n)).ToArray()); f.Close(); }
                            if (!(f is InterverForm)) return;
                            resistor(f);
                            // Only the SD700-2R8A drive is also compared with SD910, which gives
                            // the first motor two resistor entries.
                            if (Text(f, "cbInvName").StartsWith("SD700-2R8A")) { Pick(f, "cbInvName", "SD910"); resistor(f); }
                            // Closed without Add, so no selection is stored.
                            f.Close();
                        }
                    };
                    foreach (string motor in new[] { "SM60-D040-30-AK0", "SM40-D010-30-AK0", "SM130-D150-15-BK1" }) d.During(() => s.CellClick(motor, 14));
                    Assert.Equal(new[] { "SD700-2R8A-EA", "220V", "--", "30Ω", "100Ω", "200W", "RES-200W-30R" }, shown[0]);
                    Assert.Equal(new[] { "SD910-2R8A-EA", "220V", "40W/50Ω", "50Ω", "120Ω", "按实际工况选择", "RES-100W-50R" }, shown[1]);
                    Assert.Equal(new[] { "SD100-1R6A-PA", "220V", "--", "60Ω", "200Ω", "50W", "--" }, shown[2]);
                    // Three entries for three motors, because the SM130 motor's drive has no
                    // resistor data and shows the message instead.
                    Assert.Equal(3, shown.Count);
                    Assert.Equal(new[] { "没有与该驱动器匹配的制动电阻数据！" }, d.Messages);
                    Assert.Empty(Global.ResultList);
                }
            });
        }

        [Fact]
        public void ResultsListShowsDetailModifiesDeletesAndClears()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    s.Click("SearchButton_Click");
                    Select(s, "SM60-D040-30-AK0", f => { });
                    Select(s, "SM80-D075-30-AK1", f => Find(f, "InvNote").Text = "spare");
                    string[] rows = null, detail = null, edit = null;
                    // DataGridViewCellEventArgs takes the column first, so click(grid, 1, 11)
                    // means row 1, column 11.
                    Action<DataGridView, int, int> click = (g, row, col) => Priv.Call(g.FindForm(), "resultList_CellClick", g, new DataGridViewCellEventArgs(col, row));
                    Dialogs d = new Dialogs(DialogResult.Yes, DialogResult.Yes)
                    {
                        Other = f =>
                        {
                            // Columns 2 and 4 of the detail grid give the models followed by their
                            // notes; the InvNote "spare" set earlier lands on the drive row.
                            if (f is DetailForm) { detail = Column(f, "detailList", 2).Concat(Column(f, "detailList", 4)).ToArray(); f.Close(); }
                            if (f is InterverForm)
                            {
                                // Opened for editing, the form shows the stored name, the Add
                                // button reads 修改 and the note is restored; MotorNum 4 is then
                                // saved.
                                edit = new[] { Text(f, "SelectionName"), Text(f, "InvAdd"), Text(f, "InvNote") };
                                Find(f, "MotorNum").Text = "4";
                                ((Button)Find(f, "InvAdd")).PerformClick();
                            }
                            if (!(f is SelectionForm)) return;
                            DataGridView grid = (DataGridView)Find(f, "resultList");
                            rows = Column(f, "resultList", 0).Concat(Column(f, "resultList", 3)).ToArray();
                            // Row 1 is the second selection: column 11 opens its details and
                            // column 12 reopens it for editing; then column 13 on row 0 deletes
                            // the first, which takes the first Yes.
                            click(grid, 1, 11);
                            click(grid, 1, 12);
                            click(grid, 0, 13);
                            // Column 2 of the one remaining row now reads 4, the count saved by
                            // the edit.
                            rows = rows.Concat(Column(f, "resultList", 2)).ToArray();
                            // Clearing takes the second Yes and leaves 0 rows.
                            Priv.Click(f, "clearList_Click");
                            rows = rows.Concat(new[] { grid.Rows.Count.ToString() }).ToArray();
                            f.Close();
                        }
                    }.During(() => s.Click("ShowResultButton_Click"));
                    Assert.Equal(new[] { "选型1", "选型2", "SD700-2R8A-EA", "SD700-5R5A-CA", "4", "0" }, rows);
                    Assert.Equal(new[] { "SM80-D075-30-AK1", "SD700-5R5A-CA", "CP250-0500-S4G1A", "EN04-0500-AA", "CB-0500-1A", "", "spare", "", "", "" }, detail);
                    Assert.Equal(new[] { "选型2", "修改", "spare" }, edit);
                    // Saving an edit records no message, so only the two confirmations appear.
                    Assert.Equal(new[] { "确定删除该选型结果吗？", "确定清空所有选型结果吗？" }, d.Messages);
                    Assert.Empty(Global.ResultList);
                }
            });
        }

        /// <summary>
        /// Builds a stored selection directly, with two accessories whose counts, 2 and 1, are set
        /// apart from the motor count.
        /// </summary>
        static selectionitem Item(string name, int motors, string motor = "SM60-D040-30-AK0")
        {
            selectionitem item = new selectionitem { selctionname = name, motorname = motor, motornum = motors, invname = "SD700-2R8A-EA", powername = "CP250-0300-S4G1A", encodername = "EN04-0300-AA", breakname = "", breaknum = 0 };
            item.otherlist.Add(new otherselection { id = 7001, name = "OPT-BAT-01", num = 2 });
            item.otherlist.Add(new otherselection { id = 3001, name = "ECT-RJ45-0300", num = 1 });
            return item;
        }

        static List<string[]> Export(Servo s, Dialogs d)
        {
            string file = Path.Combine(Temp.Dir("export"), "r.xls");
            d.Path = file;
            // The inner Dialogs opens the results form and clicks export, and d wraps that call;
            // both carry the path, so the file can be read back once they return.
            d.During(() => new Dialogs { Path = file, Other = f => { if (f is SelectionForm) { Priv.Click(f, "exportResult_Click"); f.Close(); } } }.During(() => s.Click("ShowResultButton_Click")));
            using (FileStream stream = File.OpenRead(file))
            {
                ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                List<string[]> rows = new List<string[]>();
                // <= because LastRowNum is the index of the last row, not a count.
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    // Missing rows become empty arrays and blank cells are dropped, so a row
                    // compares as just its filled values, such as the motor row as category,
                    // model, count and unit.
                    rows.Add(row == null ? new string[0] : row.Cells.Select(c => c.ToString()).Where(v => v != "").ToArray());
                }
                return rows;
            }
        }

        [Fact]
        public void ExportWritesEachSelectionAndTheirCombinedTotals()
        {
            ServoDomain.Run(() =>
            {
                using (Servo s = new Servo())
                {
                    // With an empty list, export only shows a message.
                    Dialogs d = new Dialogs { Other = f => { if (f is SelectionForm) { Priv.Click(f, "exportResult_Click"); f.Close(); } } }.During(() => s.Click("ShowResultButton_Click"));
                    Assert.Equal(new[] { "选型结果为空！" }, d.Messages);

                    Global.ResultList.Add(Item("A", 2));
                    Global.ResultList.Add(Item("B", 3));
                    Global.ResultList.Add(Item("C", 1, "SM80-D075-30-AK1"));
                    List<string[]> rows = Export(s, new Dialogs());
                    // Each selection starts with its name row, then the header row.
                    Assert.Equal(new[] { "A" }, rows[0]);
                    Assert.Equal(new[] { "类别", "型号", "数量", "单位", "备注", "单价(元)", "总价(元)" }, rows[1]);
                    Assert.Contains(new[] { "电机", "SM60-D040-30-AK0", "2", "台" }, rows);
                    Assert.Contains(new[] { "编码器电池", "OPT-BAT-01", "2", "个" }, rows);
                    Assert.Contains(new[] { "EtherCAT通讯电缆", "ECT-RJ45-0300", "1", "根" }, rows);
                    int all = rows.FindIndex(r => r.SequenceEqual(new[] { "选型汇总" }));
                    // Skips the summary title and its header, so totals holds only part rows.
                    List<string[]> totals = rows.Skip(all + 2).ToList();
                    // Motors add up per model: A's 2 and B's 3 give 5 for SM60-D040-30-AK0, and C
                    // gives 1 for the other model.
                    Assert.Contains(new[] { "电机", "SM60-D040-30-AK0", "5", "台" }, totals);
                    Assert.Contains(new[] { "电机", "SM80-D075-30-AK1", "1", "台" }, totals);
                    Assert.Contains(new[] { "驱动器", "SD700-2R8A-EA", "3", "台" }, totals);
                    // Accessory counts add up as stored, not multiplied by motors: 2 per selection
                    // over three selections gives 6, and 1 each gives 3.
                    Assert.Contains(new[] { "编码器电池", "OPT-BAT-01", "6", "个" }, totals);
                    Assert.Contains(new[] { "EtherCAT通讯电缆", "ECT-RJ45-0300", "3", "根" }, totals);
                    // No brake-cable row, since each item's breakname is empty and breaknum is 0.
                    Assert.DoesNotContain(totals, r => r.Length > 1 && r[0] == "刹车电缆");

                    // After switching to US dollars, the header's price columns change.
                    s.Click("UsdButton_Click");
                    Global.ResultList.RemoveRange(1, 2);
                    rows = Export(s, new Dialogs());
                    Assert.Equal(new[] { "类别", "型号", "数量", "单位", "备注", "单价(美元)", "总价(美元)" }, rows[1]);
                    // A single selection gets no combined table.
                    Assert.DoesNotContain(rows, r => r.SequenceEqual(new[] { "选型汇总" }));

                    // Selections of one part row each, and a combined table of one row.
                    Global.ResultList.Clear();
                    Global.ResultList.Add(new selectionitem { selctionname = "D", motorname = "SM60-D040-30-AK0", invnum = 0, powernum = 0, encodernum = 0, breaknum = 0 });
                    Global.ResultList.Add(new selectionitem { selctionname = "E", motorname = "SM60-D040-30-AK0", invnum = 0, powernum = 0, encodernum = 0, breaknum = 0 });
                    rows = Export(s, new Dialogs());
                    // The last filled row is the combined table's motor row, 2 for the two
                    // selections; their zero part counts leave no other row after it.
                    Assert.Equal(new[] { "电机", "SM60-D040-30-AK0", "2", "台" }, rows.Last(r => r.Length > 0));
                }
            });
        }

        [Fact]
        public void CodeFieldsAreReadAndWrittenAtTheirPlaces()
        {
            ServoDomain.Run(() =>
            {
                using (InterverForm f = new InterverForm(true))
                {
                    // GetType reads the field at index of the given code when value is empty, and
                    // otherwise returns the code with that field replaced; type 0 to 3 selects
                    // drive, power, encoder or BreakName codes.
                    Func<int, int, string, string, string> code = (type, index, name, value) => (string)Priv.Call(f, "GetType", type, index, name, value);
                    // Drive codes: index 0 is the series and index 1 the letter after the last
                    // dash, also for the longer SD810-01 form; a code that is too short gives "".
                    Assert.Equal(new[] { "SD700", "E", "SD700-2R8A-CA", "E", "SD810-01-2R8A-NA", "" }, new[] {
                        code(0, 0, "SD700-2R8A-EA", ""), code(0, 1, "SD700-2R8A-EA", ""), code(0, 1, "SD700-2R8A-EA", "C"),
                        code(0, 1, "SD810-01-2R8A-EA", ""), code(0, 1, "SD810-01-2R8A-EA", "N"), code(0, 1, "SD1", "") });
                    // Power codes: 0 is the diameter, 1 the length, 2 the last letter of the third
                    // group and 3 its first letter; a "-S(2)" suffix is kept on write.
                    Assert.Equal(new[] { "250", "CP400-0300-S4G1A", "0300", "CP250-1000-S4G1A", "A", "B", "CP250-0300-S4G1B-S(2)", "CP250-0300-F4G1A", "" }, new[] {
                        code(1, 0, "CP250-0300-S4G1A", ""), code(1, 0, "CP250-0300-S4G1A", "400"), code(1, 1, "CP250-0300-S4G1A", ""),
                        code(1, 1, "CP250-0300-S4G1A", "1000"), code(1, 2, "CP250-0300-S4G1A-S(2)", ""), code(1, 2, "CP250-0300-S4G1B", ""),
                        code(1, 2, "CP250-0300-S4G1A-S(2)", "B"), code(1, 3, "CP250-0300-S4G1A", "F"), code(1, 2, "CP-1", "") });
                    // Encoder codes: 0 is the digits after EN, 1 the length, and 2 and 3 the two
                    // letters of the last group, with "(3)" kept on write.
                    Assert.Equal(new[] { "04", "EN06-0300-AB(3)", "0300", "A", "B", "EN04-0300-DB(3)", "EN04-0300-AD" }, new[] {
                        code(2, 0, "EN04-0300-AB(3)", ""), code(2, 0, "EN04-0300-AB(3)", "06"), code(2, 1, "EN04-0300-AB(3)", ""),
                        code(2, 2, "EN04-0300-AB(3)", ""), code(2, 3, "EN04-0300-AB(3)", ""), code(2, 2, "EN04-0300-AB(3)", "D"), code(2, 3, "EN04-0300-AB", "D") });
                    // BreakName codes: 0 is the length and 1 the last letter; an empty code reads
                    // as "".
                    Assert.Equal(new[] { "0300", "CB-0500-1A", "A", "CB-0300-1B", "" }, new[] {
                        code(3, 0, "CB-0300-1A", ""), code(3, 0, "CB-0300-1A", "0500"), code(3, 1, "CB-0300-1A", ""), code(3, 1, "CB-0300-1A", "B"), code(3, 0, "", "") });
                    // With Global.g_nCompanyType set to 4, the same drive read returns ""; finally
                    // restores 0 even if the assert fails, so other tests do not see 4.
                    Global.g_nCompanyType = 4;
                    try { Assert.Equal("", code(0, 0, "SD700-2R8A-EA", "")); }
                    finally { Global.g_nCompanyType = 0; }
                }
            });
        }
    }
}
