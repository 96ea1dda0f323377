/*
 * Builds an HTML table of exam competitions and their papers for the current user into cstable.
 * Without a session user, the session is dropped and the browser is redirected to /Index.htm with
 * the current script URL. Without a "key", the table covers the user's competitions from
 * GetMyExamCompet; with a key, it covers that single competition, whose name becomes the title.
 * Each competition's comma-separated paper ids are quoted into an IN list, and the matching papers
 * are fetched in name order. Every paper becomes one row with a taken flag and a start link.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Services;

namespace GARMEREL.Web.Training.ExamCompet
{
public class MyExamCompet_List : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
    public StringBuilder cstable = new StringBuilder();

    CalroTra.Dal.ADOTKS_ExaminationPaper adoExam = new CalroTra.Dal.ADOTKS_ExaminationPaper();
    CalroTra.Dal.ADOTKS_Result adoResult = new CalroTra.Dal.ADOTKS_Result();
    CalroTra.Dal.ADOTKS_ExamCompet adoExamCompet = new CalroTra.Dal.ADOTKS_ExamCompet();
    /// <summary>
    /// This is the default title from the language resources, replaced by the competition's name
    /// when a key selects one.
    /// </summary>
    public string ExamCompet_Name = RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamCompet_myksrw" );

    protected void Page_Load(object sender, EventArgs e)
    {
        if (RM.Common.DotNetBean.RequestSession.GetSessionUser()== null)
        {
            // The session is ended before the redirect, so no stale state follows the user back to
            // the login page.
            Session.Abandon();
            Session.Clear();

            Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);

        }
        else
        {
        string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
        string open = RM.Common.DotNetBean.RequestSession.GetSessionUser().Open.ToString();
        //获取考试计划
        IList<CalroTra.Models.PRINOVIO_ExamCompet> ListExam = null;
        if (string.IsNullOrEmpty(Request["key"]))
        {
            ListExam = adoExamCompet.GetMyExamCompet(userid, open);
        }
        else
        {
            CalroTra.Models.PRINOVIO_ExamCompet examModel = adoExamCompet.GetByKey(Request["key"]);

            // An unknown key leaves ListExam null, so the "Null" message table is shown instead.
            if (examModel != null)
            {
                ExamCompet_Name = examModel.ExamCompet_Name;
                ListExam = new List<CalroTra.Models.PRINOVIO_ExamCompet>() { examModel };
            }
        }
        if (ListExam != null && ListExam.Count > 0)
        {

          
            cstable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                           // There are ten header columns, matching the ten cells appended for
                           // each paper row.
                           cstable.Append(@"<td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamCompet_kaoshijihuaName" ) + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("exam_name" ) + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-km" ) + "</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjlx" )+"</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-kssj" )+"</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjzf")+"</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-jgfs")+"</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-yxq")+"</td><td>"+RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sfyk")+"</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Cz", "") + "</td>");
            cstable.Append("</tr></thead><tbody>");
            foreach (CalroTra.Models.PRINOVIO_ExamCompet tmodel in ListExam)
            {
                string[] str = tmodel.ExamCompet_ExamId.Split(',');
                string strEpId = "";
                // The ids are joined as quoted values, so "a,b" becomes 'a','b'; the last id gets
                // no trailing comma.
                for (int i = 0; i < str.Length; i++)
                {
                    if (i + 1 == str.Length)
                    {
                        strEpId += "'" + str[i] + "'";
                    }
                    else
                    {
                        strEpId += "'" + str[i] + "',";
                    }
                }
                IList<CalroTra.Models.PRINOVIO_ExaminationPaper> examList = adoExam.GetAll(" and Examination_EpId in (" + strEpId + ") order by Examination_Name asc");
                foreach (CalroTra.Models.PRINOVIO_ExaminationPaper model in examList)
                {
                    string yuka = "";
                    // A positive result count for this competition, user and paper shows the "S"
                    // text; otherwise "F" is shown.
                    if (adoResult.GetResultCountByExamPlanEndExam(tmodel.ExamCompet_Id, RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), model.Examination_EpId) > 0)
                    {
                        yuka = RM.Common.DotNetConfig.LanguageHelper.GetKey("S");
                    }
                    else
                    {
                        yuka = RM.Common.DotNetConfig.LanguageHelper.GetKey("F");
                    }
                    string zt = "";
                        // Papers of type name 练习, or with this exam type id, open through Golianxi
                        // with the paper id only. Other papers go through getExamList with the
                        // paper id, the competition id and the unquoted max user count.
                        if (model.Examination_TypeName == "练习" || model.Examination_ExamTypeId== "bafd1a75-5143-4210-acb5-2072002820e2")
                        {
                            zt = "<a href='javascript:void(0);' onclick=\"Golianxi('" + model.Examination_EpId+ "')\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mylearn-ks" ) + "</a>";
                        }
                        else
                        {
                            zt = "<a href='javascript:void(0);' onclick=\"getExamList('" + model.Examination_EpId + "','" + tmodel.ExamCompet_Id + "'," + tmodel.ExamCompet_MaxUserCount + ")\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Mylearn-ks" )+ "</a>";

                        }
                        // A start or end of DateTime.MinValue is shown as the RandomQue_bx text
                        // instead of a date, and QuestionDate is printed followed by ":00".
                        cstable.Append(@"<tr><td>" + tmodel.ExamCompet_Name + "</td><td>" + model.Examination_Name + "</td><td>" + model.Kemu + "</td><td>" + model.Examination_TypeName + "</td><td>" + model.Examination_QuestionDate + ":00</td><td>" + model.Examination_SumScore + "</td><td>" + model.Examination_PassScore + "</td><td>" + (tmodel.ExamCompet_PlanStart == DateTime.MinValue ? RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx" ) : tmodel.ExamCompet_PlanStart.ToString("yyyy-MM-dd")) + " - " + (tmodel.ExamCompet_PlanEnd == DateTime.MinValue ? RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx") : tmodel.ExamCompet_PlanEnd.ToString("yyyy-MM-dd")) + "</td><td>" + yuka + "</td><td>" + zt + "</td></tr>");
                }
            }

        }
        else
        {
                cstable.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='6' style='color:red;text-align:center'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null") + "</td></tr></table>");
        }
        }
    }
}
}
