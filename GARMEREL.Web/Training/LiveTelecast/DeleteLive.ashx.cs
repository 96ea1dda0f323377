/*
 * Deletes a live broadcast record by key and answers with a one-character status code. When the
 * record is linked to a remote live service id, it also asks that service to delete it. The codes
 * are 0 for a missing key, 1 when the local delete returns a negative result, 2 or 3 for remote
 * states 101 and 108, and 4 for any exception during the remote call. All other paths end with an
 * empty body.
 */
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.LiveTelecast
{
    /// <summary>
    /// DeleteLive 的摘要说明
    /// </summary>
    public class DeleteLive : IHttpHandler
    {
        /// <summary>
        /// These instance fields are filled per request. IsReusable returns false, so ASP.NET does
        /// not share one handler instance between requests.
        /// </summary>
        ADOTKS_LiveTelecast atltdal = new ADOTKS_LiveTelecast();
        PRINOVIO_LiveTelecast atltmodel = new PRINOVIO_LiveTelecast();
        HashOperator adoredis = new HashOperator();
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string action = context.Request["action"];
            string key = context.Request["key"];
            if (!string.IsNullOrEmpty(key))
            {
                // Any action other than delete, with a key present, ends with an empty body. The
                // same happens when no record matches the key.
                if (action == "delete")
                {
                    atltmodel = atltdal.GetByKey(key);
                    if (atltmodel != null)
                    {
                        // Response.End stops the request here and sits outside the try block. So a
                        // failed local delete never reaches the remote call and is not turned into
                        // code 4.
                        if (ADOTKS_LiveTelecast.Delete(atltmodel.LiveTelecast_Id) < 0)
                        {

                            context.Response.Write("1");
                            context.Response.End();
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(atltmodel.Livetelecast_eduLiveid))//客户有使用直播
                            {
                                // The query string carries an action name from app settings and
                                // credentials read from adoredis under fixed keys.
                                string data = "action=" + ConfigHelper.GetAppSettings("EdupassLiveDeleteAction") + "&username=" + adoredis.Get("zhuce_EdupassLiveUserName") + "&token=" + adoredis.Get("zhuce_EdupassLiveToKen") + "&liveid=" + atltmodel.Livetelecast_eduLiveid;
                                string datastr = Httpclient.HttpGet(ConfigHelper.GetAppSettings("EdupassLiveURL"), data);
                                JavaScriptSerializer jss = new JavaScriptSerializer();
                                Dictionary<string, object> result_json = jss.Deserialize<Dictionary<string, object>>(datastr);
                                // A reply that is not JSON, or that lacks a state entry, throws
                                // and is reported as 4 by the catch. States other than 101 and 108
                                // write nothing.
                                switch (result_json["state"].ToString())
                                {
                                    case "101":
                                        context.Response.Write("2");
                                        //传递过去的参数不完整
                                        break;
                                    case "108":
                                        context.Response.Write("3");
                                        //操作成功
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            context.Response.Write("4");
                        }



                    }
                }

            }
            else
            {
                context.Response.Write("0");
            }
            context.Response.End();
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
