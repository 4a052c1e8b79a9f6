/*
 * Reads and writes string values in the current user's registry hive, with each key path taken
 * relative to HKEY_CURRENT_USER.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace UpgradeDll
{
    /**
     * 全局函数
     */
    public class GlobalFun
    {
        /**
         * 读取注册表
         */
        public static string GetRegVal(string strPath, string strKey)
        {
            string strReturn = "";

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(strPath))
            {
                if (key != null)
                {
                    // A missing key leaves the empty-string default, but a missing value makes
                    // GetValue return null, so callers can receive either.
                    strReturn = (string)key.GetValue(strKey);
                }
            }
            return strReturn;
        }
        /**
         * 写入注册表
         */
        public static void SetRegVal(string strPath, string strKey, string strVal)
        {
            // CreateSubKey opens the path or creates it, so a first write needs no setup.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(strPath))
            {
                key.SetValue(strKey, strVal);
            }
        }
    }
}
