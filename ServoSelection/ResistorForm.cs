/*
 * Shows one resistor entry in a fixed, read-only dialog. SetData must be called before the form is
 * first shown, because the Load handler copies the stored model text and item fields into the text
 * boxes only once. Empty values appear as "--", and a power value of "1" is replaced by a
 * localized string. With KeyPreview on, Escape or Enter closes the dialog from any box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace ServoSelection
{
    public class ResistorForm : Form
    {
        System.ComponentModel.IContainer components;
        Label label1;
        Label label2;
        Label labelBuiltin;
        Label labelMin;
        Label labelMax;
        Label labelPower;
        Label labelExternal;
        TextBox textBoxModel;
        TextBox textBoxVoltage;
        TextBox textBoxExternal;
        TextBox textBoxMin;
        TextBox textBoxMax;
        TextBox textBoxPower;
        TextBox textBoxIn;

        string m_strModel = "";
        /// <summary>
        /// Replaced by SetData; if SetData is never called, Load reads this default item.
        /// </summary>
        resistoritem m_curItem = new resistoritem();

        public ResistorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call before Show, since the values are read only when Load fires.
        /// </summary>
        public void SetData(string strModel, resistoritem nItem)
        {
            m_strModel = strModel;
            m_curItem = nItem;
        }

        private void ResistorForm_Load(object sender, EventArgs e)
        {
            textBoxModel.Text = m_strModel;
            // Voltage has no "--" fallback, so an empty value shows as a blank box.
            textBoxVoltage.Text = m_curItem.voltage;
            
            textBoxIn.Text = m_curItem.builtin;
            // An empty or absent value is shown as "--", and the same rule applies to each field
            // below.
            if (string.IsNullOrEmpty(m_curItem.builtin)) textBoxIn.Text = "--";

            textBoxMin.Text = m_curItem.min;
            if (string.IsNullOrEmpty(m_curItem.min)) textBoxMin.Text = "--";

            textBoxMax.Text = m_curItem.max;
            if (string.IsNullOrEmpty(m_curItem.max)) textBoxMax.Text = "--";

            // A power value of "1" is shown as the localized RESISTOR_POWER text; any other
            // non-empty value is shown as stored.
            textBoxPower.Text = m_curItem.power;
            if (string.IsNullOrEmpty(m_curItem.power)) textBoxPower.Text = "--";
            else if (m_curItem.power == "1") textBoxPower.Text = Language.GetString("RESISTOR_POWER");

            textBoxExternal.Text = m_curItem.external;
            if (string.IsNullOrEmpty(m_curItem.external)) textBoxExternal.Text = "--";


        }

        private void ResistorForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so these keys reach the form even while a
            // text box has focus.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResistorForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelBuiltin = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelPower = new System.Windows.Forms.Label();
            this.labelExternal = new System.Windows.Forms.Label();
            this.textBoxModel = new System.Windows.Forms.TextBox();
            this.textBoxVoltage = new System.Windows.Forms.TextBox();
            this.textBoxExternal = new System.Windows.Forms.TextBox();
            this.textBoxMin = new System.Windows.Forms.TextBox();
            this.textBoxMax = new System.Windows.Forms.TextBox();
            this.textBoxPower = new System.Windows.Forms.TextBox();
            this.textBoxIn = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // labelBuiltin
            // 
            resources.ApplyResources(this.labelBuiltin, "labelBuiltin");
            this.labelBuiltin.Name = "labelBuiltin";
            // 
            // labelMin
            // 
            resources.ApplyResources(this.labelMin, "labelMin");
            this.labelMin.Name = "labelMin";
            // 
            // labelMax
            // 
            resources.ApplyResources(this.labelMax, "labelMax");
            this.labelMax.Name = "labelMax";
            // 
            // labelPower
            // 
            resources.ApplyResources(this.labelPower, "labelPower");
            this.labelPower.Name = "labelPower";
            // 
            // labelExternal
            // 
            resources.ApplyResources(this.labelExternal, "labelExternal");
            this.labelExternal.Name = "labelExternal";
            // 
            // textBoxModel
            // 
            resources.ApplyResources(this.textBoxModel, "textBoxModel");
            this.textBoxModel.Name = "textBoxModel";
            this.textBoxModel.ReadOnly = true;
            // 
            // textBoxVoltage
            // 
            resources.ApplyResources(this.textBoxVoltage, "textBoxVoltage");
            this.textBoxVoltage.Name = "textBoxVoltage";
            this.textBoxVoltage.ReadOnly = true;
            // 
            // textBoxExternal
            // 
            resources.ApplyResources(this.textBoxExternal, "textBoxExternal");
            this.textBoxExternal.Name = "textBoxExternal";
            this.textBoxExternal.ReadOnly = true;
            // 
            // textBoxMin
            // 
            resources.ApplyResources(this.textBoxMin, "textBoxMin");
            this.textBoxMin.Name = "textBoxMin";
            this.textBoxMin.ReadOnly = true;
            // 
            // textBoxMax
            // 
            resources.ApplyResources(this.textBoxMax, "textBoxMax");
            this.textBoxMax.Name = "textBoxMax";
            this.textBoxMax.ReadOnly = true;
            // 
            // textBoxPower
            // 
            resources.ApplyResources(this.textBoxPower, "textBoxPower");
            this.textBoxPower.Name = "textBoxPower";
            this.textBoxPower.ReadOnly = true;
            // 
            // textBoxIn
            // 
            resources.ApplyResources(this.textBoxIn, "textBoxIn");
            this.textBoxIn.Name = "textBoxIn";
            this.textBoxIn.ReadOnly = true;
            // 
            // ResistorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxIn);
            this.Controls.Add(this.textBoxPower);
            this.Controls.Add(this.textBoxMax);
            this.Controls.Add(this.textBoxMin);
            this.Controls.Add(this.textBoxExternal);
            this.Controls.Add(this.textBoxVoltage);
            this.Controls.Add(this.textBoxModel);
            this.Controls.Add(this.labelExternal);
            this.Controls.Add(this.labelPower);
            this.Controls.Add(this.labelMax);
            this.Controls.Add(this.labelMin);
            this.Controls.Add(this.labelBuiltin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResistorForm";
            this.Load += new System.EventHandler(this.ResistorForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResistorForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
