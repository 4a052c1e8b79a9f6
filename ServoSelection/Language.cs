/*
 * Keeps the user's language, currency, selection type and update address in a small XML file, and
 * applies localized resources to Windows Forms. CheckXmlFile must run first: it records the file
 * path that every later save reuses, creates the file with default codes if absent, and turns the
 * stored codes into the static fields. The setter methods update the static fields and write codes
 * back through SaveXmlFile, where an empty argument leaves that attribute as it is. LoadLanguage
 * walks a form's control tree and menu items, applying resources by each one's Name, and GetString
 * fetches single strings for the thread's UI culture.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Xml;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.IO;

namespace ServoSelection
{
    class Language
    {
        #region 语言配置文件有关
        /// <summary>
        /// Set only by CheckXmlFile; if a setter runs first, SaveXmlFile works with an empty path,
        /// throws inside its try, and nothing is saved.
        /// </summary>
        static string xmlName = "";

        /// <summary>
        /// Within this class appLang is set only by CheckXmlFile, while lastLang also follows each
        /// successful SetDefaultLanguage, so after a language change the two differ.
        /// </summary>
        public static string appLang = "";//当前语言，zh-CN:中文,en-US:英文
        public static string lastLang = "";//上次语言，zh-CN:中文,en-US:英文
        public static string currency = "";//默认的货币类型，RMB人民币，USD：美元
        public static string selectType = "0";//点击整体选型按钮后填充的数据 0：采购选型、1：设计选型
        /// <summary>
        /// Read from the server attribute only; SaveXmlFile never writes it back.
        /// </summary>
        public static string serverUrl = "";//Upgrade的文件

        /// <summary>
        /// 创建语言设置文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        private static void CreateXmlFile(string fileName)
        {
            // An existing file is never overwritten, even if it lacks some attributes.
            if (!File.Exists(fileName))
            {
                // Builds one config root holding one parameter element with all four attributes;
                // code 0 means Chinese, RMB and purchase selection, per the field comments above.
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xn = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(xn);
                XmlElement root = doc.CreateElement("config");
                doc.AppendChild(root);

                XmlElement xe1 = doc.CreateElement("parameter");
                root.AppendChild(xe1);

                XmlAttribute att_Lang = doc.CreateAttribute("language");
                att_Lang.InnerText = "0";
                xe1.Attributes.Append(att_Lang);
                XmlAttribute att_Curr = doc.CreateAttribute("currency");
                att_Curr.InnerText = "0";
                xe1.Attributes.Append(att_Curr);
                XmlAttribute att_Selection = doc.CreateAttribute("selection");
                att_Selection.InnerText = "0";
                xe1.Attributes.Append(att_Selection);
                XmlAttribute att_server = doc.CreateAttribute("server");
                att_server.InnerText = "http://update-server.example//Upgrade//Upgrade.json";
                xe1.Attributes.Append(att_server);

                // Save can throw (for example on an unwritable path); both callers run this inside
                // a try.
                doc.Save(fileName);
            }
        }

        /// <summary>
        /// 检查配置文件，不存在则自动创建
        /// </summary>
        /// <param name="fileName"></param>
        public static void CheckXmlFile(string fileName)
        {
            // Stored before the try so later saves target the same file even if reading it fails.
            xmlName = fileName;
            try
            {
                CreateXmlFile(xmlName);
                string tmpLang = "";
                string tmpCurr = "";
                XmlDocument m_doc = new XmlDocument();
                // With no resolver, loading fetches no external DTDs or entities.
                m_doc.XmlResolver = null;
                m_doc.Load(xmlName);
                string nodePath = ".//parameter";
                // Selects the first parameter element anywhere in the document; if there is none,
                // node is null, the Attributes access throws, and the catch applies defaults.
                XmlNode node = m_doc.SelectSingleNode(nodePath);
                int count = node.Attributes.Count;
                // Attributes are matched by name, so their order is irrelevant; a missing language
                // or currency leaves its temp value empty, which maps to zh-CN or RMB below, while
                // a missing selection or server leaves the current static value.
                for (int i = 0; i < count; i++)
                {
                    if (node.Attributes[i].Name == "language")
                    {
                        tmpLang = node.Attributes[i].InnerText;
                    }
                    else if (node.Attributes[i].Name == "currency")
                    {
                        tmpCurr = node.Attributes[i].InnerText;
                    }
                    else if (node.Attributes[i].Name == "selection")
                    {
                        selectType = node.Attributes[i].InnerText;
                    }
                    else if (node.Attributes[i].Name == "server")
                    {
                        serverUrl = node.Attributes[i].InnerText;
                    }
                }
                #region 读取语言类型
                // Codes map 1 to en-US, 2 to tr and 3 to ru; any other text, including empty,
                // gives zh-CN, so "5" yields zh-CN.
                if (tmpLang == "1")
                {
                    appLang = "en-US";
                }
                else if (tmpLang == "2")
                {
                    appLang = "tr";
                }
                else if (tmpLang == "3")
                {
                    appLang = "ru";
                }
                else
                {
                    appLang = "zh-CN";
                }

                lastLang = appLang;

                // Only "1" gives USD; any other value, including a missing attribute, gives RMB.
                if (tmpCurr == "1")
                {
                    currency = "USD";
                }
                else
                {
                    currency = "RMB";
                }
                #endregion
            }
            catch (Exception)
            {
                // serverUrl is not reset here and keeps whatever it held before the failure.
                appLang = "zh-CN";
                lastLang = "zh-CN";
                currency = "RMB";
                selectType = "0";
            }
        }


        /// <summary>
        /// Returns false on any exception. Each non-empty argument overwrites the attribute of the
        /// same name and an empty one is skipped, so SaveXmlFile("", "1", "") changes only
        /// currency. Only attributes already in the file are updated; a missing one is never added.
        /// </summary>
        private static bool SaveXmlFile(string lang, string curr, string select)
        {
            bool bResult = true;
            try
            {
                // Recreates the default file if it was deleted after startup, then applies the
                // changes to it.
                CreateXmlFile(xmlName);
                XmlDocument m_doc = new XmlDocument();
                m_doc.XmlResolver = null;
                m_doc.Load(xmlName);
                string nodePath = ".//parameter";
                XmlNode node = m_doc.SelectSingleNode(nodePath);
                int count = node.Attributes.Count;
                for (int i = 0; i < count; i++)
                {
                    if (node.Attributes[i].Name == "language" && lang != "")
                    {
                        node.Attributes[i].InnerText = lang;
                    }
                    if (node.Attributes[i].Name == "currency" && curr != "")
                    {
                        node.Attributes[i].InnerText = curr;
                    }
                    if (node.Attributes[i].Name == "selection" && select != "")
                    {
                        node.Attributes[i].InnerText = select;
                    }
                }
                // Writes the whole document back, so the server attribute survives unchanged.
                m_doc.Save(xmlName);
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// 设置默认的语言类型
        /// </summary>
        /// <param name="lang"></param>
        public static bool SetDefaultLanguage(string lang)
        {
            
            // en-US, tr and ru map to codes 1, 2 and 3 with the USD currency code; any other
            // string maps to 0 and 0. Only the file changes: the static currency field is not
            // touched here.
            string nodeLang = "";
            string nodeCurr = "";
            if (lang == "en-US")
            {
                nodeLang = "1";
                nodeCurr = "1";
            }
            else if (lang == "tr")
            {
                nodeLang = "2";
                nodeCurr = "1";
            }
            else if (lang == "ru")
            {
                nodeLang = "3";
                nodeCurr = "1";
            }
            else
            {
                nodeLang = "0";
                nodeCurr = "0";
            }

            // Selection is passed empty, so the stored selection type is kept.
            bool bResult = SaveXmlFile(nodeLang, nodeCurr,"");
            if (bResult)
            {
                // appLang is left as it is; only lastLang follows the saved choice.
                lastLang = lang;
            }
            return bResult;

        }

        /// <summary>
        /// 设置默认的价格显示类型
        /// </summary>
        /// <param name="newCurr"></param>
        public static void SetDefaultCurrency(string newCurr)
        {
            // The field changes even if the save below fails, since its result is ignored; any
            // value other than "USD" is stored as code 0.
            currency = newCurr;
            string nodeCurr = "";
            if (newCurr == "USD")
            {
                nodeCurr = "1";
            }
            else
            {
                nodeCurr = "0";
            }
            SaveXmlFile("", nodeCurr, "");

        }

        /// <summary>
        /// 设置选型类型
        /// </summary>
        /// <param name="newType"></param>
        public static void SetDefaultSelectType(string newType)
        {
            // Stored as given without checks; an empty string updates the field, but SaveXmlFile
            // then skips the attribute.
            selectType = newType;
            SaveXmlFile("", "",newType);
        }

        #endregion
       /// <summary>
       /// 加载语言
       /// </summary>
       /// <param name="form"></param>
       /// <param name="formType">窗体类型</param>
        public static void LoadLanguage(Form form,Type formType)
        {
            // A null form is ignored.
            if (form != null)
            {
                // Reads the resources embedded for formType; the "$this" key holds the form's own
                // properties, such as its title.
                ComponentResourceManager resources = new ComponentResourceManager(formType);
                resources.ApplyResources(form, "$this");
                Loading(form, resources);// 完成语言资源(文本)与控件属性间的绑定！ 
            }
        }

        private static void Loading(Control control, ComponentResourceManager resources)
        {
            // Menu items are not in the Controls collection, so a MenuStrip's items are walked
            // separately before its child controls.
            if (control is MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                MenuStrip menu = (MenuStrip)control;
                if (menu.Items.Count > 0)
                {
                    foreach (ToolStripItem item in menu.Items)
                    {
                        // Items that are not ToolStripMenuItem, such as separators, become null
                        // through as, and the overload skips them.
                        Loading(item as ToolStripMenuItem, resources);
                    }
                }
            }

                // Runs for every control, including a MenuStrip; each child gets its resources by
                // Name, then recursion reaches nested containers at any depth.
                foreach (Control c in control.Controls)
                {
                    resources.ApplyResources(c, c.Name);
                    Loading(c, resources);
                }

        }

        private static void Loading(ToolStripMenuItem item, ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                ToolStripMenuItem menu = item;
                if(menu.DropDownItems.Count > 0)
                {
                    foreach (ToolStripItem submenu in menu.DropDownItems)
                    {
                        // Recurses into submenus at any depth, and non-menu entries become null
                        // and are skipped.
                        Loading(submenu as ToolStripMenuItem, resources);
                    }
                }
            }
        }

        /// <summary>
        /// 获取资源文件中的指定内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetString(string id)
        {
            string strResult = "";
            try
            {
                // The result follows the current thread's UI culture, not appLang directly.
                ResourceManager resM = new ResourceManager("ServoSelection.Resource", Assembly.GetExecutingAssembly());
                CultureInfo myCult = Thread.CurrentThread.CurrentUICulture;
                // ResourceManager returns null for an unknown key; only an exception, such as
                // missing resources, yields the empty string.
                strResult = resM.GetString(id, myCult);
            }
            catch
            {
                strResult = "";
            }
            return strResult;
        }

    }
}
