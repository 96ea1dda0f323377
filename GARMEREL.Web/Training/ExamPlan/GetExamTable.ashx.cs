/*
 * Builds HTML table rows that list exam papers for a picker, twelve per page, followed by a pager
 * row, and writes them as the response. A SQL filter string is built from request parameters and
 * the session user's role. It is passed with the page number to the paper DAL's GetAll, which also
 * returns the total row count by ref. Each paper's type name is looked up in a courseware type
 * table loaded once per request. When GetAll returns null, only a localized no-data message is
 * written.
 */
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Collections;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Training.ExamPlan
{
    /// <summary>
    /// GetExamTable 的摘要说明
    /// </summary>
    public class GetExamTable : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            StringBuilder sb = new StringBuilder();
            ADOTKS_ExaminationPaper expaper = new ADOTKS_ExaminationPaper();
            IList<PRINOVIO_ExaminationPaper> list = null;
            // The sort column is taken from the request as given and handed to GetAll with a fixed
            // descending direction.
            string orderfile = context.Request["orderfile"];
            string ordergui = "desc";
            string ctid = context.Request["key"];
            // A missing page means page 1, and zero or negative values are raised to 1. So the
            // Previous button on page 1, which sends page 0, simply reloads page 1.
            int curpage = context.Request["page"] == null ? 1 : Convert.ToInt32(context.Request["page"]);
            if (curpage < 1)
            {
                curpage = 1;
            }
            int rowcount = 0;

            // Questionnaire papers and one exam type id are always excluded. Every later condition
            // is appended with a leading AND.
            string where = " and Examination_TypeName<>'问卷' and Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'";

            // The key parameter selects a course type together with the types whose parent it is.
            if (!string.IsNullOrEmpty(ctid))
            {
                // Doubling single quotes keeps the value inside its SQL string literal. For
                // example, O'Neil becomes O''Neil.
                string safeCtid = ctid.Replace("'", "''");
                where = where + "and ((Examination_ExamType='" + safeCtid + "' " + where + ") or (Examination_ExamType in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId='" + safeCtid + "' )))";
            }
            if (RequestSession.GetSessionUser() != null)
            {
                // Role type 2 sees only papers it created. Role 4 sees papers by any user who
                // shares an organization with it, plus papers granted to it in
                // PRINOVIO_UserRightCE with status 1. Other roles, or no session user, add no user
                // filter.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    where = where + " AND Examination_UserID IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')";
                }

                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    where = where + @"  AND (Examination_UserID IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + @"' )) or Examination_EpId IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + @"' and status=1))";
                }
            }

            // The ctid parameter narrows the list to one exact exam type, separately from key.
            if (context.Request["ctid"] != null && context.Request["ctid"].ToString() != "")
            {
                where += " and examination_examtype = '" + context.Request["ctid"].Replace("'", "''") + "'";
            }


            // 12 is the page size, and it must match the divisor used for allpage below.
            list = expaper.GetAll(where, 12, curpage, orderfile, ordergui, ref rowcount) as IList<PRINOVIO_ExaminationPaper>;

            if (list != null)
            {
                // The table is loaded once and filtered in memory for each paper, instead of being
                // queried once per row.
                DataTable dt = new ADOTKS_CoursewareType().GetAllTable2();

                foreach (PRINOVIO_ExaminationPaper typeModel in list)
                {
                    DataView dv = new DataView(dt);
                    dv.RowFilter = " CoursewareType_CtId= '" + typeModel.Examination_ExamType + "'";
                    string className = "";
                    // If several type rows match, the last one wins. If none match, the class name
                    // stays empty.
                    foreach (DataRowView drv in dv)
                    {
                        className = drv["CoursewareType_CtName"].ToString();
                    }

                    // The name is JavaScript-string encoded and then attribute encoded, because it
                    // sits in a quoted JS argument inside an HTML attribute.
                    sb.Append("<tr><td ><input type=\"checkbox\" onclick=\"setcs(this,'" + typeModel.Examination_EpId + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(typeModel.Examination_Name)) + "','" + className + "');\" /></td><td>" + HttpUtility.HtmlEncode(typeModel.Examination_Name) + "</td><td>" + className + "</td></tr>");
                }

                int allpage = 0;
                // This is ceiling division: 24 rows gives 2 pages, and 25 rows gives 2 + 1 = 3.
                if (rowcount % 12 == 0)
                {
                    allpage = rowcount / 12;
                }
                else
                {
                    allpage = rowcount / 12;
                    allpage++;
                }
                // Previous and Next call CowTabPage with curpage minus or plus one and the
                // original key, so the type filter carries over to the next page.
                sb.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\"><input type=\"button\" class=\"button\" value=\"<- " + LanguageHelper.GetKey("Page_UpPage") + " \" onclick=\"CowTabPage('" + (curpage - 1) + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(ctid)) + "')\"/> <input type=\"button\" class=\"button\"  value=\" " + LanguageHelper.GetKey("Page_DownPage") + " ->\" onclick=\"CowTabPage('" + (curpage + 1) + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(ctid)) + "')\"/><span class=\"yeshu\">" + LanguageHelper.GetKey("ChapterList_di") + curpage + LanguageHelper.GetKey("Mall_Page") + "," + LanguageHelper.GetKey("Learn_gong") + allpage + LanguageHelper.GetKey("Mall_Page") + "</span></div></td>");
                context.Response.Write(sb.ToString());
            }
            else
            {
                context.Response.Write("<center>" + LanguageHelper.GetKey("Nodata") + "</center>");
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
