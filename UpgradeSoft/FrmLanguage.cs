/*
 * Lets the user switch between Chinese (code "2052") and English ("1033"). Load ticks the radio
 * button matching Program.g_strLan, and OK writes the choice both to that field and to the
 * registry under Program.g_strRegPath.
 */
using System;
using System.Windows.Forms;
using UpgradeDll;

namespace UpgradeSoft
{
    public partial class FrmLanguage : Form
    {
        public FrmLanguage()
        {
            InitializeComponent();
        }

        private void FrmLanguage_Load(object sender, EventArgs e)
        {
            // Any code other than "2052" is shown as English.
            if (Program.g_strLan != "2052")
            {
                this.Text = "Language";
                btnOK.Text = "OK";
                rbEnglish.Checked = true;
            }
            else
            {
                this.Text = "语言";
                btnOK.Text = "确定";
                rbChinese.Checked = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //保存到注册表，下次启动时读取
            Program.g_strLan = rbChinese.Checked ? "2052" : "1033";
            GlobalFun.SetRegVal(Program.g_strRegPath, "language", Program.g_strLan);
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
