/*
 * Shows a learner's credit total and one column chart per role they hold, after first promoting
 * them for any training plan whose assessment they have met. Page_Load reads the session user and
 * fetches the credit string, then runs RolesAutoUpdate before PlanBind so the charts reflect any
 * role change made on the same request. PlanBind writes one div and one Highcharts script per role
 * into the shared Plan builder.
 */
using System;
using System.Data;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using CalroTra.Dal;

namespace GARMEREL.Web.Training
{
    public partial class Quick : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        public string xuefen = string.Empty;
        public string userid = "";
        public System.Text.StringBuilder Plan = new System.Text.StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            userid = RequestSession.GetSessionUser().UserId.ToString();
            string x = new ADOTKS_Credit().GetUserCredit(userid);
            // An empty credit string becomes "0", so the page never shows a blank total.
            xuefen = x == "" ? "0" : x;
            if (userid != null)
            {
                RolesAutoUpdate(userid);
                PlanBind();
            }
            else
            {
                Response.Redirect("/Frame/Login.aspx");
            }
        }
        /// <summary>
        /// 学员自动更新职务级别
        /// </summary>
        public void RolesAutoUpdate(string userid)
        {
            ADOTKS_TrainingPlan pbll = new ADOTKS_TrainingPlan();
            // Each plan row carries PlanAssessment, PlanID and PUserClassID; a row whose
            // assessment is null is skipped entirely.
            DataTable dt2 = pbll.GetPlan(userid);
            if (dt2 != null && dt2.Rows.Count > 0)
            {
                foreach (DataRow dr3 in dt2.Rows)
                {
                    int point1 = 0;

                    if (dr3["PlanAssessment"] is DBNull)
                    {
                        continue;
                    }
                    else
                    {
                        // A numeric PlanAssessment is a credit threshold, checked against the sum
                        // of the learner's credits across all of the plan's courseware. For
                        // example, a threshold of 10 with courseware credits of 4 and 7 gives 11,
                        // which meets it and triggers the role update.
                        if (int.TryParse(dr3["PlanAssessment"] + "", out point1))
                        {
                            int point2 = 0;
                            DataTable dt4 = pbll.GetTrainingPlanCS(dr3["PlanID"] + "");
                            if (dt4 != null && dt4.Rows.Count > 0)
                            {
                                foreach (DataRow dr5 in dt4.Rows)
                                {
                                    DataTable dt6 = pbll.GetCredit(userid, dr5["Courseware_CsID"] + "");
                                    if (dt6 != null && dt6.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr7 in dt6.Rows)
                                        {
                                            // Every Credit value must parse as an integer, or
                                            // int.Parse throws and the page load fails.
                                            point2 += int.Parse(dr7["Credit"] + "");
                                        }
                                    }
                                }
                            }
                            // The test is greater-or-equal, so reaching the threshold exactly is
                            // enough. A plan with no courseware sums to 0.
                            if (point2 >= int.Parse(dr3["PlanAssessment"] + ""))
                            {
                                // Sets the learner's role to the plan's PUserClassID, and does so
                                // on every load where the condition holds.
                                int ret = pbll.UpdateBase_Roles(dr3["PUserClassID"] + "", userid);
                                if (ret > 0)
                                {
                                    ret = 0;
                                }
                            }
                        }
                        else
                        {
                            // A non-numeric PlanAssessment goes to GetResultByPlan instead, and
                            // any positive result counts as passing the plan.
                            int point3 = pbll.GetResultByPlan(dr3["PlanAssessment"] + "");
                            if (point3 > 0)
                            {
                                int ret = pbll.UpdateBase_Roles(dr3["PUserClassID"] + "", userid);
                                if (ret > 0)
                                {
                                    ret = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绑定培养规划DIV
        /// </summary>
        public void PlanBind()
        {
            DataTable CourseList = new ADOTKS_TrainingPlan().GetRoles(userid);
            DataTable dtrole = new DataTable();
            // Each of the user's roles gets its own chart. When Parentid is not "0" the chart
            // lists the roles under that parent; otherwise it lists the roles under this role.
            foreach (DataRow dr in CourseList.Rows)
            {
                if (dr["Parentid"].ToString() != "0")
                {
                    dtrole = new ADOTKS_TrainingPlan().GetRolesType(dr["Parentid"].ToString());
                }
                else { dtrole = new ADOTKS_TrainingPlan().GetRolesType(dr["Roles_ID"].ToString()); }
                String vcrole = "";
                String vcjine = "";
                // i numbers the bars 1, 2, 3…, so each bar's height is its position in the list,
                // and the user's own role is coloured. With roles A, B, C and the user on B, the
                // categories are 'A','B','C' and the data is y:1, y:2 coloured, y:3.
                int i = 1;
                foreach (DataRow dr2 in dtrole.Rows)
                {
                    vcrole += "'" + dr2["Roles_Name"] + "',";

                    if (dr2["Roles_ID"].ToString() == dr["Roles_ID"].ToString())
                    {
                        vcjine += "{ y:" + i + ", color: '#BF0B23' },";
                    }
                    else { vcjine += "{ y:" + i + ",  },"; }
                    i++;
                }
                // If i is still 1, the role list was empty and no chart is written for this role.
                if (i == 1)
                {
                    continue;
                }
                // The div id is the Roles_ID, which the script below uses as its jQuery selector.
                Plan.Append("  <div id=\"" + dr["Roles_ID"] + "\" style=\"width:780px;height:250px;\"></div>");
                Plan.Append("<script type=\"text/javascript\"> $(function () {" + "$('#" + dr["Roles_ID"] + "').highcharts({ chart: { type: 'column' }, title: { text: '" + LanguageHelper.GetKey("GrowthPlan_czMap") + "' }," + " xAxis: { categories: [" + vcrole + "] },");
                Plan.Append(" yAxis: {min: 0,title: {text: '" + LanguageHelper.GetKey("GrowthPlan_czzhiwei") + "' }},");
                Plan.Append("tooltip: {headerFormat: '<span style=\"font-size:10px\">{point.key}</span><table>',pointFormat: '<tr><td style=\"color:{series.color};padding:0\">{series.name}</td>',footerFormat: '</table>', shared: false,useHTML: false },");
                Plan.Append("plotOptions: {column: {pointPadding: 0.3,borderWidth: 0 } },");
                Plan.Append(" series: [{name: '" + LanguageHelper.GetKey("GrowthPlan_czMap") + "',data: [" + vcjine + "]   }]}); });\t\t");
                Plan.Append("</script>");
            }
        }
    }
}
