/*
 * Fetches a JSON list of UpgradeInfo records without a progress window and returns the first
 * record whose name matches. It also saves downloaded files to disk. LitJson fills each record by
 * matching JSON keys to the public field names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using LitJson;

namespace UpgradeDll
{
    public class NameData
    {
        public String Name_2052 = "";
        public String Name_1033 = "";
    }
    //升级信息
    public class UpgradeInfo
    {
        public String name = "";
        public String version = "";
        public String filename = "";
        public String type = "";
        public List<NameData> listDesc = new List<NameData>();
    }
    /**
	 * 升级函数
	 */
    public class UpgradeFun
    {
        /**
	 * 获取升级信息
	 */
        public static UpgradeInfo GetLastVersion(String strUrl, String strName)
        {
            byte[] aBufs = HttpsRequest.DownloadFile(strUrl, false);
            if (aBufs == null) return null;
            try
            {
                int nStart = 0;
                int nLens = aBufs.Length;
                // Skips a UTF-8 byte order mark (EF BB BF). For a 100-byte reply that starts with
                // one, decoding begins at index 3 and reads 97 bytes.
                if (nLens >= 3 && aBufs[0] == 0xEF && aBufs[1] == 0xBB && aBufs[2] == 0xBF)
                {
                    nStart = 3;
                    nLens -= 3;
                }
                String strJson = Encoding.UTF8.GetString(aBufs, nStart, nLens);

                // A failed download, a decode or parse failure, or a missing name all yield null.
                List<UpgradeInfo> lists = JsonMapper.ToObject<List<UpgradeInfo>>(strJson);
                foreach (UpgradeInfo info in lists)
                {
                    if (info.name == strName)
                    {
                        return info;

                    }
                }
            }
            catch (Exception ee)
            {
            }
            return null;
        }
        /**
	 * 下载文件
	 */
        public static bool DownloadFile(String strUrl, String strFileName, bool bShowProgress = true)
        {
            byte[] aBufs = HttpsRequest.DownloadFile(strUrl, bShowProgress);
            if (aBufs == null || aBufs.Length <= 0) return false;
            // An empty or failed download has already returned false, so an existing file is
            // replaced only once new bytes are in hand.
            if (File.Exists(strFileName))
            {
                File.Delete(strFileName);
            }
            File.WriteAllBytes(strFileName, aBufs);
            return true;
        }
    }
}
