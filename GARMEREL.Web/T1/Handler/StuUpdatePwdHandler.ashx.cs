/*
 * Changes the session user's password once the old one is verified, answering "100" on success and
 * "101" otherwise. Both passwords arrive Base64-encoded.
 */
using System.Web;
using T1Dal;
using System.Web.SessionState;
using RM.Common.DotNetBean;


namespace GARMEREL.Web.T1.Handler
{
    public class StuUpdatePwdHandler : IHttpHandler,IRequiresSessionState
    {
       
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string userpinyin = "";
            MyBase64 mybase64 = new MyBase64();
            // When either field is missing or empty, nothing is written and the response body
            // stays empty.
            if ((context.Request["txtoldpwd"] != ""&& context.Request["txtnewpwd"] != "") && context.Request["txtoldpwd"] != null && context.Request["txtnewpwd"] != null)
            {
                // With no session user, userpinyin stays empty and the login check runs with an
                // empty code.
                if (RequestSession.GetSessionUser() != null)
                {
                    userpinyin = RequestSession.GetSessionUser().UserCode;
                }
                // Despite its name, mynewpwd holds the decoded old password used for the login
                // check.
                string mynewpwd = mybase64.base64Decode(context.Request["txtoldpwd"]);
                string mynewpwd2 = mybase64.base64Decode(context.Request["txtnewpwd"]);
                //旧密码对了才改
                System.Data.DataTable old = studentInfo.StuLogin(userpinyin, mynewpwd);
                // Because && short-circuits, UpdatePwd runs only after the login lookup returned
                // at least one row.
                if (old != null && old.Rows.Count > 0 && studentInfo.UpdatePwd(mynewpwd2, userpinyin))
                {
                    context.Response.Write("100");
                }
                else
                {
                    context.Response.Write("101");
                }
             }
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
