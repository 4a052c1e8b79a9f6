/*
 * Edits one selection entry held in curItem: a motor, a drive, power, encoder and brake cables,
 * and a grid of extra rows, each with a count and a note. A caller constructs the form, calls one
 * SetData overload to fill curItem and the semicolon-separated candidate strings, then shows it;
 * the Load handler turns that state into control contents. Dropdown handlers rewrite single fields
 * inside the model codes through GetType, whose rules depend on Global.g_nCompanyType, and push a
 * power-cable length or material on to the encoder and brake cables. InvAdd_Click copies counts
 * and notes back, checks them and, when adding, appends curItem to Global.ResultList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace ServoSelection
{
    /// <summary>
    /// Form state is curItem plus the m_str candidate strings, and most handlers read and write
    /// both. Handlers raised while Load fills the controls may therefore already change curItem.
    /// </summary>
    public class InterverForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The entry under edit. SetData(selectionitem) replaces it with the caller's item, while
        /// SetData(inverteritem, ...) fills fields of the instance created here. Handlers rewrite
        /// its name fields as dropdowns change, and InvAdd_Click writes counts and notes into it
        /// before it is stored or handed back.
        /// </summary>
        public selectionitem curItem = new selectionitem();
        /// <summary>
        /// Upper bound for every count. It equals the Maximum given to the five NumericUpDown
        /// controls in InitializeComponent. The TextChanged handlers cap at it because assigning a
        /// Value above Maximum makes NumericUpDown throw ArgumentOutOfRangeException, and
        /// OtherCableList_CellEndEdit applies the same cap to grid counts. Keep the two in step if
        /// either changes.
        /// </summary>
        int maxNum = 999999;
        /// <summary>
        /// True for a new entry, false when editing. It picks the InvAdd caption and decides
        /// whether InvAdd_Click appends curItem to Global.ResultList. It also decides whether
        /// LoadPowerPara records the code's diameter field in curItem.defDia.
        /// </summary>
        bool isAdd = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox EncoderNote;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.NumericUpDown EncoderNumeric;
        private System.Windows.Forms.ComboBox EncoderBattery;
        private System.Windows.Forms.ComboBox EncoderMaterial;
        private System.Windows.Forms.TextBox EncoderNum;
        private System.Windows.Forms.Button InvAdd;
        private System.Windows.Forms.ComboBox EncoderLen;
        private System.Windows.Forms.TextBox EncoderName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label DiameterLabel;
        private System.Windows.Forms.TextBox PowerNote;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown PowerNumeric;
        private System.Windows.Forms.Label BreakTip;
        private System.Windows.Forms.TextBox BreakNote;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.NumericUpDown BreakNumeric;
        private System.Windows.Forms.ComboBox BreakMaterial;
        private System.Windows.Forms.ComboBox BreakLen;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.DataGridView OtherCableList;
        private System.Windows.Forms.TextBox BreakNum;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox BreakName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox PowerDiameter;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox PowerMaterial;
        private System.Windows.Forms.ComboBox PowerLen;
        private System.Windows.Forms.TextBox PowerNum;
        private System.Windows.Forms.TextBox PowerName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox SelectionName;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox InvNote;
        private System.Windows.Forms.TextBox MotorNote;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox MotorMaxCurrent;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox DriverMaxCurrent;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox DriverRatedCurrent;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox DriverRatedVoltage;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown InvNumeric;
        private System.Windows.Forms.ComboBox InvType;
        private System.Windows.Forms.TextBox InvNum;
        private System.Windows.Forms.TextBox InvName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox MotorRatedCurrent;
        private System.Windows.Forms.NumericUpDown MotorNumeric;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox MotorNum;
        private System.Windows.Forms.TextBox MotorName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button InvCancel;
        private System.Windows.Forms.ComboBox cbInvName;
        /// <summary>
        /// Full semicolon-separated list of drive names. LoadInvPara fills cbInvName from it, while
        /// curItem.invname holds the single chosen entry.
        /// </summary>
        private string m_strInvName = "";
        /// <summary>
        /// Raw power-cable value, possibly a semicolon list. LoadPowerPara reads it to choose a tip
        /// when curItem.powername is empty. LoadInvPara picks the entry at the chosen drive's list
        /// position.
        /// </summary>
        private string m_strPowerName = "";
        /// <summary>
        /// Raw brake-cable value. The literal "hide" hides the whole brake group in LoadBreakPara,
        /// and a value containing "mm²" is shown in the tip instead of being used as a cable code.
        /// </summary>
        private string m_strBreakName = "";
        /// <summary>
        /// Semicolon list of option numbers. LoadOtherCable matches each one against
        /// Global.MotorOption[].number to seed the grid.
        /// </summary>
        private string m_strMotorOption = "";
        /// <summary>
        /// When non-empty, LoadEncoderPara keeps only the encoder-length items whose key occurs in
        /// this string as a substring; an empty string turns the filter off.
        /// </summary>
        private string m_strEncoderLen = "";
        /// <summary>
        /// When non-empty, LoadEncoderPara keeps only the EncoderMaterial items whose first
        /// character occurs in this string; an empty string turns the filter off.
        /// </summary>
        private string m_strEncoderBattery = "";
        /// <summary>
        /// Motor power as text. ResistorButton_Click compares it with resistor model strings for
        /// one drive type.
        /// </summary>
        private string m_strPower = "";
        /// <summary>
        /// Semicolon list that PowerMaterial_SelectedIndexChanged reads at the material's selected
        /// index. The chosen entry is written into the power code through GetType(1, 3, ...).
        /// </summary>
        private string m_strPowerType = "";
        /// <summary>
        /// Full encoder-cable value, possibly a semicolon list. LoadInvPara takes the entry at the
        /// chosen drive's list position.
        /// </summary>
        private string m_strEncoderName = "";
        private Label PowerTip;
        private Button ResistorButton;

        /// <summary>
        /// additem is true for a new entry. A SetData overload still has to run before the form is
        /// shown, because the Load handler reads curItem and the m_str fields.
        /// </summary>
        public InterverForm(bool additem)
        {
            isAdd = additem;
            InitializeComponent();
        }

        /// <summary>
        /// components is disposed only when disposing is true. The child controls are released
        /// through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. resources.ApplyResources sets the localized text, position and size of
        /// each control from the form's resource file, and the control events are wired here. The
        /// five spinners get Maximum 999999 to match maxNum. The code boxes and the current and
        /// voltage boxes are read-only, so only handlers change them. InvCancel closes the dialog
        /// with DialogResult.Cancel. cbInvName is not a DropDownList; cbInvName_KeyPress blocks
        /// typing in it instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterverForm));
            this.EncoderNote = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.EncoderNumeric = new System.Windows.Forms.NumericUpDown();
            this.EncoderBattery = new System.Windows.Forms.ComboBox();
            this.EncoderMaterial = new System.Windows.Forms.ComboBox();
            this.EncoderNum = new System.Windows.Forms.TextBox();
            this.InvAdd = new System.Windows.Forms.Button();
            this.EncoderLen = new System.Windows.Forms.ComboBox();
            this.EncoderName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.DiameterLabel = new System.Windows.Forms.Label();
            this.PowerNote = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.PowerNumeric = new System.Windows.Forms.NumericUpDown();
            this.BreakTip = new System.Windows.Forms.Label();
            this.BreakNote = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.BreakNumeric = new System.Windows.Forms.NumericUpDown();
            this.BreakMaterial = new System.Windows.Forms.ComboBox();
            this.BreakLen = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.OtherCableList = new System.Windows.Forms.DataGridView();
            this.BreakNum = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.BreakName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.PowerDiameter = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.PowerTip = new System.Windows.Forms.Label();
            this.PowerMaterial = new System.Windows.Forms.ComboBox();
            this.PowerLen = new System.Windows.Forms.ComboBox();
            this.PowerNum = new System.Windows.Forms.TextBox();
            this.PowerName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.SelectionName = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.InvNote = new System.Windows.Forms.TextBox();
            this.MotorNote = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.MotorMaxCurrent = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ResistorButton = new System.Windows.Forms.Button();
            this.cbInvName = new System.Windows.Forms.ComboBox();
            this.DriverMaxCurrent = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.DriverRatedCurrent = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.DriverRatedVoltage = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.InvNumeric = new System.Windows.Forms.NumericUpDown();
            this.InvType = new System.Windows.Forms.ComboBox();
            this.InvNum = new System.Windows.Forms.TextBox();
            this.InvName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.MotorRatedCurrent = new System.Windows.Forms.TextBox();
            this.MotorNumeric = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MotorNum = new System.Windows.Forms.TextBox();
            this.MotorName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.InvCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.EncoderNumeric)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PowerNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreakNumeric)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OtherCableList)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InvNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MotorNumeric)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // EncoderNote
            // 
            resources.ApplyResources(this.EncoderNote, "EncoderNote");
            this.EncoderNote.Name = "EncoderNote";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // EncoderNumeric
            // 
            resources.ApplyResources(this.EncoderNumeric, "EncoderNumeric");
            this.EncoderNumeric.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.EncoderNumeric.Name = "EncoderNumeric";
            this.EncoderNumeric.ValueChanged += new System.EventHandler(this.EncoderNumeric_ValueChanged);
            // 
            // EncoderBattery
            // 
            resources.ApplyResources(this.EncoderBattery, "EncoderBattery");
            this.EncoderBattery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderBattery.FormattingEnabled = true;
            this.EncoderBattery.Name = "EncoderBattery";
            this.EncoderBattery.SelectedIndexChanged += new System.EventHandler(this.EncoderBattery_SelectedIndexChanged);
            // 
            // EncoderMaterial
            // 
            resources.ApplyResources(this.EncoderMaterial, "EncoderMaterial");
            this.EncoderMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderMaterial.FormattingEnabled = true;
            this.EncoderMaterial.Name = "EncoderMaterial";
            this.EncoderMaterial.SelectedIndexChanged += new System.EventHandler(this.EncoderMaterial_SelectedIndexChanged);
            // 
            // EncoderNum
            // 
            resources.ApplyResources(this.EncoderNum, "EncoderNum");
            this.EncoderNum.Name = "EncoderNum";
            this.EncoderNum.TextChanged += new System.EventHandler(this.EncoderNum_TextChanged);
            this.EncoderNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EncoderNum_KeyPress);
            // 
            // InvAdd
            // 
            resources.ApplyResources(this.InvAdd, "InvAdd");
            this.InvAdd.Name = "InvAdd";
            this.InvAdd.UseVisualStyleBackColor = true;
            this.InvAdd.Click += new System.EventHandler(this.InvAdd_Click);
            // 
            // EncoderLen
            // 
            resources.ApplyResources(this.EncoderLen, "EncoderLen");
            this.EncoderLen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderLen.FormattingEnabled = true;
            this.EncoderLen.Name = "EncoderLen";
            this.EncoderLen.SelectedIndexChanged += new System.EventHandler(this.EncoderLen_SelectedIndexChanged);
            // 
            // EncoderName
            // 
            resources.ApplyResources(this.EncoderName, "EncoderName");
            this.EncoderName.Name = "EncoderName";
            this.EncoderName.ReadOnly = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // DiameterLabel
            // 
            resources.ApplyResources(this.DiameterLabel, "DiameterLabel");
            this.DiameterLabel.Name = "DiameterLabel";
            // 
            // PowerNote
            // 
            resources.ApplyResources(this.PowerNote, "PowerNote");
            this.PowerNote.Name = "PowerNote";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.EncoderNote);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.EncoderNumeric);
            this.groupBox4.Controls.Add(this.EncoderBattery);
            this.groupBox4.Controls.Add(this.EncoderMaterial);
            this.groupBox4.Controls.Add(this.EncoderLen);
            this.groupBox4.Controls.Add(this.EncoderNum);
            this.groupBox4.Controls.Add(this.EncoderName);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // PowerNumeric
            // 
            resources.ApplyResources(this.PowerNumeric, "PowerNumeric");
            this.PowerNumeric.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.PowerNumeric.Name = "PowerNumeric";
            this.PowerNumeric.ValueChanged += new System.EventHandler(this.PowerNumeric_ValueChanged);
            // 
            // BreakTip
            // 
            resources.ApplyResources(this.BreakTip, "BreakTip");
            this.BreakTip.ForeColor = System.Drawing.Color.Red;
            this.BreakTip.Name = "BreakTip";
            // 
            // BreakNote
            // 
            resources.ApplyResources(this.BreakNote, "BreakNote");
            this.BreakNote.Name = "BreakNote";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // BreakNumeric
            // 
            resources.ApplyResources(this.BreakNumeric, "BreakNumeric");
            this.BreakNumeric.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.BreakNumeric.Name = "BreakNumeric";
            this.BreakNumeric.ValueChanged += new System.EventHandler(this.BreakNumeric_ValueChanged);
            // 
            // BreakMaterial
            // 
            resources.ApplyResources(this.BreakMaterial, "BreakMaterial");
            this.BreakMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BreakMaterial.FormattingEnabled = true;
            this.BreakMaterial.Name = "BreakMaterial";
            this.BreakMaterial.SelectedIndexChanged += new System.EventHandler(this.BreakMaterial_SelectedIndexChanged);
            // 
            // BreakLen
            // 
            resources.ApplyResources(this.BreakLen, "BreakLen");
            this.BreakLen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BreakLen.FormattingEnabled = true;
            this.BreakLen.Name = "BreakLen";
            this.BreakLen.SelectedIndexChanged += new System.EventHandler(this.BreakLen_SelectedIndexChanged);
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Controls.Add(this.OtherCableList);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // OtherCableList
            // 
            resources.ApplyResources(this.OtherCableList, "OtherCableList");
            this.OtherCableList.AllowUserToAddRows = false;
            this.OtherCableList.AllowUserToDeleteRows = false;
            this.OtherCableList.AllowUserToResizeRows = false;
            this.OtherCableList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.OtherCableList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.OtherCableList.MultiSelect = false;
            this.OtherCableList.Name = "OtherCableList";
            this.OtherCableList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.OtherCableList.RowTemplate.Height = 23;
            this.OtherCableList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.OtherCableList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OtherCableList_CellEndEdit);
            this.OtherCableList.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OtherCableList_EditingControlShowing);
            // 
            // BreakNum
            // 
            resources.ApplyResources(this.BreakNum, "BreakNum");
            this.BreakNum.Name = "BreakNum";
            this.BreakNum.TextChanged += new System.EventHandler(this.BreakNum_TextChanged);
            this.BreakNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BreakNum_KeyPress);
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.BreakTip);
            this.groupBox5.Controls.Add(this.BreakNote);
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.BreakNumeric);
            this.groupBox5.Controls.Add(this.BreakMaterial);
            this.groupBox5.Controls.Add(this.BreakLen);
            this.groupBox5.Controls.Add(this.BreakNum);
            this.groupBox5.Controls.Add(this.BreakName);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // BreakName
            // 
            resources.ApplyResources(this.BreakName, "BreakName");
            this.BreakName.Name = "BreakName";
            this.BreakName.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // PowerDiameter
            // 
            resources.ApplyResources(this.PowerDiameter, "PowerDiameter");
            this.PowerDiameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerDiameter.FormattingEnabled = true;
            this.PowerDiameter.Name = "PowerDiameter";
            this.PowerDiameter.SelectedIndexChanged += new System.EventHandler(this.PowerDiameter_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.PowerTip);
            this.groupBox3.Controls.Add(this.PowerDiameter);
            this.groupBox3.Controls.Add(this.DiameterLabel);
            this.groupBox3.Controls.Add(this.PowerNote);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.PowerNumeric);
            this.groupBox3.Controls.Add(this.PowerMaterial);
            this.groupBox3.Controls.Add(this.PowerLen);
            this.groupBox3.Controls.Add(this.PowerNum);
            this.groupBox3.Controls.Add(this.PowerName);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // PowerTip
            // 
            resources.ApplyResources(this.PowerTip, "PowerTip");
            this.PowerTip.ForeColor = System.Drawing.Color.Red;
            this.PowerTip.Name = "PowerTip";
            // 
            // PowerMaterial
            // 
            resources.ApplyResources(this.PowerMaterial, "PowerMaterial");
            this.PowerMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerMaterial.FormattingEnabled = true;
            this.PowerMaterial.Name = "PowerMaterial";
            this.PowerMaterial.SelectedIndexChanged += new System.EventHandler(this.PowerMaterial_SelectedIndexChanged);
            // 
            // PowerLen
            // 
            resources.ApplyResources(this.PowerLen, "PowerLen");
            this.PowerLen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerLen.FormattingEnabled = true;
            this.PowerLen.Name = "PowerLen";
            this.PowerLen.SelectedIndexChanged += new System.EventHandler(this.PowerLen_SelectedIndexChanged);
            // 
            // PowerNum
            // 
            resources.ApplyResources(this.PowerNum, "PowerNum");
            this.PowerNum.Name = "PowerNum";
            this.PowerNum.TextChanged += new System.EventHandler(this.PowerNum_TextChanged);
            this.PowerNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PowerNum_KeyPress);
            // 
            // PowerName
            // 
            resources.ApplyResources(this.PowerName, "PowerName");
            this.PowerName.Name = "PowerName";
            this.PowerName.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // SelectionName
            // 
            resources.ApplyResources(this.SelectionName, "SelectionName");
            this.SelectionName.BackColor = System.Drawing.SystemColors.Window;
            this.SelectionName.Name = "SelectionName";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // InvNote
            // 
            resources.ApplyResources(this.InvNote, "InvNote");
            this.InvNote.Name = "InvNote";
            // 
            // MotorNote
            // 
            resources.ApplyResources(this.MotorNote, "MotorNote");
            this.MotorNote.Name = "MotorNote";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // MotorMaxCurrent
            // 
            resources.ApplyResources(this.MotorMaxCurrent, "MotorMaxCurrent");
            this.MotorMaxCurrent.Name = "MotorMaxCurrent";
            this.MotorMaxCurrent.ReadOnly = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.ResistorButton);
            this.groupBox2.Controls.Add(this.cbInvName);
            this.groupBox2.Controls.Add(this.InvNote);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.DriverMaxCurrent);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.DriverRatedCurrent);
            this.groupBox2.Controls.Add(this.label26);
            this.groupBox2.Controls.Add(this.DriverRatedVoltage);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.InvNumeric);
            this.groupBox2.Controls.Add(this.InvType);
            this.groupBox2.Controls.Add(this.InvNum);
            this.groupBox2.Controls.Add(this.InvName);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ResistorButton
            // 
            resources.ApplyResources(this.ResistorButton, "ResistorButton");
            this.ResistorButton.Name = "ResistorButton";
            this.ResistorButton.UseVisualStyleBackColor = true;
            this.ResistorButton.Click += new System.EventHandler(this.ResistorButton_Click);
            // 
            // cbInvName
            // 
            resources.ApplyResources(this.cbInvName, "cbInvName");
            this.cbInvName.FormattingEnabled = true;
            this.cbInvName.Name = "cbInvName";
            this.cbInvName.SelectedIndexChanged += new System.EventHandler(this.cbInvName_SelectedIndexChanged);
            this.cbInvName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbInvName_KeyPress);
            // 
            // DriverMaxCurrent
            // 
            resources.ApplyResources(this.DriverMaxCurrent, "DriverMaxCurrent");
            this.DriverMaxCurrent.Name = "DriverMaxCurrent";
            this.DriverMaxCurrent.ReadOnly = true;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // DriverRatedCurrent
            // 
            resources.ApplyResources(this.DriverRatedCurrent, "DriverRatedCurrent");
            this.DriverRatedCurrent.Name = "DriverRatedCurrent";
            this.DriverRatedCurrent.ReadOnly = true;
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // DriverRatedVoltage
            // 
            resources.ApplyResources(this.DriverRatedVoltage, "DriverRatedVoltage");
            this.DriverRatedVoltage.Name = "DriverRatedVoltage";
            this.DriverRatedVoltage.ReadOnly = true;
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // InvNumeric
            // 
            resources.ApplyResources(this.InvNumeric, "InvNumeric");
            this.InvNumeric.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.InvNumeric.Name = "InvNumeric";
            this.InvNumeric.ValueChanged += new System.EventHandler(this.InvNumeric_ValueChanged);
            // 
            // InvType
            // 
            resources.ApplyResources(this.InvType, "InvType");
            this.InvType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InvType.FormattingEnabled = true;
            this.InvType.Name = "InvType";
            this.InvType.SelectedIndexChanged += new System.EventHandler(this.InvType_SelectedIndexChanged);
            // 
            // InvNum
            // 
            resources.ApplyResources(this.InvNum, "InvNum");
            this.InvNum.Name = "InvNum";
            this.InvNum.TextChanged += new System.EventHandler(this.InvNum_TextChanged);
            this.InvNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InvNum_KeyPress);
            // 
            // InvName
            // 
            resources.ApplyResources(this.InvName, "InvName");
            this.InvName.Name = "InvName";
            this.InvName.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MotorRatedCurrent
            // 
            resources.ApplyResources(this.MotorRatedCurrent, "MotorRatedCurrent");
            this.MotorRatedCurrent.Name = "MotorRatedCurrent";
            this.MotorRatedCurrent.ReadOnly = true;
            // 
            // MotorNumeric
            // 
            resources.ApplyResources(this.MotorNumeric, "MotorNumeric");
            this.MotorNumeric.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.MotorNumeric.Name = "MotorNumeric";
            this.MotorNumeric.ValueChanged += new System.EventHandler(this.MotorNumeric_ValueChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.SelectionName);
            this.groupBox1.Controls.Add(this.label30);
            this.groupBox1.Controls.Add(this.MotorNote);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.MotorMaxCurrent);
            this.groupBox1.Controls.Add(this.MotorRatedCurrent);
            this.groupBox1.Controls.Add(this.MotorNumeric);
            this.groupBox1.Controls.Add(this.MotorNum);
            this.groupBox1.Controls.Add(this.MotorName);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // MotorNum
            // 
            resources.ApplyResources(this.MotorNum, "MotorNum");
            this.MotorNum.Name = "MotorNum";
            this.MotorNum.TextChanged += new System.EventHandler(this.MotorNum_TextChanged);
            this.MotorNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MotorNum_KeyPress);
            // 
            // MotorName
            // 
            resources.ApplyResources(this.MotorName, "MotorName");
            this.MotorName.Name = "MotorName";
            this.MotorName.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // InvCancel
            // 
            resources.ApplyResources(this.InvCancel, "InvCancel");
            this.InvCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.InvCancel.Name = "InvCancel";
            this.InvCancel.UseVisualStyleBackColor = true;
            // 
            // InterverForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.InvAdd);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.InvCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InterverForm";
            this.Load += new System.EventHandler(this.InterverForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.EncoderNumeric)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PowerNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BreakNumeric)).EndInit();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OtherCableList)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InvNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MotorNumeric)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Prepares editing of an existing entry. The names start as the item's own trimmed single
        /// values. The first Global.InverterList row whose motor equals the item's motorname then
        /// replaces them with that row's full candidate lists and filters, so the dropdowns offer
        /// alternatives. Without a match, the encoder filters and m_strPowerType keep their earlier
        /// values, empty on a fresh form, which turns filtering off. The selection name and defDia
        /// come from the item unchanged.
        /// </summary>
        public void SetData(selectionitem nItem)
        {
            curItem = nItem;
            m_strInvName = curItem.invname.Trim();
            m_strPowerName = curItem.powername.Trim();
            m_strBreakName = curItem.breakname.Trim();
            m_strEncoderName = curItem.encodername.Trim();
            for (int i=0; i<Global.InverterList.Count; i++)
	        {
		        // Exact, case-sensitive comparison with the untrimmed motor names; the break keeps
		        // the first matching row.
		        if(Global.InverterList[i].motor==curItem.motorname)
		        {
                    m_strInvName = Global.InverterList[i].inverter.Trim();
                    m_strPowerName = Global.InverterList[i].power.Trim();
                    m_strBreakName = Global.InverterList[i].nbreak.Trim();
                    m_strEncoderName = Global.InverterList[i].encoder.Trim();
                    m_strEncoderLen = Global.InverterList[i].encoderLen;
                    m_strEncoderBattery = Global.InverterList[i].encoderBattery;
                    m_strPowerType = Global.InverterList[i].powerType;
                    break;
		        }	        
	        }
            for (int i=0; i<Global.MotorList.Count; i++)
            {
                // The same first-match rule gives the motor's option numbers and power.
                // LoadOtherCable reads the option numbers and ResistorButton_Click reads the
                // power.
                if (Global.MotorList[i].name == curItem.motorname)
                {
                    m_strMotorOption = Global.MotorList[i].option.Trim();
                    m_strPower = Global.MotorList[i].power.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Prepares a new entry from a pairing row, the motor and a driver parameter row. Each name
        /// field may be a semicolon list: the whole list goes into an m_str field for the
        /// dropdowns, and only the first entry goes into curItem. Example: inverter "A;B" leaves
        /// m_strInvName "A;B" and curItem.invname "A". A value made only of separators, such as
        /// ";;", splits into nothing, so the trimmed raw text is used as it is.
        /// </summary>
        public void SetData(inverteritem nItem, motoritem motor, driverpara driver)
        {
            m_strInvName = nItem.inverter.Trim();
            string strInvName = m_strInvName;

            string[] aArray;
            aArray = m_strInvName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (aArray.Length > 0)
            {
                strInvName = aArray[0];
            }
            curItem.invname = strInvName;
            m_strPowerName = nItem.power.Trim();
            string strPowerName = m_strPowerName;
            aArray = m_strPowerName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (aArray.Length > 0)
            {
                strPowerName = aArray[0];
            }
            // The length test applies to the first entry only. A 6-character value leaves
            // curItem.powername empty, and LoadPowerPara then explains m_strPowerName in PowerTip
            // instead of offering lists.
            if (strPowerName.Length < 10)
            {
                // 型号过短, 不显示电力电缆
                strPowerName = "";
            }
            curItem.powername = strPowerName;
            m_strBreakName = nItem.nbreak.Trim();
            string strBreakName = m_strBreakName;
            // The brake value is trimmed but not split on ';', so both tests see the whole string.
            // Both clear curItem.breakname, while m_strBreakName keeps the raw text for
            // LoadBreakPara.
            if (strBreakName.IndexOf("mm²") != -1)
            {
                // 仅给出线径时不显示制动电缆
                strBreakName = "";
            }
            if (strBreakName == "hide")
            {
                // 隐藏制动电缆
                strBreakName = "";
            }
            curItem.breakname = strBreakName;
            m_strMotorOption = motor.option.Trim();
            m_strPower = motor.power.ToString();
            // Finds the first free default name: the localized base followed by 1, 2, 3 and so on,
            // until no Global.ResultList entry has exactly that selctionname. With base1 and base3
            // taken, base2 is used; with base1 and base2 taken, base3 is used.
            string changeName = Language.GetString("SELECTION_STR");
            int i = 1;
            while (true)
            {
                string checkName = changeName + Convert.ToString(i);
                bool bFind = false;
                for (int j = 0; j < Global.ResultList.Count; j++)
                {
                    if (Global.ResultList[j].selctionname == checkName)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    curItem.selctionname = checkName;
                    break;
                }
                i++;
            }
            // Cleared here. LoadPowerPara sets it from the power code because isAdd is true on
            // this path.
            curItem.defDia = "";
            curItem.motorcorrent = motor.current;
            curItem.motormaxcorrent = motor.maxcurrent;
            curItem.motorname = nItem.motor.Trim();
            curItem.invparaid = driver.id;
            // strInvName is reused here to hold the first encoder entry, not a drive name.
            m_strEncoderName = nItem.encoder.Trim();
            strInvName = m_strEncoderName;
            aArray = m_strEncoderName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (aArray.Length > 0)
            {
                strInvName = aArray[0];
            }
            curItem.encodername = strInvName;
            // The encoder filters and the power-type list come from the pairing row.
            // SetData(selectionitem) takes them from Global.InverterList instead.
            m_strEncoderLen = nItem.encoderLen;
            m_strEncoderBattery = nItem.encoderBattery;
            m_strPowerType = nItem.powerType;
        }

        #region 初始化
        /// <summary>
        /// The order matters. InitMotorList creates the grid columns that LoadOtherCable, called
        /// from LoadInvPara, fills. LoadInvPara(false) lists the drives without swapping cables.
        /// LoadPowerPara then builds the power lists, LoadEncoderPara rebuilds the encoder lists
        /// already built inside LoadInvPara, and LoadBreakPara comes last. Setting SelectedIndex or
        /// Value here raises the change handlers, which leave curItem alone when the selected entry
        /// already matches its code.
        /// </summary>
        private void InterverForm_Load(object sender, System.EventArgs e)
        {
            InitMotorList();
            LoadTextPara();
            LoadMotorPara();
            LoadInvPara(false);
            LoadPowerPara();
            LoadEncoderPara();
            LoadBreakPara();
        }

        /// <summary>
        /// The caption is the localized ADD_STR or MODIFY_STR, chosen by isAdd. The driver ratings
        /// come from the first Global.DriverList row whose id equals curItem.invparaid; with no
        /// match, the three driver boxes keep their designer text.
        /// </summary>
        private void LoadTextPara()
        {
            if (isAdd)
            {
                InvAdd.Text = Language.GetString("ADD_STR");
            }
            else
            {
                InvAdd.Text = Language.GetString("MODIFY_STR");
            }            
            SelectionName.Text = curItem.selctionname;
            MotorRatedCurrent.Text = curItem.motorcorrent;
            MotorMaxCurrent.Text = curItem.motormaxcorrent;
            for (int i=0; i<Global.DriverList.Count; i++)
            {
                if(curItem.invparaid==Global.DriverList[i].id)
                {
                    DriverRatedVoltage.Text = Global.DriverList[i].ratedvoltage;
                    DriverRatedCurrent.Text = Global.DriverList[i].ratedcurrent;
                    DriverMaxCurrent.Text = Global.DriverList[i].maxcurrent;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills the brake-cable group. An empty curItem.breakname disables the group, forces the
        /// brake count to zero and shows a tip chosen from the raw m_strBreakName. Otherwise the
        /// count, the note and the two lists are loaded and selected from the code. The literal
        /// "hide" in m_strBreakName hides the whole group in either case.
        /// </summary>
        private void LoadBreakPara()
        {
            bool bShowBreakPara = true;
            if (m_strBreakName == "hide")
            {
                bShowBreakPara = false;
            }
            BreakName.Text = curItem.breakname;
            if (curItem.breakname == "")
            {
                // Zeroed so that a cable which cannot be shown adds no count when InvAdd_Click
                // copies BreakNum back.
                curItem.breaknum = 0;
                BreakName.Enabled = false;
                BreakNum.Enabled = false;
                BreakNum.Text = "0";
                BreakNumeric.Value = 0;
                BreakNumeric.Enabled = false;
                BreakLen.Items.Clear();
                BreakLen.Enabled = false;
                BreakMaterial.Items.Clear();
                BreakMaterial.Enabled = false;
                BreakNote.Text = "";
                BreakNote.Enabled = false;
                BreakTip.Text = "";
                // An empty raw value gets BREAK_TIP, and a value containing "mm²" is appended to
                // POWER_TIP2. Any other raw value leaves the tip blank.
                if (m_strBreakName == "")
                {
                    BreakTip.Text = Language.GetString("BREAK_TIP");
                }
                else if (m_strBreakName.IndexOf("mm²") != -1)
                {
                    BreakTip.Text = Language.GetString("POWER_TIP2") + m_strBreakName;
                }
                BreakTip.Visible = bShowBreakPara;
            }
            else
            {
                BreakTip.Visible = false;
                BreakNumeric.Value = Convert.ToDecimal(curItem.breaknum);
                BreakNum.Text = curItem.breaknum.ToString();
                BreakNote.Text = curItem.breaknote;
                // The keys come from GetType(3, ...): the length field and the material letter.
                // The segment-index branch of GetType has no brake fields and returns "", so
                // nothing is selected under that company type.
                string strLen = GetType(3, 0, curItem.breakname);
                string strType = GetType(3, 1, curItem.breakname);

                int selectIndex = -1;
                BreakLen.Items.Clear();
                // Every length row is listed, so the loop index equals the item index. There is no
                // break, so the last row whose key, the text before ':', matches is the one
                // selected. Example: the item "L1:text" has the key "L1".
                for (int i = 0; i < Global.BreakLength.Count; i++)
                {
                    string listItem = Global.BreakLength[i].name;
                    BreakLen.Items.Add(listItem);
                    string listLen = GetLen(listItem);
                    if (listLen == strLen)
                    {
                        selectIndex = i;
                    }
                }
                // Setting the index raises BreakLen_SelectedIndexChanged. Because the item's key
                // equals the code field, the code is left unchanged.
                BreakLen.SelectedIndex = selectIndex;
                selectIndex = -1;
                BreakMaterial.Items.Clear();
                for (int i = 0; i < Global.BreakMaterial.Count; i++)
                {
                    string listItem = Global.BreakMaterial[i].name;
                    BreakMaterial.Items.Add(listItem);
                    // Material rows are matched on their first character only.
                    string listType = listItem.Substring(0, 1);
                    if (listType == strType)
                    {
                        selectIndex = i;
                    }
                }
                BreakMaterial.SelectedIndex = selectIndex;
            }
            // The group and each of its children are set, so a shown group never keeps a child
            // that an earlier call hid.
            groupBox5.Visible = bShowBreakPara;
            label17.Visible = bShowBreakPara;
            BreakName.Visible = bShowBreakPara;
            label18.Visible = bShowBreakPara;
            BreakNum.Visible = bShowBreakPara;
            BreakNumeric.Visible = bShowBreakPara;
            label6.Visible = bShowBreakPara;
            BreakLen.Visible = bShowBreakPara;
            label5.Visible = bShowBreakPara;
            BreakMaterial.Visible = bShowBreakPara;
            label21.Visible = bShowBreakPara;
            BreakNote.Visible = bShowBreakPara;
        }

        /// <summary>
        /// Fills the encoder-cable group in the same pattern as the brake group, but each list
        /// keeps only the rows whose inv text contains the drive type from GetType(0, 0,
        /// curItem.invname). IndexOf("") returns 0, so an empty drive type lets every row through.
        /// </summary>
        private void LoadEncoderPara()
        {
            EncoderName.Text = curItem.encodername;
            if (curItem.encodername == "")
            {
                // Zeroed for the same reason as the brake count: InvAdd_Click copies EncoderNum
                // back.
                curItem.encodernum = 0;
                EncoderName.Enabled = false;
                EncoderNum.Enabled = false;
                EncoderNum.Text = "0";
                EncoderNumeric.Value = 0;
                EncoderNumeric.Enabled = false;
                EncoderLen.Items.Clear();
                EncoderLen.Enabled = false;
                EncoderMaterial.Items.Clear();
                EncoderMaterial.Enabled = false;
                EncoderBattery.Items.Clear();
                EncoderBattery.Enabled = false;
                EncoderNote.Text = "";
                EncoderNote.Enabled = false;
            }
            else
            {
                EncoderNumeric.Value = Convert.ToDecimal(curItem.encodernum);
                EncoderNum.Text = curItem.encodernum.ToString();
                EncoderNote.Text = curItem.encodernote;
                // Three fields of the encoder code, read under the current company-type rules: the
                // length, the battery letter and the material letter.
                string strInvLen = GetType(2, 1, curItem.encodername);
                string strInvBattery = GetType(2, 2, curItem.encodername);
                string strInvMaterial = GetType(2, 3, curItem.encodername);

                int selectIndex = -1;
                EncoderLen.Items.Clear();
                string strInvType = GetType(0, 0, curItem.invname);
                // Items are filtered, so the selection uses Items.Count - 1 rather than the loop
                // index. The last matching row wins.
                for (int i = 0; i < Global.EncoderLength.Count; i++)
                {
                    if (Global.EncoderLength[i].inv.IndexOf(strInvType) != -1)
                    {
                        string listItem = Global.EncoderLength[i].name;
                        string listLen = GetLen(listItem);
                        // m_strEncoderLen is searched as a substring, so a key "5" is also found
                        // inside "15".
                        if (string.IsNullOrEmpty(m_strEncoderLen) || m_strEncoderLen.IndexOf(listLen) != -1)
                        {
                            EncoderLen.Items.Add(listItem);
                            if (listLen == strInvLen)
                            {
                                selectIndex = EncoderLen.Items.Count - 1;
                            }
                        }
                    }
                }
                EncoderLen.SelectedIndex = selectIndex;
                selectIndex = -1;
                EncoderMaterial.Items.Clear();
                for (int i = 0; i < Global.EncoderMaterial.Count; i++)
                {
                    if (Global.EncoderMaterial[i].inv.IndexOf(strInvType) != -1)
                    {
                        string listItem = Global.EncoderMaterial[i].name;
                        string listType = listItem.Substring(0, 1);
                        // The material list is filtered by m_strEncoderBattery, matched on the
                        // material's first character.
                        if (string.IsNullOrEmpty(m_strEncoderBattery) || m_strEncoderBattery.IndexOf(listType) != -1)
                        {
                            EncoderMaterial.Items.Add(listItem);
                            if (listType == strInvMaterial)
                            {
                                selectIndex = EncoderMaterial.Items.Count - 1;
                            }
                        }                        
                    }
                }
                EncoderMaterial.SelectedIndex = selectIndex;
                // Starts at 0 instead of -1, so when no battery row matches, the first listed row
                // is selected. That selection raises EncoderBattery_SelectedIndexChanged, which
                // may rewrite the code to fit that row.
                selectIndex = 0;
                EncoderBattery.Items.Clear();
                // The code's two-digit field, used only for the "N04" and "N06" rows.
                string strOldLen = GetType(2, 0, curItem.encodername);
                for (int i = 0; i < Global.EncoderBattery.Count; i++)
                {
                    if (Global.EncoderBattery[i].inv.IndexOf(strInvType) != -1)
                    {
                        string listItem = Global.EncoderBattery[i].name;
                        // The key is the text before ':'. The keys "N04" and "N06" are compared
                        // with the two-digit field without their leading 'N', and not with the
                        // battery letter. Example: a code field "06" selects the "N06:..." row.
                        string listType = listItem.Substring(0, listItem.IndexOf(":"));
                        EncoderBattery.Items.Add(listItem);

                        if (listType == "N04" || listType == "N06")
                        {
                            listType = listType.Substring(1);
                            if (listType == strOldLen)
                            {
                                selectIndex = EncoderBattery.Items.Count - 1;
                            }
                        }
                        else if (listType == strInvBattery)
                        {
                            selectIndex = EncoderBattery.Items.Count - 1;
                        }
                    }
                }
                // Setting SelectedIndex to 0 on an empty ComboBox throws
                // ArgumentOutOfRangeException, hence the guard.
                if (EncoderBattery.Items.Count > 0)
                {
                    EncoderBattery.SelectedIndex = selectIndex;
                }
            }
        }

        /// <summary>
        /// Returns the length of strName after cutting it at the first '(' and then at the first
        /// '-' found from index 12 on. GetType uses that length minus one as the position of the
        /// power material letter. Example: "P1234-5678ABCD-S(x)" becomes "P1234-5678ABCD-S" and
        /// then "P1234-5678ABCD", length 14, so the letter is 'D' at index 13. If the cut name is
        /// shorter than 12 characters, IndexOf throws and GetType's catch returns "".
        /// </summary>
        private int GetPowerMaterialIndex(string strName)
        {
            // 含括号
            int nFind = strName.IndexOf("(");
            if (nFind != -1)
            {
                strName = strName.Substring(0, nFind);
            }
            // 含屏蔽
            nFind = strName.IndexOf("-", 12);
            if (nFind != -1)
            {
                strName = strName.Substring(0, nFind);
            }
            int nLen = strName.Length;
            return nLen;
        }

        /// <summary>
        /// Fills the power-cable group. An empty curItem.powername disables the group, forces the
        /// count to zero and shows a tip chosen from m_strPowerName. Otherwise lists for the
        /// length, an optional diameter field and the material are built and selected from the
        /// code. In add mode the code's diameter field becomes curItem.defDia, the default that
        /// PowerDiameter_SelectedIndexChanged compares against.
        /// </summary>
        private void LoadPowerPara()
        {
            PowerName.Text = curItem.powername;
            if (curItem.powername == "")
            {
                curItem.powernum = 0;
                PowerName.Enabled = false;
                PowerNum.Enabled = false;
                PowerNum.Text = "0";
                PowerNumeric.Value = 0;
                PowerNumeric.Enabled = false;
                PowerLen.Items.Clear();
                PowerLen.Enabled = false;
                DiameterLabel.Visible = false;
                PowerDiameter.Items.Clear();
                PowerDiameter.Enabled = false;
                PowerDiameter.Visible = false;
                PowerMaterial.Items.Clear();
                PowerMaterial.Enabled = false;
                PowerNote.Text = "";
                PowerNote.Enabled = false;
                PowerTip.Text = "";
                // An empty raw value gives POWER_TIP1, and a value containing "mm²" gives
                // POWER_TIP2 followed by the value. A value ending in 'm' fills POWER_TIP3's
                // placeholder. Anything else leaves the tip empty but visible.
                if (m_strPowerName == "")
                {
                    PowerTip.Text = Language.GetString("POWER_TIP1");
                }
                else if (m_strPowerName.IndexOf("mm²") != -1)
                {
                    PowerTip.Text = Language.GetString("POWER_TIP2") + m_strPowerName;
                }
                else
                {
                    if (m_strPowerName.Substring(m_strPowerName.Length - 1, 1) == "m")
                    {
                        PowerTip.Text = String.Format(Language.GetString("POWER_TIP3"), m_strPowerName);
                    }
                }
                PowerTip.Visible = true;
            }
            else
            {
                PowerTip.Visible = false;
                PowerNumeric.Value = Convert.ToDecimal(curItem.powernum);
                PowerNum.Text = curItem.powernum.ToString();
                PowerNote.Text = curItem.powernote;
                // The power fields: length, diameter field and material letter.
                string strLen = GetType(1, 1, curItem.powername);
                string strDia = GetType(1, 0, curItem.powername);
                // When editing, the defDia stored with the item is kept, so the diameter prompt
                // still compares with the value captured when the entry was added.
                if(isAdd)
                {
                    curItem.defDia = strDia;
                }
                string strType = GetType(1, 2, curItem.powername);

                int selectIndex = -1;
                PowerLen.Items.Clear();
                string strInvType = GetType(0, 0, curItem.invname);
                for (int i = 0; i < Global.PowerLength.Count; i++)
                {
                    if (Global.PowerLength[i].inv.IndexOf(strInvType) != -1)
                    {
                        string listItem = Global.PowerLength[i].name;
                        PowerLen.Items.Add(listItem);
                        string listLen = GetLen(listItem);
                        if (listLen == strLen)
                        {
                            selectIndex = PowerLen.Items.Count -1;
                        }
                    }
                }
                // Selecting the row raises PowerLen_SelectedIndexChanged. With an equal key it
                // changes nothing, so loading does not push lengths to the other cables.
                PowerLen.SelectedIndex = selectIndex;
                PowerDiameter.Items.Clear();
                // The diameter list is shown only when the default field is "250" and the drive
                // type is not the one literal excluded here. It then lists only rows whose key is
                // "250" or "400", and the default row gets the STANDARD_STR suffix. index counts
                // listed rows separately from i because other rows are skipped.
                if (curItem.defDia != "250" || strInvType=="SD100")
                {
                    DiameterLabel.Visible = false;
                    PowerDiameter.Enabled = false;
                    PowerDiameter.Visible = false;
                }
                else
                {
                    int index = 0;
                    selectIndex = -1;
                    for (int i = 0; i < Global.PowerDiameter.Count; i++)
                    {
                        string listItem = Global.PowerDiameter[i].name;
                        string listDia = GetLen(listItem);
                        if (listDia == "250" || listDia == "400")
                        {
                            if (listDia == curItem.defDia)
                            {
                                listItem += Language.GetString("STANDARD_STR");
                            }
                            PowerDiameter.Items.Add(listItem);
                            if (listDia == strDia)
                            {
                                selectIndex = index;
                            }
                            index++;
                        }
                    }
                    PowerDiameter.SelectedIndex = selectIndex;
                }
                selectIndex = -1;
                PowerMaterial.Items.Clear();
                // Material rows are filtered by drive type and matched by first character, as for
                // the encoder.
                for (int i = 0; i < Global.PowerMaterial.Count; i++)
                {
                    if (Global.PowerMaterial[i].inv.IndexOf(strInvType) != -1)
                    {
                        string listItem = Global.PowerMaterial[i].name;
                        PowerMaterial.Items.Add(listItem);
                        string listType = listItem.Substring(0, 1);
                        if (listType == strType)
                        {
                            selectIndex = PowerMaterial.Items.Count - 1;
                        }
                    }
                }
                PowerMaterial.SelectedIndex = selectIndex;
            }
        }

        /// <summary>
        /// Copies the motor fields. Setting MotorNumeric.Value may raise MotorNumeric_ValueChanged,
        /// which also writes MotorNum.Text.
        /// </summary>
        private void LoadMotorPara()
        {
            MotorName.Text = curItem.motorname;
            MotorNumeric.Value = Convert.ToDecimal(curItem.motornum);
            MotorNum.Text = curItem.motornum.ToString();
            MotorNote.Text = curItem.motornote;
        }

        /// <summary>
        /// Reads part of one '-' segment. index selects the segment (-1 for the last), a negative
        /// start counts from the segment's end, and num -1 takes the rest. Example: "AB-CDEF" with
        /// index 1, start -3 and num 3 gives start 1 and the result "DEF". Empty segments are
        /// dropped by the split, so "A--B" has two segments. An empty name or any out-of-range
        /// position returns "".
        /// </summary>
        private string GetInvType(int index, int start, int num, string name)
        {
            try
            {
                if(name=="")
                {
                    return "";
                }
                // 跟据分隔线得到选项是第几项
                string[] aArray = name.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (index == -1)
                {
                    index = aArray.Length - 1;
                }
                if (start < 0)
                {
                    start = aArray[index].Length + start;
                }
                if (num == -1)
                {
                    num = aArray[index].Length - start;
                }
                string strType = aArray[index].Substring(start, num);
                return strType;
            }
            catch(Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Rebuilds oldName with '-' between segments after replacing type.Length characters of
        /// segment index at start; a negative start counts from the segment end. Example: "AB-CDEF"
        /// with index 1, start 0 and type "XY" gives "AB-XYEF". Doubled, leading or trailing dashes
        /// disappear from the result. An index past the last segment returns the name rejoined
        /// without change. Out-of-range positions throw here and are caught in GetType.
        /// </summary>
        private string GetInvName(int index, int start, string type, string oldName)
        {
            string[] aArray = oldName.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            string strName = "";
            for (int i = 0; i < aArray.Length; i++)
            {
                if (i == index)
                {
                    int nTypeLen = type.Length;
                    if (start < 0)
                    {
                        start = aArray[i].Length + start;
                    }
                    strName += aArray[i].Substring(0, start) + type + aArray[i].Substring(start + nTypeLen);
                }
                else
                {
                    strName += aArray[i];
                }
                if (i != aArray.Length - 1)
                {
                    strName += "-";
                }
            }
            return strName;
        }

        /// <summary>
        /// Returns the text before the first ':' only when the ':' is past position 0. "E:xyz"
        /// gives "E", while "xyz" and ":xyz" give "". GetLen differs by returning the whole text
        /// when there is no ':'.
        /// </summary>
        private string GetLeftType(string strName)
        {
            // 查找分隔打头的前面字符串
            string strTemp="";
            int nFind = strName.IndexOf(":");
            if (nFind > 0)
            {
                strTemp = strName.Substring(0, nFind);
            }
            return strTemp;
        }

        /// <summary>
        /// Fills the drive group. bChange is true when cbInvName picked another drive. In that case
        /// the power and encoder cables at the same position in their candidate lists replace the
        /// current ones, and the grid is rebuilt. selectIndex is the position of curItem.invname in
        /// m_strInvName, or -1 when the name is not listed, which skips the cable swap.
        /// </summary>
        private void LoadInvPara(bool bChange)
        {
            int selectIndex = -1;
            cbInvName.Items.Clear();
            string[] aArray = m_strInvName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // There is no break, so with duplicate names the last one wins.
            for (int i = 0; i < aArray.Length; i++)
            {
                cbInvName.Items.Add(aArray[i]);
                if (curItem.invname == aArray[i])
                {
                    selectIndex = i;
                }
            }
            // Text is set even when the name is not in the list, so cbInvName still shows it.
            cbInvName.Text = curItem.invname;
            InvNumeric.Value = Convert.ToDecimal(curItem.invnum);
            InvNum.Text = curItem.invnum.ToString();
            InvNote.Text = curItem.invnote;
            string strInvType = GetType(0, 0, curItem.invname);
            InvType.Items.Clear();
            // A type row is offered when one of its ';'-separated inv values exactly equals the
            // drive type.
            for (int i = 0; i < Global.InverterType.Count; i++)
            {
                bool bFind = false; //是否存在
                string strName = Global.InverterType[i].inv;
                string[] sArray = strName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string se in sArray)
                {
                    if (se == strInvType)
                    {
                        bFind = true; //存在
                        break;
                    }
                }
                if (bFind == true)
                {
                    string listItem = Global.InverterType[i].name;//填充驱动器类型下拉列表
                    InvType.Items.Add(listItem);
                }
            }
            // Called after InvType is filled, because the third company-type branch of GetType
            // checks the bus code against InvType's items and may return "NULL".
            string strInvLeft = GetType(0, 1, curItem.invname);
            int typeIndex = -1;
            // Selects the first type item whose text before ':' equals the drive's bus code. No
            // match leaves InvType unselected.
            for (int i = 0; i < InvType.Items.Count; i++)
            {
                // 对带冒号的名字
                string listItem = GetLeftType(InvType.Items[i].ToString());
                if (listItem == strInvLeft)
                {
                    typeIndex = i;
                    break;
                }
            }
            InvType.SelectedIndex = typeIndex;
            // Only a listed drive name swaps cables; bChange is false during Load.
            if (bChange && selectIndex >= 0)
            {
                // 电力电缆
                if (curItem.powername != "" && m_strPowerName != "" && m_strPowerName.IndexOf("mm²")==-1)
                {
                    aArray = m_strPowerName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aArray.Length > 0)
                    {
                        // Example: with drives "A;B;C", choosing "B" (position 1) against the
                        // power list "P;Q" picks "Q". With "C" chosen, position 2 is past the
                        // list, so "P" is used.
                        int powerIndex = selectIndex;
                        if (powerIndex >= aArray.Length)
                        {
                            powerIndex = 0;
                        }
                        curItem.powername = aArray[powerIndex];
                        LoadPowerPara();
                        // 电力电缆与编码器电缆保持一致
                        string strLen = GetLen(PowerLen.Text);
                        PowerLen_Change(strLen);
                        string strType = PowerMaterial.Text.Substring(0, 1);
                        PowerMaterial_Change(strType);
                    }
                }

                // 编码器电缆
                if (curItem.encodername != "" && m_strEncoderName != "")
                {
                    aArray = m_strEncoderName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aArray.Length > 0)
                    {
                        if (selectIndex >= aArray.Length)
                        {
                            selectIndex = 0;
                        }
                        // selectIndex itself is reset to 0 when the encoder list is shorter; the
                        // later check still treats the call as a change.
                        curItem.encodername = aArray[selectIndex];
                    }
                }
            }
            // Runs in every case. On first load it builds the encoder lists. After a change it
            // rebuilds them for the new encoder code, which clears the selections just pushed,
            // hence the second push below.
            LoadEncoderPara();
            // 换成列表中的编码器电缆后，再与电力电缆保持一致
            if (bChange && selectIndex >= 0 && curItem.powername != "" && PowerMaterial.Text != "")
            {
                PowerLen_Change(GetLen(PowerLen.Text));
                PowerMaterial_Change(PowerMaterial.Text.Substring(0, 1));
            }
            // strInvLeft is the bus code of the current drive name.
            LoadOtherCable(strInvLeft, bChange, strInvType);
        }

        /// <summary>
        /// Builds the five grid columns: serial, name, model, count and note. Later code addresses
        /// cells by position, with column 3 the editable count and column 4 the editable note. The
        /// first three columns are read-only and no column sorts, which keeps the grid rows in the
        /// same order as curItem.otherlist.
        /// </summary>
        private void InitMotorList()
        {
            OtherCableList.Columns.Clear();
            int index = OtherCableList.Columns.Add("number", Language.GetString("SERIAL_NUMBER"));
            OtherCableList.Columns[index].Width = 50;
            OtherCableList.Columns[index].ReadOnly = true;
            OtherCableList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = OtherCableList.Columns.Add("name", Language.GetString("NAME_STR"));
            OtherCableList.Columns[index].Width = 370;
            OtherCableList.Columns[index].ReadOnly = true;
            OtherCableList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = OtherCableList.Columns.Add("model", Language.GetString("MODEL_STR"));
            OtherCableList.Columns[index].Width = 200;
            OtherCableList.Columns[index].ReadOnly = true;
            OtherCableList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = OtherCableList.Columns.Add("count", Language.GetString("QUANTITY_STR"));
            OtherCableList.Columns[index].Width = 60;
            OtherCableList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            index = OtherCableList.Columns.Add("note", Language.GetString("NOTE_STR"));
            OtherCableList.Columns[index].Width = 200;
            OtherCableList.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Appends bus-dependent rows to curItem.otherlist without clearing it. The bus code
        /// selects one Global cable list, and for some codes the match also depends on
        /// Global.g_nCompanyType; an unknown code leaves an empty list. Rows whose inv text
        /// contains the drive type are added with count 0 and an empty note. Resistor rows from
        /// Global.ResistanceList are added for some bus codes, drive types and company types.
        /// </summary>
        private void LoadOtherSelection(string type, string invName)
        {
            List<othercable> OtherCable = new List<othercable>();
            if (type == "E" || type == "ECT")
            {
                OtherCable = Global.EthercatCable;
            }
            else if (type == "S" || type == "C" || type == "CAN")
            {
                OtherCable = Global.CanopenCable;
            }
            else if (type == "M")// Mechatrolink-II
            {
                OtherCable = Global.MechatTwoCable;
            }
            else if (type == "L") // Mechatrolink-III
            {
                OtherCable = Global.MechatThreeCable;
            }
            else if (Global.g_nCompanyType != (int)INIT_COMPANY.RENNETIA && type == "N" || 
                Global.g_nCompanyType == (int)INIT_COMPANY.RENNETIA && type == "P" ||
                Global.g_nCompanyType == (int)INIT_COMPANY.HONEYWELL && type == "PN")
            {
                OtherCable = Global.ProfinetCable;
            }
            for (int i = 0; i < OtherCable.Count; i++)
            {
                if (OtherCable[i].inv.IndexOf(invName) != -1)
                {
                    otherselection data = new otherselection();
                    data.id = OtherCable[i].id;
                    data.name = OtherCable[i].model;
                    data.num = 0;
                    data.note = "";
                    curItem.otherlist.Add(data);
                }
            }

            bool bShow = false;
            // For one company type and three drive types, the resistor rows also depend on the
            // encoder code's battery letter being "D". This is why
            // EncoderBattery_SelectedIndexChanged rebuilds the grid.
            if (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX)
            {
                if (invName == "SD910" || invName == "SD930" || invName == "SD950")
                {
                    string strType = GetType(2, 2, curItem.encodername);
                    if (strType == "D")
                    {
                        bShow = true;
                    }

                }
            }
            // Resistor rows are added for these bus codes, for the battery case above, and for one
            // drive type under each of two company types.
            if (type == "S" || type == "C" || type == "M" || type == "CAN" || bShow ||
                (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX && invName=="SD810") || (Global.g_nCompanyType == (int)INIT_COMPANY.HONEYWELL && invName == "HD810"))
            {
                for (int i = 0; i < Global.ResistanceList.Count; i++)
                {
                    if (Global.ResistanceList[i].inv.IndexOf(invName) != -1)
                    {
                        otherselection data1 = new otherselection();
                        data1.id = Global.ResistanceList[i].id;
                        data1.name = Global.ResistanceList[i].model;
                        data1.num = 0;
                        data1.note = "";
                        curItem.otherlist.Add(data1);
                    }
                }
            }
        }

        /// <summary>
        /// Row i shows list entry i with a 1-based serial. OtherCableList_CellEndEdit relies on
        /// this match between rows and entries.
        /// </summary>
        private void ShowOtherSelection()
        {
            for (int i = 0; i < curItem.otherlist.Count; i++)
            {
                int row = OtherCableList.Rows.Add();
                OtherCableList.Rows[row].Cells[0].Value = i + 1;
                OtherCableList.Rows[row].Cells[1].Value = Global.GetOtherCableName(curItem.otherlist[i].id);
                OtherCableList.Rows[row].Cells[2].Value = curItem.otherlist[i].name;
                OtherCableList.Rows[row].Cells[3].Value = curItem.otherlist[i].num;
                OtherCableList.Rows[row].Cells[4].Value = curItem.otherlist[i].note;
            }
        }

        /// <summary>
        /// Rebuilds the grid rows from curItem.otherlist. With bChange, entries whose id is not a
        /// Global.MotorOption id are removed, walking backwards so that RemoveAt does not skip an
        /// entry; motor options stay. init counts what is left. When it is zero, the options named
        /// in m_strMotorOption are added. Bus rows are added when bChange is set or init is zero,
        /// so reopening a saved entry without a change shows its stored rows and counts.
        /// </summary>
        private void LoadOtherCable(string type, bool bChange, string invName)
        {
            OtherCableList.Rows.Clear();
            if (bChange)
            {
                for (int i = curItem.otherlist.Count - 1; i >= 0; i--)
                {
                    bool bFind = false;
                    for (int j = 0; j < Global.MotorOption.Count; j++)
                    {
                        if (Global.MotorOption[j].id == curItem.otherlist[i].id)
                        {
                            bFind = true;
                            break;
                        }
                    }
                    if (!bFind)
                    {
                        curItem.otherlist.RemoveAt(i);
                    }
                }
            }
            int init = curItem.otherlist.Count;
            if (init == 0 && m_strMotorOption!="")
            {
                string[] aArray;
                aArray = m_strMotorOption.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < aArray.Length; i++)
                {
                    for (int j = 0; j < Global.MotorOption.Count; j++)
                    {
                        // Each option number takes the first matching MotorOption row; numbers
                        // with no matching row are skipped.
                        if (Global.MotorOption[j].number == aArray[i])
                        {
                            otherselection data = new otherselection();
                            data.id = Global.MotorOption[j].id;
                            data.name = Global.MotorOption[j].model;
                            data.num = 0;
                            data.note = "";
                            curItem.otherlist.Add(data);
                            break;
                        }
                    }
                }
            }
            if (bChange || init == 0)
            {
                LoadOtherSelection(type, invName);
            }
            // An empty list disables the grid, since there is nothing to edit.
            if (curItem.otherlist.Count > 0)
            {
                OtherCableList.Enabled = true;
                ShowOtherSelection();
            }
            else
            {
                OtherCableList.Enabled = false;
            }
        }
        #endregion

        #region 数据更新
        #region 电机
        /// <summary>
        /// The spinner and the text box mirror each other. This handler writes the text,
        /// MotorNum_TextChanged writes back the cleaned value, and the exchange stops once both
        /// hold the same number.
        /// </summary>
        private void MotorNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            MotorNum.Text = MotorNumeric.Value.ToString();
        }

        /// <summary>
        /// Lets through only backspace (8) and the digits '0' to '9' (48 to 57), so the TextChanged
        /// handlers see digits when text is typed. Pasted text passes by this filter: ReadNum
        /// reads it.
        /// </summary>
        private void NumKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Setting Handled stops the text box or the grid's editing control from inserting the
            // character.
            if (e.KeyChar != 8) 
            {//如果不是退格键
                if (e.KeyChar < 48 || e.KeyChar > 57)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Reads a typed or pasted count, digits only. A number too long for an int is capped at
        /// maxNum; other text keeps oldNum.
        /// </summary>
        private int ReadNum(string strNum, int oldNum)
        {
            int num;
            // NumberStyles.None rejects signs, spaces and group separators, so "-5" or "1,000"
            // fail here and then fall back to oldNum because they hold non-digits. Leading zeros
            // parse: "007" gives 7.
            if (int.TryParse(strNum, NumberStyles.None, CultureInfo.InvariantCulture, out num))
            {
                return num;
            }
            // All is true for an empty string, so "" would give maxNum. Every caller turns empty
            // text into "0" or 0 before calling.
            return strNum.All(c => c >= '0' && c <= '9') ? maxNum : oldNum;
        }

        private void MotorNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumKeyPress(sender, e);
        }

        /// <summary>
        /// Empty text becomes "0", and that assignment raises this handler once more with "0".
        /// Otherwise the text is parsed, capped and written back in its plain form. Examples:
        /// "0012" becomes "12", "1234567" becomes "999999", and pasted "12a" reverts to the
        /// spinner's current value.
        /// </summary>
        private void MotorNum_TextChanged(object sender, System.EventArgs e)
        {
            if (MotorNum.Text == null || MotorNum.Text == "")
            {
                MotorNumeric.Value = 0;
                MotorNum.Text = "0";
                return;
            }
            int tempNum = ReadNum(MotorNum.Text, (int)MotorNumeric.Value);
            // ReadNum can return values up to int.MaxValue, so the cap has to come before the
            // value is assigned to the spinner.
            if (tempNum > maxNum)
            {
                tempNum = maxNum;
            }
            MotorNumeric.Value = Convert.ToDecimal(tempNum);
            MotorNum.Text = tempNum.ToString();
        }
        #endregion

        #region 驱动器
        /// <summary>
        /// Same mirroring as the motor pair, for the drive count.
        /// </summary>
        private void InvNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            InvNum.Text = InvNumeric.Value.ToString();
        }

        private void InvNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumKeyPress(sender, e);
        }

        /// <summary>
        /// Same cleanup and cap as MotorNum_TextChanged.
        /// </summary>
        private void InvNum_TextChanged(object sender, System.EventArgs e)
        {
            if (InvNum.Text == null || InvNum.Text == "")
            {
                InvNumeric.Value = 0;
                InvNum.Text = "0";
                return;
            }
            int tempNum = ReadNum(InvNum.Text, (int)InvNumeric.Value);
            if (tempNum > maxNum)
            {
                tempNum = maxNum;
            }
            InvNumeric.Value = Convert.ToDecimal(tempNum);
            InvNum.Text = tempNum.ToString();
        }

        /// <summary>
        /// Writes the chosen bus code into the drive name and rebuilds the grid for it.
        /// curItem.invname is set before cbInvName.Text, so if that assignment raises
        /// cbInvName_SelectedIndexChanged, the handler sees equal names and returns without a
        /// reload. Nothing changes when the code already matches, as when LoadInvPara selects the
        /// current type.
        /// </summary>
        private void InvType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strCompName = GetLeftType(InvType.Text);
            string strOldName = GetType(0, 1, curItem.invname);
            if (strOldName != strCompName)
            {
                curItem.invname = GetType(0, 1, curItem.invname, strCompName);
                cbInvName.Text = curItem.invname;
                string strInvType = GetType(0, 0, curItem.invname);
                LoadOtherCable(strCompName, true, strInvType);
            }
        }
        #endregion

        #region 电力电缆
        /// <summary>
        /// In the encoder and brake length lists, selects the first item whose key equals strLen; a
        /// list without a match keeps its selection. The new selections raise those lists'
        /// handlers, which rewrite the encoder and brake codes.
        /// </summary>
        private void PowerLen_Change(string strLen)
        {
            for (int i = 0; i < EncoderLen.Items.Count; i++)
            {
                string listItem = GetLen(EncoderLen.Items[i].ToString());
                if (listItem == strLen)
                {
                    EncoderLen.SelectedIndex = i;
                    break;
                }
            }
            for (int i = 0; i < BreakLen.Items.Count; i++)
            {
                string listItem = GetLen(BreakLen.Items[i].ToString());
                if (listItem == strLen)
                {
                    BreakLen.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the chosen length into the power code's length field and pushes it to the other
        /// cables. Nothing changes when the key already matches.
        /// </summary>
        private void PowerLen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strOldLen = GetType(1, 1, curItem.powername);
            string strLen = GetLen(PowerLen.Text);
            if (strOldLen != strLen)
            {
                curItem.powername = GetType(1, 1, curItem.powername, strLen);
                PowerName.Text = curItem.powername;
                PowerLen_Change(strLen);
            }
        }

        /// <summary>
        /// Same as PowerLen_Change but for the material, matched by first character.
        /// </summary>
        private void PowerMaterial_Change(string strType)
        {
            for (int i = 0; i < EncoderMaterial.Items.Count; i++)
            {
                string listItem = EncoderMaterial.Items[i].ToString().Substring(0, 1);
                if (listItem == strType)
                {
                    EncoderMaterial.SelectedIndex = i;
                    break;
                }
            }
            for (int i = 0; i < BreakMaterial.Items.Count; i++)
            {
                string listItem = BreakMaterial.Items[i].ToString().Substring(0, 1);
                if (listItem == strType)
                {
                    BreakMaterial.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the first character of the chosen material into the power code. index picks the
        /// entry at the same position in m_strPowerType, which is written through GetType(1, 3,
        /// ...); in the first company-type branch that replaces the character at index 11. Example:
        /// m_strPowerType "X;Y" with the second material selected writes "Y".
        /// </summary>
        private void PowerMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = PowerMaterial.SelectedIndex;
            string strType = PowerMaterial.Text.Substring(0, 1);
            string strOldType = GetType(1, 2, curItem.powername);
            if (strOldType != strType)
            {
                curItem.powername = GetType(1, 2, curItem.powername, strType);
                if (!string.IsNullOrEmpty(m_strPowerType))
                {
                    string[] aArray;
                    aArray = m_strPowerType.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (aArray.Length > index)
                    {
                        curItem.powername = GetType(1, 3, curItem.powername, aArray[index]);
                    }
                }
                PowerName.Text = curItem.powername;
                PowerMaterial_Change(strType);
            }
        }

        /// <summary>
        /// Same mirroring as the motor pair, for the power-cable count.
        /// </summary>
        private void PowerNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            PowerNum.Text = PowerNumeric.Value.ToString();
        }

        /// <summary>
        /// Same cleanup and cap as MotorNum_TextChanged.
        /// </summary>
        private void PowerNum_TextChanged(object sender, System.EventArgs e)
        {
            if (PowerNum.Text == null || PowerNum.Text == "")
            {
                PowerNumeric.Value = 0;
                PowerNum.Text = "0";
                return;
            }
            int tempNum = ReadNum(PowerNum.Text, (int)PowerNumeric.Value);
            if (tempNum > maxNum)
            {
                tempNum = maxNum;
            }
            PowerNumeric.Value = Convert.ToDecimal(tempNum);
            PowerNum.Text = tempNum.ToString();
        }

        private void PowerNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumKeyPress(sender, e);
        }
        #endregion

        #region 编码器
        /// <summary>
        /// Same cleanup and cap as MotorNum_TextChanged, for the encoder count.
        /// </summary>
        private void EncoderNum_TextChanged(object sender, System.EventArgs e)
        {
            if (EncoderNum.Text == null || EncoderNum.Text == "")
            {
                EncoderNumeric.Value = 0;
                EncoderNum.Text = "0";
                return;
            }
            int tempNum = ReadNum(EncoderNum.Text, (int)EncoderNumeric.Value);
            if (tempNum > maxNum)
            {
                tempNum = maxNum;
            }
            EncoderNumeric.Value = Convert.ToDecimal(tempNum);
            EncoderNum.Text = tempNum.ToString();
        }

        private void EncoderNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumKeyPress(sender, e);
        }

        /// <summary>
        /// Same mirroring as the motor pair, for the encoder count.
        /// </summary>
        private void EncoderNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            EncoderNum.Text = EncoderNumeric.Value.ToString();
        }
        #endregion

        #region 制动电缆
        /// <summary>
        /// Same cleanup and cap as MotorNum_TextChanged, for the brake count.
        /// </summary>
        private void BreakNum_TextChanged(object sender, System.EventArgs e)
        {
            if (BreakNum.Text == null || BreakNum.Text == "")
            {
                BreakNumeric.Value = 0;
                BreakNum.Text = "0";
                return;
            }
            int tempNum = ReadNum(BreakNum.Text, (int)BreakNumeric.Value);
            if (tempNum > maxNum)
            {
                tempNum = maxNum;
            }
            BreakNumeric.Value = Convert.ToDecimal(tempNum);
            BreakNum.Text = tempNum.ToString();
        }

        private void BreakNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            NumKeyPress(sender, e);
        }

        /// <summary>
        /// Same mirroring as the motor pair, for the brake count.
        /// </summary>
        private void BreakNumeric_ValueChanged(object sender, System.EventArgs e)
        {
            BreakNum.Text = BreakNumeric.Value.ToString();
        }
        #endregion

        #region 编码器电缆
        /// <summary>
        /// Writes the chosen length into the encoder code's length field. Equal keys change
        /// nothing, so a PowerLen_Change that selects the item already chosen leaves the code
        /// alone.
        /// </summary>
        private void EncoderLen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strOldLen = GetType(2, 1, curItem.encodername);
            string strLen = GetLen(EncoderLen.Text);
            if (strOldLen != strLen)
            {
                curItem.encodername = GetType(2, 1, curItem.encodername, strLen);
                EncoderName.Text = curItem.encodername;
            }
        }

        /// <summary>
        /// Writes the material's first character into the encoder code, at the position just before
        /// the first '(' or the end of the name.
        /// </summary>
        private void EncoderMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strType = EncoderMaterial.Text.Substring(0, 1);
            string strOldType = GetType(2, 3, curItem.encodername);
            if (strOldType != strType)
            {
                curItem.encodername = GetType(2, 3, curItem.encodername, strType);
                EncoderName.Text = curItem.encodername;
            }
        }

        /// <summary>
        /// The battery key is the text before ':'. The keys "N04" and "N06" set the two-digit field
        /// of the code's first segment to "04" or "06" and leave the battery letter alone. Other
        /// keys replace the battery letter and then set the two-digit field to "06" for D, B or F,
        /// or to "04" otherwise. Example: switching to "D" from another letter writes "D" and "06".
        /// </summary>
        private void EncoderBattery_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = EncoderBattery.Text.IndexOf(":");
            string strBattery = EncoderBattery.Text.Substring(0, index);
            if (strBattery == "N04" || strBattery == "N06")
            {
                strBattery = strBattery.Substring(1);
                string newName = GetType(2, 0, curItem.encodername, strBattery);
                curItem.encodername = newName;
                EncoderName.Text = newName;
            }
            else
            {
                string strOldBattery = GetType(2, 2, curItem.encodername);
                if (strOldBattery != strBattery)
                {
                    string newName = GetType(2, 2, curItem.encodername, strBattery);
                    // 带电池编码器电缆,不带电池编码器电缆
                    if (strBattery == "D" || strBattery == "B" || strBattery == "F")
                    {
                        newName = GetType(2, 0, newName, "06");
                    }
                    else
                    {
                        newName = GetType(2, 0, newName, "04");
                    }
                    curItem.encodername = newName;
                    EncoderName.Text = newName;
                    // SD910T带编码器看门狗
                    if (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX)
                    {
                        // For these three drive types under one company type, the grid's resistor
                        // rows depend on the battery letter, so the grid is rebuilt with bChange
                        // set.
                        string strInv = GetType(0, 0, curItem.invname);
                        if (strInv == "SD910" || strInv == "SD930" || strInv == "SD950")
                        {
                            string strCompName = GetType(0, 1, curItem.invname);
                            LoadOtherCable(strCompName, true, strInv);
                        }
                    }
                }
            }
        }
        #endregion

        #region 制动电缆
        /// <summary>
        /// The brake length is the first four characters of the code's second segment.
        /// </summary>
        private void BreakLen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strOldLen = GetType(3, 0, curItem.breakname);
            string strLen = GetLen(BreakLen.Text);
            if (strOldLen != strLen)
            {
                curItem.breakname = GetType(3, 0, curItem.breakname, strLen);
                BreakName.Text = curItem.breakname;
            }
        }

        /// <summary>
        /// The brake material is the second character of the code's third segment.
        /// </summary>
        private void BreakMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string strType = BreakMaterial.Text.Substring(0, 1);
            string strOldType = GetType(3, 1, curItem.breakname);
            if (strOldType != strType)
            {
                curItem.breakname = GetType(3, 1, curItem.breakname, strType);
                BreakName.Text = curItem.breakname;
            }
        }
        #endregion

        #region 数据添加
        /// <summary>
        /// Copies the counts and notes into curItem; Convert.ToInt32 reads text that the
        /// TextChanged handlers have reduced to digits. Saving needs at least one positive count
        /// among the five fields or the grid rows; otherwise ADD_FAILED is shown and the dialog
        /// stays open.
        /// </summary>
        private void InvAdd_Click(object sender, System.EventArgs e)
        {
            curItem.selctionname = SelectionName.Text.Trim();
            curItem.motornum = Convert.ToInt32(MotorNum.Text);
            curItem.motornote = MotorNote.Text;
            curItem.invnum = Convert.ToInt32(InvNum.Text);
            curItem.invnote = InvNote.Text;
            curItem.powernum = Convert.ToInt32(PowerNum.Text);
            curItem.powernote = PowerNote.Text;
            curItem.encodernum = Convert.ToInt32(EncoderNum.Text);
            curItem.encodernote = EncoderNote.Text;
            curItem.breaknum = Convert.ToInt32(BreakNum.Text);
            curItem.breaknote = BreakNote.Text;

            bool hasItem = false;
            if (curItem.motornum > 0 || curItem.invnum > 0 || curItem.powernum > 0 || curItem.encodernum > 0 || curItem.breaknum > 0)
            {
                hasItem = true;
            }
            if (!hasItem)
            {
                for (int i = 0; i < curItem.otherlist.Count; i++)
                {
                    if (curItem.otherlist[i].num > 0)
                    {
                        hasItem = true;
                        break;
                    }
                }
            }
            if (!hasItem)
            {
                MessageBox.Show(Language.GetString("ADD_FAILED"), Language.GetString("TIPS_STR"));
                return;
            }

            // The lengths and material letters of the three cables are compared pairwise, and a
            // cable without a code yields "" and is left out. Example: power length "L1", encoder
            // "L1" and brake "" pass, while a brake "L2" brings up the prompt. One drive type
            // skips the check.
            string strPowerLen = GetType(1, 1, curItem.powername);
            string strEncodeLen = GetType(2, 1, curItem.encodername);
            string strBreakLen = GetType(3, 0, curItem.breakname);
            string strPowerType = GetType(1, 2, curItem.powername);
            string strEncodeType = GetType(2, 3, curItem.encodername);
            string strBreakType = GetType(3, 1, curItem.breakname);
            string strInvType = GetType(0, 0, curItem.invname);
            if (strInvType != "SD100")
            {
                if ((strPowerLen != "" && strEncodeLen != "" && strPowerLen != strEncodeLen) ||
                (strPowerLen != "" && strBreakLen != "" && strPowerLen != strBreakLen) ||
                (strEncodeLen != "" && strBreakLen != "" && strEncodeLen != strBreakLen) ||
                (strPowerType != "" && strEncodeType != "" && strPowerType != strEncodeType) ||
                (strPowerType != "" && strBreakType != "" && strPowerType != strBreakType) ||
                (strEncodeType != "" && strBreakType != "" && strEncodeType != strBreakType))
                {
                    // Any answer other than Yes keeps the dialog open with nothing stored.
                    if (MessageBox.Show(Language.GetString("CABLE_DIFFERENT"), Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }
            // Global.hasModify is set in both modes. Only add mode appends curItem to
            // Global.ResultList; edit mode leaves the changes in curItem. ShowDialog returns the
            // OK result to the caller.
            Global.hasModify = true;
            if (isAdd)
            {
                Global.ResultList.Add(curItem);
                MessageBox.Show(Language.GetString("ADD_SUCCEED"), Language.GetString("TIPS_STR"));
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The grid may reuse one editing control across cells, so NumKeyPress is removed first and
        /// attached again only for column 3, the count. Removing a handler that is not attached
        /// does nothing. The note column accepts any key.
        /// </summary>
        private void OtherCableList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.KeyPress -= new KeyPressEventHandler(NumKeyPress);

            if (OtherCableList.CurrentCellAddress.X == 3)
            {
                e.Control.KeyPress += new KeyPressEventHandler(NumKeyPress);
            }
        }

        /// <summary>
        /// The row index equals the curItem.otherlist index because ShowOtherSelection adds rows in
        /// list order and users cannot add, delete or sort rows. Count edits are cleaned with
        /// ReadNum, falling back to the stored count, then capped and written to both the cell and
        /// the list. Note edits are stored as text.
        /// </summary>
        private void OtherCableList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (col == 3)
            {
                string strValue = Convert.ToString(OtherCableList.Rows[row].Cells[col].Value);
                if (strValue == null || strValue == "")
                {
                    strValue = "0";
                }
                int value = ReadNum(strValue, curItem.otherlist[row].num);
                if (value > maxNum)
                {
                    value = maxNum;
                }
                OtherCableList.Rows[row].Cells[col].Value = value;
                curItem.otherlist[row].num = value;
            }
            else if (col == 4)
            {
                string strValue = Convert.ToString(OtherCableList.Rows[row].Cells[col].Value);
                curItem.otherlist[row].note = strValue;
            }
        }

        /// <summary>
        /// Writes the chosen diameter key into the power code's diameter field. A key other than
        /// curItem.defDia asks DIA_DIFFERENT; declining reselects the default row, or row 0 when
        /// none is found, and returns without changing the code. That reselection raises this
        /// handler again, and when the default row was found it passes without a prompt.
        /// </summary>
        private void PowerDiameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strOldDia = GetType(1, 0, curItem.powername);
            string strDia = GetLen(PowerDiameter.Text);
            if (strOldDia != strDia)
            {
                if (strDia != curItem.defDia)
                {
                    if (MessageBox.Show(Language.GetString("DIA_DIFFERENT"), Language.GetString("TIPS_STR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        int selectIndex = 0;
                        for (int i = 0; i < PowerDiameter.Items.Count; i++)
                        {
                            string listLen = GetLen(PowerDiameter.Items[i].ToString());
                            if (listLen == curItem.defDia)
                            {
                                selectIndex = i;
                                break;
                            }
                        }
                        PowerDiameter.SelectedIndex = selectIndex;
                        return;
                    }
                }
                curItem.powername = GetType(1, 0, curItem.powername, strDia);
                PowerName.Text = curItem.powername;
            }
        }

        /// <summary>
        /// Setting Handled drops typed characters, so the drive name changes only through list
        /// selection.
        /// </summary>
        private void cbInvName_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        #endregion
        #endregion
        /// <summary>
        /// The early return avoids a reload when the text was set to the current name, as
        /// InvType_SelectedIndexChanged does. Otherwise the new name is stored and
        /// LoadInvPara(true) swaps the cables and rebuilds the grid.
        /// </summary>
        private void cbInvName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (curItem.invname == cbInvName.Text)
            {
                return;
            }
            curItem.invname = cbInvName.Text;
            LoadInvPara(true);
        }

        /// <summary>
        /// Finds a resistor row and shows ResistorForm for it modally. For one drive type, the
        /// motor power text must equal a row's model exactly. For other drives, the drive name must
        /// start with the model, ignoring case. The first matching row is used, and with none
        /// RESISTANCE_ERR is shown. The dialog is disposed after it closes because ShowDialog does
        /// not dispose it.
        /// </summary>
        private void ResistorButton_Click(object sender, EventArgs e)
        {
            bool isSD100 = false;
            string strInvType = GetType(0, 0, curItem.invname);
            if (strInvType == "SD100")
            {
                isSD100 = true;
            }
            int selectIndex = -1;
            for (int i = 0; i < Global.ResistorList.Count; i++)
            {
                if (isSD100)
                {
                    if (m_strPower == Global.ResistorList[i].model)
                    {
                        selectIndex = i;
                        break;
                    }
                }
                else
                {
                    if (curItem.invname.IndexOf(Global.ResistorList[i].model, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        selectIndex = i;
                        break;
                    }
                }
            }
            if (selectIndex == -1)
            {
                MessageBox.Show(Language.GetString("RESISTANCE_ERR"));
                return;
            }
            if (isSD100)
            {
                ResistorForm resistorForm = new ResistorForm();
                resistorForm.SetData(curItem.invname, Global.ResistorList[selectIndex]);
                resistorForm.ShowDialog();
                resistorForm.Dispose();
            }
            else
            {
                ResistorForm resistorForm = new ResistorForm();
                resistorForm.SetData(curItem.invname, Global.ResistorList[selectIndex]);
                resistorForm.ShowDialog();
                resistorForm.Dispose();
            }
            
        }

        #region 公司编码规则
        /// <summary>
        /// Central parser of model codes. nType picks the code (0 drive, 1 power, 2 encoder, 3
        /// brake) and nIndex the field. With strNew empty it returns the field; otherwise it
        /// returns the whole name with that field replaced, so an empty value cannot be written.
        /// The rules differ by Global.g_nCompanyType. An empty name or an unsupported combination
        /// returns "". Exceptions are caught, and strResult is returned as it stands, which is ""
        /// on most paths.
        /// </summary>
        private string GetType(int nType, int nIndex, string strName, string strNew="")
        {
            string strResult = "";
            try
            {
                if (string.IsNullOrEmpty(strName))
                {
                    return strResult;
                }
                // 型号格式：000#-000#A-000B/000A/000B/F000A/000B/A000-00000G6
                if (Global.g_nCompanyType == (int)INIT_COMPANY.ZALTENIX || Global.g_nCompanyType == (int)INIT_COMPANY.JALVONOR)
                {
                    // nIndex 0 returns the whole first segment. nIndex 1 uses the first character
                    // of segment 2, or of segment 3 when the name starts with either of the two
                    // prefixes checked below. Example: "AAAAA-B-CD-E" gives "C". A name shorter
                    // than five characters makes Substring throw, so "" is returned.
                    if (nType == 0)
                    {
                        // 驱动器, 到'-'进行查找
                        if (nIndex == 0)
                        {
                            // 返回第0个
                            strResult = GetInvType(0, 0, -1, strName);
                        }
                        else if (nIndex == 1)
                        {
                            // 总线类型
                            int nLen = 2;
                            if (strName.Substring(0, 5) == "SD810" ||
                                strName.Substring(0, 5) == "SD860")
                            {
                                nLen++;
                            }
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(nLen, 0, 1, strName);
                            }
                            else
                            {
                                strResult = GetInvName(nLen, 0, strNew, strName);
                            }
                        }
                    }
                    else if (nType == 1)
                    {
                        // 动力电缆
                        if (nIndex == 0)
                        {
                            // The power diameter field is the last three characters of the first
                            // segment.
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(0, -3, 3, strName);
                            }
                            else
                            {
                                strResult = GetInvName(0, -3, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            // The power length is the first four characters of the second segment.
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 2)
                        {
                            // The material letter sits just before the position that
                            // GetPowerMaterialIndex returns.
                            int nPowerlen = GetPowerMaterialIndex(strName);
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nPowerlen - 1, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nPowerlen - 1);
                                string strRight = strName.Substring(nPowerlen);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                        else if (nIndex == 3)
                        {
                            // Write-only: replaces the single character at index 11 of the whole
                            // name. Reading this field returns "".
                            if (!string.IsNullOrEmpty(strNew))
                            {
                                string strLeft = strName.Substring(0, 11);
                                string strRight = strName.Substring(12);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                    }
                    else if (nType == 2)
                    {
                        // The encoder battery and material letters are the two characters before
                        // the first '(' or, without one, before the end of the name. Example:
                        // "XXXX-YYYYDA(z)" has '(' at 11, so the battery letter is 'D' at 9 and
                        // the material is 'A' at 10.
                        int nLenIndex = strName.IndexOf("(");
                        if (nLenIndex == -1)
                        {
                            nLenIndex = strName.Length;
                        }
                        if (nIndex == 0)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                // 长度无通用性, 容易添加字母, 特别处理长度, 所以写的倒数第二位
                                strResult = GetInvType(0, -2, 2, strName);
                            }
                            else
                            {
                                strResult = GetInvName(0, -2, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            // The encoder length is the first four characters of the second
                            // segment.
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 2)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nLenIndex - 2, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nLenIndex - 2);
                                string strRight = strName.Substring(nLenIndex - 1);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                        else if (nIndex == 3)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nLenIndex - 1, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nLenIndex - 1);
                                string strRight = strName.Substring(nLenIndex);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                    }
                    else if (nType == 3)
                    {
                        // 制动电缆
                        if (nIndex == 0)
                        {
                            // The brake length is the first four characters of the second segment,
                            // and the material is character 1 of the third.
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strResult = GetInvType(2, 1, 1, strName);
                            }
                            else
                            {
                                strResult = GetInvName(2, 1, strNew, strName);
                            }
                        }
                    }
                }
                // 按'-'分段取值或替换
                else if (Global.g_nCompanyType == (int)INIT_COMPANY.RENNETIA)
                {
                    // Fields are whole '-' segments at fixed positions, used only when the name
                    // has enough segments: 6 for a drive, 7 for power, 8 for an encoder. Brake
                    // codes are not handled and give "". For a drive, nIndex 0 returns the first
                    // two segments joined with '-'.
                    int nIsType = -1;
                    string[] aNewArray;
                    aNewArray = strName.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    if (nType == 0 && aNewArray.Length >= 6)
                    {
                        if (nIndex == 0)
                        {
                            strResult = aNewArray[0] + "-" + aNewArray[1];
                        }
                        else if (nIndex == 1)
                        {
                            nIsType = 4;
                        }
                            
                    }
                    else if (nType == 1 && aNewArray.Length >= 7)
                    {
                        if (nIndex == 0)
                        {
                            nIsType = 2;
                        }
                        else if (nIndex == 1)
                        {
                            nIsType = 3;
                        }
                        else if (nIndex == 2)
                        {
                            nIsType = 6;
                        }                      
                    }
                    else if (nType == 2 && aNewArray.Length >= 8)
                    {
                        if (nIndex == 0)
                        {
                            nIsType = 2;
                        }
                        else if (nIndex == 1)
                        {
                            nIsType = 3;
                        }
                        else if (nIndex == 2)
                        {
                            nIsType = 6;
                        }
                        else if (nIndex == 3)
                        {
                            nIsType = 7;
                        }
                    }
                    // A write replaces the segment and rejoins all segments with '-'. Empty
                    // segments dropped by the split do not come back.
                    if (nIsType != -1)
                    {
                        if (string.IsNullOrEmpty(strNew))
                            strResult = aNewArray[nIsType];
                        else
                        {
                            aNewArray[nIsType] = strNew;
                            for (int i = 0; i < aNewArray.Length; i++)
                            {
                                if (i != 0)
                                    strResult += "-";
                                strResult += aNewArray[i];
                            }
                        }
                    }
                }
                // HC100-SP-0010IE-R-DP, HD200-SP-0900IE-R-PN
                else if (Global.g_nCompanyType == (int)INIT_COMPANY.HONEYWELL)
                {
                    // The drive-type read for nIndex 0 is the same as in the first branch.
                    if (nType == 0)
                    {
                        // 驱动器, 到'-'进行查找
                        if (nIndex == 0)
                        {
                            // 返回第0个
                            strResult = GetInvType(0, 0, -1, strName);
                        }
                        else if (nIndex == 1)
                        {
                            // 总线类型
                            int nStart = 2;
                            // By default the bus code starts at segment 2. For two prefixes it
                            // starts at segment 4, and for two others it is the whole last
                            // segment. Only in that last case is the code checked against
                            // InvType's items, giving "NULL" when it is absent, so the result
                            // depends on what LoadInvPara has listed.
                            int nLen = 1;
                            string strInvTag = strName.Substring(0, 5);
                            if ( strInvTag== "HD810" ||
                                strInvTag == "HD860")
                            {
                                nStart = 4;
                            }
                            else if (strInvTag == "HS310" ||
                                strInvTag == "HS330")
                            {
                                nStart = -1;
                                nLen = -1;
                            }
                            strResult = GetInvType(nStart, 0, nLen, strName);

                            // 已有InvType选择适合的  NULL
                            if (nStart == -1)
                            {
                                bool bFind = false;
                                for (int i = 0; i < InvType.Items.Count; i++)
                                {
                                    // 对带冒号的名字
                                    string listItem = GetLeftType(InvType.Items[i].ToString());
                                    if (listItem == strResult)
                                    {
                                        bFind = true;
                                        break;
                                    }
                                }
                                if (!bFind)
                                {
                                    strResult = "NULL";
                                }
                            }

                            // For the last-segment case, a write appends or swaps that segment.
                            // Example: with "P-Q-R" and "R" listed, writing "S" gives "P-Q-S" and
                            // writing "NULL" gives "P-Q". If "R" is not listed it reads as "NULL",
                            // and writing "S" gives "P-Q-R-S".
                            if (!string.IsNullOrEmpty(strNew))
                            {
                                if (nStart == -1)
                                {
                                    // 已有InvType选择适合的  NULL
                                    if (strResult == "NULL")
                                    {
                                        strResult = strName + "-" + strNew;
                                    }
                                    else
                                    {
                                        strResult = strName.Substring(0, strName.Length - strResult.Length - 1);
                                        if (strNew != "NULL")
                                        {
                                            strResult = strResult + "-" + strNew;
                                        }
                                    }
                                }
                                else
                                {
                                    strResult = GetInvName(nStart, 0, strNew, strName);
                                }
                            }
                        }
                    }
                    else if (nType == 1)
                    {
                        // 动力电缆
                        if (nIndex == 0)
                        {
                            // In this branch the power diameter is the three characters from index
                            // 2 of the first segment, not the last three.
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(0, 2, 3, strName);
                            }
                            else
                            {
                                strResult = GetInvName(0, 2, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 2)
                        {
                            int nPowerlen = GetPowerMaterialIndex(strName);
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nPowerlen - 1, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nPowerlen - 1);
                                string strRight = strName.Substring(nPowerlen);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                    }
                    else if (nType == 2)
                    {
                        int nLenIndex = strName.IndexOf("(");
                        if (nLenIndex == -1)
                        {
                            nLenIndex = strName.Length;
                        }
                        if (nIndex == 0)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                // The encoder's two-digit field is the two characters from index 2
                                // of the first segment.
                                strResult = GetInvType(0,2, 2, strName);
                            }
                            else
                            {
                                strResult = GetInvName(0, 2, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 2)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nLenIndex - 2, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nLenIndex - 2);
                                string strRight = strName.Substring(nLenIndex - 1);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                        else if (nIndex == 3)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strName.Substring(nLenIndex - 1, 1);
                            }
                            else
                            {
                                string strLeft = strName.Substring(0, nLenIndex - 1);
                                string strRight = strName.Substring(nLenIndex);
                                strResult = strLeft + strNew + strRight;
                            }
                        }
                    }
                    else if (nType == 3)
                    {
                        // 制动电缆
                        if (nIndex == 0)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = GetInvType(1, 0, 4, strName);
                            }
                            else
                            {
                                strResult = GetInvName(1, 0, strNew, strName);
                            }
                        }
                        else if (nIndex == 1)
                        {
                            if (string.IsNullOrEmpty(strNew))
                            {
                                strResult = strResult = GetInvType(2, 1, 1, strName);
                            }
                            else
                            {
                                strResult = GetInvName(2, 1, strNew, strName);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return strResult;
        }

        /// <summary>
        /// Returns the text before the first ':', or the whole text when there is none. List items
        /// are compared with code fields through this key. Example: "L1:text" gives "L1".
        /// </summary>
        private string GetLen(string strName)
        {
            string strResult = strName;
            int nSearch = strResult.IndexOf(":");
            if (nSearch != -1)
            {
                strResult = strResult.Substring(0, nSearch);
            }
            return strResult;
        }
        #endregion
    }
}
