/*
 * Serves a suggestion list for the courseware search. The trimmed key request value, or an empty
 * string, goes to ADOTKS_Courseware.GetSelect with 5. Each returned courseware becomes a link
 * whose data attribute holds its id and whose click calls choiseExam. A null or empty result
 * answers -1, so the caller can tell no match from markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.TrainingTest
{
    public class SearchCourseware : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            ADOTKS_Courseware prinovio = new ADOTKS_Courseware();
            System.Collections.IList list = prinovio.GetSelect(string.IsNullOrEmpty(context.Request["key"]) ? string.Empty : context.Request["key"].Trim(), 5);
            if (list == null || list.Count < 1)
            {
                context.Response.Write(-1);
                context.Response.End();
                return;
            }

            StringBuilder sbHtml = new StringBuilder();
            sbHtml.Append("<ul>");
            foreach (CalroTra.Models.PRINOVIO_Courseware item in list)
            {
                sbHtml.AppendFormat("<li><a href=\"javascript:void(0)\" class=\"promptLink\" onclick=\"choiseExam(this)\" data=\"{0}\">{1}</a></li>", item.Courseware_CsID, item.Courseware_CsName);
            }
            sbHtml.Append("</ul>");
            context.Response.Write(sbHtml.ToString());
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
