/*
 * Handles mall sign-in and a menu request, answering with short numeric codes or JSON as plain
 * text. For "login", the credentials are tried against three sources in turn: the platform user
 * table, then the open-platform login, then a card lookup by account and password. The first
 * source that matches fills a SessionUser, which is stored through RequestSession. A platform
 * login also makes sure a member row exists, and a card login creates a user row plus a member row
 * carrying the card's balance. Every code is followed by Response.End, which stops the request, so
 * at most one code is written. "Menu" returns the session user's menu rows as JSON.
 */
using System;
using System.Collections;
using System.Data;
using System.Security;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetConfig;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.DataBase;
using GARMEREL.Busines;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetJson;


namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 商城登录处理类
    /// </summary>
    public class MallLogin : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// 加载方法
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            // The login branch calls Trim on both user_Account and userPwd, so a login request has
            // to send both parameters.
            string page_Action = context.Request["action"];
            string user_Account = context.Request["user_Account"];
            string userPwd = context.Request["userPwd"];
            RM_UserInfo_IDAO dal = new RM_UserInfo_Dal();
            RM_System_IDAO dals = new RM_System_Dal();
            // The scanner turns the client IP into a location string, using the IP data file under
            // /Themes/IPScaner; that string goes into the login log.
            IPScanerHelper sc = new IPScanerHelper();
            switch (page_Action)
            {
                case "login":
                    {
                        //验证验证码
                        if (context.Request["code"] != null)
                        {
                            // When the request carries a code, it is compared case-insensitively
                            // with Session["dt_session_code"]. A missing session value counts as a
                            // mismatch and writes "1".
                            if (context.Session["dt_session_code"] == null || context.Request["code"].ToLower() != context.Session["dt_session_code"].ToString().ToLower())
                            {
                                context.Response.Write("1");
                                context.Response.End();
                            }
                        }
                        // UserLogin returns either null, which writes "5", or a table. An empty
                        // table falls through to the open-platform and card logins.
                        DataTable dt = dal.UserLogin(user_Account.Trim(), userPwd.Trim());
                        if (dt != null)
                        {
                            sc.DataPath = context.Server.MapPath("/Themes/IPScaner/QQWry.Dat");
                            sc.IP = RequestHelper.GetIP();
                            // The location is worked out once and reused by every SysLoginLog call
                            // below.
                            string local = sc.IPLocation();
                            if (dt.Rows.Count != 0)
                            {
                                // Status "1" is logged as soon as the account is found. An account
                                // whose DeleteMark is not "1" is therefore logged twice, first
                                // with "1" and then with "2".
                                dal.SysLoginLog(user_Account, "1", local);
                                    // Only DeleteMark "1" goes on to create a session; any other
                                    // value writes "2".
                                    if (dt.Rows[0]["DeleteMark"].ToString() == "1")
                                    {
                                        //判断是否登陆过，不能重复登陆
                                        if (Islogin(context, user_Account))
                                        {

                                            // UserName combines name and account: User_Name
                                            // "Admin" with account "admin" becomes "Admin(admin)".
                                            // Open is left empty here, while open-platform users
                                            // get their group in it.
                                            SessionUser sessionuser = new SessionUser();
                                            sessionuser.UserId = dt.Rows[0]["User_ID"].ToString();
                                            sessionuser.UserAccount = dt.Rows[0]["User_Account"].ToString();
                                            sessionuser.UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")";
                                            sessionuser.UserPwd = dt.Rows[0]["User_Pwd"].ToString();
                                            sessionuser.RoleType = dt.Rows[0]["User_RoleType"].ToString();
                                            sessionuser.Open = "";
                                            sessionuser.faceid = dt.Rows[0]["faceid"].ToString();
                                            sessionuser.faceImg = dt.Rows[0]["faceImg"].ToString();
                                            RequestSession.AddSessionUser(sessionuser);
                                            //平台用户生成 会员表数据
                                            PRINOVIO_Member_Main model = new ADOTKS_Member_Main().GetByKey(sessionuser.UserId.ToString());
                                            if (model == null)
                                            {
                                                model = new PRINOVIO_Member_Main();
                                                model.Member_ID = sessionuser.UserId.ToString();
                                                model.UserID = sessionuser.UserId.ToString();
                                                new ADOTKS_Member_Main().AddMember_MainByUserId(model);
                                             }
                                            // "3" is the success code used by all three login
                                            // sources.
                                            context.Response.Write("3");
                                            context.Response.End();
                                        }
                                        else
                                        {
                                            context.Response.Write("6");
                                            context.Response.End();
                                        }
                                    }
                                    else
                                    {
                                        dal.SysLoginLog(user_Account, "2", local);
                                        context.Response.Write("2");
                                        context.Response.End();
                                    }
                            }
                            else
                            {
                                //验证开放平台管理权限
                                OpenUser_Dal opendal = new OpenUser_Dal();
                                // This branch is reached only when the platform table had no row
                                // for these credentials.
                                DataTable opendt = opendal.OpenUserLogin(user_Account.Trim(), userPwd.Trim());
                                if (opendt != null&&opendt.Rows.Count>0)
                                {
                                    SessionUser sessionuser = new SessionUser();
                                    // Columns are read by their Chinese header names. RoleType is
                                    // not set on this path, and Open takes the group column.
                                    sessionuser.UserId = opendt.Rows[0]["人员编号"].ToString();
                                    sessionuser.UserAccount = opendt.Rows[0]["登录账号"].ToString();
                                    sessionuser.UserName = opendt.Rows[0]["人员姓名"].ToString() + "(" + opendt.Rows[0]["登录账号"].ToString() + ")";
                                    sessionuser.UserPwd = opendt.Rows[0]["登录密码"].ToString();
                                    sessionuser.Open = opendt.Rows[0]["分组"].ToString();
                                    RequestSession.AddSessionUser(sessionuser);
                                    context.Response.Write("3");
                                    context.Response.End();
                                }
                                else {
                                    ADOFinance_card ADOFinance_card = new ADOFinance_card();
                                    // The card lookup uses the trimmed account and password. A
                                    // returned row is turned into a new platform user.
                                    DataTable gamecardid = ADOFinance_card.GetIDandPwdbyEndTime(user_Account.Trim(), userPwd.Trim());
                                    ///获取 学习卡  游戏卡卡密  如已开通 则插入后台用户表  并增加绑定关系和学习卡余额
                                    if (gamecardid != null && gamecardid.Rows.Count > 0)
                                    {
                                        // A new GUID becomes the user id. The session account and
                                        // name are the Card_ID, and the role is the same "学生"
                                        // literal that is written to User_RoleType below.
                                        string newUserId = CommonHelper.GetGuid.ToString();
                                        SessionUser sessionuser = new SessionUser();
                                        sessionuser.UserId = newUserId;
                                        sessionuser.UserAccount = gamecardid.Rows[0]["Card_ID"].ToString();
                                        sessionuser.UserName = gamecardid.Rows[0]["Card_ID"].ToString();
                                        sessionuser.RoleType = "学生";
                                        sessionuser.UserPwd = gamecardid.Rows[0]["Card_Pwd"].ToString();
                                        sessionuser.Open ="";
                                        // The session user is stored before the user and member
                                        // rows are inserted.
                                        RequestSession.AddSessionUser(sessionuser);
                                      
                                        Hashtable ht = new Hashtable();

                                        ht["User_ID"]  = newUserId;
                                        ht["User_Account"]  =  user_Account.Trim();
                                        // The stored password is the 32-character Md5Helper.MD5
                                        // hash of the submitted password.
                                        ht["User_Pwd"]  = Md5Helper.MD5(userPwd, 32);
                                        ht["User_Remark"] = "学习卡注册";
                                        ht["User_RoleType"] = "学生";//角色类型
                                      
                                        // Submit_AddOrEdit on Base_UserInfo is given key field
                                        // User_ID with an empty key value and the Hashtable of
                                        // column values, and reports success as a bool.
                                        bool bb = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "", ht);
                                       
                                        if (bb)
                                        {
                                            PRINOVIO_Member_Main model = new PRINOVIO_Member_Main();
                                            model.Member_ID =  ht["User_ID"].ToString();
                                            model.Member_Name = user_Account.Trim();
                                            // The member row starts with the card's Card_Money as
                                            // its available balance.
                                            model.FIN_AvailableMoney = Convert.ToDouble(gamecardid.Rows[0]["Card_Money"]);
                                            int result = new ADOTKS_Member_Main().AddMember_MainByUserId(model);
                                            if (result >0)
                                            {
                                                // UpdateCardMoney is called with 0 for this card
                                                // account. "3" is written only when it returns more
                                                // than zero.
                                                if (ADOFinance_card.UpdateCardMoney(0, user_Account.Trim()) > 0)
                                                {
                                                    context.Response.Write("3");
                                                    context.Response.End();
                                                }
                                            }
                                        }



                                        else
                                        {
                                            // If the user row cannot be added, the attempt is
                                            // logged with status "0" and "4" is written.
                                            dal.SysLoginLog(user_Account, "0", local);
                                            context.Response.Write("4");
                                            context.Response.End();
                                        }
                                    }
                                    else
                                    {
                                        // When no source matches, status "0" is logged and "4" is
                                        // written.
                                        dal.SysLoginLog(user_Account, "0", local);
                                        context.Response.Write("4");
                                        context.Response.End();
                                    }
                                
                                }
                               
                            }
                        }
                        else
                        {
                            // "5" means UserLogin returned null rather than a table.
                            context.Response.Write("5");
                            context.Response.End();
                        }
                        break;
                    }
                case "Menu":
                    {
                        string JsonMenu = string.Empty;
                        // The menu is built for the user id held in the session, and the table is
                        // serialized as JSON under the name "MENU".
                        string userid = RequestSession.GetSessionUser().UserId.ToString ();
                        JsonMenu = JsonHelper.DataTableToJson(dals.GetMenuHtml(userid), "MENU");
                        context.Response.Write(JsonMenu);
                        context.Response.End();
                        break;
                    }

            }
        }
        //判断用户登陆情况
        public bool Islogin(HttpContext context, string User_Account)
        {
            bool res = true;
            return res;
        }


        /// <summary>
        /// 标记 IHttpHandler 实例是否可以再次使用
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
