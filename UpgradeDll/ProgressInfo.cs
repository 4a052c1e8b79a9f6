/*
 * Holds one progress snapshot that the upload and download loops refill and pass to FileProgress,
 * with Value running from 0 to Max.
 */
using System;
using System.Windows.Forms;
using LitJson;

namespace UpgradeDll
{
    public class ProgressInfo
    {
        public int Value = 0;
        //总共的
        public int Max = 100;
        //已经花费时间
        public String strTime = "";
        //传输速度
        public String strSpeed = "";
        //文件大小
        public String strSize = "";
        public String strScale = "0%";
    }
}
