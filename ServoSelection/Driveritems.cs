/*
 * Holds driver records that XmlSerializer reads from repeated elements, with each value stored as
 * an attribute, and turns them into driverpara objects for a chosen language. getItemList copies
 * id, name, ratedcurrent and maxcurrent unchanged. It then picks one of four rated-voltage
 * attributes by language code, and any unmatched code falls back to ratedvolEn.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServoSelection
{
    [Serializable]
    public class Driveritems
    {
        /// <summary>
        /// With XmlElement on a list, each entry is written as its own driveritem element directly
        /// under the root, with no wrapping list element.
        /// </summary>
        [XmlElement]
        public List<driveritem> driveritem = new List<driveritem>();
        /// <summary>
        /// Builds a new list on every call, one entry per item and in stored order, so an empty
        /// source gives an empty list. Matching is exact and case-sensitive: "zh-cn", "ru-RU" or
        /// null all take the ratedvolEn branch.
        /// </summary>
        public List<driverpara> getItemList(string lang)
        {
            List<driverpara> paraList = new List<driverpara> { };
            for (int i = 0; i < driveritem.Count; i++)
            {
                driverpara temppara = new driverpara();
                temppara.id = driveritem[i].id;
                temppara.name = driveritem[i].name;
                temppara.ratedcurrent = driveritem[i].ratedcurrent;
                temppara.maxcurrent = driveritem[i].maxcurrent;
                if (lang == "zh-CN")
                {
                    temppara.ratedvoltage = driveritem[i].ratedvol;
                }
                else if (lang == "tr")
                {
                    temppara.ratedvoltage = driveritem[i].ratedvolTr;
                }
                else if (lang == "ru")
                {
                    temppara.ratedvoltage = driveritem[i].ratedvolRu;
                }
                else
                {
                    temppara.ratedvoltage = driveritem[i].ratedvolEn;
                }
                
                paraList.Add(temppara);
            }
           return paraList;
        }
    }
    [Serializable]
    public class driveritem
    {
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string ratedvol { get; set; }
        [XmlAttribute]
        public string ratedvolEn { get; set; }
        [XmlAttribute]
        public string ratedvolTr { get; set; }
        [XmlAttribute]
        public string ratedvolRu { get; set; }
        [XmlAttribute]
        public string ratedcurrent { get; set; }
        [XmlAttribute]
        public string maxcurrent { get; set; }
    }
}
