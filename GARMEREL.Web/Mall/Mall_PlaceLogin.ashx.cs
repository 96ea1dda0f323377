/*
 * Answers a login check with a plain-text flag, "1" or "0", or with an empty body. With a
 * signed-in session user it reads the value GetUserBase_SysLoginlog returns for the account as a
 * DateTime and compares it with the time kept in Session["datetime"], clearing the session when
 * the returned time is later. Without a session user it handles the placelogin action by
 * validating the submitted credentials and comparing the same value against the submitted logtime.
 * IRequiresSessionState is needed because both paths use session state.
 */
using System;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 场所查重登录
    /// </summary>
    public class Mall_PlaceLogin : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            //判断主账号是否已经被登录
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                var reslut = new Mall_DAL().GetUserBase_SysLoginlog(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserAccount.ToString());
                // Without a saved session time the caller gets "1", but the session is not
                // cleared.
                if (context.Session["datetime"] != null)
                {
                    if (reslut != null)
                    {
                        // When the returned time is later than the one saved in the session, the
                        // session is cleared and "1" is written; an equal or earlier time, or a
                        // null result, leaves the body empty.
                        if (Convert.ToDateTime(reslut) > Convert.ToDateTime(context.Session["datetime"]))
                        {
                            //强制退出
                            context.Session.Clear();
                            context.Response.Write("1");
                        }
                    }
                }
                else
                {
                    //强制退出
                    context.Response.Write("1");
                }
            }
            else
            {
                // A request with neither an action nor a session user gets "1" (see the else
                // below); an action other than placelogin gets an empty body.
                if (context.Request["action"] != null)
                {
                    if (context.Request["action"] == "placelogin")
                    {
                        string logusername = context.Request["uid"];
                        string logpsw = context.Request["pwd"];
                        string logtiem = context.Request["logtime"];
                        //是否支持场所查重
                        string placelogin = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("placelogin");
                        // The check runs only when the placelogin app setting equals "1"; any
                        // other value answers "0" without touching the credentials.
                        if (placelogin == "1")
                        {
                            var logindata = new RM_UserInfo_Dal().UserLogin2(logusername, logpsw);
                            if (logindata != null && logindata.Rows.Count > 0)
                            {
                                string user_Account = logindata.Rows[0]["User_Account"].ToString();
                                var reslut = new Mall_DAL().GetUserBase_SysLoginlog(user_Account);
                                if (reslut != null)
                                {
                                    // The submitted logtime gets a one-minute allowance: with
                                    // logtime 10:03, a returned time of 10:05 exceeds 10:04 and
                                    // gives "1", while 10:04 gives an empty body. Both values go
                                    // through Convert.ToDateTime, so an unparsable logtime throws.
                                    if (Convert.ToDateTime(reslut) > Convert.ToDateTime(logtiem).AddMinutes(1))
                                    {
                                        context.Response.Write("1");
                                    }
                                }
                                else
                                {
                                    context.Response.Write("0");
                                }
                            }
                            else
                            {
                                context.Response.Write("0");
                            }
                        }
                        else
                        {
                            context.Response.Write("0");
                        }
                    }
                }
                else
                {
                    context.Response.Write("1");
                }
            }
            // Response.End stops the request here on every branch, so nothing is appended after
            // the flag.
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
