/*
 * The main selection window. On load it applies stored settings, reads the catalogue from a
 * per-company file of hex text whose bytes are XORed with a constant and parsed as XML, and splits
 * it into lookup lists here and shared lists on Global. Combo boxes filter Global.MotorList
 * through getMotorResult, and UpdateAllInput runs on combo changes; in ordered mode it refills the
 * combos after the changed one from the matches. isInit mutes those handlers during code-driven
 * changes, and Global.hasModify tracks unsaved work that New, Open and closing offer to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using UpgradeDll;

namespace ServoSelection
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// True while code fills or selects combos. UpdateAllInput returns at once while it is set,
        /// because setting SelectedIndex raises SelectedIndexChanged and would otherwise start a
        /// search from inside a search. It starts true so events raised during construction and
        /// loading are ignored.
        /// </summary>
        bool isInit = true;
        /// <summary>
        /// Path of the current project file. Empty means not yet saved, so Save falls back to a
        /// Save As dialog. It is set after a successful save or open and cleared by NewProject.
        /// </summary>
        private string OpenFile = "";

        /// <summary>
        /// Lookup lists in the UI language, filled by InitInputInfo. Each maps a catalogue id to
        /// the text shown in its combo. getItemName and getItemId convert between the two, so combo
        /// texts must stay equal to these names for searches and saves to find the right ids.
        /// </summary>
        public List<inputitem> TypeList = new List<inputitem>();
        public List<inputitem> VoltageList = new List<inputitem>();
        public List<inputitem> PowerList = new List<inputitem>();
        public List<inputitem> FlangeList = new List<inputitem>();
        public List<inputitem> RatedTorqueList = new List<inputitem>();
        public List<inputitem> MaxTorqueList = new List<inputitem>();
        public List<inputitem> RatedSpeedList = new List<inputitem>();
        public List<inputitem> MaxSpeedList = new List<inputitem>();
        public List<inputitem> InertiaList = new List<inputitem>();
        public List<inputitem> EncoderList = new List<inputitem>();
        public List<inputitem> ShaftList = new List<inputitem>();
        public List<inputitem> BrakeList = new List<inputitem>();

        /// <summary>
        /// Picks the window icon by Global.g_nCompanyType; a value outside the four tested keeps
        /// the designer's icon.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            if (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX) { this.Icon = Properties.Resources.Programmer; }
            else if (Global.g_nCompanyType == (int)INIT_COMPANY.RENNETIA) { this.Icon = Properties.Resources.Programmer_RENNETIA; }
            else if (Global.g_nCompanyType == (int)INIT_COMPANY.JALVONOR) { this.Icon = Properties.Resources.Programmer_JALVONOR; }
            else if (Global.g_nCompanyType == (int)INIT_COMPANY.HONEYWELL) { this.Icon = Properties.Resources.Programmer_HW; }
        }

        /// <summary>
        /// Order matters here. CheckXmlFile must run before Language.currency, selectType and
        /// appLang are read. The UI culture must be set before LoadLanguage applies the localised
        /// texts. InitInputInfo must succeed before InitFormView fills the combos from the lists it
        /// loads.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The formatting culture is fixed to zh-CN whatever the UI language, so float.TryParse
            // in the power and torque parsers below uses '.' as the decimal separator.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");

            string xmlPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "config.xml";
            Language.CheckXmlFile(xmlPath);

            if (Language.currency == "RMB") { RmbButton.Checked = true; UsdButton.Checked = false; }
            else if (Language.currency == "USD") { RmbButton.Checked = false; UsdButton.Checked = true; }

            // selectType "0" is free mode, where every combo filters independently; any other
            // value is the ordered mode handled in UpdateAllInput.
            if (Language.selectType == "0") { DisorderButton.Checked = true; OrderButton.Checked = false; }
            else { DisorderButton.Checked = false; OrderButton.Checked = true; }

            string lang = Language.appLang;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            Language.LoadLanguage(this, typeof(MainForm));
            // An appLang outside these four leaves every language item unticked, while the UI
            // culture above still uses it.
            if (lang == "zh-CN")
            { ChineseButton.Checked = true; EnglishButton.Checked = false; TurkishButton.Checked = false; RussianButton.Checked = false; }
            else if (lang == "en-US")
            { ChineseButton.Checked = false; EnglishButton.Checked = true; TurkishButton.Checked = false; RussianButton.Checked = false; }
            else if (lang == "tr")
            { ChineseButton.Checked = false; EnglishButton.Checked = false; TurkishButton.Checked = true; RussianButton.Checked = false; }
            else if (lang == "ru")
            { ChineseButton.Checked = false; EnglishButton.Checked = false; TurkishButton.Checked = false; RussianButton.Checked = true; }

            // Without the catalogue the form has nothing to show, so a failed load ends the
            // application; the return keeps InitFormView from running on empty lists.
            bool bInit = InitInputInfo(lang);
            if (!bInit)
            {
                System.Windows.Forms.Application.Exit();
                return;
            }

            InitFormView();
        }

        /// <summary>
        /// Returns false after showing CONFIG_ERROR on any exception: a missing file, a token that
        /// is not a hex byte, or XML that does not fit InputInfo. If the company type matches none
        /// of the branches, configFile stays the application folder, opening it as a file fails,
        /// and the same error path is taken.
        /// </summary>
        private bool InitInputInfo(string lang)
        {
            try
            {
                string configFile = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                // Chooses the catalogue file name and a title prefix by company type.
                if (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX)
                {
                    configFile += "motorcondition.scfg";
                    this.Text = "ZALTENIX-" + this.Text;
                }
                else if (Global.g_nCompanyType == (int)INIT_COMPANY.RENNETIA)
                {
                    configFile += "motorcondition-RENNETIA.scfg";
                    this.Text = "RENNETIA-" + this.Text;
                }
                else if (Global.g_nCompanyType == (int)INIT_COMPANY.JALVONOR)
                {
                    configFile += "motorcondition-JALVONOR.scfg";
                    this.Text = "JALVONOR-" + this.Text;
                }
                else if (Global.g_nCompanyType == (int)INIT_COMPANY.HONEYWELL)
                {
                    configFile += "motorcondition-Honeywell.scfg";
                    this.Text = "Honeywell-" + this.Text;
                }
                // FileShare.ReadWrite lets the file open even while another process holds it open
                // for writing.
                using (FileStream fStream = new FileStream(configFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    List<byte> bList = new List<byte>();

                    StreamReader streamReader = new StreamReader(fStream, Encoding.UTF8);
                    string strLine = streamReader.ReadLine();
                    while (strLine != null)
                    {
                        // Each line holds space-separated hex byte values, and RemoveEmptyEntries
                        // drops the gaps. Each token is parsed as one byte and XORed with 0x68,
                        // and the bytes are collected in file order; for example the token 6A
                        // gives 0x6A ^ 0x68 = 0x02. A token above FF, or one with a non-hex
                        // character, throws and ends in the catch.
                        string[] strArray = strLine.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < strArray.Length; i++)
                        {
                            if (strArray[i] != "")
                            {
                                byte numByte = (byte)(Convert.ToByte(strArray[i], 16) ^ 0x68);
                                bList.Add(numByte);
                            }
                        }
                        strLine = streamReader.ReadLine();
                    }
                    streamReader.Close();
                    streamReader.Dispose();
                    fStream.Close();
                    fStream.Dispose();

                    // The collected bytes are the catalogue XML, read from memory into an
                    // InputInfo.
                    byte[] inputArray = bList.ToArray();

                    Stream xmlMs = new MemoryStream(inputArray);
                    xmlMs.Seek(0, SeekOrigin.Begin);
                    System.Xml.Serialization.XmlSerializer xmlSer = new System.Xml.Serialization.XmlSerializer(typeof(InputInfo));
                    InputInfo iInfo = (InputInfo)xmlSer.Deserialize(xmlMs);
                    xmlMs.Close();
                    xmlMs.Dispose();

                    // Lists used by this form's filters stay in fields; the rest go to Global for
                    // other forms. Every list is built for lang only once, so a language change
                    // takes effect only after a restart.
                    TypeList = iInfo.MotorType.getItemList(lang);
                    VoltageList = iInfo.Voltage.getItemList(lang);
                    PowerList = iInfo.MotorPower.getItemList(lang);
                    FlangeList = iInfo.Flange.getItemList(lang);
                    RatedTorqueList = iInfo.RatedTorque.getItemList(lang);
                    MaxTorqueList = iInfo.MaxTorque.getItemList(lang);
                    RatedSpeedList = iInfo.RatedSpeed.getItemList(lang);
                    MaxSpeedList = iInfo.MaxSpeed.getItemList(lang);
                    InertiaList = iInfo.Inertia.getItemList(lang);
                    EncoderList = iInfo.Encoder.getItemList(lang);
                    ShaftList = iInfo.Shaft.getItemList(lang);
                    BrakeList = iInfo.Nbrake.getItemList(lang);

                    Global.InverterType = iInfo.InverterType.getItemList(lang);
                    Global.PowerLength = iInfo.PowerLength.getItemList(lang);
                    Global.PowerDiameter = iInfo.PowerDiameter.getItemList(lang);
                    Global.PowerMaterial = iInfo.PowerMaterial.getItemList(lang);
                    Global.EncoderLength = iInfo.EncoderLength.getItemList(lang);
                    Global.EncoderMaterial = iInfo.EncoderMaterial.getItemList(lang);
                    Global.EncoderBattery = iInfo.EncoderBattery.getItemList(lang);
                    Global.BreakLength = iInfo.BreakLength.getItemList(lang);
                    Global.BreakMaterial = iInfo.BreakMaterial.getItemList(lang);
                    Global.CanopenCable = iInfo.CanopenCable.getItemList(lang);
                    Global.MechatTwoCable = iInfo.MechatTwoCable.getItemList(lang);
                    Global.EthercatCable = iInfo.EthercatCable.getItemList(lang);
                    Global.MechatThreeCable = iInfo.MechatThreeCable.getItemList(lang);
                    Global.ResistanceList = iInfo.ResistanceList.getItemList(lang);
                    Global.ProfinetCable = iInfo.ProfinetCable.getItemList(lang);
                    Global.MotorOption = iInfo.MotorOption.getItemList(lang);
                    // Motor, inverter and resistor data are shared as deserialised objects,
                    // without language conversion.
                    Global.MotorList = iInfo.MotorList.motoritem;
                    Global.InverterList = iInfo.InverterList.inverteritem;
                    Global.DriverList = iInfo.DriverPara.getItemList(lang);
                    Global.ResistorList = iInfo.BrakingResistor.resistoritem;
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Language.GetString("CONFIG_ERROR"), "Error");
                return false;
            }
        }

        /// <summary>
        /// Puts every filter combo back to its full state. InitFindAllInput with index 0 rebuilds
        /// the combos it handles from all motors, while Type, MaxTorque and Shaft are refilled with
        /// every entry of their lookup lists. Each combo then gets its first item. isInit is held
        /// for the whole run so those selections start no searches. hasModify ends false, so a
        /// caller that counts the reset as a change must set it afterwards, as ResetView does.
        /// </summary>
        private void InitInputItem()
        {
            isInit = true;
            // Converts every motor to a motorpara with display names, the same mapping
            // getMotorResult uses, so the combos start with every value in the catalogue.
            List<motorpara> ResultList = new List<motorpara>();
            for (int i = 0; i < Global.MotorList.Count; ++i)
            {
                motoritem obj = Global.MotorList[i];
                motorpara pm = new motorpara();
                pm.id = obj.id;
                pm.name = obj.name;
                pm.voltage = this.getItemName(obj.voltage, VoltageList);
                pm.power = this.getItemName(obj.power, PowerList);
                pm.flange = this.getItemName(obj.flange, FlangeList);
                pm.ratedtorque = this.getItemName(obj.ratedtorque, RatedTorqueList);
                pm.maxtorque = this.getItemName(obj.maxtorque, MaxTorqueList);
                pm.ratedspeed = this.getItemName(obj.ratedspeed, RatedSpeedList);
                pm.maxspeed = this.getItemName(obj.maxspeed, MaxSpeedList);
                pm.current = obj.current;
                pm.maxcurrent = obj.maxcurrent;
                pm.rotaryinertia = obj.rotaryinertia;
                pm.inertia = this.getItemName(obj.inertia, InertiaList);
                pm.encoder = this.getItemName(obj.encoder, EncoderList);
                pm.nbrake = this.getItemName(obj.brake, BrakeList);
                pm.shaft = this.getItemName(obj.shaft, ShaftList);
                pm.shaftspecs = obj.shaftspecs;
                pm.type = this.getItemName(obj.type, TypeList);
                pm.number = obj.number;
                pm.option = obj.option;
                ResultList.Add(pm);
            }
            InitFindAllInput(ResultList, 0);

            Int32 j = 0; 
            TypeCombo.Items.Clear();
            for (j = 0; j < TypeList.Count; ++j)
                TypeCombo.Items.Add(TypeList[j].name);

            // SelectedIndex 0 needs at least one item. For the combos refilled by InitFindAllInput
            // that item is the entry for the id getMotorResult ignores; for Type it is the first
            // TypeList entry.
            TypeCombo.SelectedIndex = 0;
            VoltageCombo.SelectedIndex = 0;
            PowerCombo.SelectedIndex = 0;
            FlangeCombo.SelectedIndex = 0;
            RatedTorqueCombo.SelectedIndex = 0;

            MaxTorqueCombo.Items.Clear();
            for (j = 0; j < MaxTorqueList.Count; ++j)
                MaxTorqueCombo.Items.Add(MaxTorqueList[j].name);

            MaxTorqueCombo.SelectedIndex = 0;
            RatedSpeedCombo.SelectedIndex = 0;
            MaxSpeedCombo.SelectedIndex = 0;
            InertiaCombo.SelectedIndex = 0;
            EncoderCombo.SelectedIndex = 0;

            ShaftCombo.Items.Clear();
            for (j = 0; j < ShaftList.Count; ++j)
                ShaftCombo.Items.Add(ShaftList[j].name);

            ShaftCombo.SelectedIndex = 0;
            BrakeCombo.SelectedIndex = 0;
            isInit = false;
            Global.hasModify = false;
        }

        /// <summary>
        /// Combos are filled before the grid columns are defined; the grid starts with no rows.
        /// </summary>
        private void InitFormView()
        {
            this.InitInputItem();
            this.InitMotorList();
        }

        /// <summary>
        /// Defines the result grid. Twelve text columns at indexes 0 to 11 are filled in this order
        /// by ShowMotorResult. Three image columns follow at 12 (drawing), 13 (download) and 14
        /// (drive selection), which MotorResultGrid_CellClick tests by index, so inserting a column
        /// shifts those numbers.
        /// </summary>
        private void InitMotorList()
        {
            MotorResultGrid.Columns.Clear();
            int Index = MotorResultGrid.Columns.Add("motor", Language.GetString("MOTOR_MODEL"));
            MotorResultGrid.Columns[Index].Width = 155;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para1", Language.GetString("VOLTAGE"));
            MotorResultGrid.Columns[Index].Width = 40;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para2", Language.GetString("MOTOR_POWER"));
            MotorResultGrid.Columns[Index].Width = 50;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para3", Language.GetString("FLANGE"));
            MotorResultGrid.Columns[Index].Width = 40;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para4", Language.GetString("RATED_TORQUE"));
            MotorResultGrid.Columns[Index].Width = 65;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para11", Language.GetString("MAX_TORQUE"));
            MotorResultGrid.Columns[Index].Width = 65;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para5", Language.GetString("RATED_SPEED"));
            MotorResultGrid.Columns[Index].Width = 70;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para6", Language.GetString("MAX_SPEED"));
            MotorResultGrid.Columns[Index].Width = 70;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para7", Language.GetString("ROTARY_INERTIA"));
            MotorResultGrid.Columns[Index].Width = 85;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para8", Language.GetString("ENCODER_TYPE"));
            MotorResultGrid.Columns[Index].Width = 95;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para9", Language.GetString("BREAK_STR"));
            MotorResultGrid.Columns[Index].Width = 60;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            Index = MotorResultGrid.Columns.Add("para10", Language.GetString("SHARF_SPECS"));
            MotorResultGrid.Columns[Index].Width = 75;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewImageColumn icol1 = new DataGridViewImageColumn();
            icol1.Image = Properties.Resources.drawing;
            icol1.Name = "drawing";
            icol1.HeaderText = Language.GetString("VIEW_DRAWING");
            Index = MotorResultGrid.Columns.Add(icol1);
            MotorResultGrid.Columns[Index].Width = 40;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            // The icon cells keep a white background when selected instead of the selection
            // colour.
            MotorResultGrid.Columns[Index].DefaultCellStyle.SelectionBackColor = Color.White;

            DataGridViewImageColumn icol2 = new DataGridViewImageColumn();
            icol2.Image = Properties.Resources.download;
            icol2.Name = "download";
            icol2.HeaderText = Language.GetString("DOWNLOAD");
            Index = MotorResultGrid.Columns.Add(icol2);
            MotorResultGrid.Columns[Index].Width = 40;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            MotorResultGrid.Columns[Index].DefaultCellStyle.SelectionBackColor = Color.White;

            DataGridViewImageColumn icol3 = new DataGridViewImageColumn();
            icol3.Image = Properties.Resources.setting;
            icol3.Name = "inverter";
            icol3.HeaderText = Language.GetString("DRIVE_SELECTION");
            Index = MotorResultGrid.Columns.Add(icol3);
            MotorResultGrid.Columns[Index].Width = 50;
            MotorResultGrid.Columns[Index].SortMode = DataGridViewColumnSortMode.NotSortable;
            MotorResultGrid.Columns[Index].DefaultCellStyle.SelectionBackColor = Color.White;
        }

        /// <summary>
        /// Empties the grid, resets the count in the group box title and restores every combo. The
        /// title must contain '(' because only the text before it is kept: "Motors (12)" becomes
        /// "Motors (0)", and without one Substring gets length -1 and throws. hasModify is set
        /// after InitInputItem, which clears it, so a reset counts as a change.
        /// </summary>
        private void ResetView()
        {
            MotorResultGrid.Rows.Clear();
            string titleText = MotorGroupBox.Text;
            MotorGroupBox.Text = titleText.Substring(0, titleText.IndexOf("(")) + "(" + "0" + ")";
			
            this.InitInputItem();
			Global.hasModify=true;
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            this.ResetView();
        }

        /// <summary>
        /// Position of the entry with the given id, or 0 when none matches, so an unknown id maps
        /// to the first entry.
        /// </summary>
        private int getItemIndex(int id, List<inputitem> itemList)
        {
            int index = 0;
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i].id == id)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Text of the first entry with the given id, or an empty string when none matches.
        /// motorpara fields built from an id missing in its list come out empty, and
        /// InitFindAllInput skips empty names.
        /// </summary>
        private string getItemName(int id, List<inputitem> itemList)
        {
            string text = "";
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i].id == id)
                {
                    text = itemList[i].name;
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// Reverse of getItemName: the id of the first entry whose name equals the text exactly.
        /// When nothing matches, such as an empty combo text, it returns the first entry's id. An
        /// empty list throws on itemList[0].
        /// </summary>
        private int getItemId(string name, List<inputitem> itemList)
        {
            int id = itemList[0].id;
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i].name == name)
                {
                    id = itemList[i].id;
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// Scans Global.MotorList in catalogue order. Each argument either equals its field's
        /// catching id (100 for type through 1200 for brake, as tested below), which lets every
        /// motor pass, or must equal the motor's id exactly. maxtorque and shaft are taken but not
        /// compared. Example: voltage 200 with power set to some id p keeps every motor whose power
        /// field is p, whatever its voltage.
        /// </summary>
        private List<motorpara> getMotorResult(int type, int voltage, int power, int flange,
			int ratedtorque, int maxtorque, int ratedspeed, int maxspeed, int inertia, int encoder, int brake, int shaft)
        {
            List<motorpara> ResultList = new List<motorpara>();
            for (int i = 0; i < Global.MotorList.Count; ++i)
            {
                motoritem obj = Global.MotorList[i];
                if (type != 100 && obj.type != type) continue;

                if (voltage != 200 && obj.voltage != voltage) continue;
                if (power != 300 && obj.power != power) continue;
                if (flange != 400 && obj.flange != flange) continue;
                if (ratedtorque != 500 && obj.ratedtorque != ratedtorque) continue;
                if (ratedspeed != 700 && obj.ratedspeed != ratedspeed) continue;
                if (maxspeed != 800 && obj.maxspeed != maxspeed) continue;
                if (inertia != 900 && obj.inertia != inertia) continue;
                if (encoder != 1000 && obj.encoder != encoder) continue;
                if (brake != 1200 && obj.brake != brake) continue;
                // Ids become display names here; current, maxcurrent, rotaryinertia, shaftspecs,
                // number and option are copied unchanged.
                motorpara pm = new motorpara();
                pm.id = obj.id;
                pm.name = obj.name;
                pm.voltage = this.getItemName(obj.voltage, VoltageList);
                pm.power = this.getItemName(obj.power, PowerList);
                pm.flange = this.getItemName(obj.flange, FlangeList);
                pm.ratedtorque = this.getItemName(obj.ratedtorque, RatedTorqueList);
                pm.maxtorque = this.getItemName(obj.maxtorque, MaxTorqueList);
                pm.ratedspeed = this.getItemName(obj.ratedspeed, RatedSpeedList);
                pm.maxspeed = this.getItemName(obj.maxspeed, MaxSpeedList);
                pm.current = obj.current;
                pm.maxcurrent = obj.maxcurrent;
                pm.rotaryinertia = obj.rotaryinertia;
                pm.inertia = this.getItemName(obj.inertia, InertiaList);
                pm.encoder = this.getItemName(obj.encoder, EncoderList);
                pm.nbrake = this.getItemName(obj.brake, BrakeList);
                pm.shaft = this.getItemName(obj.shaft, ShaftList);
                pm.shaftspecs = obj.shaftspecs;
                pm.type = this.getItemName(obj.type, TypeList);
                pm.number = obj.number;
                pm.option = obj.option;

                ResultList.Add(pm);
            }
            return ResultList;
        }

        /// <summary>
        /// Replaces the grid rows with ResultList and writes its count into the title, with the
        /// same '(' rule as ResetView. An empty list shows NO_MOTOR only when the flag is true, so
        /// searches started by combo changes stay silent. Cell 8 shows the motor's rotaryinertia
        /// text, not the name of its inertia class.
        /// </summary>
        private void ShowMotorResult(List<motorpara> ResultList, bool showJalvonor)
        {
            MotorResultGrid.Rows.Clear();
            string titleText = MotorGroupBox.Text;
            MotorGroupBox.Text = titleText.Substring(0, titleText.IndexOf("(")) + "(" + ResultList.Count + ")";
            if (ResultList.Count == 0)
            {
                if (showJalvonor)
                { MessageBox.Show(Language.GetString("NO_MOTOR"), Language.GetString("TIPS_STR")); }
                return;
            }
            for (int i = 0; i < ResultList.Count; ++i)
            {
                int nIndex = MotorResultGrid.Rows.Add();

                MotorResultGrid.Rows[nIndex].Cells[0].Value = ResultList[i].name;
                MotorResultGrid.Rows[nIndex].Cells[1].Value = ResultList[i].voltage;
                MotorResultGrid.Rows[nIndex].Cells[2].Value = ResultList[i].power;
                MotorResultGrid.Rows[nIndex].Cells[3].Value = ResultList[i].flange;
                MotorResultGrid.Rows[nIndex].Cells[4].Value = ResultList[i].ratedtorque;
                MotorResultGrid.Rows[nIndex].Cells[5].Value = ResultList[i].maxtorque;
                MotorResultGrid.Rows[nIndex].Cells[6].Value = ResultList[i].ratedspeed;
                MotorResultGrid.Rows[nIndex].Cells[7].Value = ResultList[i].maxspeed;
                MotorResultGrid.Rows[nIndex].Cells[8].Value = ResultList[i].rotaryinertia;
                MotorResultGrid.Rows[nIndex].Cells[9].Value = ResultList[i].encoder;
                MotorResultGrid.Rows[nIndex].Cells[10].Value = ResultList[i].nbrake;
                MotorResultGrid.Rows[nIndex].Cells[11].Value = ResultList[i].shaftspecs;
            }
        }

        /// <summary>
        /// Searches with every combo's current id, without the ordered-mode resets of
        /// UpdateAllInput, and shows the result.
        /// </summary>
        private void SearchMotor(bool showJalvonor)
        {
            // Each id comes from the combo text; an unmatched text gives the first list entry's
            // id, as getItemId does.
            int voltage = getItemId(VoltageCombo.Text, VoltageList);
            int power = getItemId(PowerCombo.Text, PowerList);
            int flange = getItemId(FlangeCombo.Text, FlangeList);
            int ratedtorque = getItemId(RatedTorqueCombo.Text, RatedTorqueList);
            int maxtorque = getItemId(MaxTorqueCombo.Text, MaxTorqueList);
            int ratedspeed = getItemId(RatedSpeedCombo.Text, RatedSpeedList);
            int maxspeed = getItemId(MaxSpeedCombo.Text, MaxSpeedList);
            int inertia = getItemId(InertiaCombo.Text, InertiaList);
            int encoder = getItemId(EncoderCombo.Text, EncoderList);
            int brake = getItemId(BrakeCombo.Text, BrakeList);
            int shaft = getItemId(ShaftCombo.Text, ShaftList);
            int type = getItemId(TypeCombo.Text, TypeList);

            List<motorpara> ResultList = getMotorResult(type, voltage, power, flange,
                ratedtorque, maxtorque, ratedspeed, maxspeed, inertia, encoder, brake, shaft);
            ShowMotorResult(ResultList, showJalvonor);
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            this.SearchMotor(true);
        }

        private void ShowResultButton_Click(object sender, EventArgs e)
        {
            SelectionForm formDlg = new SelectionForm();
            formDlg.ShowDialog();
        }

        /// <summary>
        /// Looks up the drive for a motor name taken from the grid. The inverter entry must match
        /// the name exactly, or NO_DRIVER is shown. The motor entry falls back to an empty
        /// motoritem when no name matches. The driver is the first DriverList entry whose name
        /// occurs anywhere in the inverter text, so list order decides between names that contain
        /// each other: for the text "AB-10", an entry "AB-1" listed before "AB-10" is chosen. With
        /// no match, driObj stays a new driverpara.
        /// </summary>
        private void SearchInverter(string motor)
        {
            bool bexist = false;
            inverteritem ivObj = new inverteritem();
            for (int i = 0; i < Global.InverterList.Count; ++i)
            {
                if (Global.InverterList[i].motor == motor)
                {
                    bexist = true;
                    ivObj = Global.InverterList[i];
                    break;
                }
            }
            if (!bexist)
            {
                MessageBox.Show(Language.GetString("NO_DRIVER"), Language.GetString("TIPS_STR"));
                return;
            }

            motoritem motorObj = new motoritem();
            for (int i = 0; i < Global.MotorList.Count; ++i)
            {
                if (Global.MotorList[i].name == motor)
                {
                    motorObj = Global.MotorList[i];
                    break;
                }
            }

            driverpara driObj = new driverpara();
            for (int i = 0; i < Global.DriverList.Count; i++)
            {
                int index = ivObj.inverter.IndexOf(Global.DriverList[i].name);
                if (index != -1)
                {
                    driObj = Global.DriverList[i];
                    break;
                }
            }
            InterverForm formDlg = new InterverForm(true);
            formDlg.SetData(ivObj, motorObj, driObj);
            formDlg.ShowDialog();
        }

        /// <summary>
        /// Builds a shortened file name. It keeps the first four dash-separated parts, drops the
        /// first character of the fourth and every part after it, then appends type. Example:
        /// "A-B-C-D1-E" with ".pdf" gives "A-B-C-1.pdf". Empty parts from doubled dashes are
        /// removed first, and a name with fewer than four parts throws IndexOutOfRangeException.
        /// </summary>
        private string GetMotorName(string motor, string type)
        {
            string[] strArray = motor.Split(new Char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            string text = strArray[0] + "-" + strArray[1] + "-" + strArray[2] + "-" + strArray[3].Substring(1) + type;
            return text;
        }

        /// <summary>
        /// Finds a drawing for a motor name and extension. .stp and .step files always come from
        /// the drawing folder, and PDFs from the folder for the current language. In that folder
        /// the full name is tried first, then GetMotorName's shortened name; if neither exists, the
        /// same two names are tried in the drawing folder. The last candidate is returned even when
        /// missing, so callers check File.Exists themselves. For an appLang not listed, drawingPath
        /// stays empty and the names are relative to the working directory.
        /// </summary>
        private string GetDrawingName(string motor, string type)
        {
            string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            string drawingPath = "";
            if ((type == ".stp") || (type == ".step")) { drawingPath = appPath + "drawing\\"; }
			else
			{
                string lang = Language.appLang;
                if (lang == "zh-CN")
                { drawingPath = appPath + "drawing\\"; }
                else if (lang == "en-US")
                { drawingPath = appPath + "drawing-En\\"; }
                else if (lang == "tr")
                { drawingPath = appPath + "drawing-Tr\\"; }
                else if (lang == "ru")
                { drawingPath = appPath + "drawing-Ru\\"; }
            }

			string fileName = "";
			
			fileName = drawingPath + motor + type;
			if (File.Exists(fileName)) { return fileName; }
			
			fileName = drawingPath + GetMotorName(motor, type);
            if (!File.Exists(fileName)) 
			{ 
				drawingPath = appPath + "drawing\\";
				fileName = drawingPath + motor + type;
				if (File.Exists(fileName)) { return fileName; }
				
				fileName = drawingPath + GetMotorName(motor, type); 
			}

			return fileName;
        }

        /// <summary>
        /// Handles clicks on the three image columns. Header clicks (row -1) and row-header clicks
        /// (column -1) are ignored, and each action reads the motor name from column 0 of the
        /// clicked row.
        /// </summary>
        private void MotorResultGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            if ((rowIndex >= 0) && (columnIndex >= 0))
            {
                // Column 12: opens the PDF drawing with the platform's default program, or shows
                // NO_PDF when none is found.
                if (columnIndex == 12)
                {
                    string motor = MotorResultGrid.Rows[rowIndex].Cells[0].Value.ToString();

                    string downFile = GetDrawingName(motor, ".pdf");
                    if (File.Exists(downFile))
                    {
                        // Mono does not hand a document to the desktop's opener by itself: on Unix
                        // xdg-open is started with the file's platform path.
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                            System.Diagnostics.Process.Start("xdg-open", "\"" + downFile.Replace('\\', '/') + "\"");
                        else
                            System.Diagnostics.Process.Start(downFile);
                    }
                    else
                    {
                        MessageBox.Show(Language.GetString("NO_PDF"), Language.GetString("TIPS_STR"));
                    }
                }
                else if (columnIndex == 13)
                {
                    // Column 13: copies the drawing files into a folder named after the motor
                    // under the chosen path, creating it if needed and overwriting earlier copies.
                    FolderBrowserDialog downDlg = new FolderBrowserDialog();
                    downDlg.Description = Language.GetString("PATH_SELECT");
                    if (downDlg.ShowDialog() == DialogResult.OK)
                    {
                        string motor = MotorResultGrid.Rows[rowIndex].Cells[0].Value.ToString();
                        // The path is joined with backslashes. Copied files keep the full motor
                        // name even when the source was found under the shortened name.
                        string downloadpath = downDlg.SelectedPath + "\\" + motor + "\\";

                        string downFilePdf = GetDrawingName(motor, ".pdf");
                        // .step is preferred. .stp is tried only when no .step file is found, and
                        // ext keeps the extension in use so the copy gets the matching one.
                        string ext = ".step";
                        string downFileStep = GetDrawingName(motor, ext);
                        bool existPdf = false;
                        bool existStep = false;
                        if (File.Exists(downFilePdf)) { existPdf = true; }
                        if (File.Exists(downFileStep)) { existStep = true; }
                        else
                        {
                            ext = ".stp";
                            downFileStep = GetDrawingName(motor, ".stp");
                            if (File.Exists(downFileStep)) { existStep = true; }
                        }
                        if (existPdf || existStep)
                        {
                            if (!Directory.Exists(downloadpath))
                            {
                                Directory.CreateDirectory(downloadpath);
                            }
                            if (existPdf)
                            {
                                File.Copy(downFilePdf, downloadpath + motor + ".pdf", true);
                            }
                            if (existStep)
                            {
                                File.Copy(downFileStep, downloadpath + motor + ext, true);
                            }
                            // The message reports what was copied: both files (DOWNLOAD_OK), only
                            // the PDF (DOWNLOAD_FAILE1), or only the STEP file (DOWNLOAD_FAILE2).
                            // DOWNLOAD_FAILE3 below covers finding neither.
                            if (existPdf && existStep)
                            {
                                MessageBox.Show(Language.GetString("DOWNLOAD_OK"), Language.GetString("TIPS_STR"));
                            }
                            else if (existPdf)
                            {
                                MessageBox.Show(Language.GetString("DOWNLOAD_FAILE1"), Language.GetString("TIPS_STR"));
                            }
                            else
                            {
                                MessageBox.Show(Language.GetString("DOWNLOAD_FAILE2"), Language.GetString("TIPS_STR"));
                            }
                        }
                        else
                        {
                            MessageBox.Show(Language.GetString("DOWNLOAD_FAILE3"), Language.GetString("TIPS_STR"));
                        }
                    }
                }
                else if (columnIndex == 14)
                {
                    // Column 14: shows the drive selection for this motor.
                    string motor = MotorResultGrid.Rows[rowIndex].Cells[0].Value.ToString();
                    SearchInverter(motor);
                }
            }
        }

        /// <summary>
        /// Saves to the open project file, or asks for a name first when none is set. Callers check
        /// Global.hasModify afterwards: only a successful SaveFile clears it, so it stays true when
        /// the dialog is cancelled or writing fails.
        /// </summary>
        private void SaveFileProc(bool showJalvonor)
        {
            if (OpenFile == "")
            {
                SaveFileAs(Language.GetString("SAVE_STR"), showJalvonor);
                return;
            }
            SaveFile(OpenFile, showJalvonor);            
        }

        /// <summary>
        /// hasModify is cleared after ResetView, which sets it, so a new project starts unmodified.
        /// Global.ResultList, which holds the saved selections, is emptied.
        /// </summary>
        private void NewProject()
        {
			OpenFile = "";
			ResetView();
			Global.hasModify = false;
            Global.ResultList.Clear();
        }

        /// <summary>
        /// With unsaved changes, Yes saves first, and the new project starts only if saving cleared
        /// hasModify; No discards the changes.
        /// </summary>
        private void New_Click(object sender, EventArgs e)
        {
            if (Global.hasModify)
            {
                if (DialogResult.Yes == MessageBox.Show(Language.GetString("NEW_PROJECT"), 
                Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    SaveFileProc(false);
                    if (Global.hasModify) { return; }
                }
            }
            NewProject();
        }

        /// <summary>
        /// File layout, read back by Open_Click in the same order: twelve ints (voltage, power,
        /// flange, ratedtorque, maxtorque, ratedspeed, maxspeed, inertia, encoder, brake, shaft,
        /// type), then the count of Global.ResultList, then each selectionitem. The ids come from
        /// combo texts, so a combo whose text matches no entry saves the first entry's id.
        /// FileMode.Create empties an existing file first, so a failure part way leaves it cut
        /// short.
        /// </summary>
        private void SaveFile(string fileName, bool showJalvonor)
        {
		  Stream stream = null;
		  try
		  {
            stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            BinaryFormatter binFormatter = new BinaryFormatter();

            int voltage = getItemId(VoltageCombo.Text, VoltageList);
            int power = getItemId(PowerCombo.Text, PowerList);
            int flange = getItemId(FlangeCombo.Text, FlangeList);
            int ratedtorque = getItemId(RatedTorqueCombo.Text, RatedTorqueList);
            int maxtorque = getItemId(MaxTorqueCombo.Text, MaxTorqueList);
            int ratedspeed = getItemId(RatedSpeedCombo.Text, RatedSpeedList);
            int maxspeed = getItemId(MaxSpeedCombo.Text, MaxSpeedList);
            int inertia = getItemId(InertiaCombo.Text, InertiaList);
            int encoder = getItemId(EncoderCombo.Text, EncoderList);
            int brake = getItemId(BrakeCombo.Text, BrakeList);
            int shaft = getItemId(ShaftCombo.Text, ShaftList);
            int type = getItemId(TypeCombo.Text, TypeList);

            binFormatter.Serialize(stream, voltage);
            binFormatter.Serialize(stream, power);
            binFormatter.Serialize(stream, flange);
            binFormatter.Serialize(stream, ratedtorque);
            binFormatter.Serialize(stream, maxtorque);
            binFormatter.Serialize(stream, ratedspeed);
            binFormatter.Serialize(stream, maxspeed);
            binFormatter.Serialize(stream, inertia);
            binFormatter.Serialize(stream, encoder);
            binFormatter.Serialize(stream, brake);
            binFormatter.Serialize(stream, shaft);
            binFormatter.Serialize(stream, type);
            // The count comes before the items so Open_Click knows how many objects to read.
            binFormatter.Serialize(stream, Global.ResultList.Count);
            for (int i = 0; i < Global.ResultList.Count; ++i)
            {
                binFormatter.Serialize(stream, Global.ResultList[i]);
            }
            stream.Close();

            // Reached only when every write succeeded, which lets callers tell success from
            // failure through hasModify.
            OpenFile = fileName;
            Global.hasModify = false;
            if (showJalvonor)
            { MessageBox.Show(Language.GetString("SAVE_OK"), Language.GetString("TIPS_STR")); }
		  }
		  catch(Exception)
		  {
			// 失败总要提示：新建、打开和退出据此不丢弃未保存的选型
			MessageBox.Show(Language.GetString("SAVE_FAILE"), "Error");
		  }
		  finally
		  {
			// Covers the failure path, where the Close inside the try was not reached.
			if (stream != null) { stream.Close(); }
		  }
        }

        /// <summary>
        /// Cancelling the dialog saves nothing and leaves hasModify and OpenFile as they were.
        /// </summary>
        private void SaveFileAs(string title, bool showJalvonor)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "data(*.sdat)|*.sdat";
            dlg.FilterIndex = 0;
            dlg.RestoreDirectory = true;
            dlg.CreatePrompt = false;
            dlg.Title = title;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveFile(dlg.FileName, showJalvonor);
            }
        }

        private void SaveAs_Click(object sender, EventArgs e)
        {
            SaveFileAs(Language.GetString("SAVEAS_STR"), true);
        }

        /// <summary>
        /// Reads a project written by SaveFile. The saved ids become combo selections by name, and
        /// the search runs again with the saved ids themselves, so the grid matches the saved
        /// filters even where a combo cannot show its value.
        /// </summary>
        private void Open_Click(object sender, EventArgs e)
        {
            if (Global.hasModify)
            {
                // Same save-first rule as New_Click: a cancelled or failed save stops the open.
                if (DialogResult.Yes == MessageBox.Show(Language.GetString("OPEN_FILE"), 
                    Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    SaveFileProc(false);
                    if (Global.hasModify) { return; }
                }
            }

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Language.GetString("SELECT_FILE");
            dlg.Filter = "data(*.sdat)|*.sdat";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Stream stream = null;
                try
                {
                    // Cleared before reading. If reading fails, the catch runs NewProject, so a
                    // partly read file never stays loaded.
                    Global.ResultList.Clear();
                    stream = new FileStream(dlg.FileName, FileMode.Open);
                    BinaryFormatter binFormatter = new BinaryFormatter();
                    // The binder limits which types the file may create; see ProjectFileBinder.
                    binFormatter.Binder = new ProjectFileBinder();

                    int voltage = (int)binFormatter.Deserialize(stream);
                    int power = (int)binFormatter.Deserialize(stream);
                    int flange = (int)binFormatter.Deserialize(stream);
                    int ratedtorque = (int)binFormatter.Deserialize(stream);
                    int maxtorque = (int)binFormatter.Deserialize(stream);
                    int ratedspeed = (int)binFormatter.Deserialize(stream);
                    int maxspeed = (int)binFormatter.Deserialize(stream);
                    int inertia = (int)binFormatter.Deserialize(stream);
                    int encoder = (int)binFormatter.Deserialize(stream);
                    int brake = (int)binFormatter.Deserialize(stream);
                    int shaft = (int)binFormatter.Deserialize(stream);
                    int type = (int)binFormatter.Deserialize(stream);

                    int nCount = (int)binFormatter.Deserialize(stream);
                    for (int i = 0; i < nCount; ++i)
                    {
                        // Each object is cast to selectionitem; a different stored type throws,
                        // and the open fails.
                        selectionitem si = (selectionitem)binFormatter.Deserialize(stream);
                        Global.ResultList.Add(si);
                    }
                    stream.Close();

                    MotorResultGrid.Rows.Clear();
                    string titleText = MotorGroupBox.Text;
                    // The grid is emptied here; the saved search is shown at the end.
                    MotorGroupBox.Text = titleText.Substring(0, titleText.IndexOf("(")) + "(" + "0" + ")";

                    // Mutes UpdateAllInput while the combos are set below. Otherwise each
                    // assignment would search and, in ordered mode, reset the combos after it.
                    isInit = true;

                    string typeName = getItemName(type, TypeList);
                    string voltageName = getItemName(voltage, VoltageList);
                    string powerName = getItemName(power, PowerList);
                    string flangeName = getItemName(flange, FlangeList);
                    string ratedtorqueName = getItemName(ratedtorque, RatedTorqueList);
                    string maxtorqueName = getItemName(maxtorque, MaxTorqueList);
                    string ratedspeedName = getItemName(ratedspeed, RatedSpeedList);
                    string maxspeedName = getItemName(maxspeed, MaxSpeedList);
                    string inertiaName = getItemName(inertia, InertiaList);
                    string encoderName = getItemName(encoder, EncoderList);
                    string brakeName = getItemName(brake, BrakeList);
                    string shaftName = getItemName(shaft, ShaftList);
                    List<motorpara> ResultList = getMotorResult(type, voltage, power, flange,
                        ratedtorque, maxtorque, ratedspeed, maxspeed, inertia, encoder, brake, shaft);

                    // Items.IndexOf returns -1 when the saved name is not among the combo's
                    // current items, which leaves that combo with no selection.
                    TypeCombo.SelectedIndex = TypeCombo.Items.IndexOf(typeName);
                    VoltageCombo.SelectedIndex = VoltageCombo.Items.IndexOf(voltageName);
                    PowerCombo.SelectedIndex = PowerCombo.Items.IndexOf(powerName);
                    FlangeCombo.SelectedIndex = FlangeCombo.Items.IndexOf(flangeName);
                    RatedTorqueCombo.SelectedIndex = RatedTorqueCombo.Items.IndexOf(ratedtorqueName);
                    MaxTorqueCombo.SelectedIndex = MaxTorqueCombo.Items.IndexOf(maxtorqueName);
                    RatedSpeedCombo.SelectedIndex = RatedSpeedCombo.Items.IndexOf(ratedspeedName);
                    MaxSpeedCombo.SelectedIndex = MaxSpeedCombo.Items.IndexOf(maxspeedName);
                    InertiaCombo.SelectedIndex = InertiaCombo.Items.IndexOf(inertiaName);
                    EncoderCombo.SelectedIndex = EncoderCombo.Items.IndexOf(encoderName);
                    BrakeCombo.SelectedIndex = BrakeCombo.Items.IndexOf(brakeName);
                    ShaftCombo.SelectedIndex = ShaftCombo.Items.IndexOf(shaftName);
                    isInit = false;
                    Global.hasModify = false;
                    OpenFile = dlg.FileName;

                    // The false flag keeps an empty result silent; the success message follows it.
                    this.ShowMotorResult(ResultList, false);
                    MessageBox.Show(Language.GetString("OPEN_FILE_OK"), Language.GetString("TIPS_STR"));
                }
                catch (Exception)
                {
                    this.NewProject();
                    MessageBox.Show(Language.GetString("OPEN_FILE_FAILE"), "Error");
                }
                finally
                {
                    // Covers the failure path, where the Close inside the try was not reached.
                    if (stream != null) { stream.Close(); }
                }
            }
        }

        /// <summary>
        /// A project file holds only these types; any other type in a file from elsewhere fails
        /// the open before an object of it is made.
        /// </summary>
        sealed class ProjectFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Type.GetType returns null for a name it cannot load, and null is not in this array
            /// either, so unloadable names are refused the same way as unlisted types. A new field
            /// type in selectionitem or otherselection must be added here, or project files
            /// containing it will fail to open.
            /// </summary>
            static readonly Type[] allowed = { typeof(int), typeof(selectionitem), typeof(otherselection),
                typeof(List<otherselection>), typeof(otherselection[]) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (Array.IndexOf(allowed, type) < 0)
                {
                    throw new System.Runtime.Serialization.SerializationException(typeName);
                }
                return type;
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            SaveFileProc(true);
        }

        /// <summary>
        /// Application.Exit raises FormClosing, so the save prompt there still applies.
        /// </summary>
        private void Exist_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Yes saves, and the close is cancelled while hasModify is still true (dialog cancelled or
        /// save failed); No closes without saving.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.hasModify)
            {
                if (DialogResult.Yes == MessageBox.Show(Language.GetString("EXIT_SAVE"), 
                    Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    SaveFileProc(false);
                    // 未能保存时不退出
                    e.Cancel = Global.hasModify;
                    return;
                }
            }
        }

        /// <summary>
        /// Parses a power label to watts for sorting. Case is ignored, and KW is tested before W
        /// because every KW text also contains W: "0.4kW" gives 400 and "750W" gives 750. Text
        /// before the unit that does not parse gives 0, as does a label with neither unit.
        /// </summary>
        private float GetPowerVal(string str)
        {
            str = str.ToUpper();
            float fVal = 0;
            int nIndex = str.IndexOf("KW");
            if (nIndex != -1)
            {
                str = str.Substring(0, nIndex);
                float.TryParse(str, out fVal);
                fVal *= 1000;
            }
            else
            {
                nIndex = str.IndexOf("W");
                if (nIndex != -1)
                {
                    str = str.Substring(0, nIndex);
                    float.TryParse(str, out fVal);
                }
            }
            return fVal;
        }

        /// <summary>
        /// Parses the number before R/MIN in any case: "3000r/min" gives 3000, and a label without
        /// the unit gives 0. Unlike the other parsers it uses Convert.ToInt32, so a prefix that is
        /// not an integer, such as "1500.5", throws FormatException.
        /// </summary>
        private int GetSpeedVal(string str)
        {
            str = str.ToUpper();
            int nVal = 0;
            int nIndex = str.IndexOf("R/MIN");
            if (nIndex != -1)
            {
                str = str.Substring(0, nIndex);
                nVal = Convert.ToInt32(str);
            }
            return nVal;
        }

        /// <summary>
        /// Parses the number before the first capital N: "1.27Nm" gives 1.27. Case is not changed,
        /// so a lower-case n is not found and the result is 0, as it is for text that does not
        /// parse.
        /// </summary>
        private float GetTorqueVal(string str)
        {
            float fVal = 0;
            int nIndex = str.IndexOf("N");
            if (nIndex != -1)
            {
                str = str.Substring(0, nIndex);
                float.TryParse(str, out fVal);
            }
            return fVal;
        }

        /// <summary>
        /// Refills the combos after position nIndex (voltage 2, power 3, flange 4, rated torque 5,
        /// rated speed 7, max speed 8, inertia 9, encoder 10, brake 12) from the motors in
        /// ResultList; nIndex 0 refills them all. Each refilled combo gets the catching-id entry
        /// first, then each distinct non-empty value in the results. Type, max torque and shaft are
        /// not touched here. Clearing Items drops the selection, so callers must select an item
        /// afterwards.
        /// </summary>
        private void InitFindAllInput(List<motorpara> ResultList, int nIndex)
        {
            if (nIndex < 2)
            {
                VoltageCombo.Items.Clear();
                VoltageCombo.Items.Add(getItemName(200, VoltageList));
            }
            if (nIndex < 3)
            {
                PowerCombo.Items.Clear();
                PowerCombo.Items.Add(getItemName(300, PowerList));
            }
            if (nIndex < 4)
            {
                FlangeCombo.Items.Clear();
                FlangeCombo.Items.Add(getItemName(400, FlangeList));
            }
            if (nIndex < 5)
            {
                RatedTorqueCombo.Items.Clear();
                RatedTorqueCombo.Items.Add(getItemName(500, RatedTorqueList));
            }
            if (nIndex < 7)
            {
                RatedSpeedCombo.Items.Clear();
                RatedSpeedCombo.Items.Add(getItemName(700, RatedSpeedList));
            }
            if (nIndex < 8)
            {
                MaxSpeedCombo.Items.Clear();
                MaxSpeedCombo.Items.Add(getItemName(800, MaxSpeedList));
            }
            if (nIndex < 9)
            {
                InertiaCombo.Items.Clear();
                InertiaCombo.Items.Add(getItemName(900, InertiaList));
            }
            if (nIndex < 10)
            {
                EncoderCombo.Items.Clear();
                EncoderCombo.Items.Add(getItemName(1000, EncoderList));
            }
            if (nIndex < 12)
            {
                BrakeCombo.Items.Clear();
                BrakeCombo.Items.Add(getItemName(1200, BrakeList));
            }
            // Values are deduplicated by Items.IndexOf on the display text. Voltage, flange,
            // inertia, encoder and brake keep the order in which motors appear; rated torque, both
            // speeds and power are kept in ascending numeric order.
            for (int i = 0; i < ResultList.Count; ++i)
            {
                motorpara pm = ResultList[i];
                if (nIndex < 2 && VoltageCombo.Items.IndexOf(pm.voltage) == -1 && pm.voltage != "") { VoltageCombo.Items.Add(pm.voltage); }
                if (nIndex < 4 && FlangeCombo.Items.IndexOf(pm.flange) == -1 && pm.flange != "") { FlangeCombo.Items.Add(pm.flange); }
                if (nIndex < 5 && RatedTorqueCombo.Items.IndexOf(pm.ratedtorque) == -1 && pm.ratedtorque != "")
                {
                    // Sorted insert after the entry at index 0: nInsIndex moves past each item
                    // with a smaller value and stops at the first equal or larger one. Example:
                    // with items any, 1.27Nm, 3.18Nm and a new 2.39Nm, 2.39 > 1.27 gives 2, then
                    // 2.39 <= 3.18 stops, so the new item goes in at 2.
                    int nInsIndex = 1;
                    float fVal = GetTorqueVal(pm.ratedtorque);
                    for (int j = 1; j < RatedTorqueCombo.Items.Count; ++j)
                    {
                        float fVal2 = GetTorqueVal(RatedTorqueCombo.Items[j].ToString());
                        if (fVal <= fVal2) { break; }
                        nInsIndex = j + 1;
                    }
                    RatedTorqueCombo.Items.Insert(nInsIndex, pm.ratedtorque);
                }
                if (nIndex < 7 && RatedSpeedCombo.Items.IndexOf(pm.ratedspeed) == -1 && pm.ratedspeed != "")
                {
                    int nInsIndex = 1;
                    int nVal = GetSpeedVal(pm.ratedspeed);
                    for (int j = 1; j < RatedSpeedCombo.Items.Count; ++j)
                    {
                        int nVal2 = GetSpeedVal(RatedSpeedCombo.Items[j].ToString());
                        if (nVal <= nVal2) { break; }
                        nInsIndex = j + 1;
                    }
                    RatedSpeedCombo.Items.Insert(nInsIndex, pm.ratedspeed);
                }
                if (nIndex < 8 && MaxSpeedCombo.Items.IndexOf(pm.maxspeed) == -1 && pm.maxspeed != "")
                {
                    int nInsIndex = 1;
                    int nVal = GetSpeedVal(pm.maxspeed);
                    for (int j = 1; j < MaxSpeedCombo.Items.Count; ++j)
                    {
                        int nVal2 = GetSpeedVal(MaxSpeedCombo.Items[j].ToString());
                        if (nVal <= nVal2) { break; }
                        nInsIndex = j + 1;
                    }
                    MaxSpeedCombo.Items.Insert(nInsIndex, pm.maxspeed);
                }
                if (nIndex < 9 && InertiaCombo.Items.IndexOf(pm.inertia) == -1 && pm.inertia != "") { InertiaCombo.Items.Add(pm.inertia); }
                if (nIndex < 10 && EncoderCombo.Items.IndexOf(pm.encoder) == -1 && pm.encoder != "") { EncoderCombo.Items.Add(pm.encoder); }
                if (nIndex < 12 && BrakeCombo.Items.IndexOf(pm.nbrake) == -1 && pm.nbrake != "") { BrakeCombo.Items.Add(pm.nbrake); }

                if (nIndex < 3 && PowerCombo.Items.IndexOf(pm.power) == -1 && pm.power != "")
                {
                    int nInsIndex = 1;
                    float fVal = GetPowerVal(pm.power);
                    for (int j = 1; j < PowerCombo.Items.Count; ++j)
                    {
                        float fVal2 = GetPowerVal(PowerCombo.Items[j].ToString());
                        if (fVal <= fVal2) { break; }
                        nInsIndex = j + 1;
                    }
                    PowerCombo.Items.Insert(nInsIndex, pm.power);
                }
            }
        }

        /// <summary>
        /// Runs when the combo at position nIndex changes (type 1 through brake 12, as passed by
        /// the handlers below). It marks the project modified, reads every combo's id, searches and
        /// shows the result. In free mode (selectType "0") every selection filters as it stands. In
        /// ordered mode, each combo after nIndex is set back to its catching entry before the
        /// search, so only the changed combo and those before it filter; afterwards those later
        /// combos are refilled from the matches. isInit mutes the events its own changes raise.
        /// </summary>
        private void UpdateAllInput(int nIndex)
        {
            if (isInit) { return; }
            isInit = true;
            Global.hasModify = true;

            int type = getItemId(TypeCombo.Text, TypeList);
            int voltage = getItemId(VoltageCombo.Text, VoltageList);
            int power = getItemId(PowerCombo.Text, PowerList);
            int flange = getItemId(FlangeCombo.Text, FlangeList);
            int ratedtorque = getItemId(RatedTorqueCombo.Text, RatedTorqueList);
            int maxtorque = getItemId(MaxTorqueCombo.Text, MaxTorqueList);
            int ratedspeed = getItemId(RatedSpeedCombo.Text, RatedSpeedList);
            int maxspeed = getItemId(MaxSpeedCombo.Text, MaxSpeedList);
            int inertia = getItemId(InertiaCombo.Text, InertiaList);
            int encoder = getItemId(EncoderCombo.Text, EncoderList);
            int shaft = getItemId(ShaftCombo.Text, ShaftList);
            int brake = getItemId(BrakeCombo.Text, BrakeList);

            // Example in ordered mode: changing flange (4) keeps type, voltage and power, resets
            // rated torque through brake, and searches on the first four.
            if (Language.selectType != "0")
            {
                if (nIndex < 2)
                {
                    voltage = 200;
                    VoltageCombo.SelectedIndex = 0;
                }
                if (nIndex < 3)
                {
                    power = 300;
                    PowerCombo.SelectedIndex = 0;
                }
                if (nIndex < 4)
                {
                    flange = 400;
                    FlangeCombo.SelectedIndex = 0;
                }
                if (nIndex < 5)
                {
                    ratedtorque = 500;
                    RatedTorqueCombo.SelectedIndex = 0;
                }
                if (nIndex < 6)
                {
                    maxtorque = 600;
                    MaxTorqueCombo.SelectedIndex = 0;
                }
                if (nIndex < 7)
                {
                    ratedspeed = 700;
                    RatedSpeedCombo.SelectedIndex = 0;
                }
                if (nIndex < 8)
                {
                    maxspeed = 800;
                    MaxSpeedCombo.SelectedIndex = 0;
                }
                if (nIndex < 9)
                {
                    inertia = 900;
                    InertiaCombo.SelectedIndex = 0;
                }
                if (nIndex < 10)
                {
                    encoder = 1000;
                    EncoderCombo.SelectedIndex = 0;
                }
                if (nIndex < 11)
                {
                    shaft = 1100;
                    ShaftCombo.SelectedIndex = 0;
                }
                if (nIndex < 12)
                {
                    brake = 1200;
                    BrakeCombo.SelectedIndex = 0;
                }
            }

            List<motorpara> ResultList = getMotorResult(type, voltage, power, flange,
                ratedtorque, maxtorque, ratedspeed, maxspeed, inertia, encoder, brake, shaft);
            this.ShowMotorResult(ResultList, false);

            if (Language.selectType != "0")
            {
                // Refilling clears the later combos, so their first entry is selected again. Max
                // torque and shaft are also set to index 0 but keep their full lists.
                InitFindAllInput(ResultList, nIndex);

                if (nIndex < 2) { VoltageCombo.SelectedIndex = 0; }
                if (nIndex < 3) { PowerCombo.SelectedIndex = 0; }
                if (nIndex < 4) { FlangeCombo.SelectedIndex = 0; }
                if (nIndex < 5) { RatedTorqueCombo.SelectedIndex = 0; }
                if (nIndex < 6) { MaxTorqueCombo.SelectedIndex = 0; }
                if (nIndex < 7) { RatedSpeedCombo.SelectedIndex = 0; }
                if (nIndex < 8) { MaxSpeedCombo.SelectedIndex = 0; }
                if (nIndex < 9) { InertiaCombo.SelectedIndex = 0; }
                if (nIndex < 10) { EncoderCombo.SelectedIndex = 0; }
                if (nIndex < 11) { ShaftCombo.SelectedIndex = 0; }
                if (nIndex < 12) { BrakeCombo.SelectedIndex = 0; }
            }

            isInit = false;

            MotorResultGrid.Focus(); //焦点放到Grid上，从而隐藏选择框
        }

        private void TypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(1);
        }

        private void VoltageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(2);
        }

        private void PowerCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(3);
        }

        private void FlangeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(4);
        }

        private void RatedTorqueCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(5);
        }

        /// <summary>
        /// No search runs when max torque changes; its value is read only when another combo
        /// changes or the project is saved.
        /// </summary>
        private void MaxTorqueCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void RatedSpeedCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(7);
        }

        private void MaxSpeedCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(8);
        }

        private void InertiaCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(9);
        }

        private void EncoderCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(10);
        }

        /// <summary>
        /// No search runs when shaft changes; its value is read only when another combo changes or
        /// the project is saved.
        /// </summary>
        private void ShaftCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void BrakeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateAllInput(12);
        }

        /// <summary>
        /// Yes exits and relaunches the application so the stored language is loaded; FormClosing
        /// runs on the exit and may still ask to save. No leaves the current texts in place until
        /// the next start, though the menu ticks already show the new language.
        /// </summary>
        private void RestartApp()
        {
            if (DialogResult.Yes == MessageBox.Show(Language.GetString("CHANGE_LANGUAGE"),
                Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                System.Windows.Forms.Application.Exit();
                System.Windows.Forms.Application.Restart();
            }
        }

        /// <summary>
        /// Compares with Language.lastLang and moves the ticks only when SetDefaultLanguage reports
        /// success; the other language items follow the same pattern.
        /// </summary>
        private void ChineseButton_Click(object sender, EventArgs e)
        {
            if (Language.lastLang != "zh-CN")
            {
                if (Language.SetDefaultLanguage("zh-CN"))
                {
                    ChineseButton.Checked = true; EnglishButton.Checked = false; TurkishButton.Checked = false; RussianButton.Checked = false;
                    this.RestartApp();
                }
            }
        }

        private void EnglishButton_Click(object sender, EventArgs e)
        {
            if (Language.lastLang != "en-US")
            {
                if (Language.SetDefaultLanguage("en-US"))
                {
                    ChineseButton.Checked = false; EnglishButton.Checked = true; TurkishButton.Checked = false; RussianButton.Checked = false;
                    this.RestartApp();
                }
            }
        }

        /// <summary>
        /// Substring search for modelText in each motor name, after the name is upper-cased;
        /// modelText itself is used as given. Matches keep catalogue order and are converted the
        /// same way as getMotorResult's results.
        /// </summary>
        private List<motorpara> getMotorByModel(string modelText)
        {
            List<motorpara> ResultList = new List<motorpara>();
            for (int i = 0; i < Global.MotorList.Count; ++i)
            {
                motoritem mItem = Global.MotorList[i];
                string searchStr = mItem.name.ToUpper();
                if (searchStr.IndexOf(modelText) != -1)
                {
                    motorpara obj = new motorpara();
                    obj.id = mItem.id;
                    obj.name = mItem.name;
                    obj.voltage = this.getItemName(mItem.voltage, VoltageList);
                    obj.power = this.getItemName(mItem.power, PowerList);
                    obj.flange = this.getItemName(mItem.flange, FlangeList);
                    obj.ratedtorque = this.getItemName(mItem.ratedtorque, RatedTorqueList);
                    obj.maxtorque = this.getItemName(mItem.maxtorque, MaxTorqueList);
                    obj.ratedspeed = this.getItemName(mItem.ratedspeed, RatedSpeedList);
                    obj.maxspeed = this.getItemName(mItem.maxspeed, MaxSpeedList);
                    obj.current = mItem.current;
                    obj.maxcurrent = mItem.maxcurrent;
                    obj.rotaryinertia = mItem.rotaryinertia;
                    obj.inertia = this.getItemName(mItem.inertia, InertiaList);
                    obj.encoder = this.getItemName(mItem.encoder, EncoderList);
                    obj.nbrake = this.getItemName(mItem.brake, BrakeList);
                    obj.shaft = this.getItemName(mItem.shaft, ShaftList);
                    obj.shaftspecs = mItem.shaftspecs;
                    obj.type = this.getItemName(mItem.type, TypeList);
                    obj.number = mItem.number;
                    obj.option = mItem.option;
                    ResultList.Add(obj);
                }
            }
            return ResultList;
        }

        /// <summary>
        /// A cancelled dialog or empty text leaves the grid as it was. Otherwise the matches
        /// replace the grid, and an empty result shows NO_MOTOR.
        /// </summary>
        private void SearchModel_Click(object sender, EventArgs e)
        {
            MotorModelText formDlg = new MotorModelText();
            formDlg.ShowDialog();
            if (formDlg.DialogResult == DialogResult.OK)
            {
                if (formDlg.MotorText != "")
                {
                    List<motorpara> ResultList = this.getMotorByModel(formDlg.MotorText);
                    ShowMotorResult(ResultList, true);
                }
            }
        }

        /// <summary>
        /// Stores the currency setting and updates the ticks; nothing on this form is recalculated.
        /// </summary>
        private void RmbButton_Click(object sender, EventArgs e)
        {
            if (Language.currency != "RMB")
            {
                Language.SetDefaultCurrency("RMB");
                RmbButton.Checked = true;
                UsdButton.Checked = false;
            }
        }

        private void UsdButton_Click(object sender, EventArgs e)
        {
            if (Language.currency != "USD")
            {
                Language.SetDefaultCurrency("USD");
                RmbButton.Checked = false;
                UsdButton.Checked = true;
            }
        }

        private void TurkishButton_Click(object sender, EventArgs e)
        {
            if (Language.lastLang != "tr")
            {
                if (Language.SetDefaultLanguage("tr"))
                {
                    ChineseButton.Checked = false; EnglishButton.Checked = false; TurkishButton.Checked = true; RussianButton.Checked = false;
                    this.RestartApp();
                }
            }
        }

        /// <summary>
        /// Switches to free mode, stored through SetDefaultSelectType, and resets the combos and
        /// the grid so that combos narrowed in ordered mode get their full lists back.
        /// </summary>
        private void DisorderButton_Click(object sender, EventArgs e)
        {
            if (Language.selectType != "0")
            {
                Language.SetDefaultSelectType("0");
                DisorderButton.Checked = true;
                OrderButton.Checked = false;
			  ResetView();
            }
        }

        private void OrderButton_Click(object sender, EventArgs e)
        {
            if (Language.selectType != "1")
            {
                Language.SetDefaultSelectType("1");
                DisorderButton.Checked = false;
                OrderButton.Checked = true;
			  ResetView();
            }
        }

        private void RussianButton_Click(object sender, EventArgs e)
        {
            if (Language.lastLang != "ru")
            {
                if (Language.SetDefaultLanguage("ru"))
                {
                    ChineseButton.Checked = false; EnglishButton.Checked = false; TurkishButton.Checked = false; RussianButton.Checked = true;
                    this.RestartApp();
                }
            }
        }

        /// <summary>
        /// The update check runs once the window is visible, so its prompt appears over the main
        /// form.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.UpgradeSoft();
        }

        /// <summary>
        /// Offers an update only when Upgrade\UpgradeSoft.exe exists in the application folder, the
        /// version query returns data, and the reported version differs from the string written
        /// below. Accepting starts the updater without exiting this application.
        /// </summary>
        void UpgradeSoft()
        {
            string fileName = AppDomain.CurrentDomain.BaseDirectory;
            fileName = Path.Combine(fileName, "Upgrade", "UpgradeSoft.exe");
            if (File.Exists(fileName) == false) { return; }

            UpgradeInfo upgradeInfo = UpgradeFun.GetLastVersion(Language.serverUrl, "ServoSelection");
            if (upgradeInfo == null) { return; }

            if (upgradeInfo.version == "1.2.8") { return; }

            if (MessageBox.Show(Language.GetString("NEWVERSION"), Language.GetString("TIPS_STR"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes) { return; }

            // The updater gets language=2052 for zh-CN and language=1033 for every other language.
            string param = "language=1033";
            if (Language.appLang == "zh-CN") { param = "language=2052"; }

            System.Diagnostics.Process.Start(fileName, param);
        }
    }
}
