/*
 * Answers an Ajax login request with a one-character status code, and for action "Menu" returns
 * the signed-in user's menu as JSON. A login first checks the optional captcha against the
 * session, then looks the account up through RM_UserInfo_Dal. Accounts with both Start_date and
 * End_date set must also fall inside that window. On success it stores a SessionUser through
 * RequestSession and makes sure a member record exists. The card path also creates a Base_UserInfo
 * account, links its roles, departments and work groups, and credits the card's money to a new
 * member. Each answer is followed by Response.End, which stops the request, so at most one code is
 * written: "1" captcha mismatch, "2" DeleteMark other than "1", "3" success, "4" card login
 * failed, "5" no account found, "6" Islogin refused, "8" outside the validity window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using System.Collections;
using System.Collections.Generic;
using GARMEREL.Busines;
namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 登录
    /// </summary>
    public class MallLogin1 : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Location text for the client IP, filled from the IP database before the login is logged;
        /// it stays "" when the lookup throws.
        /// </summary>
        public string OWNER_address = "";
        /// <summary>
        /// Captured when the handler instance is created; the validity-window check compares
        /// against this moment instead of reading the clock again.
        /// </summary>
        public DateTime timer = DateTime.Now;
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            context.Response.AddHeader("Pragma", "no-cache");
            context.Response.AddHeader("Cache-Control", "no-cache");
            context.Response.CacheControl = "no-cache";
            // "user" can carry account and password together as "account|password"; when present
            // it overrides user_Account and userPwd below.
            string action = context.Request["action"];
            string user_Account = context.Request["user_Account"];
            string user_Pwd = context.Request["userPwd"];
            string code = context.Request["code"];
            string user = context.Request["user"];
            var DAO = new RM_UserInfo_Dal();
            RM_System_IDAO ISystem = new RM_System_Dal();
            DataTable dtIsLogin;
            IPScanerHelper objIPScaner = new IPScanerHelper();
            switch (action)
            {
                case "login":
                    // The captcha is checked only when the request sends a code; a request without
                    // "code" skips the check entirely.
                    if (code != null)
                    {
                        // The comparison ignores case, so "ab3D" matches a stored "AB3d". A
                        // missing session code also fails and answers "1".
                        if (context.Session["dt_session_code"] == null || code.ToLower() != context.Session["dt_session_code"].ToString().ToLower())
                        {
                            context.Response.Write("1");
                            // Response.End stops the request here; without it the login below
                            // would still run and write a second status.
                            context.Response.End();
                        }
                    }
                   
                    if (context.Request["user"] != null)
                    {
                        // Splitting on '|' turns "li01|pw" into account "li01" and password "pw";
                        // for "a|b|c" the password is "b". A value without any '|' makes index 1
                        // throw.
                        user_Account = user.Split('|')[0];
                        user_Pwd = user.Split('|')[1];
                    }
                    // Both values are trimmed before the lookup, so either "user" or the
                    // user_Account/userPwd pair must be present, or Trim throws on null.
                    dtIsLogin = DAO.UserLogin(user_Account.Trim(), user_Pwd.Trim());

                    // A null table or zero rows falls through to the final else, which answers
                    // "5".
                    if (dtIsLogin != null && dtIsLogin.Rows.Count > 0)
                    {

                        // When either date is missing the account has no validity window and goes
                        // straight to login; when both are set, the else branch at the end checks
                        // the window first.
                        if (dtIsLogin.Rows[0]["Start_date"] is DBNull || dtIsLogin.Rows[0]["End_date"] is DBNull)
                        {
                            // The IP database path is resolved from the site root. Any exception
                            // from IPLocation is swallowed and leaves the location empty, so
                            // geolocation never blocks a login.
                            objIPScaner.DataPath = context.Server.MapPath("/Themes/IPScaner/QQWry.Dat");
                            objIPScaner.IP = RequestHelper.GetIP();
                            try
                            {
                                OWNER_address = objIPScaner.IPLocation(); //地址  
                            }
                            catch
                            {
                                OWNER_address = "";
                            }
                            if (dtIsLogin.Rows.Count != 0)
                            {
                                // A "1" entry is logged for every account found, before DeleteMark
                                // is checked; an account with another DeleteMark value therefore
                                // gets both a "1" and a "2" entry.
                                DAO.SysLoginLog(user_Account, "1", OWNER_address);
                                // Only DeleteMark "1" may sign in; any other value answers "2",
                                // including "" when the column is DBNull.
                                if (dtIsLogin.Rows[0]["DeleteMark"].ToString() == "1")
                                {
                                    // Islogin as shown returns true for any account, so this
                                    // proceeds to build the session; "6" is written only when
                                    // Islogin returns false.
                                    if (Islogin(context, user_Account))
                                    {
                                        var user1 = new SessionUser();
                                        user1.UserId = dtIsLogin.Rows[0]["User_ID"].ToString();
                                        user1.UserAccount = dtIsLogin.Rows[0]["User_Account"].ToString();
                                        // The display name combines name and account, for example
                                        // "Li Lei(li01)".
                                        user1.UserName = dtIsLogin.Rows[0]["User_Name"].ToString() + "(" +
                                                         dtIsLogin.Rows[0]["User_Account"].ToString() + ")";
                                        user1.RoleType = dtIsLogin.Rows[0]["User_RoleType"].ToString();
                                        user1.UserPwd = dtIsLogin.Rows[0]["User_Pwd"].ToString();
                                        // Open stays empty for system users; the open-user branch
                                        // sets it to the group instead.
                                        user1.Open = "";
                                        user1.faceid = dtIsLogin.Rows[0]["faceid"].ToString();
                                        user1.faceImg = dtIsLogin.Rows[0]["faceImg"].ToString();
                                        // The session holds the user before the member lookup, so
                                        // the session is already signed in even if the member
                                        // insert below returns no rows.
                                        RequestSession.AddSessionUser(user1);
                                        // The member record is keyed by user id. An existing
                                        // member gets the session login time and a "Sysuser"
                                        // cookie holding the user id, with lifetime argument 3 as
                                        // CookieHelper interprets it.
                                        var info = new ADOTKS_Member_Main().GetByKey(user1.UserId + "");
                                        if (info != null)
                                        {
                                            context.Session["datetime"] = DateTime.Now;
                                            CookieHelper.WriteCookie("Sysuser", user1.UserId.ToString(), 3);
                                            context.Response.Write("3");
                                            context.Response.End();
                                        }
                                        else
                                        {
                                            // A user with no member row gets one with zero
                                            // available money. Only a positive insert count
                                            // answers "3"; otherwise nothing is written and the
                                            // response body is empty. This path sets neither the
                                            // session time nor the cookie.
                                            PRINOVIO_Member_Main members = new PRINOVIO_Member_Main() { Member_ID = user1.UserId + "", Member_Name = user1.UserName + "", FIN_AvailableMoney = 0 };
                                            if (new ADOTKS_Member_Main().AddMember_MainByUserId(members) > 0)
                                            {
                                                context.Response.Write("3");
                                                context.Response.End();
                                            }

                                        }

                                    }
                                    else
                                    {
                                        context.Response.Write("6");
                                        context.Response.End();
                                    }
                                }
                                else
                                {
                                    DAO.SysLoginLog(user_Account, "2", OWNER_address);
                                    context.Response.Write("2");
                                    context.Response.End();
                                }

                            }
                            else
                            {
                                // When the user query returned no rows, the open-user table is
                                // tried with the same trimmed credentials. Its columns are staff
                                // number, login account, staff name, login password and group, and
                                // the group goes into SessionUser.Open.
                                var ddal = new OpenUser_Dal();
                                DataTable dt_open = ddal.OpenUserLogin(user_Account.Trim(), user_Pwd.Trim());
                                if (dt_open != null && dt_open.Rows.Count > 0)
                                {
                                    var user1 = new SessionUser();
                                    user1.UserId = dt_open.Rows[0]["人员编号"].ToString();
                                    user1.UserAccount = dt_open.Rows[0]["登录账号"].ToString();
                                    user1.UserName = dt_open.Rows[0]["人员姓名"].ToString() + "(" +
                                                     dt_open.Rows[0]["登录账号"].ToString() + ")";
                                    user1.UserPwd = dt_open.Rows[0]["登录密码"].ToString();
                                    user1.Open = dt_open.Rows[0]["分组"].ToString();
                                    // Open-user login answers "3" right away, with no member
                                    // record, login log or session time.
                                    RequestSession.AddSessionUser(user1);

                                    context.Response.Write("3");
                                    context.Response.End();
                                }
                                else
                                {
                                    // The last fallback is a prepaid card whose id and password
                                    // match. The session user is built from the card id, then a
                                    // system account is created for it.
                                    var dt = new ADOFinance_card();
                                    DataTable dt_ghys = dt.GetIDandPwdbyEndTime(user_Account.Trim(), user_Pwd.Trim());
                                    if (dt_ghys != null && dt_ghys.Rows.Count > 0)
                                    {
                                        var user1 = new SessionUser();
                                        user1.UserId = dt_ghys.Rows[0]["Card_ID"].ToString();
                                        user1.UserAccount = dt_ghys.Rows[0]["Card_ID"].ToString();
                                        user1.UserName = dt_ghys.Rows[0]["Card_ID"].ToString();
                                        user1.UserPwd = dt_ghys.Rows[0]["Card_Pwd"].ToString();
                                        user1.Open = "";

                                        RequestSession.AddSessionUser(user1);

                                        Hashtable htUser = new Hashtable();
                                        // The new account gets a fresh GUID as id, the typed
                                        // account as User_Account, a 32-character MD5 hash of the
                                        // password, role type 3 and a remark text read from the
                                        // language key.
                                        htUser["User_ID"] = CommonHelper.GetGuid;
                                        htUser["User_Account"] = user_Account.Trim();
                                        htUser["User_Pwd"] = Md5Helper.MD5(user_Pwd, 32);
                                        htUser["User_Remark"] = LanguageHelper.GetKey("Mall_xxkzc");
                                        htUser["User_RoleType"] = 3;
                                        // Card_EndTime is a day count: 30 sets End_date to 30 days
                                        // from now. A value of -1 creates no account and answers
                                        // "4".
                                        if (Convert.ToInt32(dt_ghys.Rows[0]["Card_EndTime"]) != -1)
                                        {
                                            htUser["End_date"] = DateTime.Now.AddDays(Convert.ToInt32(dt_ghys.Rows[0]["Card_EndTime"]));
                                            // The insert result picks the path. False logs "0" and
                                            // answers "4", although the session user was already
                                            // added above.
                                            bool bflag = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "", htUser);

                                            if (bflag)
                                            {
                                                var cardbatchnum = dt_ghys.Rows[0]["Card_BatchNum"] + "";
                                                // These are the rights for the card's batch. Single
                                                // quotes in the batch number are doubled so the
                                                // value stays inside the quoted filter literal.
                                                var listright = (IList<Finance_cardRight>)new ADOFinance_cardRight().GetAll(" and Card_BatchNum='" + cardbatchnum.Replace("'", "''") + "'");
                                                if (listright != null && listright.Count > 0) {
                                                    //权限
                                                    var dalright = new RM_UserInfo_Dal();
                                                    var d2 = new ADOBase_UserInfo();
                                                    foreach (var item in listright)
                                                    {
                                                        // OthDis picks the link type: "所属角色" (role), "所属部门"
                                                        // (department) or "用户工作组" (user work group). Each
                                                        // links the new user id to Othid; any other value is
                                                        // skipped.
                                                        switch (item.OthDis)
                                                        {
                                                            case "所属角色":
                                                                d2.AddBase_UserRoleByUserID(htUser["User_ID"] + "", item.Othid);
                                                                break;
                                                            case "所属部门":
                                                                d2.AddBase_UserStaffOrganize(htUser["User_ID"] + "", item.Othid);
                                                                break;
                                                            case "用户工作组":
                                                                d2.AddBase_UserInfoUserGroup(htUser["User_ID"] + "", item.Othid);
                                                                break;

                                                        }
                                                    }
                                                }
                                                // The new member is keyed by the new GUID, not the
                                                // card id, and is credited with the card's
                                                // Card_Money as available money.
                                                PRINOVIO_Member_Main members = new PRINOVIO_Member_Main() { Member_ID = htUser["User_ID"] + "", Member_Name = user_Account.Trim() + "", FIN_AvailableMoney = Convert.ToDouble(dt_ghys.Rows[0]["Card_Money"]) };
                                                if (new ADOTKS_Member_Main().AddMember_MainByUserId(members) > 0)
                                                {
                                                    // UpdateCardMoney is called with 0 for this card.
                                                    // "3" and the session time are written only if both
                                                    // the member insert and this update report affected
                                                    // rows; otherwise the response is empty.
                                                    if (dt.UpdateCardMoney(0, user_Account.Trim()) > 0)
                                                    {
                                                        context.Session["datetime"] = DateTime.Now;
                                                        context.Response.Write("3");
                                                        context.Response.End();
                                                    }

                                                }


                                            }
                                            else
                                            {
                                                // The "0" log entry marks a failed card login,
                                                // paired with answer "4".
                                                DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                                context.Response.Write("4");
                                                context.Response.End();
                                            }

                                        }
                                        else
                                        {
                                            // Reached when Card_EndTime is -1.
                                            DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                            context.Response.Write("4");
                                            context.Response.End();
                                        }





                                    }
                                    else
                                    {
                                        // No card matched either, so the attempt is logged as "0"
                                        // and answered "4".
                                        DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                        context.Response.Write("4");
                                        context.Response.End();
                                    }




                                }
                            }
                        }
                        else
                        {

                            // Both comparisons are strict: login is allowed only when timer is
                            // after Start_date and before End_date. A timer exactly equal to
                            // either bound answers "8". Convert.ToDateTime requires both stored
                            // values to convert to dates.
                            if (DateTime.Compare(timer, Convert.ToDateTime(dtIsLogin.Rows[0]["Start_date"])) > 0 && DateTime.Compare(timer, Convert.ToDateTime(dtIsLogin.Rows[0]["End_date"])) < 0)
                            {
                                // From here on, the steps repeat the branch for accounts without a
                                // window.
                                objIPScaner.DataPath = context.Server.MapPath("/Themes/IPScaner/QQWry.Dat");
                                objIPScaner.IP = RequestHelper.GetIP();
                                try
                                {
                                    OWNER_address = objIPScaner.IPLocation(); //地址  
                                }
                                catch
                                {
                                    OWNER_address = "";
                                }
                                if (dtIsLogin.Rows.Count != 0)
                                {
                                    DAO.SysLoginLog(user_Account, "1", OWNER_address);
                                    if (dtIsLogin.Rows[0]["DeleteMark"].ToString() == "1")
                                    {
                                        if (Islogin(context, user_Account))
                                        {
                                            var user1 = new SessionUser();
                                            user1.UserId = dtIsLogin.Rows[0]["User_ID"].ToString();
                                            user1.UserAccount = dtIsLogin.Rows[0]["User_Account"].ToString();
                                            user1.UserName = dtIsLogin.Rows[0]["User_Name"].ToString() + "(" +
                                                             dtIsLogin.Rows[0]["User_Account"].ToString() + ")";
                                            user1.RoleType = dtIsLogin.Rows[0]["User_RoleType"].ToString();
                                            user1.UserPwd = dtIsLogin.Rows[0]["User_Pwd"].ToString();
                                            user1.Open = "";
                                            user1.faceid = dtIsLogin.Rows[0]["faceid"].ToString();
                                            user1.faceImg = dtIsLogin.Rows[0]["faceImg"].ToString();
                                            RequestSession.AddSessionUser(user1);
                                            var info = new ADOTKS_Member_Main().GetByKey(user1.UserId + "");
                                            if (info != null)
                                            {
                                                context.Session["datetime"] = DateTime.Now;
                                                CookieHelper.WriteCookie("Sysuser", user1.UserId.ToString(), 3);
                                                context.Response.Write("3");
                                                context.Response.End();
                                            }
                                            else
                                            {
                                                PRINOVIO_Member_Main members = new PRINOVIO_Member_Main() { Member_ID = user1.UserId + "", Member_Name = user1.UserName + "", FIN_AvailableMoney = 0 };
                                                if (new ADOTKS_Member_Main().AddMember_MainByUserId(members) > 0)
                                                {
                                                    context.Response.Write("3");
                                                    context.Response.End();
                                                }
                                            }


                                        }
                                        else
                                        {
                                            context.Response.Write("6");
                                            context.Response.End();
                                        }
                                    }
                                    else
                                    {
                                        DAO.SysLoginLog(user_Account, "2", OWNER_address);
                                        context.Response.Write("2");
                                        context.Response.End();
                                    }

                                }
                                else
                                {
                                    var ddal = new OpenUser_Dal();
                                    DataTable dt_open = ddal.OpenUserLogin(user_Account.Trim(), user_Pwd.Trim());
                                    if (dt_open != null && dt_open.Rows.Count > 0)
                                    {
                                        var user1 = new SessionUser();
                                        user1.UserId = dt_open.Rows[0]["人员编号"].ToString();
                                        user1.UserAccount = dt_open.Rows[0]["登录账号"].ToString();
                                        user1.UserName = dt_open.Rows[0]["人员姓名"].ToString() + "(" +
                                                         dt_open.Rows[0]["登录账号"].ToString() + ")";
                                        user1.UserPwd = dt_open.Rows[0]["登录密码"].ToString();
                                        user1.Open = dt_open.Rows[0]["分组"].ToString();
                                        RequestSession.AddSessionUser(user1);

                                        context.Response.Write("3");
                                        context.Response.End();
                                    }
                                    else
                                    {
                                        var dt = new ADOFinance_card();
                                        DataTable dt_ghys = dt.GetIDandPwdbyEndTime(user_Account.Trim(), user_Pwd.Trim());
                                        if (dt_ghys != null && dt_ghys.Rows.Count > 0)
                                        {
                                            var user1 = new SessionUser();
                                            user1.UserId = dt_ghys.Rows[0]["Card_ID"].ToString();
                                            user1.UserAccount = dt_ghys.Rows[0]["Card_ID"].ToString();
                                            user1.UserName = dt_ghys.Rows[0]["Card_ID"].ToString();
                                            user1.UserPwd = dt_ghys.Rows[0]["Card_Pwd"].ToString();
                                            user1.Open = "";

                                            RequestSession.AddSessionUser(user1);

                                            Hashtable htUser = new Hashtable();
                                            htUser["User_ID"] = CommonHelper.GetGuid;
                                            htUser["User_Account"] = user_Account.Trim();
                                            htUser["User_Pwd"] = Md5Helper.MD5(user_Pwd, 32);
                                            htUser["User_Remark"] = LanguageHelper.GetKey("Mall_xxkzc");
                                            htUser["User_RoleType"] = 3;
                                            if (Convert.ToInt32(dt_ghys.Rows[0]["Card_EndTime"]) != -1)
                                            {
                                                htUser["End_date"] = DateTime.Now.AddDays(Convert.ToInt32(dt_ghys.Rows[0]["Card_EndTime"]));
                                                bool bflag = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "", htUser);
                                                if (bflag)
                                                {
                                                    var cardbatchnum = dt_ghys.Rows[0]["Card_BatchNum"] + "";
                                                    var listright = (IList<Finance_cardRight>)new ADOFinance_cardRight().GetAll(" and Card_BatchNum='" + cardbatchnum.Replace("'", "''") + "'");
                                                    if (listright != null && listright.Count > 0)
                                                    {
                                                        //权限
                                                        var dalright = new RM_UserInfo_Dal();
                                                        var d2 = new ADOBase_UserInfo();
                                                        foreach (var item in listright)
                                                        {
                                                            switch (item.OthDis)
                                                            {
                                                                case "所属角色":
                                                                    d2.AddBase_UserRoleByUserID(htUser["User_ID"] + "", item.Othid);
                                                                    break;
                                                                case "所属部门":
                                                                    d2.AddBase_UserStaffOrganize(htUser["User_ID"] + "", item.Othid);
                                                                    break;
                                                                case "用户工作组":
                                                                    d2.AddBase_UserInfoUserGroup(htUser["User_ID"] + "", item.Othid);
                                                                    break;

                                                            }
                                                        }
                                                    }
                                                    PRINOVIO_Member_Main members = new PRINOVIO_Member_Main() { Member_ID = htUser["User_ID"] + "", Member_Name = user_Account.Trim() + "", FIN_AvailableMoney = Convert.ToDouble(dt_ghys.Rows[0]["Card_Money"]) };
                                                    if (new ADOTKS_Member_Main().AddMember_MainByUserId(members) > 0)
                                                    {
                                                        if (dt.UpdateCardMoney(0, user_Account.Trim()) > 0)
                                                        {
                                                            context.Session["datetime"] = DateTime.Now;
                                                            context.Response.Write("3");
                                                            context.Response.End();
                                                        }

                                                    }


                                                }
                                                else
                                                {
                                                    DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                                    context.Response.Write("4");
                                                    context.Response.End();
                                                }

                                            }
                                            else
                                            {
                                                DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                                context.Response.Write("4");
                                                context.Response.End();
                                            }





                                        }
                                        else
                                        {
                                            DAO.SysLoginLog(user_Account, "0", OWNER_address);
                                            context.Response.Write("4");
                                            context.Response.End();
                                        }
                                    }

                                }
                            }

                            else
                            {
                                // The account exists but the current time is outside its
                                // Start_date/End_date window; nothing is logged.
                                context.Response.Write("8");
                                context.Response.End();
                            }
                        }

                    }
                    else
                    {
                        // No account matched the trimmed credentials, and no login log entry is
                        // written.
                        context.Response.Write("5");
                        context.Response.End();
                    }
                    // The break is reached only when a path wrote nothing, such as a member insert
                    // returning no rows, which leaves an empty response.
                    break;
                //左菜单树
               
                case "Menu":
                    // The Menu action needs a signed-in session user; if GetSessionUser returns
                    // null, reading UserId throws. The menu DataTable is serialized as JSON under
                    // the name "MENU".
                    string json = String.Empty;
                    string userid = RequestSession.GetSessionUser().UserId + "";
                    json = JsonHelper.DataTableToJson(ISystem.GetMenuHtml(userid), "MENU");
                    context.Response.Write(json);
                    context.Response.End();
                    break;
            }
        }
        #region Ajax提交验证登录
        /// <summary>
        /// Returns true for any context and account.
        /// </summary>
        public bool Islogin(HttpContext context, string User_Account)
        {
            return true;
        }
        #endregion
        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request, so OWNER_address
        /// and timer never carry over between requests.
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
