/*
 * HTTP handler that serves exam-paper suggestions for a typed key, returning them as an HTML list
 * or -1 when nothing matches. It calls GetSelectLikeInfo with the trimmed "key" value, the number
 * 5 and a SQL filter chosen by the session user's role. Role 2 is limited to papers whose
 * Examination_UserID is the user. Role 4 gets papers from users in the same organizations plus
 * papers granted to it with status 1. Other roles get every non-custom paper.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using RM.DataBase;
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Script.Serialization;
using GARMEREL.Web.App_Code;
using System.Web.SessionState;
using System.Text;
using CalroTra.Models;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.ExamPlan
{
    /// <summary>
    /// IRequiresSessionState gives the handler session access, which RequestSession needs to read
    /// the logged-in user.
    /// </summary>
    public class GetExamPrompt : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            ADOTKS_ExaminationPaper ado = new ADOTKS_ExaminationPaper();
            string where = "";

            // With no session user, where stays empty and the lookup runs with no role filter.
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    where = " AND CustomExam_ID is NULL  AND Examination_UserID IN ('" +
                    RequestSession.GetSessionUser().UserId + "')";
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    where = " AND CustomExam_ID is NULL  AND ( Examination_UserID IN ( select user_id from Base_StaffOrganize where Organization_ID in ( select Organization_ID " +
                    "from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' )) " +
                    "or Examination_EpId IN ( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RequestSession.GetSessionUser().UserId + "' and status=1) )";
                }
                else
                {
                    where = " AND CustomExam_ID is NULL  ";
                }

            }
            // A missing or empty "key" is passed as an empty string; otherwise surrounding
            // whitespace is trimmed.
            var list = ado.GetSelectLikeInfo(string.IsNullOrEmpty(context.Request["key"]) ? string.Empty : context.Request["key"].Trim(), 5, where);
            if (list == null || list.Count < 1)
            {
                // Writes -1 as the whole body; Response.End stops the request so no empty list is
                // written.
                context.Response.Write(-1);
                context.Response.End();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<ul>");
            foreach (var item in list)
            {
                // The paper id goes into the data attribute and the name and type into the text,
                // all HTML-encoded; Kemu is placed inside a quoted JavaScript argument of onclick,
                // so it is JavaScript-encoded first and then attribute-encoded, and a null Kemu
                // becomes an empty string.
                sb.AppendFormat("<li><a href=\"javascript:void(0)\" class=\"promptLink\" onclick=\"choiseExam(this,arguments[0],'{3}')\"  data=\"{0}\">{1}<span>{2}</span></a></li>", HttpUtility.HtmlAttributeEncode(Convert.ToString(item.Examination_EpId)), HttpUtility.HtmlEncode(item.Examination_Name), HttpUtility.HtmlEncode(item.Examination_TypeName), HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(item.Kemu == null ? "" : item.Kemu)));
            }
            sb.Append("</ul>");

            context.Response.Write(sb.ToString());
            context.Response.End();
        }

        /// <summary>
        /// Returning false means ASP.NET does not reuse one instance across requests.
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
