namespace ServoSelection
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainFormMenu = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.New = new System.Windows.Forms.ToolStripMenuItem();
            this.Open = new System.Windows.Forms.ToolStripMenuItem();
            this.Save = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.Exist = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ChineseButton = new System.Windows.Forms.ToolStripMenuItem();
            this.EnglishButton = new System.Windows.Forms.ToolStripMenuItem();
            this.TurkishButton = new System.Windows.Forms.ToolStripMenuItem();
            this.RussianButton = new System.Windows.Forms.ToolStripMenuItem();
            this.CurrencyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.RmbButton = new System.Windows.Forms.ToolStripMenuItem();
            this.UsdButton = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchTypeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DisorderButton = new System.Windows.Forms.ToolStripMenuItem();
            this.OrderButton = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BrakeCombo = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.SearchButton = new System.Windows.Forms.Button();
            this.EncoderCombo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.InertiaCombo = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.TypeCombo = new System.Windows.Forms.ComboBox();
            this.MaxSpeedCombo = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.RatedSpeedCombo = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.RatedTorqueCombo = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.FlangeCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.PowerCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.VoltageCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ShaftCombo = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.MaxTorqueCombo = new System.Windows.Forms.ComboBox();
            this.MotorGroupBox = new System.Windows.Forms.GroupBox();
            this.MotorResultGrid = new System.Windows.Forms.DataGridView();
            this.SearchModel = new System.Windows.Forms.Button();
            this.ShowResultButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.mainFormMenu.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.MotorGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MotorResultGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mainFormMenu
            // 
            this.mainFormMenu.BackColor = System.Drawing.SystemColors.Menu;
            this.mainFormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.LanguageMenu,
            this.CurrencyMenu,
            this.SearchTypeMenu});
            resources.ApplyResources(this.mainFormMenu, "mainFormMenu");
            this.mainFormMenu.Name = "mainFormMenu";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.New,
            this.Open,
            this.Save,
            this.SaveAs,
            this.Exist});
            this.FileMenu.Name = "FileMenu";
            resources.ApplyResources(this.FileMenu, "FileMenu");
            // 
            // New
            // 
            this.New.Name = "New";
            resources.ApplyResources(this.New, "New");
            this.New.Click += new System.EventHandler(this.New_Click);
            // 
            // Open
            // 
            this.Open.Name = "Open";
            resources.ApplyResources(this.Open, "Open");
            this.Open.Click += new System.EventHandler(this.Open_Click);
            // 
            // Save
            // 
            this.Save.Name = "Save";
            resources.ApplyResources(this.Save, "Save");
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // SaveAs
            // 
            this.SaveAs.Name = "SaveAs";
            resources.ApplyResources(this.SaveAs, "SaveAs");
            this.SaveAs.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // Exist
            // 
            this.Exist.Name = "Exist";
            resources.ApplyResources(this.Exist, "Exist");
            this.Exist.Click += new System.EventHandler(this.Exist_Click);
            // 
            // LanguageMenu
            // 
            this.LanguageMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChineseButton,
            this.EnglishButton,
            this.TurkishButton,
            this.RussianButton});
            this.LanguageMenu.Name = "LanguageMenu";
            resources.ApplyResources(this.LanguageMenu, "LanguageMenu");
            // 
            // ChineseButton
            // 
            this.ChineseButton.Name = "ChineseButton";
            resources.ApplyResources(this.ChineseButton, "ChineseButton");
            this.ChineseButton.Click += new System.EventHandler(this.ChineseButton_Click);
            // 
            // EnglishButton
            // 
            this.EnglishButton.Name = "EnglishButton";
            resources.ApplyResources(this.EnglishButton, "EnglishButton");
            this.EnglishButton.Click += new System.EventHandler(this.EnglishButton_Click);
            // 
            // TurkishButton
            // 
            this.TurkishButton.Name = "TurkishButton";
            resources.ApplyResources(this.TurkishButton, "TurkishButton");
            this.TurkishButton.Click += new System.EventHandler(this.TurkishButton_Click);
            // 
            // RussianButton
            // 
            this.RussianButton.Name = "RussianButton";
            resources.ApplyResources(this.RussianButton, "RussianButton");
            this.RussianButton.Click += new System.EventHandler(this.RussianButton_Click);
            // 
            // CurrencyMenu
            // 
            this.CurrencyMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RmbButton,
            this.UsdButton});
            this.CurrencyMenu.Name = "CurrencyMenu";
            resources.ApplyResources(this.CurrencyMenu, "CurrencyMenu");
            // 
            // RmbButton
            // 
            this.RmbButton.Name = "RmbButton";
            resources.ApplyResources(this.RmbButton, "RmbButton");
            this.RmbButton.Click += new System.EventHandler(this.RmbButton_Click);
            // 
            // UsdButton
            // 
            this.UsdButton.Name = "UsdButton";
            resources.ApplyResources(this.UsdButton, "UsdButton");
            this.UsdButton.Click += new System.EventHandler(this.UsdButton_Click);
            // 
            // SearchTypeMenu
            // 
            this.SearchTypeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisorderButton,
            this.OrderButton});
            this.SearchTypeMenu.Name = "SearchTypeMenu";
            resources.ApplyResources(this.SearchTypeMenu, "SearchTypeMenu");
            // 
            // DisorderButton
            // 
            this.DisorderButton.Name = "DisorderButton";
            resources.ApplyResources(this.DisorderButton, "DisorderButton");
            this.DisorderButton.Click += new System.EventHandler(this.DisorderButton_Click);
            // 
            // OrderButton
            // 
            this.OrderButton.Name = "OrderButton";
            resources.ApplyResources(this.OrderButton, "OrderButton");
            this.OrderButton.Click += new System.EventHandler(this.OrderButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.BrakeCombo);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.SearchButton);
            this.groupBox1.Controls.Add(this.EncoderCombo);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.InertiaCombo);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.TypeCombo);
            this.groupBox1.Controls.Add(this.MaxSpeedCombo);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.RatedSpeedCombo);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.RatedTorqueCombo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.FlangeCombo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.PowerCombo);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.VoltageCombo);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // BrakeCombo
            // 
            this.BrakeCombo.DropDownHeight = 350;
            this.BrakeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BrakeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.BrakeCombo, "BrakeCombo");
            this.BrakeCombo.Name = "BrakeCombo";
            this.BrakeCombo.SelectedIndexChanged += new System.EventHandler(this.BrakeCombo_SelectedIndexChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // SearchButton
            // 
            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // EncoderCombo
            // 
            this.EncoderCombo.DropDownHeight = 350;
            this.EncoderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderCombo.FormattingEnabled = true;
            resources.ApplyResources(this.EncoderCombo, "EncoderCombo");
            this.EncoderCombo.Name = "EncoderCombo";
            this.EncoderCombo.SelectedIndexChanged += new System.EventHandler(this.EncoderCombo_SelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // InertiaCombo
            // 
            this.InertiaCombo.DropDownHeight = 350;
            this.InertiaCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InertiaCombo.FormattingEnabled = true;
            resources.ApplyResources(this.InertiaCombo, "InertiaCombo");
            this.InertiaCombo.Name = "InertiaCombo";
            this.InertiaCombo.SelectedIndexChanged += new System.EventHandler(this.InertiaCombo_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TypeCombo
            // 
            this.TypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.TypeCombo, "TypeCombo");
            this.TypeCombo.Name = "TypeCombo";
            this.TypeCombo.SelectedIndexChanged += new System.EventHandler(this.TypeCombo_SelectedIndexChanged);
            // 
            // MaxSpeedCombo
            // 
            this.MaxSpeedCombo.DropDownHeight = 350;
            this.MaxSpeedCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MaxSpeedCombo.FormattingEnabled = true;
            resources.ApplyResources(this.MaxSpeedCombo, "MaxSpeedCombo");
            this.MaxSpeedCombo.Name = "MaxSpeedCombo";
            this.MaxSpeedCombo.SelectedIndexChanged += new System.EventHandler(this.MaxSpeedCombo_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // RatedSpeedCombo
            // 
            this.RatedSpeedCombo.DropDownHeight = 350;
            this.RatedSpeedCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RatedSpeedCombo.FormattingEnabled = true;
            resources.ApplyResources(this.RatedSpeedCombo, "RatedSpeedCombo");
            this.RatedSpeedCombo.Name = "RatedSpeedCombo";
            this.RatedSpeedCombo.SelectedIndexChanged += new System.EventHandler(this.RatedSpeedCombo_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // RatedTorqueCombo
            // 
            this.RatedTorqueCombo.DropDownHeight = 350;
            this.RatedTorqueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RatedTorqueCombo.FormattingEnabled = true;
            resources.ApplyResources(this.RatedTorqueCombo, "RatedTorqueCombo");
            this.RatedTorqueCombo.Name = "RatedTorqueCombo";
            this.RatedTorqueCombo.SelectedIndexChanged += new System.EventHandler(this.RatedTorqueCombo_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // FlangeCombo
            // 
            this.FlangeCombo.DropDownHeight = 350;
            this.FlangeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FlangeCombo.FormattingEnabled = true;
            resources.ApplyResources(this.FlangeCombo, "FlangeCombo");
            this.FlangeCombo.Name = "FlangeCombo";
            this.FlangeCombo.SelectedIndexChanged += new System.EventHandler(this.FlangeCombo_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // PowerCombo
            // 
            this.PowerCombo.DropDownHeight = 350;
            this.PowerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerCombo.FormattingEnabled = true;
            resources.ApplyResources(this.PowerCombo, "PowerCombo");
            this.PowerCombo.Name = "PowerCombo";
            this.PowerCombo.SelectedIndexChanged += new System.EventHandler(this.PowerCombo_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // VoltageCombo
            // 
            this.VoltageCombo.DropDownHeight = 350;
            this.VoltageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VoltageCombo.FormattingEnabled = true;
            resources.ApplyResources(this.VoltageCombo, "VoltageCombo");
            this.VoltageCombo.Name = "VoltageCombo";
            this.VoltageCombo.SelectedIndexChanged += new System.EventHandler(this.VoltageCombo_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ShaftCombo
            // 
            this.ShaftCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ShaftCombo, "ShaftCombo");
            this.ShaftCombo.FormattingEnabled = true;
            this.ShaftCombo.Name = "ShaftCombo";
            this.ShaftCombo.SelectedIndexChanged += new System.EventHandler(this.ShaftCombo_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // MaxTorqueCombo
            // 
            this.MaxTorqueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.MaxTorqueCombo, "MaxTorqueCombo");
            this.MaxTorqueCombo.FormattingEnabled = true;
            this.MaxTorqueCombo.Name = "MaxTorqueCombo";
            this.MaxTorqueCombo.SelectedIndexChanged += new System.EventHandler(this.MaxTorqueCombo_SelectedIndexChanged);
            // 
            // MotorGroupBox
            // 
            this.MotorGroupBox.Controls.Add(this.MotorResultGrid);
            this.MotorGroupBox.Controls.Add(this.SearchModel);
            this.MotorGroupBox.Controls.Add(this.ShowResultButton);
            this.MotorGroupBox.Controls.Add(this.ClearButton);
            this.MotorGroupBox.Controls.Add(this.label11);
            this.MotorGroupBox.Controls.Add(this.MaxTorqueCombo);
            this.MotorGroupBox.Controls.Add(this.ShaftCombo);
            this.MotorGroupBox.Controls.Add(this.label6);
            resources.ApplyResources(this.MotorGroupBox, "MotorGroupBox");
            this.MotorGroupBox.Name = "MotorGroupBox";
            this.MotorGroupBox.TabStop = false;
            // 
            // MotorResultGrid
            // 
            this.MotorResultGrid.AllowUserToAddRows = false;
            this.MotorResultGrid.AllowUserToDeleteRows = false;
            this.MotorResultGrid.AllowUserToResizeRows = false;
            this.MotorResultGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.MotorResultGrid, "MotorResultGrid");
            this.MotorResultGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.MotorResultGrid.MultiSelect = false;
            this.MotorResultGrid.Name = "MotorResultGrid";
            this.MotorResultGrid.ReadOnly = true;
            this.MotorResultGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.MotorResultGrid.RowTemplate.Height = 30;
            this.MotorResultGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.MotorResultGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MotorResultGrid_CellClick);
            // 
            // SearchModel
            // 
            resources.ApplyResources(this.SearchModel, "SearchModel");
            this.SearchModel.Name = "SearchModel";
            this.SearchModel.UseVisualStyleBackColor = true;
            this.SearchModel.Click += new System.EventHandler(this.SearchModel_Click);
            // 
            // ShowResultButton
            // 
            resources.ApplyResources(this.ShowResultButton, "ShowResultButton");
            this.ShowResultButton.Name = "ShowResultButton";
            this.ShowResultButton.UseVisualStyleBackColor = true;
            this.ShowResultButton.Click += new System.EventHandler(this.ShowResultButton_Click);
            // 
            // ClearButton
            // 
            resources.ApplyResources(this.ClearButton, "ClearButton");
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Yellow;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label13);
            this.Controls.Add(this.MotorGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.mainFormMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.mainFormMenu;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.mainFormMenu.ResumeLayout(false);
            this.mainFormMenu.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.MotorGroupBox.ResumeLayout(false);
            this.MotorGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MotorResultGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip mainFormMenu;
        private System.Windows.Forms.ToolStripMenuItem FileMenu;
        private System.Windows.Forms.ToolStripMenuItem New;
        private System.Windows.Forms.ToolStripMenuItem Open;
        private System.Windows.Forms.ToolStripMenuItem Save;
        private System.Windows.Forms.ToolStripMenuItem Exist;
        private System.Windows.Forms.ToolStripMenuItem LanguageMenu;
        private System.Windows.Forms.ToolStripMenuItem ChineseButton;
        private System.Windows.Forms.ToolStripMenuItem EnglishButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox BrakeCombo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox ShaftCombo;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox EncoderCombo;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox InertiaCombo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox MaxSpeedCombo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox RatedSpeedCombo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox MaxTorqueCombo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox RatedTorqueCombo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox FlangeCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox PowerCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox VoltageCombo;
        private System.Windows.Forms.ComboBox TypeCombo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox MotorGroupBox;
        private System.Windows.Forms.DataGridView MotorResultGrid;
        private System.Windows.Forms.Button ShowResultButton;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.ToolStripMenuItem SaveAs;
        private System.Windows.Forms.Button SearchModel;
        private System.Windows.Forms.ToolStripMenuItem CurrencyMenu;
        private System.Windows.Forms.ToolStripMenuItem RmbButton;
        private System.Windows.Forms.ToolStripMenuItem UsdButton;
        private System.Windows.Forms.ToolStripMenuItem TurkishButton;
        private System.Windows.Forms.ToolStripMenuItem SearchTypeMenu;
        private System.Windows.Forms.ToolStripMenuItem DisorderButton;
        private System.Windows.Forms.ToolStripMenuItem OrderButton;
        private System.Windows.Forms.ToolStripMenuItem RussianButton;
        private System.Windows.Forms.Label label13;
    }
}
