/*
 * Returns an HTML fragment of cards for the session user. Status 1 lists the user's training plans
 * and status 2 the user's exam plans, each sorted by SortIndex. Every card links to a report page
 * and to Teacher_UserList with a status number and the plan id, and shows a bar built by getjindu.
 * Any other status yields an empty body. Without a session user the handler writes "1" and ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using System.Text;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.TeacherOperate
{
    /// <summary>
    /// Summary description for GetTeacherPlanAndExam
    /// </summary>
    public class GetTeacherPlanAndExam : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // Response.End stops the request here, so the UserId read below is never reached
            // without a session user.
            if (RequestSession.GetSessionUser()==null)
            {
                context.Response.Write("1");
                context.Response.End();
            }
            // Appending "" turns UserId into the string spliced into the plan queries.
            string userid = RequestSession.GetSessionUser().UserId+"";
            //计划类
            ADOTKS_TrainingPlan myadotrain = new ADOTKS_TrainingPlan();
            StringBuilder sbtr = new StringBuilder();
            //考试类
            ADOTKS_ExamPlan myadoex = new ADOTKS_ExamPlan();
            string status = context.Request["status"];

            if (status == "1")
            {
                //一次进度
                IList<PRINOVIO_TrainingPlan> trlist = (IList<PRINOVIO_TrainingPlan>)myadotrain.GetAll(" and User_ID='" + userid + "' order by SortIndex asc");  
                foreach (PRINOVIO_TrainingPlan vmodel in trlist)
                {
                    // Per-plan counts come from the first row of this table: allcount,
                    // completecount and notcount.
                    System.Data.DataTable dt = myadotrain.GetTeacherPlan(vmodel.PlanID);
                    // A null table still yields a card, with every count shown as 0 and a 0/0 bar.
                    if (dt != null)
                    {
                        // Shown under the status=3 link; allcount 10, completecount 4 and notcount
                        // 3 give 3.
                        int noten = Convert.ToInt32(dt.Rows[0]["allcount"]) - Convert.ToInt32(dt.Rows[0]["completecount"]) - Convert.ToInt32(dt.Rows[0]["notcount"]);
                        // The bar shows completecount out of allcount; with 4 of 10 it reads 4/10
                        // at 40%.
                        string jindu =getjindu(Convert.ToInt32(dt.Rows[0]["allcount"]), Convert.ToInt32(dt.Rows[0]["completecount"]), Convert.ToInt32(dt.Rows[0]["notcount"]));

                        sbtr.Append("<div class=\"task clear\"> <div class=\"t_top\">");
                        sbtr.Append("  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + vmodel.PlanID + "\" class=\"a1 fl aMar\">" + HttpUtility.HtmlEncode(vmodel.PlanName) + "</a>");
                        sbtr.Append("  <div class=\"fr\">" + jindu + "</div></div>");
                        sbtr.Append(" <div class=\"t_bottom\"><ul>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_sjxy", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=0&&planid=" + vmodel.PlanID + "\" class=\"a1\">" + dt.Rows[0]["allcount"] + "</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_wcrs", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=1&&planid=" + vmodel.PlanID + "\" class=\"a1\">" + dt.Rows[0]["completecount"] + "</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_jxz", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=2&&planid=" + vmodel.PlanID + "\" class=\"a1\">" + dt.Rows[0]["notcount"] + "</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_wks", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=3&&planid=" + vmodel.PlanID + "\" class=\"a1\">" + noten + "</a></li> </ul>");
                        sbtr.Append("  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + vmodel.PlanID + "\" class=\"fr aR\">" + LanguageHelper.GetKey("Teach_ckmd", "") + "</a></div></div>");
                    }
                    else
                    {
                        string jindu = getjindu(0, 0, 0);

                        sbtr.Append("<div class=\"task clear\"> <div class=\"t_top\">");
                        sbtr.Append("  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + vmodel.PlanID + "\" class=\"a1 fl aMar\">" + HttpUtility.HtmlEncode(vmodel.PlanName) + "</a>");
                        sbtr.Append("  <div class=\"fr\">" + jindu + "</div></div>");
                        sbtr.Append(" <div class=\"t_bottom\"><ul>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_sjxy", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=0&&planid=" + vmodel.PlanID + "\" class=\"a1\">0</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_wcrs", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=1&&planid=" + vmodel.PlanID + "\" class=\"a1\">0</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_jxz", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=2&&planid=" + vmodel.PlanID + "\" class=\"a1\">0</a></li>");
                        sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_wks", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=3&&planid=" + vmodel.PlanID + "\" class=\"a1\">0</a></li> </ul>");
                        sbtr.Append("  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + vmodel.PlanID + "\" class=\"fr aR\">" + LanguageHelper.GetKey("Teach_ckmd", "") + "</a></div></div>");
                    }

                }
            }
            else if (status == "2")
            {
                //二次进度
                IList<PRINOVIO_ExamPlan> col = (IList<PRINOVIO_ExamPlan>)myadoex.GetAll(" and ExamPlan_UserId='" + userid + "' order by SortIndex asc");
                foreach (PRINOVIO_ExamPlan model in col)
                {
                    // Exam plans have no per-plan query; the bar uses ExamPlan_EndUserCount out of
                    // ExamPlan_SumUserCount.
                    string jindu = getjindu(model.ExamPlan_SumUserCount, model.ExamPlan_EndUserCount, 0);

                    sbtr.Append("<div class=\"task clear\"> <div class=\"t_top\">");
                    sbtr.Append("  <a href=\"/Training/ExamPlan/ExamPlan_Detail.aspx?epkey=" + model.ExamPlan_Id + "\" class=\"a1 fl aMar\">" + HttpUtility.HtmlEncode(model.ExamPlan_Name) + "</a>");
                    sbtr.Append("  <div class=\"fr\">" + jindu + "</div></div>");
                    sbtr.Append(" <div class=\"t_bottom\"><ul>");
                    // Exam links use statuses 4 to 6 and also pass ExamPlan_ExamId as ExamId.
                    sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_sjxy", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=4&&planid=" + model.ExamPlan_Id + "&&ExamId=" + model.ExamPlan_ExamId + "\" class=\"a1\">" + model.ExamPlan_SumUserCount + "</a></li>");
                    sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_jjrs", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=5&&planid=" + model.ExamPlan_Id + "&&ExamId=" + model.ExamPlan_ExamId + "\" class=\"a1\">" + model.ExamPlan_EndUserCount + "</a></li>");
                    // Shows the sum minus the end count, so 20 and 15 give 5.
                    sbtr.Append(" <li>" + LanguageHelper.GetKey("Teach_wjjrs", "") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=6&&planid=" + model.ExamPlan_Id + "&&ExamId=" + model.ExamPlan_ExamId + "\" class=\"a1\">" + (model.ExamPlan_SumUserCount - model.ExamPlan_EndUserCount) + "</a></li> </ul>");
                    sbtr.Append("  <a href=\"/Training/ExamPlan/ExamPlan_Detail.aspx?epkey=" + model.ExamPlan_Id + "\" class=\"fr aR\">" + LanguageHelper.GetKey("Teach_ckmd", "") + "</a></div></div>");
                }
            }
            // Written for every status; an unmatched status writes an empty string.
            context.Response.Write(sbtr.ToString());
            context.Response.End();
        }
        /// <summary>
        /// Builds a bar labeled wan/zong whose inline width is the integer percentage of wan over
        /// zong. Division truncates, so 2 of 3 gives 66%. A zong of 0 gives 0 unless the clamp
        /// below applies.
        /// </summary>
        private static string getjindu(int zong, int wan, int notcount)
        {
            int proper = 0;
            if (zong > 0)
            {
                proper = (wan * 100) / zong;
            }
            else
            {
                proper = 0;
            }
            // Applied after the division, so 5 of 4 is capped from 125 to 100, and wan 1 with zong
            // 0 also becomes 100.
            if (wan > zong)
            {
                proper = 100;
            }
            string strjindu = "<div class=\"process-bar\"><div class=\"pb-wrapper\"><div class=\"pb-container\"><div class=\"pb-text\"> " + wan + "/" + zong + "</div><div class=\"pb-value\" style=\"width: " + proper + "%;\"></div></div></div></div>";
            return strjindu;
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
