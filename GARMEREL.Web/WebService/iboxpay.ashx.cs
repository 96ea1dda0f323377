/*
 * Exchanges an OAuth authorization code for an access token and returns the token as plain text.
 * ProcessRequest takes the code query value. GetWebHtml builds the form body from the Iboxid and
 * IboxSecret app settings and posts it through PostData to the IboxUrl token endpoint. The JSON
 * reply is read into LorritroKey, and the caller gets "0" when the exchange returns an empty reply
 * or throws.
 */
using System;
using System.Net;
using System.Text;
using System.Web;

using RM.Common.DotNetConfig;
using System.Runtime.Serialization.Json;
using System.IO;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.WebService
{
    public class iboxpay : IHttpHandler
    {
        protected LogHelper Logger = new LogHelper("SSO");
        /// <summary>
        /// The field is static, so the setting is read once per application domain, not on every
        /// request.
        /// </summary>
        public static string iboxurl = ConfigHelper.GetAppSettings("IboxUrl");

        public void ProcessRequest(HttpContext context)
        {
            string token = "";
            // A request without a code gets an empty response.
            if (context.Request["code"]!= null)
            {
                //获取access_token
                string code = context.Request["code"].ToString();

                try
                {
                    string str = GetWebHtml(code, token);
                    // PostData returns "" after a failed HTTP call, which reaches this branch and
                    // writes "0".
                    if (str!="")
                    {
                        Logger.WriteLog("SSO:收到access_token响应");
                        LorritroKey lorritro = DataContractJsonDeserialize<LorritroKey>(str);
                        context.Response.ContentType = "text/plain";
                        // Only the access_token member of the reply is written out.
                        context.Response.Write(lorritro.access_token);
                    }
                    else
                    {
                        context.Response.Write("0");
                    }
                }
                catch (Exception ex)
                {
                    // A reply that does not deserialize, or any other failure, is logged with its
                    // message and answered with "0".
                    Logger.WriteLog("SSO:" + ex.Message);
                    context.Response.ContentType = "text/plain";
                    context.Response.Write("0");
                }
            }
        }

        /// <summary>
        /// Deserializes UTF-8 JSON text into T with DataContractJsonSerializer. Malformed JSON
        /// throws, and ProcessRequest catches it.
        /// </summary>
        public T DataContractJsonDeserialize<T>(string json)
        {
            DataContractJsonSerializer d_json = new DataContractJsonSerializer(typeof(T));
            T result=default(T);
            using (MemoryStream strream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                result = (T)d_json.ReadObject(strream);
                strream.Close();
            }
            return result;
        }

        public string GetWebHtml(string code, string token)
        {
            try
            {
                // The body holds the client credentials from app settings, the redirect URI, the
                // authorization_code grant type and the received code. The token endpoint is
                // /oauth2-server/accessToken.htm under IboxUrl.
                return PostData("client_id=" + ConfigHelper.GetAppSettings("Iboxid") + "&client_secret=" + ConfigHelper.GetAppSettings("IboxSecret") + "&redirect_uri=http://localhost:17867/WebService/iboxpaysso.htm&grant_type=authorization_code&grant_type=&code=" + code, iboxurl + "/oauth2-server/accessToken.htm");
            }
            catch (WebException we)
            {
                Logger.WriteLog("获取用户标识失败：/n" + we);
                return null;
            }
            finally
            {
            }
        }

        
        /// <summary>
        /// Sends RequestPara as a UTF-8, form-encoded POST body to Url. Returns the whole response
        /// read as UTF-8, or "" when the request fails.
        /// </summary>
        public string PostData(string RequestPara, string Url)
        {
            string result = "";
            try
            {
                #region PostRequset
                try
                {
                    // All headers are set before GetRequestStream opens the body stream.
                    // ContentLength is the UTF-8 byte count, not the character count.
                    WebRequest wReq = WebRequest.Create(Url);
                    // Create POST data and convert it to a byte array.
                    byte[] byteArray = Encoding.GetEncoding("utf-8").GetBytes(RequestPara);
                    // Set the ContentType property of the WebRequest.
                    wReq.ContentType = "application/x-www-form-urlencoded";
                    // Set the ContentLength property of the WebRequest.
                    wReq.ContentLength = byteArray.Length;
                    //// Set the Method property of the request to POST.
                    wReq.Method = "POST";
                    // Get the request stream.
                    Stream dataStream = wReq.GetRequestStream();
                    // Write the data to the request stream.
                    dataStream.Write(byteArray, 0, byteArray.Length);
                    // Close the Stream object.
                    dataStream.Close();
                    //// Get the response.
                    using (WebResponse wResp = wReq.GetResponse())
                    {
                        //创建一个StreamReader对象实例来回执Post的内容
                        StreamReader sReader = new StreamReader(wResp.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                        result = sReader.ReadToEnd();
                        sReader.Close();
                        wResp.Close();
                    }
                }
                catch (WebException we)
                {
                    // HTTP error statuses arrive as WebException. The status code is logged, and
                    // for 400 Bad Request the error body is logged too, while result stays "".
                    HttpWebResponse httpWebResponse = (HttpWebResponse)we.Response;
                    Logger.WriteLog("获取错误" + httpWebResponse.StatusCode);
                    if (httpWebResponse.StatusCode == HttpStatusCode.BadRequest)
                    {
                        using (Stream stream = httpWebResponse.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                String responseValue = reader.ReadToEnd();
                                Logger.WriteLog(responseValue);
                            }
                        }
                    }
                }
                #endregion
            }
            finally
            {
            }
            return result;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }

 
}
