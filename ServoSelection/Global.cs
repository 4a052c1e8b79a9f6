/*
 * Holds the program's shared lookup data in static lists that any code can read or fill, together
 * with the plain record types stored in them. GetOtherCableName searches the seven lists of
 * othercable entries in a fixed order and returns the name of the first entry whose id matches.
 * All lists start empty, so until entries are added every lookup returns an empty string. The
 * record types are public-field holders with no logic, so their strings start null and their ints
 * start 0.
 */
using System.Collections.Generic;

namespace ServoSelection
{
    public class Global
    {
        //通用数据
        public static bool hasModify = false;
        /// <summary>
        /// The inputitem lists share one shape (id, name, inv); GetOtherCableName does not search
        /// any of them.
        /// </summary>
        public static List<invtype> InverterType = new List<invtype>();
        public static List<inputitem> PowerLength = new List<inputitem>();
        public static List<inputitem> PowerDiameter = new List<inputitem>();
        public static List<inputitem> PowerMaterial = new List<inputitem>();
        public static List<inputitem> EncoderLength = new List<inputitem>();
        public static List<inputitem> EncoderMaterial = new List<inputitem>();
        public static List<inputitem> EncoderBattery = new List<inputitem>();
        public static List<inputitem> BreakLength = new List<inputitem>();
        public static List<inputitem> BreakMaterial = new List<inputitem>();

        /// <summary>
        /// These six cable lists and MotorOption are the lists GetOtherCableName searches, so ids
        /// in them should not collide across lists.
        /// </summary>
        public static List<othercable> CanopenCable = new List<othercable>();
        public static List<othercable> MechatTwoCable = new List<othercable>();
        public static List<othercable> EthercatCable = new List<othercable>();
        public static List<othercable> MechatThreeCable = new List<othercable>();
        public static List<othercable> ResistanceList = new List<othercable>();
        public static List<othercable> ProfinetCable = new List<othercable>();
        public static List<selectionitem> ResultList = new List<selectionitem>();
        public static List<driverpara> DriverList = new List<driverpara>();
        public static List<inverteritem> InverterList = new List<inverteritem>();
        public static List<othercable> MotorOption = new List<othercable>();
        public static List<motoritem> MotorList = new List<motoritem>();
        public static List<resistoritem> ResistorList = new List<resistoritem>();
        
        //所属公司
        public static int g_nCompanyType = (int)INIT_COMPANY.ZALTENIX;
        //----------------------------------------------------------------


        #region 当前语言下屏幕显示使用的电缆名字
        public static string GetOtherCableName(int id)
        {
            // The search order is CanopenCable, MechatTwoCable, EthercatCable, MechatThreeCable,
            // ResistanceList, ProfinetCable, then MotorOption. The first match wins, so if id 5 is
            // in both EthercatCable and MotorOption, the EthercatCable name is returned.
            for (int i = 0; i < CanopenCable.Count; i++)
            {
                if(CanopenCable[i].id == id)
                {
                    return CanopenCable[i].name;
                }
            }

            for (int i = 0; i < MechatTwoCable.Count; i++)
            {
                if(MechatTwoCable[i].id == id)
                {
                    return MechatTwoCable[i].name;
                }
            }

            for (int i = 0; i < EthercatCable.Count; i++)
            {
                if(EthercatCable[i].id == id)
                {
                    return EthercatCable[i].name ;
                }
            }

            for (int i = 0; i < MechatThreeCable.Count; i++)
            {
                if(MechatThreeCable[i].id == id)
                {
                    return MechatThreeCable[i].name;
                }
            }

            for (int i = 0; i < ResistanceList.Count; i++)
            {
                if(ResistanceList[i].id == id)
                {
                    return ResistanceList[i].name;
                }
            }

            for (int i = 0; i < ProfinetCable.Count; i++)
            {
                if(ProfinetCable[i].id == id)
                {
                    return ProfinetCable[i].name;
                }
            }

            for (int i = 0; i < MotorOption.Count; i++)
            {
                if (MotorOption[i].id == id)
                {
                    return MotorOption[i].name;
                }
            }

            // Reached when no list holds the id, including when all lists are empty; callers
            // cannot tell this from a matching entry whose name is empty.
            return "";

        }

        #endregion
    }

    //所属公司，Global.g_nCompanyType 的取值
    public enum INIT_COMPANY
    {
        /// <summary>
        /// The integer value of each member is what Global.g_nCompanyType stores, and its default
        /// is the member with value 0.
        /// </summary>
        ZALTENIX = 0,
        RENNETIA = 1,
        JALVONOR = 2,
        HONEYWELL = 3
    }

    #region 各个类的定义

      //搜索时的type
        public class inputitem
        {
            /// <summary>
            /// Public fields with no initializers: name and inv are null until assigned, so readers
            /// must allow for null.
            /// </summary>
            public int id;
            public string name;
            public string inv;

        }

        //电机
        public class motorpara
        {
            /// <summary>
            /// Every rating (voltage, torque, speed, current, inertia) is held as a string, so
            /// numeric comparisons need a parse first.
            /// </summary>
            public int id;
            public string name;
            public string voltage;
            public string power;
            public string flange;
            public string ratedtorque;
            public string maxtorque;
            public string ratedspeed;
            public string maxspeed;
            public string current;
            public string maxcurrent;
            public string rotaryinertia;
            public string inertia;
            public string encoder;
            public string nbrake;
            public string shaft;
            public string shaftspecs;
            public string type;
            public string number;
            public string option;
        }

        //不带特定属性的电缆
        public class othercable
        {
            /// <summary>
            /// The id is the only key GetOtherCableName matches on, so it should be unique across
            /// all seven othercable lists.
            /// </summary>
            public int id;
            /// <summary>
            /// name is the text GetOtherCableName returns for a matching id.
            /// </summary>
            public string number;
            public string model;
            public string name;
            public string inv;
        }

        //Total list中用到的
        public class totalitem
        {
            /// <summary>
            /// Only num is numeric; the other columns are held as text.
            /// </summary>
            public int num;
            public string name;
            public string model;
            public string unit;
            public string note;

        }

        //驱动器参数
        public class driverpara
        {
            /// <summary>
            /// Ratings are strings, like those in motorpara, and need parsing before any
            /// arithmetic.
            /// </summary>
            public int id;
            public string name;
            public string ratedvoltage;
            public string ratedcurrent;
            public string maxcurrent;
        }

        //inverter type
        public class invtype
        {
            /// <summary>
            /// Same fields as inputitem, but a separate type used only by InverterType.
            /// </summary>
            public int id;
            public string name;
            public string inv;
        }
    #endregion
}
