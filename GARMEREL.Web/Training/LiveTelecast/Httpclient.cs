/*
 * Static helpers for outbound HTTP calls. HttpPost form-encodes a single "content" field as UTF-8,
 * posts it, and returns the response text with its line breaks removed; if anything fails it
 * returns the exception message instead. HttpGet appends a query string, returns the body
 * unchanged, and lets exceptions reach the caller. disque.GetJson sends its content to one fixed
 * endpoint through HttpPost, so callers get either the reply or error text as a string.
 */
using System;
using System.Collections.Generic;
using System.Net;

using System.Data;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;

using System.Web;

namespace GARMEREL.Web.Training.LiveTelecast
{
public static class Httpclient
{


    static CookieContainer cookie = new CookieContainer();
   
    /// <summary>
    /// Post请求
    /// </summary>
    /// <param name="Url"></param>
    /// <param name="postDataStr"></param>
    /// <returns></returns>
    public static string HttpPost(string Url, string postDataStr)
    {
        string retString = "";
        //构造请求参数   
        Dictionary<string, string> mydic = new Dictionary<string, string>();
        // The whole payload is sent as the value of one form field named content.
        mydic.Add("content", postDataStr);
        Encoding code = Encoding.GetEncoding("utf-8");
        string PoststrParm = BuildRequestParaToString(mydic, code);
        byte[] bs = Encoding.GetEncoding("UTF-8").GetBytes(PoststrParm);
           
        try
        {
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            myHttpWebRequest.Method = "post";
            myHttpWebRequest.ContentType = "application/x-www-form-urlencoded";    
            // ContentLength is the encoded byte count, which has to equal what is written to the
            // request stream below.
            myHttpWebRequest.ContentLength = bs.Length;
            Stream reqStream = myHttpWebRequest.GetRequestStream();
            reqStream.Write(bs, 0, bs.Length);
            reqStream.Close();
            HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
            Stream myStream = myHttpWebResponse.GetResponseStream();
          
            StreamReader myStreamReader = new StreamReader(myStream, Encoding.GetEncoding("UTF-8"));
            StringBuilder retData = new StringBuilder();
            string line;
            // ReadLine drops newline characters, so a multi-line body comes back joined into one
            // line.
            while ((line = myStreamReader.ReadLine()) != null)
            {
                retData.Append(line);
            }
            myStream.Close();
            retString = retData.ToString();
         
        }
        catch (Exception ex)
        {
            // Failures come back as message text rather than being thrown, so the caller gets a
            // string in every case.
            retString = ex.Message;
        }
        return retString;
    }
    /// <summary>
    /// 生成Post请求字符串
    /// </summary>
    /// <param name="sParaTemp">post的数据字典集合</param>
    /// <param name="code">编码类型</param>
    /// <returns>postdata</returns>
    private static string BuildRequestParaToString(Dictionary<string, string> sParaTemp, Encoding code)
    {
        //待请求参数数组
        Dictionary<string, string> dicPara = new Dictionary<string, string>();
        StringBuilder strRequestData = new StringBuilder();
        foreach (KeyValuePair<string, string> temp in sParaTemp)
        {
            // Each value is URL-encoded with the given encoding and followed by "&", so {content:
            // "a b"} gives "content=a+b&".
            strRequestData.Append(temp.Key + "=" + HttpUtility.UrlEncode(temp.Value, code) + "&");
        }

        int strLen = strRequestData.Length;
        // This removes the trailing "&". An empty dictionary gives a length of 0, and Remove(-1,
        // 1) then throws ArgumentOutOfRangeException.
        strRequestData.Remove(strLen - 1, 1);
        return strRequestData.ToString();
    }
    /// <summary>
    /// Get请求
    /// </summary>
    /// <param name="Url"></param>
    /// <param name="postDataStr"></param>
    /// <returns></returns>
    public static string HttpGet(string Url, string postDataStr)
    {
        //构造请求地址   
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
        // The URL above gets "?" unless postDataStr equals the empty string; a null postDataStr
        // still adds "?" with nothing after it.
        request.Method = "GET";
        request.ContentType = "text/html;charset=UTF-8";
        //读取返回消息   
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
        // ReadToEnd keeps line breaks, unlike HttpPost. A WebException from GetResponse is not
        // caught here.
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        return retString;
    }


}
public static class disque
{
    public static string GetJson(string content)
    {
        // Network errors reach the caller as exception message text in place of JSON, because
        // HttpPost catches them.
        string jsonresult = Httpclient.HttpPost("http://203.0.113.10:8182/my/mytest1",content);
        
        return jsonresult;//返回数据
    }
}
}
