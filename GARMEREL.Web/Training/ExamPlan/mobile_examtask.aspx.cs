/*
 * Builds mobile HTML for exam tasks into strHtml, which the page markup outputs; in examplan mode
 * it writes a fragment straight to the response instead. Anonymous users are redirected to
 * /Index.htm with the current URL. A csid parameter makes datacs list the exam papers of that
 * courseware. Otherwise databin works in one of three ways. With no action it lists the user's
 * exam plans, each with a div filled by loading action=examplan for that plan. The examplan action
 * writes that plan's papers and ends the response. The history action lists past results with
 * score, pass state and a link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using System.Collections;
using System.Data;
using System.Text;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;


namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class mobile_examtask : System.Web.UI.Page
    {
        /// <summary>
        /// Shared output buffer that datacs and databin append to.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                // Response.Redirect with a single argument ends the response, so the code below
                // does not run for anonymous users.
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            // The presence of csid decides between courseware mode and plan/history mode.
            if (string.IsNullOrEmpty(Request["csid"]))
            {
                databin();
            }
            else
            {
                datacs();
            }
        }

        public void datacs()
        {
            // Every courseware view begins with a back link to the course center.
            strHtml.Append("<div class=\"mid_head_tit\" id=\"head_tit\"><a class=\"fl tit_a on tc white\" href=\"/Training/Learn/course_center.aspx\">返回</a></div>");
            ADOTKS_ExaminationPaper ado = new ADOTKS_ExaminationPaper();
            //根据课件id取得考试
            List<PRINOVIO_ExaminationPaper> list = ado.GetListByCoursewareKey(Request["csid"],0);
            // A null list gives the no-data image; an empty list gives only the back link.
            if (list != null)
            {
                string examurl;
                foreach (PRINOVIO_ExaminationPaper item in list)
                {
                    examurl = "";
                    // Papers whose type name is the practice text or whose type id equals this
                    // fixed id get a Golianxi link; all others get getExamList with an empty plan
                    // id.
                    if (item.Examination_TypeName == "练习" || item.Examination_ExamTypeId == "bafd1a75-5143-4210-acb5-2072002820e2")
                    {
                        examurl = "<a class=\"fr white background2\" href='javascript:void(0);' onclick=\"Golianxi('" + item.Examination_EpId + "')\">&nbsp;&nbsp;&nbsp;&nbsp;" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamIntroduce_kjsm", "") + "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                    }
                    else
                    {
                        examurl = "<a class=\"fr white background2\" href='javascript:void(0);' onclick=\"getExamList('" + item.Examination_EpId + "','')\">&nbsp;&nbsp;&nbsp;&nbsp;" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamIntroduce_kjsm", "") + "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                    }
                    // Each card shows the paper name, type name and Examination_QuestionDate
                    // followed by the Courseware_Minute text.
                    strHtml.Append("<div  class=\"cont_ke\"><dl class=\"m5 mr10 p10 border pb30\" style=\"line-height:24px;fond-size:14px\"><dt class=\"fwb\">" + item.Examination_Name
                        + "</dd><dd class=\"fwb3\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjlx", "") + "：" + item.Examination_TypeName
                        + "</dd><dd class=\"fwb3\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-kssj", "") + "：" + item.Examination_QuestionDate + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_Minute", "") + "</dd>"
                    + "<dd>" + examurl + "</dd>"
                    + "</dl></div>");
                }
            }
            else
            {
                strHtml.Append("<center><img class=\"notimg\"style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
            }
        }
        /// <summary>
        /// Data access objects used only by databin.
        /// </summary>
        private ADOTKS_ExamPlan adoExamPlan = new ADOTKS_ExamPlan();
        private ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        public void databin()
        {
            // An action other than examplan or history appends nothing.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                if (Request["action"] == "examplan")
                {
                    // In examplan mode, key carries the exam plan id.
                    PRINOVIO_ExamPlan model = adoExamPlan.GetByKey(Request["key"]);

                    if (model != null)
                    {

                        // ExamPlan_ExamId holds comma-separated paper ids, which are quoted into
                        // an IN list; e.g. "a,b" becomes 'a','b'.
                        string[] sa = model.ExamPlan_ExamId.Split(',');
                        string sb = "";
                        for (int i = 0; i < sa.Length; i++)
                        {
                            // The last id gets no trailing comma.
                            if (i + 1 == sa.Length)
                            {
                                sb = sb + "'" + sa[i] + "'";
                            }
                            else
                            {
                                sb = sb + "'" + sa[i] + "',";
                            }
                        }
                        IList<PRINOVIO_ExaminationPaper> elist = adoExam.GetAll(" and Examination_EpId in (" + sb + ")");
                        foreach (PRINOVIO_ExaminationPaper vo in elist)
                        {
                            PRINOVIO_ExaminationPaper dr = vo;
                            string examurl = "";
                            if (dr.Examination_TypeName == "练习" || dr.Examination_ExamTypeId == "bafd1a75-5143-4210-acb5-2072002820e2")
                            {
                                examurl = "<a class=\"fr white background2\" href='javascript:void(0);' onclick=\"Golianxi('" + dr.Examination_EpId + "')\">&nbsp;&nbsp;&nbsp;&nbsp;" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamIntroduce_kjsm", "") + "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                            }
                            else
                            {
                                // Unlike datacs, the plan id is passed as the second argument to
                                // getExamList.
                                examurl = "<a class=\"fr white background2\" href='javascript:void(0);' onclick=\"getExamList('" + dr.Examination_EpId + "','"+model.ExamPlan_Id+"')\">&nbsp;&nbsp;&nbsp;&nbsp;" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamIntroduce_kjsm", "") + "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                            }
                            strHtml.Append("<dl class=\"m5 mr10 p10 border pb30\" style=\"line-height:24px;fond-size:14px\"><dt class=\"fwb\">" + dr.Examination_Name
                        + "</dd><dd class=\"fwb3\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjlx", "") + "：" + dr.Examination_TypeName
                        + "</dd><dd class=\"fwb3\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-kssj", "") + "：" + dr.Examination_QuestionDate + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_Minute", "") + "</dd>"
                    + "<dd>" + examurl + "</dd>"
                    + "</dl>"
                            );
                        }
                    }
                    else
                    {
                        // An unknown plan key gives the no-data image.
                        strHtml.Append("<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                    }
                    // This fragment is what the inline .load script from the listing mode fetches;
                    // ending here keeps the rest of the page template out of it.
                    Response.Write(strHtml.ToString());
                    Response.End();
                }
                else if (Request["action"] == "history")
                {
                    DataTable dt = new ADOTKS_ExaminationPaper().GetMyHistoryExamList(RequestSession.GetSessionUser().UserId.ToString());
                    strHtml.Append("<div class=\"cont_ke\">");
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        strHtml.Clear();
                        foreach (System.Data.DataRow dr in dt.Rows)
                        {
                            string result = "未通过";
                            // Only the text "1" counts as passed; any other value, including
                            // DBNull, shows not passed.
                            if (dr["Result_IsThrough"].ToString() == "1")
                            {
                                result = "通过";
                            }
                            // One paper lookup per history row, used to get the exam name.
                            PRINOVIO_ExaminationPaper exam = new ADOTKS_ExaminationPaper().GetByKey(dr["Result_ExamId"].ToString());
                            strHtml.Append("<dl class=\"m5 mr10 p10 border pb30\" style=\"line-height:24px;fond-size:14px\"><dt class=\"fwb\">");
                            strHtml.Append(exam.Examination_Name);
                            strHtml.Append("</dt><dd class=\"fwb3\">考试得分：" + dr["Result_SumScore"].ToString() + "</dd>");
                            strHtml.Append("<dd class=\"fwb3\">是否通过：" + result + "</dd>");
                            // Links to the mobile result page, passing Result_Id as HashKey.
                            strHtml.Append("<dd><a class=\"fr white background2\" href=\"/Training/Exam/ResultExam_mobile.aspx?HashKey=" + dr["Result_Id"].ToString() + "\" \">查看考试</a></dd></dl>");
                        }
                    }
                    strHtml.Append("</div>");
                }
            }
            else
            {
                string userid = RequestSession.GetSessionUser().UserId.ToString();
                string open = RequestSession.GetSessionUser().Open.ToString();
                // Plans are fetched for the session user's id and Open value.
                IList<CalroTra.Models.PRINOVIO_ExamPlan> data = (IList<CalroTra.Models.PRINOVIO_ExamPlan>)new CalroTra.Dal.ADOTKS_ExamPlan().GetMyExamPlan(userid, open);//考试计划
                if (data != null && data.Count > 0)
                {
                    foreach (PRINOVIO_ExamPlan dr in data)
                    {
                        // Both dates start as the RandomQue_bx text and keep it when the plan has
                        // no date set.
                        string JhStartDate = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
                        string JhEndDate = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
    // A date on 0001-01-01, the default DateTime value, counts as unset.
    if (!string.IsNullOrEmpty(dr.ExamPlan_PlanStart.ToString()) && dr.ExamPlan_PlanStart.Date.ToString("yyyy-MM-dd HH:mm:ss") != "0001-01-01 00:00:00")
    {
        // Set dates are formatted with the pattern stored under the Date language key.
        JhStartDate = dr.ExamPlan_PlanStart.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
    }
    if (!string.IsNullOrEmpty(dr.ExamPlan_PlanEnd.ToString()) && dr.ExamPlan_PlanEnd.Date.ToString("yyyy-MM-dd HH:mm:ss") != "0001-01-01 00:00:00")
    {
        JhEndDate = dr.ExamPlan_PlanEnd.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
    }
                        // Each plan gets a header and an empty div whose id is the plan id; the
                        // inline jQuery script fills that div with the examplan fragment for this
                        // plan.
                        strHtml.Append("<ul>" +
                            "<li class=\"white lerning_tit1\">" + dr.ExamPlan_Name + "</li>" +
                            "<li class=\"lerning_tit2\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_datetime", "") + "：" + JhStartDate + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("to", "") + " " + JhEndDate + "</li>" +
                            "</ul>" +
                            "<div id=\"" + dr.ExamPlan_Id + "\" class=\"cont_ke\"></div>" +
                            " <script type=\"text/javascript\">$(\"#" + dr.ExamPlan_Id + "\").load(\"mobile_examtask.aspx?action=examplan&key=" + dr.ExamPlan_Id + "\"); </script> "
                            );
                    }
                }
                else
                {
                    strHtml.Append("<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                }
            }
        }
    }
}
