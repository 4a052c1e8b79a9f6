/*
 * Starts the upgrader as a single instance, chooses its UI language and runs FrmUpgrade. Main
 * first lists the processes IsProgram matches to its own name; if another one is running it brings
 * that window forward and exits. The language then comes from the registry, falls back to the
 * current culture's LCID, and is overridden by a language key in an ini string passed as the first
 * argument. g_strLan holds the result for the forms to read.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using UpgradeDll;

namespace UpgradeSoft
{
    static class Program
    {
        /// <summary>
        /// LCID as text; 2052 selects Chinese in FrmUpgrade and anything else English.
        /// </summary>
        public static string g_strLan = "1033";     //语言
        public static string g_strRegPath = "Software\\UpgradeSoft";     //注册表路径

        [DllImport("User32.dll", EntryPoint = "SwitchToThisWindow")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);


        /**
         * 进程是否为指定程序。Mono 下程序以 "mono X.exe" 运行，其他进程的名字是运行时的名字，
         * 所以再看命令行中的程序名。查看时已结束的进程不是指定程序
         */
        public static bool IsProgram(System.Diagnostics.Process p, string strName)
        {
            try
            {
                // The process name is compared case-insensitively first; only mono processes that
                // have a /proc command-line file are checked further.
                if (String.Compare(p.ProcessName.Trim(), strName, true) == 0) return true;
                string strCmdLine = "/proc/" + p.Id + "/cmdline";
                if (!p.ProcessName.StartsWith("mono") || !System.IO.File.Exists(strCmdLine)) return false;
                // Arguments in the file are NUL-separated; each is compared by file name without
                // extension, so /x/Tool.exe matches Tool.
                foreach (string strArg in System.IO.File.ReadAllText(strCmdLine).Split('\0'))
                {
                    if (String.Compare(System.IO.Path.GetFileNameWithoutExtension(strArg), strName, true) == 0) return true;
                }
                return false;
            }
            catch (InvalidOperationException)   // 进程已结束
            {
                return false;
            }
            catch (System.IO.IOException)       // 进程已结束，命令行文件已不在
            {
                return false;
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            // 获取当前进程
            System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
            // 获取本机的当前软件的进程数组。 
            System.Diagnostics.Process[] processes = Array.FindAll(System.Diagnostics.Process.GetProcesses(), p => IsProgram(p, current.ProcessName));
            // The list includes this process, so more than one entry means another instance is
            // running.
            if (processes.Length > 1)
            {
                foreach (System.Diagnostics.Process p in processes)
                {
                    if (p.Id != current.Id)
                    {
                        try
                        {
                            SwitchToThisWindow(p.MainWindowHandle, true);
                        }
                        catch (TypeLoadException)   // 无 User32（如 Mono 下）时不能切换窗口，照样退出
                        {
                        }
                        break;
                    }
                }

                Application.Exit();
                return;
            }

            // An empty or missing registry value falls back to the culture's LCID below.
            g_strLan = GlobalFun.GetRegVal(g_strRegPath, "language");
            if (string.IsNullOrEmpty(g_strLan))
            {
                CultureInfo clInfo = CultureInfo.CurrentCulture;
                g_strLan = clInfo.LCID.ToString();
            }

            // A non-empty language key in args[0] takes precedence over both earlier sources.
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
