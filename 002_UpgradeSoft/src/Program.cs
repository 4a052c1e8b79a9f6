using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using UpgradeDll;

namespace UpgradeSoft
{
    static class Program
    {
        public static string g_strLan = "1033";     //语言
        public static string g_strRegPath = "Software\\UpgradeSoft";     //注册表路径

        [DllImport("User32.dll", EntryPoint = "SwitchToThisWindow")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);


        [STAThread]
        static void Main(string[] args)
        {
            // 获取当前进程
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            // 获取本机的当前软件的进程数组。 
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);
            if (processes.Length > 1)
            {
                foreach (System.Diagnostics.Process p in processes)
                {
                    if (p.Id != current.Id)
                    {
                        SwitchToThisWindow(p.MainWindowHandle, true);
                        break;
                    }
                }

                Application.Exit();
                return;
            }

            g_strLan = GlobalFun.GetRegVal(g_strRegPath, "language");
            if (string.IsNullOrEmpty(g_strLan))
            {
                CultureInfo clInfo = CultureInfo.CurrentCulture;
                g_strLan = clInfo.LCID.ToString();
            }

            if (args.Length > 0)
            {
                IniData ini = new IniData();                
                ini.LoadIniString(args[0]);                
                string strTemp = ini.GetString("language");
                if (!string.IsNullOrEmpty(strTemp))
                {
                    g_strLan = strTemp;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmUpgrade());
        }
    }
}
