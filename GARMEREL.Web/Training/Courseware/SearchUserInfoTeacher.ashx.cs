/*
 * Looks up system users matching an optional key and returns them as an HTML list fragment; each
 * item carries the user ID in its data attribute and calls choiseExam when clicked.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Training.Courseware
{
    /// <summary>
    /// 授课教师关联系统用户 
    /// </summary>
    public class SearchUserInfoTeacher : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // A missing or blank key is passed as an empty string; any other key is trimmed first.
            DataTable userInfo = new ADOTKS_UserTeacher().GetUserInfo(string.IsNullOrEmpty(context.Request["key"]) ? string.Empty : context.Request["key"].Trim());

            if (userInfo == null)
            {
                // -1 means the lookup returned null; an empty table instead yields an empty
                // <ul></ul>.
                context.Response.Write(-1);
                context.Response.End();
            }
            else
            {
                StringBuilder sbuf = new StringBuilder();
                sbuf.Append("<ul>");
                for (int i = 0; i < userInfo.Rows.Count; i++)
                {
                    // Only the user name is HTML-encoded; User_ID is written into the data
                    // attribute as it is.
                    sbuf.AppendFormat("<li  onclick=\"choiseExam(this)\" data=\"{0}\"><a href=\"javascript:void(0)\" class=\"promptLink\">{1}</a></li>", userInfo.Rows[i]["User_ID"], HttpUtility.HtmlEncode(Convert.ToString(userInfo.Rows[i]["User_Name"])));
                }
                sbuf.Append("</ul>");
                context.Response.Write(sbuf.ToString());
                context.Response.End();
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
