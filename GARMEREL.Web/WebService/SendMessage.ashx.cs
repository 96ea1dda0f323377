/*
 * Sends and checks six-digit SMS verification codes held in the session. SendOut stores a code
 * under the account name and texts it to the user's phone. A later GetCheck from the same session
 * compares the entered code, allows up to five wrong tries, and removes the code once it is
 * matched or used up.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.WebService
{
    public class SendMessage : IHttpHandler,IRequiresSessionState
    {
        ADOBase_UserInfo adoui = new ADOBase_UserInfo();

        public void ProcessRequest(HttpContext context)
        {
            string action = context.Request["action"];
            string account = context.Request["account"];
            string phonepwd = context.Request["phonepwd"];
            // Unknown actions write nothing; each known action writes its integer result.
            switch (action)
            {
                case "SendOut":
                    context.Response.Write(this.SendOut(account, context));
                    context.Response.End();
                    break;
                case "GetCheck":
                    context.Response.Write(this.GetCheck(account, phonepwd, context));
                    break;
                default:
                    break;
            }
            context.Response.End();
        }


        /// <summary>
        /// 发送验证码
        /// </summary>
        public int SendOut(string Account, HttpContext context)
        {
            // Returns 1 when no user has this account and 2 when the user has no phone. Quotes are
            // doubled before the account goes into the filter.
            IList<Base_UserInfo> list = adoui.GetAll(" and User_Account='" + (Account + "").Replace("'", "''") + "'");
            if (list != null && list.Count > 0)
            {
                Base_UserInfo model = list[0];
                if (!string.IsNullOrEmpty(model.Phone))
                {
                    // Sets the whole session's timeout to 5 minutes, which limits how long the
                    // code lives.
                    context.Session.Timeout = 5;//设置过期时间
                    byte[] randomBytes = new byte[4];
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(randomBytes);
                    }
                    // A new code resets the wrong-attempt counter.
                    context.Session.Remove(Account + "_wrong");
                    // The random uint modulo 899999 gives 0..899998, so codes fall between 100000
                    // and 999998 and always have six digits.
                    context.Session[Account] = 100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999);//生成6位验证码
                    // The yzm app setting is a format string whose {0} receives the code.
                    string content = string.Format(ConfigHelper.GetAppSettings("yzm"), context.Session[Account]);//短信提示

                    RM.Common.DotSend.SendMSM m = new RM.Common.DotSend.SendMSM();
                    m.SendInform(model.Phone, content,"","");
                }
                else
                {
                    return 2;//手机号码为空
                }
            }
            else
            {
                return 1;//用户不存在
            }
            return 0;
        }

        /// <summary>
        /// 验证验证码
        /// </summary>
        public int GetCheck(string Account, string pwd, HttpContext context)
        {
            // If no code is stored, it expired, was never sent, or was voided, and the check
            // returns 2.
            if (!string.IsNullOrEmpty(context.Session[Account] + ""))
            {
                if (context.Session[Account] + "" != pwd)
                {
                    //输错次数, 输错5次验证码作废
                    int wrong = Convert.ToInt32(context.Session[Account + "_wrong"]) + 1;
                    context.Session[Account + "_wrong"] = wrong;
                    // The fifth wrong entry removes the code, so later checks return 2 until a new
                    // code is sent.
                    if (wrong >= 5)
                    {
                        context.Session.Remove(Account);
                    }
                    return 1;
                }
                // A match removes the code so it cannot be used again.
                context.Session.Remove(Account);
            }
            else
            {
                //超时
                return 2;
            }
            return 0;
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
