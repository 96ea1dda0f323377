/*
 * Builds the mobile list of exam papers that the signed-in user can open, as HTML list items
 * collected in cstableByExam for the page markup to write out. Page_Load first requires a session
 * user; without one it ends the session and redirects to /Index.htm. The plans come either from
 * the user's own plans, chosen by user id and Open flag, or from the single plan named by the key
 * query value. Each plan's comma-separated paper ids become a quoted SQL IN list, the papers are
 * loaded, and each paper becomes an item that links to the practice page or to the exam
 * introduction page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.ExamPlan
{
    public class MyExamPlan_ListMoblie : System.Web.UI.Page
    {
        CalroTra.Dal.ADOTKS_ExaminationPaper adoExam = new CalroTra.Dal.ADOTKS_ExaminationPaper();
        CalroTra.Dal.ADOTKS_Result adoResult = new CalroTra.Dal.ADOTKS_Result();
        CalroTra.Dal.ADOTKS_ExamPlan adoExamPlan = new CalroTra.Dal.ADOTKS_ExamPlan();
        /// <summary>
        /// 存放渲染后的cstableByExam表格
        /// </summary>
        public StringBuilder cstableByExam = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session user the session is abandoned and cleared, and the browser is sent
            // to /Index.htm with the current script URL as url; Response.Redirect ends the request
            // here.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                // The user id and Open flag are passed to GetMyExamPlan to pick this user's plans.
                string Key = RequestSession.GetSessionUser().UserId.ToString();
                string Open=RequestSession.GetSessionUser().Open.ToString();
                IList<CalroTra.Models.PRINOVIO_ExamPlan> ExamPlanList = null;
                // An empty key lists all of the user's plans. Otherwise only the plan with that
                // key is used, and an unknown key leaves ExamPlanList null, which leads to the
                // not-found table.
                if (string.IsNullOrEmpty(Request["key"]))
                    ExamPlanList = adoExamPlan.GetMyExamPlan(Key, Open);
                else
                {
                    CalroTra.Models.PRINOVIO_ExamPlan ep = adoExamPlan.GetByKey(Request["key"]);
                    if (ep != null)
                    {
                        ep.PRINOVIO_ExaminationPaper = adoExam.GetByKey(ep.ExamPlan_ExamId);
                        ExamPlanList = new List<CalroTra.Models.PRINOVIO_ExamPlan>() { ep };
                    }
                }
                if (ExamPlanList != null && ExamPlanList.Count > 0)
                {
                    foreach (CalroTra.Models.PRINOVIO_ExamPlan ep in ExamPlanList)
                    {

                        // ExamPlan_ExamId holds comma-separated paper ids, which are quoted here
                        // for an SQL IN list: for "a,b" the loop builds 'a','b'.
                        string[] exampaper = ep.ExamPlan_ExamId.Split(',');
                        string epId = "";
                        for (int k = 0; k < exampaper.Length; k++)
                        {
                            if (k + 1 == exampaper.Length)
                            {
                                epId = epId + "'" + exampaper[k] + "'";
                            }
                            else
                            {
                                epId = epId + "'" + exampaper[k] + "',";
                            }
                        }
                        IList<CalroTra.Models.PRINOVIO_ExaminationPaper> exam = adoExam.GetAll(" and Examination_EpId in (" + epId + ")");
                        string pandingDiv = "";
                        foreach (CalroTra.Models.PRINOVIO_ExaminationPaper eam in exam)
                        {
                            string result = adoResult.GetResultCountByExamPlanEndExam(ep.ExamPlan_Id, RequestSession.GetSessionUser().UserId.ToString(), eam.Examination_EpId) > 0 ? "是" : "否";
                            // A paper counts as practice when its type name is 练习 or its exam type
                            // id equals this fixed id. Practice papers link to the mobile practice
                            // page; any other paper links to the exam introduction page with both
                            // the paper key and the plan key.
                            if (eam.Examination_TypeName == "练习" || eam.Examination_ExamTypeId=="bafd1a75-5143-4210-acb5-2072002820e2")
                            {
                                pandingDiv = "<a href='/Training/Exam/Practise_mobile.aspx?EKey=" + eam.Examination_EpId + "' class='moblie_btn'>开始练习</a>";
                            }
                            else
                            {
                                pandingDiv = "<a href='/Training/Exam/ExamIntroduceMoblie.aspx?ExamKey=" + eam.Examination_EpId + "&EPKey=" + ep.ExamPlan_Id + "' class='moblie_btn'>开始考试</a>";
                            }
                            // Each paper becomes one list item showing its name, its type and its
                            // time, with :00 appended to Examination_QuestionDate.
                            cstableByExam.Append("<li><div class='mcantent'><strong>" + eam.Examination_Name + "</strong><br /><span>试卷类型:" + eam.Examination_TypeName + "<br />考试时间：" + eam.Examination_QuestionDate + ":00<br />" + pandingDiv + "</div></li>");
                        }
                    }
                }
                else
                {
                    // This message appears only when no plan was found. A plan whose papers return
                    // no rows adds nothing, so the list can also end up empty without it.
                    cstableByExam.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='6' style='color:red;text-align:center'>没有找到相关考试的信息</td></tr></table>");
                }
            }
        }
    }
}
