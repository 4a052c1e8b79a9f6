/*
 * Keeps key/value pairs from INI-style text in one flat dictionary. The text is loaded from a
 * string or a UTF-8 file and written back as "key = value" lines. Each load clears the map first.
 * Section headers and any other lines without '=' are skipped, so keys from every section share
 * one namespace.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using LitJson;
namespace UpgradeDll
{
    /**
	 * 读写INI
	 */
    public class IniData
    {
        // 解析INI中的一行
        private void AddIniData(String strLine)
        {
            strLine.Trim();
            if (!string.IsNullOrEmpty(strLine))
            {
                int nPos = strLine.IndexOf("=");
                if (nPos != -1)
                {
                    // The line splits at the first '=', so "a = b=c" gives key "a" and value
                    // "b=c". Trimming also drops the '\r' left behind when CRLF text is split on
                    // '\n'.
                    String strKey = strLine.Substring(0, nPos).Trim();
                    String strValue = strLine.Substring(nPos + 1).Trim();
                    if (!string.IsNullOrEmpty(strKey))
                    {
                        // 同名的键（如在两节中）取最后一个
                        m_map[strKey] = strValue;
                    }
                }
            }
        }
        /**
	 * 根据字符变量加载
	 */
        public void LoadIniString(String strValue)
        {
            m_map.Clear();
            strValue.Trim();
            if (!string.IsNullOrEmpty(strValue))
            {
                String[] vecLines = strValue.Split(new char[] { '\n' });
                foreach (String strLine in vecLines)
                {
                    AddIniData(strLine);
                }
            }
        }
        /**
	 * 加载配置文件
	 */
        public bool LoadIniData(String strFileName)
        {
            // The map is cleared even when the file is missing, so a failed load leaves no old
            // data behind.
            m_map.Clear();
            if (!File.Exists(strFileName))
            {
                return false;
            }
            String[] vecLines = File.ReadAllLines(strFileName, Encoding.UTF8);
            foreach (String strLine in vecLines)
            {
                AddIniData(strLine);
            }
            return true;
        }
        /**
	 * 存储配置文件
	 */
        public void SaveIniData(String strFileName)
        {
            List<string> listLines = new List<string>();
            String strLine;
            foreach (KeyValuePair<string, string> pair in m_map)
            {
                // Lines are written in dictionary enumeration order. The spaces around '=' are
                // trimmed away again when the file is read back.
                strLine = pair.Key + " = " + pair.Value;
                listLines.Add(strLine);
            }
            File.WriteAllLines(strFileName, listLines.ToArray(), Encoding.UTF8);
        }
        /**
	 * 清空
	 */
        public void Clear()
        {
            m_map.Clear();
        }
        /**
	 * 获取数据
	 */
        public String GetString(String strKey, String strDefault)
        {
            if (m_map.ContainsKey(strKey))
            {
                return m_map[strKey];
            }
            return strDefault;
        }
        public String GetString(String strKey)
        {
            if (m_map.ContainsKey(strKey))
            {
                return m_map[strKey];
            }
            return "";
        }
        /**
	 * 设置数据
	 */
        public void SetString(String strKey, String strVal)
        {
            // Null or empty keys are ignored here, just as the parser drops lines with an empty
            // key.
            if (!string.IsNullOrEmpty(strKey))
            {
                if (m_map.ContainsKey(strKey))
                {
                    m_map[strKey] = strVal;
                }
                else
                {
                    m_map.Add(strKey, strVal);
                }
            }
        }
        private Dictionary<String, String> m_map = new Dictionary<string, string>();
    }
}
