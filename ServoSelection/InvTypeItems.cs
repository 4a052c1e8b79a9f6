/*
 * Holds type records that XmlSerializer reads from repeated subitem elements, and maps each one to
 * an invtype whose name depends on a language code. The id and inv values are copied unchanged,
 * and only the name attribute that gets read changes with the language.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServoSelection
{
    [Serializable]
    public class InvTypeItems
    {
        [XmlElement]
        public List<invtypeitem> subitem = new List<invtypeitem>();
        /// <summary>
        /// Returns a fresh list in source order. "zh-CN" reads the name attribute, while "tr" and
        /// "ru" read their own attributes. Any other code, including null or a different casing,
        /// reads en.
        /// </summary>
        public List<invtype> getItemList(string lang)
        {
            List<invtype> typelist = new List<invtype> { };
            for (int i = 0; i < subitem.Count; i++)
            {
                invtype temptype = new invtype();
                temptype.id = subitem[i].id;
                temptype.inv = subitem[i].inv;
                if (lang == "zh-CN")
                {
                    temptype.name = subitem[i].name;
                }
                else if (lang == "tr")
                {
                    temptype.name = subitem[i].tr;
                }
                else if (lang == "ru")
                {
                    temptype.name = subitem[i].ru;
                }
                else
                {
                    temptype.name = subitem[i].en;
                }
               
                typelist.Add(temptype);
            }
            return typelist;
        }
    }
    [Serializable]
    public class invtypeitem
    {
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string en { get; set; }
        [XmlAttribute]
        public string tr { get; set; }
        [XmlAttribute]
        public string ru { get; set; }
        [XmlAttribute]
        public string inv { get; set; }
    }
}
