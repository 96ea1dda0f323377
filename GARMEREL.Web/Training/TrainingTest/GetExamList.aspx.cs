/*
 * Lists the examination papers attached to one courseware item as an HTML table in TableHtml, with
 * one action link per paper. Page_Load first requires a session user, redirecting to the index
 * page with the current URL when there is none. Otherwise it passes the request's key and opType
 * to GetTable. A non-empty opType switches to editing mode: linkButton gets an add link, and every
 * row gets an edit link instead of a start link.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace GARMEREL.Web.Training.TrainingTest
{
    public class GetExamList : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Filled during Page_Load and empty until then; both branches of GetTable close the table
        /// tags before returning.
        /// </summary>
        public StringBuilder TableHtml = new StringBuilder();
        public string linkButton = string.Empty;
        CalroTra.Dal.ADOTKS_ExaminationPaper prinovioExam = new CalroTra.Dal.ADOTKS_ExaminationPaper();

        protected void Page_Load(object sender, EventArgs e)
        {
            //验证用户是否登陆
            if (RequestSession.GetSessionUser() == null) { Session.Abandon(); Session.Clear(); Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl); }
            else
            {
                // Either value may be missing; a missing opType means view mode.
                string coursewareId = Request["key"];
                string opType = Request["opType"];
                GetTable(coursewareId, opType);
            }
        }

        protected void GetTable(string coursewareId, string opType)
        {
            TableHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
            TableHtml.Append("<td style=\"width: 220px; text-align: center;\">" + LanguageHelper.GetKey("exam_name") + "</td><td style=\"width: 100px; text-align: center;\">" + LanguageHelper.GetKey("MyExamPlan-sjlx") + "</td><td style=\"width: 100px; text-align: center;\">" + LanguageHelper.GetKey("MyExamPlan-kssj") + "</td><td style=\"width: 100px; text-align: center;\">" + LanguageHelper.GetKey("Cz") + "</td>");
            TableHtml.Append("</tr></thead><tbody>");

            if (!string.IsNullOrEmpty(opType))
            {
                // The id is first escaped as a JavaScript string literal and then for the HTML
                // attribute holding the onclick handler, because it sits inside both.
                linkButton = "<a href=\"javascript:void(0)\" onclick=\"addExam('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(coursewareId)) + "')\" id=\"btnStartExam\" class=\"examLink\">" + LanguageHelper.GetKey("ExamPaper_add") + "</a>";
            }

            List<CalroTra.Models.PRINOVIO_ExaminationPaper> list = prinovioExam.GetListByCoursewareKey(coursewareId, 0);
            // On no papers this message row also closes tbody and table, so the closing line in
            // the else branch is not reached.
            if (list == null || list.Count < 1)
            {
                TableHtml.Append("<tr><td colspan=\"4\" style=\"text-align:center\">" + LanguageHelper.GetKey("Nodata1") + "</td></tr></tbody></table>");
            }
            else
            {
                foreach (CalroTra.Models.PRINOVIO_ExaminationPaper mod in list)
                {
                    // Each row takes the paper's CsId as its element id, while the action links
                    // pass the EpId.
                    TableHtml.AppendFormat("<tr id='{0}'>", mod.Examination_CsId);
                    TableHtml.Append("<td style='width: 220px;text-align:center;'>" + mod.Examination_Name + "</td>");
                    // Every paper must come with its type loaded, because a null type object
                    // throws here and in the checks below.
                    TableHtml.Append("<td style='width: 100px;text-align:center;'>" + mod.PRINOVIO_ExaminationType.ExaminationType_Name + "</td>");
                    // The stored value is followed by a literal ":00", so 90 shows as 90:00.
                    TableHtml.Append("<td style='width: 100px;text-align:center;'>" + mod.Examination_QuestionDate + ":00</td>");

                    if (!string.IsNullOrEmpty(opType))
                    {
                        TableHtml.Append("<td style='width: 100px;text-align:center'><a href=\"javascript:void(0)\" onclick=\"editExam('" + mod.Examination_EpId + "')\">" + LanguageHelper.GetKey("Exam_edit") + "</a></td>");
                    }
                    else
                    {
                        // Each test matches by type name or by a fixed type id, so either one
                        // suffices. The first matching test wins and passes enterExam a mode
                        // argument of 2.
                        if (mod.PRINOVIO_ExaminationType.ExaminationType_Name == "练习" || mod.PRINOVIO_ExaminationType.ExaminationType_EtId == "bafd1a75-5143-4210-acb5-2072002820e2")
                        {
                            TableHtml.Append("<td style='width: 100px;text-align:center'><a href=\"javascript:void(0)\" onclick=\"enterExam('" + mod.Examination_EpId + "',2)\">" + LanguageHelper.GetKey("ExamPaper_start") + "</a></td>");
                        }
                        else if (mod.PRINOVIO_ExaminationType.ExaminationType_Name == "作业" || mod.PRINOVIO_ExaminationType.ExaminationType_EtId == "fc87ba05-dac9-4ba5-8a2a-9e80292405fc")
                        {
                            TableHtml.Append("<td style='width: 100px;text-align:center'><a href=\"javascript:void(0)\" onclick=\"enterExam('" + mod.Examination_EpId + "',1)\">" + LanguageHelper.GetKey("ExamPaper_start") + "</a></td>");
                        }
                        else
                        {
                            // Any other type calls enterExam with no mode argument and uses a
                            // different label key.
                            TableHtml.Append("<td style='width: 100px;text-align:center'><a href=\"javascript:void(0)\" onclick=\"enterExam('" + mod.Examination_EpId + "')\">" + LanguageHelper.GetKey("ExamPaper_exam") + "</a></td>");
                        }
                    }
                    TableHtml.Append("</tr>");
                }
                TableHtml.Append("</tbody></table>");
            }
        }
    }
}
