/*
 * Builds an HTML fragment of progress cards: one card per training plan whose users belong to the
 * organization given by orgid, then one card per exam plan owned by the session user. Each card
 * carries a progress bar from getjindu and links to a user list. The status query value picks the
 * group: 0 to 3 pair with the plan's allcount, completecount, notcount and remainder, and 4 to 6
 * with the exam's total, ExamPlan_EndUserCount and the difference. Without a session user the
 * handler writes 1 and ends.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using System.Data;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.TeachingMent
{
    /// <summary>
    /// IRequiresSessionState makes session state available to the session user checks below.
    /// </summary>
    public class GetTeachingPlanAndExam : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            if (RequestSession.GetSessionUser() == null)
        {
             // 1 is the reply when no user is signed in; Response.End stops the handler there.
             context.Response.Write("1");
                context.Response.End();
        }
            // orgid must be present, since Trim is called on it. Its single quotes are doubled
            // before it goes into the user subquery.
            string orgid = context.Request["orgid"].Trim();
            string useid=RequestSession.GetSessionUser().UserId.ToString();
            ADOTKS_TrainingPlan tpdal = new ADOTKS_TrainingPlan();
            StringBuilder web = new StringBuilder();
            //所属培训计划
            var TrainingPlan = tpdal.GetAll(" AND User_ID IN (select user_id from Base_StaffOrganize where Organization_ID ='" + orgid.Replace("'", "''") + "') order by SortIndex asc");
            foreach (var plan in TrainingPlan)
            {
                DataTable dt = tpdal.GetTeacherPlan(plan.PlanID);
                // The remainder is whatever allcount leaves after completecount and notcount; e.g.
                // 10, 4 and 3 give 3. Only the first row of GetTeacherPlan is read.
                int noout = Convert.ToInt32(dt.Rows[0]["allcount"]) - Convert.ToInt32(dt.Rows[0]["completecount"]) - Convert.ToInt32(dt.Rows[0]["notcount"]);
                string html = getjindu(Convert.ToInt32(dt.Rows[0]["allcount"]), Convert.ToInt32(dt.Rows[0]["completecount"]), Convert.ToInt32(dt.Rows[0]["notcount"]));

                web.Append("<div class=\"task clear\"> <div class=\"t_top\">");
                web.Append( "  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + plan.PlanID + "\" class=\"a1 fl aMar\">" + HttpUtility.HtmlEncode(plan.PlanName) + "</a>");
                web.Append("  <div class=\"fr\">" + html + "</div></div>");
                web.Append(" <div class=\"t_bottom\"><ul>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_sjxy") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=0&&planid=" + plan.PlanID + "\" class=\"a1\">" + dt.Rows[0]["allcount"] + "</a></li>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_wcrs") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=1&&planid=" + plan.PlanID + "\" class=\"a1\">" + dt.Rows[0]["completecount"] + "</a></li>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_jxz") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=2&&planid=" + plan.PlanID + "\" class=\"a1\">" + dt.Rows[0]["notcount"] + "</a></li>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_wks") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=3&&planid=" + plan.PlanID + "\" class=\"a1\">" + noout + "</a></li> </ul>");
                web.Append("  <a href=\"/Training/plan/Plan_Reports.aspx?key=" + plan.PlanID + "\" class=\"fr aR\">" + LanguageHelper.GetKey("Teach_ckmd") + "</a></div></div>");

            }

            //所属考试计划
            var exmaplan = new ADOTKS_ExamPlan().GetAll(" and ExamPlan_UserId='"+useid.Replace("'", "''")+"' order by SortIndex asc");
            foreach (var plan in exmaplan)
            {
                // Exam cards pass 0 as notcount; the unfinished count below is the total minus
                // ExamPlan_EndUserCount.
                string html = getjindu(plan.ExamPlan_SumUserCount, plan.ExamPlan_EndUserCount, 0);
                web.Append("<div class=\"task clear\"> <div class=\"t_top\">");
                web.Append("  <a href=\"/Training/ExamPlan/ExamPlan_Detail.aspx?key=" + plan.ExamPlan_Id + "\" class=\"a1 fl aMar\">" + HttpUtility.HtmlEncode(plan.ExamPlan_Name) + "</a>");
                web.Append("  <div class=\"fr\">" + html + "</div></div>");
                web.Append(" <div class=\"t_bottom\"><ul>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_sjxy") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=4&&planid=" + plan.ExamPlan_Id + "&&ExamId=" + plan.ExamPlan_ExamId + "\" class=\"a1\">" + plan.ExamPlan_SumUserCount + "</a></li>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_jjrs") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=5&&planid=" + plan.ExamPlan_Id + "&&ExamId=" + plan.ExamPlan_ExamId + "\" class=\"a1\">" + plan.ExamPlan_EndUserCount + "</a></li>");
                web.Append(" <li>" + LanguageHelper.GetKey("Teach_wjjrs") + "：<a href=\"/Training/TeacherOperate/Teacher_UserList.aspx?status=6&&planid=" + plan.ExamPlan_Id + "&&ExamId=" + plan.ExamPlan_ExamId + "\" class=\"a1\">" + (plan.ExamPlan_SumUserCount - plan.ExamPlan_EndUserCount) + "</a></li> </ul>");
                web.Append("  <a href=\"/Training/ExamPlan/ExamPlan_Detail.aspx?key=" + plan.ExamPlan_Id + "\" class=\"fr aR\">" + LanguageHelper.GetKey("Teach_ckmd") + "</a></div></div>");
            }
            context.Response.Write(web.ToString());
            context.Response.End();

        }



        #region 获取进度条

        /// <summary>
        /// Turns a done count wan out of a total zong into a bar labelled wan/zong whose width is
        /// an integer percentage, e.g. 3 of 8 gives 300/8 = 37%. A zero or negative total gives 0%,
        /// and a count above the total is capped at 100%.
        /// </summary>
        private static string getjindu(int zong, int wan,int notcount)
        {
            int jindu = 0;

                if (zong > 0)
                {
                    // Multiplying before dividing keeps integer division from truncating every
                    // partial count to 0.
                    jindu = wan * 100 / (zong );
                }
                else
                {
                    jindu = 0;
                }

            //超进度100%
            if (wan>zong)
            {
                jindu = 100;
            }

            string jds = "<div class=\"process-bar\"><div class=\"pb-wrapper\"><div class=\"pb-container\"><div class=\"pb-text\"> " + wan + "/" + zong + "</div><div class=\"pb-value\" style=\"width: " + jindu + "%;\"></div></div></div></div>";
            return jds;
        }
        #endregion

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
