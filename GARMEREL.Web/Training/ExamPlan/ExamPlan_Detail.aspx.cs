/*
 * Builds three HTML fragments for an exam plan on the first request. The plan comes from the key
 * parameter and the paper from epkey. panbase holds the plan name, time span and description.
 * getuserlist holds one table row per plan user. gecslist holds one row describing the paper.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetUI;
using System.Collections;

namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_Detail : PageBase
    {
        /// <summary>
        /// The plan id, taken from the key parameter on every request.
        /// </summary>
        private string _key;
        public string panbase = "";//考试计划内容
        public string getuserlist = "";//计划考试员工
        public string gecslist = "";//参考试卷
        ADOTKS_ExamPlan pandal = new ADOTKS_ExamPlan();
        ADOTKS_ExamPlanUsers userdal = new ADOTKS_ExamPlanUsers();
        ADOTKS_ExaminationPaper examDal = new ADOTKS_ExaminationPaper();
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            // Data loads only on the first GET with a non-empty key. Postbacks leave all three
            // fragments empty.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }
        }
        private void InitData()
        {
            string Enpk = Request["epkey"];
            var panmodel = pandal.GetByKey(_key);
            // An unknown plan leaves every fragment empty.
            if (panmodel == null) return;
            var timeContent = new StringBuilder();
            // DateTime.MinValue means a date is not set. With both dates unset, a single "no time
            // limit" text is shown. Otherwise each set date adds its own part, so a plan with only
            // an end date shows just the end part.
            if (panmodel.ExamPlan_PlanStart == DateTime.MinValue && panmodel.ExamPlan_PlanEnd == DateTime.MinValue)
            {
                timeContent.Append(LanguageHelper.GetKey("Plan_bxzdata"));
            }
            else
            {
                if (panmodel.ExamPlan_PlanStart != DateTime.MinValue)
                    timeContent.AppendFormat("{0}" + LanguageHelper.GetKey("Plan_qksjh") + "&nbsp;&nbsp;",
                        panmodel.ExamPlan_PlanStart.ToString(LanguageHelper.GetKey("Date")));
                if (panmodel.ExamPlan_PlanEnd != DateTime.MinValue)
                    timeContent.AppendFormat(LanguageHelper.GetKey("ExamPlan_Detail_jzrqz") + "{0}", panmodel.ExamPlan_PlanEnd.ToString(LanguageHelper.GetKey("Date")));
            }
            panbase = "<h1>" + HttpUtility.HtmlEncode(panmodel.ExamPlan_Name) + "</h1>" + LanguageHelper.GetKey("ChapterPlan_Form_qzsj") + "：" +
                             timeContent + "<br />" + LanguageHelper.GetKey("ChapterPlan_Form_jhms") + "：" + HttpUtility.HtmlEncode(panmodel.ExamPlan_Description) + "<br />";
            // Quotes in the key are doubled before it goes into the SQL condition.
            IList listuser = userdal.GetAll(" and ExamPlanUsers_PlanId='" + _key.Replace("'", "''") + "'");
            foreach (PRINOVIO_ExamPlanUsers item in listuser)
            {
                getuserlist = getuserlist + "<tr><td>" + item.ExamPlanUsers_UserClass + "</td><td>" + item.ExamPlanUsers_ClassName + "</td></tr>";
            }
            var examModel = examDal.GetByKey(Enpk);
            // A missing paper leaves gecslist empty, but the plan header and user rows are still
            // kept.
            if (examModel == null) return;
            gecslist = gecslist + "<tr><td>" + HttpUtility.HtmlEncode(examModel.Examination_Name) + "</td><td>" + examModel.Examination_TypeName + "</td><td>" + examModel.Examination_QuestionDate + "</td><td>" + examModel.Examination_SumScore + "</td><td>" + examModel.Examination_PassScore + "</td></tr>";
        }
    }
}
