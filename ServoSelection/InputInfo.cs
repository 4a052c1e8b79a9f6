/*
 * Data types for two formats. InputInfo and its list classes describe the catalogue that
 * XmlSerializer reads: each list field marked [XmlElement] is written as repeated child elements
 * without a wrapper, and each [XmlAttribute] property is an attribute of that element. The
 * getItemList methods turn a catalogue list into display items for one UI language. selectionitem
 * and otherselection hold the user's chosen parts; they are stored with BinaryFormatter in project
 * files and listed by the detail dialog.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using System.Text;
using System.Collections.Generic;

namespace ServoSelection
{
    /// <summary>
    /// An extra cable or option in a selection: id identifies the catalogue entry, name is the
    /// model text shown, num is the quantity and note is free text. num starts at 0, so a new entry
    /// stays out of the detail list until a quantity is set.
    /// </summary>
    [Serializable]
    public class otherselection
    {
        public int id;
        public string name;
        public int num = 0;
        public string note;
    }
    /// <summary>
    /// One saved selection. Each fixed part (motor, driver, power line, encoder line, brake line)
    /// carries a name, a quantity and a note, and every quantity starts at 1. BinaryFormatter
    /// writes this class to project files. A field added without [OptionalField] makes files
    /// written before it fail to open, and a field of a new type also needs that type in
    /// ProjectFileBinder's allowed list.
    /// </summary>
    [Serializable]
    public class selectionitem
    {
        public string selctionname;
        public string motorcorrent;
        public string motormaxcorrent;
        public int motornum = 1;
        public string motorname;
        public string motornote;
        public int invparaid;
        public int invnum = 1;
        public string invname;
        public string invnote;
        public int powernum = 1;
        public string powername;
        public string powernote;
        public int encodernum = 1;
        public string encodername;
        public string encodernote;
        public int breaknum = 1;
        public string breakname;
        public string breaknote;
        /// <summary>
        /// BinaryFormatter does not run field initialisers, so after a project is opened this holds
        /// whatever list was stored, not this new one.
        /// </summary>
        public List<otherselection> otherlist = new List<otherselection>();
        public string defDia;
    }
    /// <summary>
    /// Root of the catalogue XML. No names are given, so element names are the field names, and
    /// renaming a field changes which element it reads. A missing element leaves the field's empty
    /// default object in place, because XmlSerializer builds the object with its initialisers
    /// first.
    /// </summary>
    [Serializable]
    [XmlRoot]
    public class InputInfo
    {
        /// <summary>
        /// Lookup lists. Each subitem maps an id to a name in several languages, and motoritem rows
        /// refer to these lists by id.
        /// </summary>
        [XmlElement]
        public Subitems MotorType = new Subitems();
        [XmlElement]
        public Subitems Voltage = new Subitems();
        [XmlElement]
        public Subitems MotorPower = new Subitems();
        [XmlElement]
        public Subitems Flange = new Subitems();
        [XmlElement]
        public Subitems RatedTorque = new Subitems();
        [XmlElement]
        public Subitems MaxTorque = new Subitems();
        [XmlElement]
        public Subitems RatedSpeed = new Subitems();
        [XmlElement]
        public Subitems MaxSpeed = new Subitems();
        [XmlElement]
        public Subitems Inertia = new Subitems();
        [XmlElement]
        public Subitems Encoder = new Subitems();
        [XmlElement]
        public Subitems Shaft = new Subitems();
        [XmlElement]
        public Subitems Nbrake = new Subitems();
        [XmlElement]
        public InvTypeItems InverterType = new InvTypeItems();
        [XmlElement]
        public Subitems PowerLength = new Subitems();
        [XmlElement]
        public Subitems PowerDiameter = new Subitems();
        [XmlElement]
        public Subitems PowerMaterial = new Subitems();
        [XmlElement]
        public Subitems EncoderLength = new Subitems();
        [XmlElement]
        public Subitems EncoderMaterial = new Subitems();
        [XmlElement]
        public Subitems EncoderBattery = new Subitems();
        [XmlElement]
        public Subitems BreakLength = new Subitems();
        [XmlElement]
        public Subitems BreakMaterial = new Subitems();

        /// <summary>
        /// Cable and option catalogues, kept as cableitem entries with their own number, model and
        /// per-language names.
        /// </summary>
        [XmlElement]
        public Cableitems CanopenCable = new Cableitems();
        [XmlElement]
        public Cableitems MechatTwoCable = new Cableitems();
        [XmlElement]
        public Cableitems EthercatCable = new Cableitems();
        [XmlElement]
        public Cableitems MechatThreeCable = new Cableitems();
        [XmlElement]
        public Cableitems ResistanceList = new Cableitems();
        [XmlElement]
        public Cableitems ProfinetCable = new Cableitems();
        [XmlElement]
        public Cableitems MotorOption = new Cableitems();

        /// <summary>
        /// MotorList and InverterList are handed on as deserialised, without language conversion;
        /// MotorList rows refer by id to the lookup lists above.
        /// </summary>
        [XmlElement]
        public Motoritems MotorList = new Motoritems();
        [XmlElement]
        public Interveritems InverterList = new Interveritems();
        [XmlElement]
        public Driveritems DriverPara = new Driveritems();
        [XmlElement]
        public Resistoritems BrakingResistor = new Resistoritems();
    }
    [Serializable]
    public class Subitems
    {
        [XmlElement]
        public List<subitem> subitem = new List<subitem>();
        /// <summary>
        /// Builds one inputitem per subitem in document order, copying id and inv and choosing the
        /// name for lang.
        /// </summary>
        public List<inputitem> getItemList(string lang)
        {
            List<inputitem> inputItemList = new List<inputitem>();
            for (int i = 0; i < subitem.Count; i++)
            {
                inputitem item = new inputitem();
                item.id = subitem[i].id;
                // zh-CN uses name, tr and ru use their own attributes, and any other value, en-US
                // included, uses en. An absent attribute is null after deserialising, and the null
                // check then falls back to name. Example: a subitem with name and en but no ru
                // yields name when lang is ru.
                if (lang == "zh-CN")
                    item.name = subitem[i].name;
                else if (lang == "tr")
                    item.name = subitem[i].tr;
                else if (lang == "ru")
                    item.name = subitem[i].ru;
                else
                    item.name = subitem[i].en;
                if (item.name == null)
                    item.name = subitem[i].name;
                item.inv = subitem[i].inv;
                inputItemList.Add(item);
            }

            return inputItemList;
        }

    }
    [Serializable]
    public class subitem
    {
        /// <summary>
        /// Matched against the int properties of motoritem; an absent id attribute reads as 0.
        /// </summary>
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
    [Serializable]
    public class Cableitems
    {
        [XmlElement]
        public List<cableitem> cableitem = new List<cableitem>();
        /// <summary>
        /// Same language choice as Subitems.getItemList, but using nameEn, nameTr and nameRu with
        /// no fallback, so an entry lacking the chosen language's attribute gets a null name. id,
        /// number, model and inv are copied unchanged.
        /// </summary>
        public List<othercable> getItemList(string lang)
        {
            List<othercable> inputItemList = new List<othercable>();
            for (int i = 0; i < cableitem.Count; i++)
            {
                othercable item = new othercable();
                item.id = cableitem[i].id;
                item.number = cableitem[i].number;
                item.model = cableitem[i].model;
                if(lang == "zh-CN")
                    item.name = cableitem[i].name;
                else if(lang == "tr")
                    item.name = cableitem[i].nameTr;
                else if(lang == "ru")
                    item.name = cableitem[i].nameRu;
                else
                    item.name = cableitem[i].nameEn;
                item.inv = cableitem[i].inv;
                inputItemList.Add(item);
            }

            return inputItemList;
        }
    }
    [Serializable]
    public class cableitem
    {
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string number { get; set; }
        [XmlAttribute]
        public string model { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public string nameEn { get; set; }
        [XmlAttribute]
        public string nameTr { get; set; }
        [XmlAttribute]
        public string nameRu { get; set; }
        [XmlAttribute]
        public string inv { get; set; }
    }
    [Serializable]
    public class Motoritems
    {
        [XmlElement]
        public List<motoritem> motoritem = new List<motoritem>();
    }
    /// <summary>
    /// One motor. Its int properties other than id are ids into the matching lookup lists (voltage
    /// into Voltage, brake into Nbrake, type into MotorType, and so on), which MainForm turns into
    /// names and filters on. current, maxcurrent, rotaryinertia, shaftspecs, number and option are
    /// shown or copied as plain text.
    /// </summary>
    [Serializable]
    public class motoritem
    {
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string name { get; set; }
        [XmlAttribute]
        public int voltage { get; set; }
        [XmlAttribute]
        public int power { get; set; }
        [XmlAttribute]
        public int flange { get; set; }
        [XmlAttribute]
        public int ratedtorque { get; set; }
        [XmlAttribute]
        public int maxtorque { get; set; }
        [XmlAttribute]
        public int ratedspeed { get; set; }
        [XmlAttribute]
        public int maxspeed { get; set; }
        [XmlAttribute]
        public string current { get; set; }
        [XmlAttribute]
        public string maxcurrent { get; set; }
        [XmlAttribute]
        public string rotaryinertia { get; set; }
        [XmlAttribute]
        public int inertia { get; set; }
        [XmlAttribute]
        public int encoder { get; set; }
        [XmlAttribute]
        public int brake { get; set; }
        [XmlAttribute]
        public int shaft { get; set; }
        [XmlAttribute]
        public string shaftspecs { get; set; }
        [XmlAttribute]
        public int type { get; set; }
        [XmlAttribute]
        public string number { get; set; }
        [XmlAttribute]
        public string option { get; set; }
    }
    [Serializable]
    public class Interveritems
    {
        [XmlElement]
        public List<inverteritem> inverteritem = new List<inverteritem>();
    }
    /// <summary>
    /// Pairs a motor with drive data. motor is compared with motoritem.name as an exact string.
    /// inverter is searched for driver names as a substring, so it may hold text around that name.
    /// </summary>
    [Serializable]
    public class inverteritem
    {
        [XmlAttribute]
        public int id { get; set; }
        [XmlAttribute]
        public string motor { get; set; }
        [XmlAttribute]
        public string inverter { get; set; }
        [XmlAttribute]
        public string power { get; set; }
        [XmlAttribute]
        public string encoder { get; set; }
        [XmlAttribute]
        public string nbreak { get; set; }
        [XmlAttribute]
        public string encoderLen { get; set; }
        [XmlAttribute]
        public string encoderBattery { get; set; }
        [XmlAttribute]
        public string powerType { get; set; }
    }
}
