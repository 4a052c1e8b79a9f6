/*
 * Sends HTTP requests through HttpWebRequest and turns the replies into text, LitJson data, byte
 * arrays or images. PostReturnJson and GetReturnJson pass the text from PostJson or GetJson into
 * JsonToObject, which maps an empty reply to null. UploadFile and DownloadFile move data in chunks
 * of up to 2 MiB. After each chunk they fill a ProgressInfo and hand it to a FileProgress window.
 * The post, get, upload and download methods catch every exception themselves, so failure comes
 * back as an empty string, false or null rather than as an exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.IO;
using LitJson;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace UpgradeDll
{
    /**
	 * 网络请求
	 */
    public class HttpsRequest
    {
        /**
	 * JSON
	 */
        public static String ObjectToJson(object obj)
        {
            // A null object gives an empty string, which JsonToObject turns back into null.
            if (obj == null)
            {
                return "";
            }
            return JsonMapper.ToJson(obj);
        }
        public static JsonData JsonToObject(String strJson)
        {
            // The request methods return an empty string on failure, so this null is how
            // PostReturnJson and GetReturnJson report an error.
            if (string.IsNullOrEmpty(strJson))
            {
                return null;
            }
            return JsonMapper.ToObject(strJson);
        }
        /**
	 * POST 数据,返回文本
	 */
        public static String PostJson(String strUrl, String strJson)
        {
            String strReturn = "";
            try
            {
                // SecurityProtocol is a process-wide setting, so the value set here also applies
                // to later requests in the same process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
                req.Method = "POST";
                req.ContentType = "application/json";
                // Timeout is in milliseconds, so 20000 allows 20 seconds for the response.
                req.Timeout = 20000;
                req.Accept = "*/*";
                req.KeepAlive = true;
                // ContentLength must count UTF-8 bytes, not characters, because one character can
                // take several bytes. A null strJson makes GetBytes throw, and the catch turns
                // that into an empty return.
                byte[] dataArr = Encoding.UTF8.GetBytes(strJson);
                req.ContentLength = dataArr.Length;
                using (Stream dataStream = req.GetRequestStream())
                {
                    dataStream.Write(dataArr, 0, dataArr.Length);
                    dataStream.Close();
                }
                // GetResponse throws a WebException for error status codes, so those replies also
                // end in an empty string rather than a readable error body.
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    strReturn = reader.ReadToEnd();
                    reader.Close();
                } 
            }
            catch (Exception ee)
            {
            }
            // An empty string means some step failed. It can also be a successful reply with an
            // empty body.
            return strReturn;
        }
        public static JsonData PostReturnJson(String strUrl, String strJson)
        {
            String strRetJson = PostJson(strUrl, strJson);
            return JsonToObject(strRetJson);
        }
        /**
	 * GET 数据,返回文本
	 */
        public static String GetJson(String strUrl, Dictionary<String, String> dictHead = null)
        {
            String strReturn = "";
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
                req.Method = "GET";
                req.Timeout = 20000;
                req.Accept = "*/*";
                req.KeepAlive = true;
                // The headers are optional. Headers.Add throws for names it reserves for
                // properties, such as Accept, and that exception makes the whole call return an
                // empty string.
                if (dictHead != null)
                {
                    foreach (KeyValuePair<String, String> pair in dictHead)
                    {
                        req.Headers.Add(pair.Key, pair.Value);
                    }
                }
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    strReturn = reader.ReadToEnd();
                    reader.Close();
                }
            }
            catch (Exception ee)
            {
            }
            return strReturn;
        }
        public static JsonData GetReturnJson(String strUrl, Dictionary<String, String> dictHead = null)
        { 
            String strRetJson = GetJson(strUrl, dictHead);
            return JsonToObject(strRetJson);
        }
        /**
	 * 上传文件
	 */
        public static bool UploadFile(String strUrl, String strFileName, String strSaveName)
        {
            // The window is shown before the file is opened. The single Close after the catch
            // removes it on both success and failure.
            FileProgress fileProgress = new FileProgress();
            fileProgress.Show();
            fileProgress.AppDoEvents();
            bool bIsOk = false;
            try
            {
                using (FileStream uploadFileStreams = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader uploadFileReader = new BinaryReader(uploadFileStreams))
                    {
                        // The boundary comes from the current tick count in hex, so it differs
                        // between calls. The receiver splits the body on this string.
                        String BOUNDARY = "----------" + DateTime.Now.Ticks.ToString("x");
                        // The closing delimiter is the boundary followed by "--". The CRLF in
                        // front of it ends the file part.
                        byte[] splitBoundary = Encoding.ASCII.GetBytes("\r\n--" + BOUNDARY + "--\r\n");
                        StringBuilder postHeader = new StringBuilder();
                        postHeader.Append("--");
                        postHeader.Append(BOUNDARY);
                        postHeader.Append("\r\n");
                        postHeader.Append("Content-Disposition: form-data; name=\"");
                        postHeader.Append("file");
                        postHeader.Append("\"; filename=\"");
                        postHeader.Append(strSaveName);
                        postHeader.Append("\"");
                        postHeader.Append("\r\n");
                        postHeader.Append("Content-Type: ");
                        postHeader.Append("application/octet-stream");
                        postHeader.Append("\r\n");
                        // The second CRLF makes a blank line that separates the part headers from
                        // the raw file bytes.
                        postHeader.Append("\r\n");
                        string fileHeader = postHeader.ToString();
                        byte[] fileHeaderBytes = Encoding.UTF8.GetBytes(fileHeader);
                        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
                        req.Method = "POST";
                        // With write buffering off, the body streams straight onto the connection.
                        // ContentLength must therefore be set beforehand and must equal the header
                        // bytes, plus the file length, plus the closing delimiter bytes.
                        req.AllowWriteStreamBuffering = false;
                        // 600000 ms is ten minutes, which leaves room for large files.
                        req.Timeout = 600000;
                        req.ContentType = "multipart/form-data; boundary=" + BOUNDARY;
                        long nLens = uploadFileStreams.Length;
                        req.ContentLength = nLens + fileHeaderBytes.Length + splitBoundary.Length;
                        ProgressInfo progress = new ProgressInfo();
                        int READ_SIZE = 1024 * 1024 * 2;
                        byte[] buffer = new byte[READ_SIZE];
                        long downLens = 0;
                        DateTime begTime = DateTime.Now;
                        // The first chunk is read before the request stream opens. An empty file
                        // gives 0 here, so the loop and its divisions by nLens never run.
                        int nSize = uploadFileReader.Read(buffer, 0, READ_SIZE);
                        Stream dataStream = req.GetRequestStream();
                        dataStream.Write(fileHeaderBytes, 0, fileHeaderBytes.Length);
                        while (nSize > 0)
                        {
                            dataStream.Write(buffer, 0, nSize);
                            downLens += nSize;

                            // Example: with Max 100, sending 3 MiB of a 4 MiB file gives Value 75
                            // and strScale "75%". strScale uses integer division, so it rounds
                            // down.
                            progress.Value = (int)(1.0 * progress.Max * downLens / nLens);
                            progress.strScale = ((downLens * 100 / nLens)).ToString() + "%";

                            TimeSpan span = DateTime.Now - begTime;
                            double dSecs = span.TotalSeconds;
                            progress.strTime = dSecs.ToString("F2");
                            // Speed is skipped until a millisecond has passed, which avoids
                            // dividing by nearly zero. downLens / 1024 is integer division, so
                            // 2,097,152 bytes after 2 s shows "1024.00KB/S".
                            if (dSecs > 0.001)
                            {
                                //速度
                                progress.strSpeed = (downLens / 1024 / dSecs).ToString("F2") + "KB/S";
                            }
                            //进度
                            progress.strSize = (downLens / 1048576.0).ToString("F2") + "M/" + (nLens / 1048576.0).ToString("F2") + "M";
                            fileProgress.UpdateProgress(progress);
                            nSize = uploadFileReader.Read(buffer, 0, READ_SIZE);
                        }
                        // The closing delimiter goes out only after the last chunk, which
                        // completes the byte count promised in ContentLength.
                        dataStream.Write(splitBoundary, 0, splitBoundary.Length);
                        dataStream.Close();

                        fileProgress.UpdateProgress(progress, true);

                        String strJson = "";
                        HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                        using (StreamReader httpStreamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        {
                            strJson = httpStreamReader.ReadToEnd();
                            httpStreamReader.Close();
                        } 

                        JsonData ret = JsonToObject(strJson);
                        if (ret != null)
                        {
                            // Success needs a JSON reply whose "result" converts to an integer
                            // greater than zero. If that key is missing, the lookup throws and the
                            // catch leaves bIsOk false.
                            int nVal = Convert.ToInt32(ret["result"].ToString());
                            if (nVal > 0)
                            {
                                bIsOk = true;
                            }
                        }
                    }
                }

            }
            catch (Exception ee)
            {

            }
            fileProgress.Close();
            return bIsOk;
        }
        /**
	 * 下载文件
	 */
        public static byte[] DownloadFile(String strUrl, bool bShowProgress = true)
        {
            FileProgress fileProgress = null;
            if (bShowProgress)
            {
                fileProgress = new FileProgress();
                fileProgress.Show();
                fileProgress.AppDoEvents();
            }
            try
            {
                // No SecurityProtocol is set here, so whatever process-wide value is in effect at
                // the time applies.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strUrl);
                req.Method = "GET";
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                using (StreamReader httpStreamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    Stream hs = response.GetResponseStream();
                    long nContentLength = response.ContentLength;
                    // ContentLength is -1 when the server declares no length. The whole body is
                    // then buffered in memory so the loop below can work against a known length.
                    if (nContentLength < 0)
                    {
                        // 分块传输时没有长度：先读完整个回复
                        MemoryStream ms = new MemoryStream();
                        hs.CopyTo(ms);
                        ms.Position = 0;
                        hs = ms;
                        nContentLength = ms.Length;
                    }
                    // The array is sized from the declared length, and the loop ends only once
                    // exactly that many bytes have arrived. A zero-length body skips the loop and
                    // returns an empty array.
                    byte[] aBufs = new byte[nContentLength];
                    int nAllLens = aBufs.Length;
                    ProgressInfo progress = new ProgressInfo();
                    DateTime begTime = DateTime.Now;
                    int nStart = 0;
                    int nLens = nAllLens;
                    while (nLens > 0)
                    {
                        // Each Read asks for at most 2 MiB and may return fewer bytes, so nLens is
                        // recomputed as the count still remaining. Example: a 5 MiB body read in
                        // full chunks takes requests of 2, 2 and then 1 MiB.
                        if (nLens > 1024 * 1024 * 2)
                        {
                            nLens = 1024 * 1024 * 2;
                        }
                        nLens = hs.Read(aBufs, nStart, nLens);
                        // Without this throw, a zero read would leave the remaining count
                        // unchanged and the loop would spin forever. The catch turns the throw
                        // into a null return.
                        if (nLens == 0)
                        {
                            // 连接在收齐声明的长度前关闭
                            throw new EndOfStreamException();
                        }
                        nStart += nLens;
                        nLens = nAllLens - nStart;

                        if (fileProgress != null)
                        {
                            progress.Value = (int)(1.0 * progress.Max * nStart / nAllLens);
                            // This uses floating-point division, then truncates. For example, 1
                            // byte of 3 gives "33%".
                            progress.strScale = ((int)(nStart * 100.0 / nAllLens)).ToString() + "%";

                            TimeSpan span = DateTime.Now - begTime;
                            double dSecs = span.TotalSeconds;
                            progress.strTime = dSecs.ToString("F2");
                            if (dSecs > 0.001)
                            {
                                //速度
                                progress.strSpeed = (nStart / 1024 / dSecs).ToString("F2") + "KB/S";
                            }
                            //进度
                            progress.strSize = (nStart / 1048576.0).ToString("F2") + "M/" + (nAllLens / 1048576.0).ToString("F2") + "M";
                            fileProgress.UpdateProgress(progress);
                        }
                    }
                    if (fileProgress != null)
                    {
                        // On success the window is closed here, because the return below skips the
                        // cleanup that follows the catch.
                        fileProgress.UpdateProgress(progress, true);
                        fileProgress.Close();
                    }
                    return aBufs;
                }
            }
            catch (Exception ee)
            {

            }
            // Execution reaches this point only after an exception. The window is closed and null
            // signals the failure.
            if (fileProgress != null)
            {
                fileProgress.Close();
            }
            return null;
        }
        /**
	 * 获取网路图片
	 */
        public static Image DownloadImage(String strUrl)
        {
            // The download runs without a window. Image.FromStream is outside any try, so bytes it
            // cannot decode throw to the caller.
            byte[] aBufs = HttpsRequest.DownloadFile(strUrl, false);
            if (aBufs != null && aBufs.Length > 0)
            {
                return Image.FromStream(new MemoryStream(aBufs));
            }
            return null;
        }

    }
}
