/*
 * Describes resistor records that XmlSerializer loads, one resistoritem element per record, with
 * every value kept as a raw attribute string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServoSelection
{
    [Serializable]
    public class Resistoritems
    {
        [XmlElement]
        public List<resistoritem> resistoritem = new List<resistoritem>();
    }
    [Serializable]
    public class resistoritem
    {
        /// <summary>
        /// Because id is typed int, XmlSerializer must parse it, and a non-numeric id attribute
        /// makes deserialization fail.
        /// </summary>
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string model { get; set; }
        [XmlAttribute]
        public string voltage { get; set; }
        [XmlAttribute]
        public string external { get; set; }
        [XmlAttribute]
        public string builtin { get; set; }
        [XmlAttribute]
        public string min { get; set; }
        [XmlAttribute]
        public string max { get; set; }
        [XmlAttribute]
        public string power { get; set; }
    }
}
