/*
 * Checks the installed target program's version against the latest one reported by UpgradeFun and,
 * on request, downloads the package, extracts it, stops the target program and copies the new
 * files over it. On load, InitData sets the UI text for the current language, then CheckVersion
 * reads ServerUrl and ExeName from the app settings, fills both version boxes and stores the
 * server reply in m_upgradeInfo. btnUpdate_Click then reuses the server URL, the paths and the
 * message strings those two calls set up. The target program lives in the parent of this program's
 * own folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Threading;
using Ionic.Zip;
using UpgradeDll;

namespace UpgradeSoft
{
    public partial class FrmUpgrade : Form
    {
        /// <summary>
        /// Set from the ExeName setting in CheckVersion; used both to build the target file path
        /// and to pick the processes killProcess stops.
        /// </summary>
        private string m_strExeName = "";
        private string m_strServerUrl = "";
        /// <summary>
        /// This program's base directory, which ends with a separator; the downloaded package and
        /// the Temp extraction folder are placed directly under it.
        /// </summary>
        private string m_strCurPath = "";
        private string m_strParentPath = "";

        /// <summary>
        /// Null until CheckVersion gets a server reply; UpdateDesc shows nothing while it is null.
        /// </summary>
        private UpgradeInfo m_upgradeInfo = null;
        /// <summary>
        /// Message texts chosen by InitData for the current language and shown by btnUpdate_Click.
        /// </summary>
        private string m_strDownloadErr = "";
        private string m_strZipErr = "";
        private string m_strSuccess = "";

        public FrmUpgrade()
        {
            InitializeComponent();
        }

        private void FrmUpgrade_Load(object sender, EventArgs e)
        {
            InitData();
            CheckVersion();
        }

        private void InitData()
        {

            // Only LCID 2052 selects Chinese text; every other value, including the default 1033,
            // gets English.
            if (Program.g_strLan != "2052")
            {
                this.Text = "Software Upgrade";
                lbNewVer.Text = "Latest version:";
                lbCurVer.Text = "Current version:";
                lbInfo.Text = "Upgrade log:";
                btnUpdate.Text = "Upgrade";

                m_strDownloadErr = "Download failed, please check and try again!";
                m_strZipErr = "Decompression failed, please check and try again!";
                m_strSuccess = "Upgrade successful, please reopen the software!";
            }
            else
            {
                this.Text = "软件更新";
                lbNewVer.Text = "最新版本：";
                lbCurVer.Text = "当前版本：";
                lbInfo.Text = "更新日志：";
                btnUpdate.Text = "立即更新";
                m_strDownloadErr = "下载失败，请检查重试！";
                m_strZipErr = "解压失败，请检查重试！";
                m_strSuccess = "更新成功，请重新打开软件！";
            }

            // Rebuilds the change log so that a language switch also switches its entries.
            UpdateDesc();
        }
                
        private void pictureBoxLang_Click(object sender, EventArgs e)
        {
            FrmLanguage f = new FrmLanguage();
            f.ShowDialog();
            // InitData reads Program.g_strLan again, so the texts change only if that value was
            // changed while the dialog was open.
            if (f.DialogResult == DialogResult.OK)
            {
                InitData();
            }

        }

        private void UpdateDesc()
        {
            if (m_upgradeInfo == null)
            {
                return;
            }

            string strInfo = "";
            // Joins each entry's text for the current language, one per line, with no line break
            // before the first entry.
            foreach (NameData nData in m_upgradeInfo.listDesc)
            {
                if (strInfo != "")
                {
                    strInfo += "\r\n";
                }

                if (Program.g_strLan != "2052")
                {
                    strInfo += nData.Name_1033;
                }
                else
                {
                    strInfo += nData.Name_2052;
                }
            }

            tbInfo.Text = strInfo;
        }

        private void CheckVersion()
        {
            //读取配置文件
            m_strServerUrl = ConfigurationManager.AppSettings["ServerUrl"].ToString();             
            m_strExeName = ConfigurationManager.AppSettings["ExeName"].ToString().Trim();            

            //获取当前路径
            m_strCurPath = System.AppDomain.CurrentDomain.BaseDirectory;
            // Trimming the trailing separator makes GetParent return the folder above this one:
            // for example C:\App\Upgrade\ becomes C:\App.
            this.m_strParentPath = Directory.GetParent(this.m_strCurPath.TrimEnd('\\', '/')).FullName;


            string strFullPath = m_strParentPath + "\\" + m_strExeName + ".exe";
            // An unreadable version means there is no target program to upgrade, so both boxes
            // show -- and the button is disabled before any server request.
            try
            {
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo(strFullPath);
                tbCurrent.Text = ver.ProductVersion.Trim();
            }
            catch (Exception)
            {
                tbCurrent.Text = "--";
                tbLast.Text = "--";
                btnUpdate.Enabled = false;
                return;
            }

            m_upgradeInfo = UpgradeFun.GetLastVersion(m_strServerUrl, m_strExeName);
            if (m_upgradeInfo == null)
            {
                tbLast.Text = "--";
                btnUpdate.Enabled = false;
                return;
            }
            tbLast.Text = m_upgradeInfo.version.Trim();

            // Only exact text equality disables the button; any other difference leaves it
            // enabled. Reaching here means m_upgradeInfo is set, which btnUpdate_Click relies on.
            if (tbLast.Text == tbCurrent.Text)
            {
                btnUpdate.Enabled = false;
            }

            UpdateDesc();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {

            // The package is taken from the server file's folder: srv/up/list.xml with filename
            // pkg.zip gives srv/up/pkg.zip. With no slash after the first character the whole URL
            // is kept as the base.
            string strAllUrl = m_strServerUrl;
            int index = strAllUrl.LastIndexOf('/');
            if (index > 0)
            {
                strAllUrl = strAllUrl.Substring(0, index);
            }
            strAllUrl = strAllUrl + "/" + m_upgradeInfo.filename;

            string strFullSavedFile = m_strCurPath + m_upgradeInfo.filename;
            //下载文件
            if (!UpgradeFun.DownloadFile(strAllUrl, strFullSavedFile, true))
            {
                MessageBox.Show(m_strDownloadErr, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A previous extraction is removed first so that leftover files are not copied into
            // the target folder.
            string strDestDir = m_strCurPath + "Temp";  //解压目的目录
            if (Directory.Exists(strDestDir))
            {
                Directory.Delete(strDestDir, true);
            }

            //解压文件            
            try
            {
                using (var zip = ZipFile.Read(strFullSavedFile))
                {
                    zip.ExtractAll(strDestDir, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (Exception)
            {                
                // The downloaded archive is deleted on both paths, after a failed extraction here
                // and after a successful one below.
                File.Delete(strFullSavedFile);
                MessageBox.Show(m_strZipErr, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }            
            File.Delete(strFullSavedFile);

            // The target program is stopped before copying so that its files can be overwritten.
            killProcess();
            copyDirectory(strDestDir, this.m_strParentPath);
            if (Directory.Exists(strDestDir))
            {
                Directory.Delete(strDestDir, true);
            }

            MessageBox.Show(m_strSuccess, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        private void killProcess()
        {
            //关闭目标程序
            Process[] ps = Process.GetProcesses();
            foreach (Process p in ps)
            {
                if (Program.IsProgram(p, m_strExeName))
                {
                    p.Kill();
                }
            }

            // Gives the killed processes a second to exit and release their files before
            // copyDirectory overwrites them.
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Recursively copies every file and subfolder, overwriting existing files. Relative names
        /// are made by cutting off the source path plus one separator, so sourceDirectory must not
        /// end with a separator: X\Temp\a.dll becomes a.dll.
        /// </summary>
        private void copyDirectory(string sourceDirectory, string destDirectory)
        {
            // A missing source is created empty, so nothing is copied from it.
            if (!Directory.Exists(sourceDirectory))
            {
                Directory.CreateDirectory(sourceDirectory);
            }
            if (!Directory.Exists(destDirectory))
            {
                Directory.CreateDirectory(destDirectory);
            }

            string[] sourceFileNames = Directory.GetFiles(sourceDirectory);
            foreach (string sourceFileName in sourceFileNames)
            {
                string destFileName = destDirectory + "\\" + sourceFileName.Substring(sourceDirectory.Length + 1);
                File.Copy(sourceFileName, destFileName, true);
            }

            string[] sourceDirectoryNames = Directory.GetDirectories(sourceDirectory);
            foreach (string sourceDirectoryName in sourceDirectoryNames)
            {
                string destDirectoryName = destDirectory + "\\" + sourceDirectoryName.Substring(sourceDirectory.Length + 1);
                copyDirectory(sourceDirectoryName, destDirectoryName);
            }
        }
    }
}
