/*
 * Handles an app login request carrying action, user_name and user_pwd, and answers with JSON
 * whose flag and message.open fields give the outcome to the client. The credentials are tried
 * against three sources in turn: dal.UserLogin, then OpenUser_Dal.OpenUserLogin, then
 * ADOFinance_card.GetIDandPwdbyEndTime. The first source that matches builds a SessionUser and
 * stores it through RequestSession. A regular user also gets a PRINOVIO_Member_Main record if none
 * exists. A matching card creates a Base_UserInfo row and a member record funded from Card_Money.
 * ToClientUser strips the password before serialising, and the finally block ends the response.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using RM.Common.DotNetEncrypt;
using GARMEREL.Busines.IDAO;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// userlogin 的摘要说明
    /// </summary>
    public class userlogin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Reply codes: open "3" with userInfo on success, "2" when a user row's DeleteMark is not
        /// "1", "4" when no open user or card matches or the card setup fails, and "5" when
        /// UserLogin returns null. flag 0 comes back for any action other than "login" and for
        /// exceptions in the login branch.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            //log
            var log = new LogHelper("APP");
            // The same dal serves both the credential lookup and every SysLoginLog entry written
            // below.
            IRM_UserInfo_IDAO dal = new RM_UserInfo_Dal();
            IPScanerHelper ip = new IPScanerHelper();
            string action = context.Request["action"];
            // These are read before the action check, so in the login branch a missing user_name
            // or user_pwd makes Trim throw, and the inner catch turns that into a flag 0 reply.
            string user_name = context.Request["user_name"];
            string user_pwd = context.Request["user_pwd"];
            var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            try
            {
                if (action == "login")
                {
                    try
                    {
                        // A null table and an empty table mean different things: null goes
                        // straight to open "5" with no log entry, while zero rows falls through to
                        // the open-user and card lookups.
                        DataTable dt = dal.UserLogin(user_name.Trim(), user_pwd.Trim());
                        if (dt != null)
                        {
                            //获取登录IP所归属地区
                            ip.DataPath = context.Server.MapPath("/Themes/IPScaner/QQWry.Dat");
                            // The client IP is resolved to a location through the QQWry.Dat file
                            // set just above. That location is attached to every SysLoginLog call
                            // in the branches below.
                            ip.IP = RequestHelper.GetIP();
                            string iplocation = ip.IPLocation();
                            if (dt.Rows.Count != 0)
                            {
                                // Status "1" is logged for any row match before DeleteMark is
                                // checked, so a rejected account gets a "1" entry followed by a
                                // "2" entry.
                                dal.SysLoginLog(user_name, "1", iplocation);
                                // Only DeleteMark "1" continues into session creation; any other
                                // value takes the open "2" reply with an empty limitTime.
                                if (dt.Rows[0]["DeleteMark"].ToString() == "1")
                                {
                                    SessionUser sessionUser = new SessionUser();
                                    sessionUser.UserId = dt.Rows[0]["User_ID"].ToString();
                                    sessionUser.UserAccount = dt.Rows[0]["User_Account"].ToString();
                                    // The display name is composed as name plus account in
                                    // parentheses, e.g. User_Name "X" and User_Account "x01" give
                                    // "X(x01)".
                                    sessionUser.UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")"; ;
                                    sessionUser.RoleType = dt.Rows[0]["User_RoleType"].ToString();
                                    sessionUser.UserPwd = dt.Rows[0]["User_Pwd"].ToString();
                                    sessionUser.Open = "";
                                    //添加session
                                    RequestSession.AddSessionUser(sessionUser);
                                    // The member record is keyed by the same UserId. When it
                                    // exists, the session gets a login timestamp and the Sysuser
                                    // cookie receives the user id before the success reply.
                                    PRINOVIO_Member_Main member = new ADOTKS_Member_Main().GetByKey(sessionUser.UserId + "");
                                    if (member != null)
                                    {
                                        context.Session["datetime"] = DateTime.Now;
                                        CookieHelper.WriteCookie("Sysuser", sessionUser.UserId + "", 3);
                                        var obj = new { message = new { userInfo = ToClientUser(sessionUser), open = "3" }, flag = 1 };
                                        context.Response.Write(jss.Serialize(obj));
                                    }
                                    else
                                    {
                                        // A missing member is created from the session user with
                                        // zero available money. This branch replies without
                                        // setting Session["datetime"] or the Sysuser cookie.
                                        member = new PRINOVIO_Member_Main { Member_ID = sessionUser.UserId + "", Member_Name = sessionUser.UserName + "", FIN_AvailableMoney = 0 };
                                        long falg = new ADOTKS_Member_Main().AddMember_MainByUserId(member);
                                        if (falg > 0)
                                        {
                                            var obj = new { message = new { userInfo = ToClientUser(sessionUser), open = "3" }, flag = 1 };
                                            context.Response.Write(jss.Serialize(obj));
                                        }
                                    }
                                }
                                else
                                {
                                    dal.SysLoginLog(user_name, "2", iplocation);
                                    var obj = new { message = new { limitTime = "", open = "2" }, flag = 1 };
                                    context.Response.Write(jss.Serialize(obj));
                                }
                            }
                            else
                            {
                                // Second source: open users. The fields come from Chinese-named
                                // columns, and Open carries the row's group value; RoleType is not
                                // set here.
                                OpenUser_Dal dal_Open = new OpenUser_Dal();
                                System.Data.DataTable dt2 = dal_Open.OpenUserLogin(user_name.Trim(), user_pwd.Trim());
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    SessionUser sessionUser = new SessionUser();
                                    sessionUser.UserId = dt2.Rows[0]["人员编号"].ToString();
                                    sessionUser.UserAccount = dt2.Rows[0]["登录账号"].ToString();
                                    sessionUser.UserName = dt2.Rows[0]["人员姓名"].ToString() + "(" + dt2.Rows[0]["登录账号"].ToString() + ")";
                                    sessionUser.UserPwd = dt2.Rows[0]["登录密码"].ToString();
                                    sessionUser.Open = dt2.Rows[0]["分组"].ToString();
                                    RequestSession.AddSessionUser(sessionUser);
                                    var obj = new { message = new { userInfo = ToClientUser(sessionUser), open = "3" }, flag = 1 };
                                    context.Response.Write(jss.Serialize(obj));
                                }
                                else 
                                {
                                    // Third source: a card looked up by the trimmed name and
                                    // password.
                                    ADOFinance_card dal_card = new ADOFinance_card();
                                    DataTable value_card = dal_card.GetIDandPwdbyEndTime(user_name.Trim(), user_pwd.Trim());
                                    if (value_card != null && value_card.Rows.Count > 0)
                                    {
                                        SessionUser sessionUser = new SessionUser();
                                        // The card id stands in as user id, account and display
                                        // name alike.
                                        sessionUser.UserId = value_card.Rows[0]["Card_ID"].ToString();                                            
                                        sessionUser.UserAccount = value_card.Rows[0]["Card_ID"].ToString();
                                        sessionUser.UserName = value_card.Rows[0]["Card_ID"].ToString();
                                        sessionUser.UserPwd = value_card.Rows[0]["Card_Pwd"].ToString();
                                        sessionUser.Open ="";                                        
                                        RequestSession.AddSessionUser(sessionUser);
                                        // Builds the new Base_UserInfo row. It gets a fresh GUID
                                        // as User_ID and the trimmed name as account. Its password
                                        // is the Md5Helper.MD5 hash of the untrimmed user_pwd,
                                        // with fixed remark and role-type values.
                                        Hashtable hash = new Hashtable();
                                        hash["User_ID"] = CommonHelper.GetGuid;
                                        hash["User_Account"] = user_name.Trim();
                                        hash["User_Pwd"] = Md5Helper.MD5(user_pwd, 32);
                                        hash["User_Remark"] = "学习卡注册";
                                        hash["User_RoleType"] = "学习卡试用";
                                        // A Card_EndTime of -1 logs status "0" and writes the open
                                        // "4" reply.
                                        if (Convert.ToInt32(value_card.Rows[0]["Card_EndTime"]) == -1)
                                        {
                                            dal.SysLoginLog(user_name, "0", iplocation);
                                            var obj = new { message = new { limitTime = "", open = "4" }, flag = 1 };
                                            context.Response.Write(jss.Serialize(obj));
                                        }
                                        // The end date is now plus Card_EndTime days; for example,
                                        // 30 gives a date thirty days ahead.
                                        hash["End_date"] = DateTime.Now.AddDays(Convert.ToInt32(value_card.Rows[0]["Card_EndTime"]));
                                        // The boolean result of the save decides between the
                                        // member setup path and the open "4" reply in the else
                                        // branch.
                                        bool falg = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "", hash);
                                        if (falg)
                                        {
                                            // The member is keyed by the new User_ID GUID, not the
                                            // card id, and starts with Card_Money converted to a
                                            // double as available money.
                                            PRINOVIO_Member_Main member = new PRINOVIO_Member_Main { Member_ID = hash["User_ID"].ToString(), Member_Name = user_name.Trim(), FIN_AvailableMoney = Convert.ToDouble(value_card.Rows[0]["Card_Money"]) };
                                            long falg2 = new ADOTKS_Member_Main().AddMember_MainByUserId(member);
                                            if (falg2 > 0)
                                            {
                                                // UpdateCardMoney is called with 0 and the card
                                                // name. The success reply and session timestamp only
                                                // happen when it reports at least one affected row.
                                                if (dal_card.UpdateCardMoney(0, user_name.Trim()) > 0)
                                                {
                                                    context.Session["datetime"] = DateTime.Now;
                                                    var obj = new { message = new { userInfo = ToClientUser(sessionUser), open = "3" }, flag = 1 };
                                                    context.Response.Write(jss.Serialize(obj));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            dal.SysLoginLog(user_name, "0", iplocation);
                                            var obj = new { message = new { limitTime = "", open = "4" }, flag = 1 };
                                            context.Response.Write(jss.Serialize(obj));
                                        }
                                    }
                                    else
                                    {
                                        dal.SysLoginLog(user_name, "0", iplocation);
                                        var obj = new { message = new { limitTime = "", open = "4" }, flag = 1 };
                                        context.Response.Write(jss.Serialize(obj));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached only when UserLogin returned null; nothing is logged for
                            // this case.
                            var obj = new { message = new { limitTime = "", open = "5" }, flag = 1 };
                            context.Response.Write(jss.Serialize(obj));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message carries "error" followed by the full exception text, with
                        // flag 0.
                        var obj = new { message= "error" + ex.ToString() ,flag= 0 };
                        context.Response.Write(jss.Serialize(obj));
                    }
                }
                else
                {
                    var obj = new { message = "", flag = 0 };
                    context.Response.Write(jss.Serialize(obj));
                }
            }
            catch (Exception ex)
            {
                // The outer catch only writes to the APP log; the client gets whatever was already
                // written before the failure.
                log.WriteLog("-----------用户登录异常-----------\r\n" + ex.ToString() + "\r\n");
            }
            finally
            {
                // Ending the response in finally stops anything further being appended after the
                // JSON, whichever branch ran.
                context.Response.End();
            }
        }

        /// <summary>
        /// Returns a copy holding UserId, UserAccount, UserName, RoleType and Open, with UserPwd
        /// blanked so the serialised reply never carries the password. Members not listed keep
        /// their defaults.
        /// </summary>
        private static SessionUser ToClientUser(SessionUser u)
        {
            SessionUser c = new SessionUser();
            c.UserId = u.UserId;
            c.UserAccount = u.UserAccount;
            c.UserName = u.UserName;
            c.RoleType = u.RoleType;
            c.UserPwd = "";
            c.Open = u.Open;
            return c;
        }

        /// <summary>
        /// Returning false makes ASP.NET create a fresh handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
