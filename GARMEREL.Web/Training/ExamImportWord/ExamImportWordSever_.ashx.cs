/*
 * Converts uploaded Word files for exam import, for managers only. PathArray lists comma-separated
 * "stored|display" entries; each stored file is read from /Resources/SharesFiles and sent either
 * to the upload service named in app settings, when the learn setting shifoukaiqifufeizhuanhuan
 * has Set_IsOpen 0, or to the fixed conversion host through POSTfile. The returned path is
 * downloaded into /Resources/ExamImportWord with StartDownload, then OverZip unpacks it beside
 * itself and deletes the archive. Per-file outcomes go into a failure list and a success list,
 * returned with the success count as ImportModel JSON.
 */
using System;
using System.Web;
using System.IO;
using System.Net;
using System.Web.Services;
using System.Collections.Generic;
using System.Text;
using RM.Common.DotNetFile;
using CalroTra.Dal;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.Training.ExamImportWord
{
/// <summary>
/// Implements IRequiresSessionState because the manager check reads the session user, which is null
/// in handlers without session state.
/// </summary>
public class ExamImportWordSever_ : IHttpHandler, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Held per instance; IsReusable is false, so each request gets its own handler and serializer.
    /// </summary>
    JavaScriptSerializer jss = new JavaScriptSerializer();
    public void ProcessRequest(HttpContext context)
    {
        // Non-managers get a 401 with an empty body before PathArray is read.
        if (!RM.Common.DotNetBean.RequestSession.IsManager())
        {
            context.Response.StatusCode = 401;
            return;
        }
        string PathArray = context.Request["PathArray"];
        string FilePath = "";
        //记录失败转换
        IList<string> list1 = new List<string>();
        //记录成功转换
        IList<string> list2 = new List<string>();
        if (!string.IsNullOrEmpty(PathArray))
        {
            // Each entry must contain a '|', since item.Split('|')[1] is read for every entry.
            string[] paths=  PathArray.Split(',');
            int count = 0;
            
            foreach (var item in paths)
            {
                //只转换上传 (/Member/UploadFile.ashx) 目录里的文件
                string path = "/Resources/SharesFiles/" + Path.GetFileName(item.Split('|')[0]);
                // The display half is used only in failure messages; e.g. "a/b/c.doc|Exam 1" reads
                // SharesFiles/c.doc and reports failures as "Exam 1".
                FilePath = item.Split('|')[1];
                string pathResult = "";

                //判断是否开启付费转换
                var modellearn = new ADOTKS_LearnToSet().GetByKey("shifoukaiqifufeizhuanhuan");
                // IsFree becomes true only when the service answers state 101, and it later picks
                // which host the result is downloaded from.
                bool IsFree = false;
                // With no setting row neither converter runs and pathResult stays empty.
                if(modellearn!=null)
                {
                    if (modellearn.Set_IsOpen == 0)//开启
                    {
                        string filepath = context.Server.MapPath(path);
                        string url = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasURL");
                        string token = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasToken");
                        string email = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasEmail");
                        string lietype = "7";
                        var res = HttpUploadFile(url, filepath, lietype, token, email);
                        var model = jss.Deserialize<GerModel>(res);
                        // Each listed error state writes only its code and ends the response,
                        // abandoning the remaining files and the JSON summary; an unlisted state
                        // leaves pathResult empty.
                        if (model.state == "102") { context.Response.Write("102"); context.Response.End(); }
                        else if (model.state == "103") { context.Response.Write("103"); context.Response.End(); }
                        else if (model.state == "104") { context.Response.Write("104"); context.Response.End(); }
                        else if (model.state == "105") { context.Response.Write("105"); context.Response.End(); }
                        else if (model.state == "107") { context.Response.Write("107"); context.Response.End(); }
                        else if (model.state == "108") { context.Response.Write("108"); context.Response.End(); }
                        else if (model.state == "109") { context.Response.Write("109"); context.Response.End(); }
                        else if (model.state == "101") { pathResult = model.Mes; IsFree = true; }
                    }
                    else//没有开启
                    {
                        // POSTfile returns the trimmed response text; text containing "Err:" is
                        // treated as a failed conversion below.
                        pathResult = POSTfile(context.Server.MapPath(path));
                    }
                }

                //当报文含有Err时,直接判定为转换失败。
                if (pathResult.IndexOf("Err:") < 0)
                {
                    // UrlPath becomes the local folder plus the part of pathResult after its last
                    // '/', e.g. "out/abc.zip" gives ExamImportWord/abc.zip; with no '/' the whole
                    // result is used.
                    string UrlPath = "";
                    //要保存的地址
                    string Resources_ExamImportWord = context.Server.MapPath("/Resources/ExamImportWord");
                    //判断文件夹是否存在，如果不存在则创建
                    if (!Directory.Exists(Resources_ExamImportWord))
                    {
                        Directory.CreateDirectory(Resources_ExamImportWord);
                    }
                    //本地要保存的地址连接
                    UrlPath = Resources_ExamImportWord + "/" + pathResult.Substring(pathResult.LastIndexOf("/") + 1);
                    bool result = false;
                    // A paid result path is appended to the EdupaasYuming setting, a free one to
                    // the fixed conversion host.
                    if(IsFree)
                    {
                         result = StartDownload(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("EdupaasYuming") + pathResult, UrlPath);
                    }
                    else
                    {
                         result = StartDownload("http://co2p.valtador.com/" + pathResult, UrlPath);
                    }
                    
                    // StartDownload reports false only for a WebException raised by DownloadFile.
                    if (!result)
                    {
                        list1.Add(FilePath + "|转换后下载失败");
                    }

                    else
                    {
                        // OverZip also returns true when the downloaded file is absent, so that
                        // case is counted as a success.
                        if (OverZip(UrlPath))
                        {
                            // The success entry is the unpacking folder, e.g. .../abc.zip becomes
                            // .../abc, and count stays equal to list2.Count.
                            list2.Add(UrlPath.Substring(0, UrlPath.LastIndexOf(".")));
                            count++;
                        }
                        else
                        {
                            list1.Add(FilePath + "解压失败");
                        }
                    }
                }
                else
                {
                    // The failure entry keeps the converter's own "Err:" text after the display
                    // name.
                    list1.Add(FilePath + "|" + pathResult);
                }
            }
            //将成功转换的和未成功转换的返回到前端
            ImportModel imp = new ImportModel(count, list1, list2);
            // ImportModel receives the success count, the failures and the successes in that
            // order.
            context.Response.Write(jss.Serialize(imp));
            context.Response.End();
        }
        else
        {
            // An empty or missing PathArray gets the text "404" with the normal status code.
            context.Response.Write("404");
            context.Response.End();
        }


    }

    public bool IsReusable
    {
        get
        {
            // False, so the serializer field is never shared between requests.
            return false;
        }
    }

    /// <summary>
    /// Sends the file as one multipart part named Filedata to the Word2Text handler and returns the
    /// trimmed response body.
    /// </summary>
    private string POSTfile(string file)
    {
        // The boundary is dashes plus the current tick count in hex, so it changes per request.
        string a = "---------------------------" + DateTime.Now.Ticks.ToString("x");
        System.Net.WebRequest request = System.Net.WebRequest.Create("http://co2p.valtador.com/server/Word2Text.ashx");
        request.Method = "POST";
        request.ContentType = "multipart/form-data;boundary=" + a;

        StringBuilder sb = new StringBuilder();
        sb.Append("--" + a);
        sb.Append("\r\n");
        // The filename is the part after the last backslash, matching the Windows path that
        // MapPath returns.
        sb.Append("Content-Disposition: form-data; name=\"Filedata\"; filename=\"" + file.Substring(file.LastIndexOf("\\") + 1) + "\"");
        sb.Append("\r\n");
        sb.Append("Content-Type: application/octet-stream");
        sb.Append("\r\n\r\n");
        string strPostHeader = sb.ToString();
        byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strPostHeader);

        byte[] boundaryBytes = Encoding.UTF8.GetBytes("\r\n--" + a + "--\r\n");

        FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);

        // ContentLength must equal header, file and trailer bytes exactly, because exactly these
        // three are written below.
        long length = postHeaderBytes.Length + fileStream.Length + boundaryBytes.Length;

        request.ContentLength = length;

        Stream requestStream = request.GetRequestStream();
        requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
        // The buffer holds 4096 bytes or the whole file if smaller; for an empty file it is
        // zero-length and the loop ends at once.
        byte[] buffer = new Byte[checked((uint)Math.Min(4096, (int)fileStream.Length))];
        int bytesRead = 0;
        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            requestStream.Write(buffer, 0, bytesRead);
        requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
        requestStream.Close();
        //提交请求
        WebResponse response = request.GetResponse();//这时候请求才被提交
        StreamReader stream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
        string strResult = stream.ReadToEnd().Trim();
        stream.Close();
        //最后别忘了关闭请求
        if (response != null)
        {
            response.Close();
            response = null;
        }
        if (request != null)
        {
            request = null;
        }
        return strResult;
       
    }


    /// <summary>
    /// Posts the file as a part named "file" to serverUrl with type, username and token in the
    /// query string; any exception is returned as its ToString text instead of a reply body.
    /// </summary>
    public string HttpUploadFile(string serverUrl, string filepath, string type, string token, string email)
    {
        string javastr = "";
        try
        {
            string param = "type=" + type + "&username=" + email + "&token=" + token;
            System.Net.HttpWebRequest request = System.Net.WebRequest.Create(serverUrl + "?" + param) as System.Net.HttpWebRequest;
            System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();
            request.CookieContainer = cookieContainer;
            request.AllowAutoRedirect = true;
            request.Method = "POST";
            string boundary = DateTime.Now.Ticks.ToString("X"); // 随机分隔线
            request.ContentType = "multipart/form-data;charset=utf-8;boundary=" + boundary;
            byte[] itemBoundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
            byte[] endBoundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            int pos = filepath.LastIndexOf("\\");
            string fileName = filepath.Substring(pos + 1);
            // The header carries no boundary line because itemBoundaryBytes already supplies CRLF,
            // the boundary and CRLF before it.
            StringBuilder sbHeader = new StringBuilder(string.Format("Content-Disposition:form-data;name=\"file\";filename=\"{0}\"\r\nContent-Type:application/octet-stream\r\n\r\n", fileName));
            byte[] postHeaderBytes = System.Text.Encoding.UTF8.GetBytes(sbHeader.ToString());
            FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            // The whole file is loaded into memory with a single Read call.
            byte[] bArr = new byte[fs.Length];
            fs.Read(bArr, 0, bArr.Length);
            fs.Close();
            byte[] postContent = System.Text.Encoding.UTF8.GetBytes(param);
            Stream postStream = request.GetRequestStream();
            postStream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
            postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
            postStream.Write(bArr, 0, bArr.Length);
            postStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
            // These parameter bytes follow the closing boundary, outside any part, so the server
            // gets the values only from the URL query.
            postStream.Write(postContent, 0, postContent.Length);
            postStream.Close();
            //发送请求并获取相应回应数据  
            System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse;
            //直到request.GetResponse()程序才开始向目标网页发送Post请求
            Stream instream = response.GetResponseStream();
            StreamReader sr = new StreamReader(instream, System.Text.Encoding.UTF8);
            //返回结果网页（html）代码
            javastr = sr.ReadToEnd();
        }
        catch (Exception ex) { javastr = ex.ToString(); }
        return javastr;
    }



    /// <summary>
    /// Opens the URL with OpenRead, then fetches it again with DownloadFile into dwonfile; an error
    /// from OpenRead is thrown before the try and reaches the caller.
    /// </summary>
    private bool StartDownload(string pathURL, string dwonfile)
    {
        bool isok = false;
        System.Net.WebClient client = new System.Net.WebClient();
        Stream fileStream = client.OpenRead(pathURL);
        try
        {
            client.DownloadFile(pathURL, dwonfile);
            isok = true;
        }
        catch (WebException)
        {

        }
        finally
        {
            // Closes the OpenRead stream whether or not the download succeeded.
            fileStream.Close();
        }
        return isok;
    }


 /// <summary>
 /// Passes the archive and a target folder to UnZipClass.UnZip, e.g. C:\x\abc.zip with C:\x\abc/;
 /// returns false only if UnZip throws, and true when the file does not exist.
 /// </summary>
 public bool  OverZip (string filepath)
    {
        if (File.Exists(filepath))
        {
            try
            {
                UnZipClass.UnZip(new string[] { filepath, filepath.Substring(0, filepath.LastIndexOf(".")) + "/" });
            }
            catch (Exception)
            {
                return false;
            }
            // The archive is deleted only after UnZip returned without throwing.
            File.Delete(filepath);
        }
        return true;
    }
}

/// <summary>
/// Receives the upload service's JSON reply: Mes carries the converted path when state is 101.
/// </summary>
public class GerModel
{
    private string _Mes;
	public string Mes
	{
        get { return _Mes; }
        set { _Mes = value; }
	}

    private string _state;
    public string state
    {
        get { return _state; }
        set { _state = value; }
    }
}
}
