/*
 * Builds an HTML statistics table with one row per exam paper and stores it in the public PageHtml
 * builder. On first load it runs the query with every score threshold at -1; on postback only the
 * query button builds the table, using the three threshold boxes. Which papers appear depends on
 * the session user's RoleType. Role "2" sees papers tied to its own user id. Role "4" sees papers
 * of users who share one of its organizations, plus papers granted to it in PRINOVIO_UserRightCE
 * with status=1. Other roles, or no session user, get no filter. Each paper name links to
 * ExamStatisticsListByUserGroup.aspx with the paper key.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Data;
using System.Text;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamStatisticsList : PageBase
    {
        /// <summary>
        /// Only ever appended to. Each request gets a new page instance, so the builder starts
        /// empty every time.
        /// </summary>
        public StringBuilder PageHtml = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipping the bind on postback keeps a button click from appending a second table
            // after the first.
            if (!IsPostBack) //初始化数据
            {
                DataBindGrid();
            }
        }

        /// <summary>
        /// The -1 defaults are what the first, unfiltered load sends. How GetStatisticsByExam reads
        /// them is decided inside that method.
        /// </summary>
        private void DataBindGrid(int goodScore = -1, int fineScore = -1, int bestScore = -1)
        {
            ADOTKS_ExaminationPaper exam = new ADOTKS_ExaminationPaper();
            // An empty string means no filter, so every paper's statistics are returned.
            string where = "";

            if (RequestSession.GetSessionUser() != null)
            {
                // Appending "" turns a null RoleType into "" so the comparison cannot throw. In
                // both role clauses the user id has its single quotes doubled so it stays one SQL
                // literal: O'Neil becomes O''Neil. Both clauses also require deletemark=1.
                if (RequestSession.GetSessionUser().RoleType + "" == "2")
                {
                    where = " where Examination_EpId in(select Examination_EpId from PRINOVIO_ExaminationPaper where PRINOVIO_ExaminationPaper.Examination_UserID IN ('" + (RequestSession.GetSessionUser().UserId + "").Replace("'", "''") + "') and deletemark=1)";
                }
                else if (RequestSession.GetSessionUser().RoleType + "" == "4")
                {
                    where = " where Examination_EpId in(select Examination_EpId from PRINOVIO_ExaminationPaper where (PRINOVIO_ExaminationPaper.Examination_UserID IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + (RequestSession.GetSessionUser().UserId + "").Replace("'", "''") + "' )) or Examination_EpId in(select CEId from PRINOVIO_UserRightCE where  User_ID='" + (RequestSession.GetSessionUser().UserId + "").Replace("'", "''") + "' and status=1)) and deletemark=1)";
                }
            }
            // Columns are read below by position 0 to 14, so the result's column order must match
            // the header cells built here.
            DataTable dt = exam.GetStatisticsByExam(where, goodScore, fineScore, bestScore, null, null);//按试卷统计 (四个参数时会选中按部门统计的重载)
            // A null or empty result produces a one-row message table whose cell spans all 14
            // columns of the full grid.
            if (dt == null || dt.Rows.Count < 1)
            {
                this.PageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='14' style='color:red;text-align:center'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null", "") + "</td></tr></table>");
            }
            else
            {
                this.PageHtml.Append(" <table id=\"table1\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                // Fourteen header cells, one for each data placeholder {1} to {14}; placeholder
                // {0} is used only inside the link.
                this.PageHtml.Append("<td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjm", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("DataList_zFen-sjm", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_avg", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_dqyckrs", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_jgrs", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_jgl", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_lhrs", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_lhl", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_yxrs", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_yxl", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_tyrs", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_tyl", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjzf", "") + "</td><td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_datetime", "") + "</td>");
                this.PageHtml.Append("</tr></thead><tbody>");
                foreach (DataRow dr in dt.Rows)
                {
                    // The localized titles are concatenated into the format string itself, so a
                    // brace in any of them would be read as a placeholder by AppendFormat.
                    string tr = "<tr><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_djcxgsjdyhztjxx", "") + "' ><a href='/Training/Exam/ExamStatisticsListByUserGroup.aspx?key={0}'>{1}</a></td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("DataList_zFen", "") + "' >{2}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_avg", "") + "' >{3}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_dqyckrs", "") + "'>{4}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_jgrs", "") + "' >{5}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_jgl", "") + "' >{6}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_lhrs", "") + "' >{7}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_lhl", "") + "' >{8}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_yxrs", "") + "' >{9}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_yxl", "") + "' >{10}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_tyrs", "") + "' >{11}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_tyl", "") + "' >{12}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjzf", "") + "'>{13}</td><td title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("User_CreatDate", "") + "'>{14}</td></tr>";
                    // The key is URL-encoded for the query string, then HTML-encoded for the
                    // attribute. For example, "a b&c" becomes "a+b%26c". The name is HTML-encoded,
                    // while columns 2 to 14 are inserted as they come.
                    this.PageHtml.AppendFormat(tr, HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Convert.ToString(dr[0]))), HttpUtility.HtmlEncode(Convert.ToString(dr[1])), dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[10], dr[11], dr[12], dr[13], dr[14]);
                }
                this.PageHtml.Append("</tbody></table>");
            }
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // Each box must hold an integer string; non-numeric text such as "abc" makes
            // Convert.ToInt32 throw before any query runs.
            DataBindGrid(Convert.ToInt32(goodScore.Value), Convert.ToInt32(fineScore.Value), Convert.ToInt32(bestScore.Value));
        }
    }
}
