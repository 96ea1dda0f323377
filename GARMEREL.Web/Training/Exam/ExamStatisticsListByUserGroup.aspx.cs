/*
 * Builds an HTML table of per-organization statistics for one exam paper, chosen by the "key"
 * request value, and appends it to the public PageHtml buffer. On the first request Page_Load
 * binds with every score threshold at -1. The query button binds again with thresholds parsed from
 * the three text inputs. DataBindGrid looks up the paper, fetches its statistics rows, and writes
 * a single red message row when either lookup yields nothing.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using System;
using System.Data;
using System.Linq;
using System.Text;
using CalroTra.Dal;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamStatisticsListByUserGroup : PageBase
    {
        /// <summary>
        /// Holds markup for the current request only; each DataBindGrid call appends to it, and
        /// every request gets a new page instance that starts empty.
        /// </summary>
        public StringBuilder PageHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback from the query button this is skipped and btnQuery_Click does the
            // binding, so the table is appended only once per request.
            if (!IsPostBack)
            {
                DataBindGrid(Request["key"]);
            }
        }
        /// <summary>
        /// Thresholds default to -1, the same value ParseScore returns for blank or non-numeric
        /// input, and are passed unchanged to GetStatisticsByExam.
        /// </summary>
        private void DataBindGrid(string key,int goodScore = -1,int fineScore=-1,int bestScore=-1)
        {

            CalroTra.Dal.ADOTKS_ExaminationPaper adoExamPaper = new CalroTra.Dal.ADOTKS_ExaminationPaper();
            // The lookup runs before key is tested, so the check below covers both a missing key
            // and a key with no matching paper.
            var examPagerInfo = adoExamPaper.GetByKey(key);
            if (examPagerInfo == null || string.IsNullOrEmpty(key))
            {
                PageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='14' style='color:red;text-align:center'>" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "</td></tr></table>");
            }
            else
            {
                var data = adoExamPaper.GetStatisticsByExam(key, goodScore, fineScore, bestScore);
                // A null table and a table with zero rows both show the localized "Null" message
                // instead of an empty grid.
                if (data == null || data.Rows.Count < 1)
                {
                    PageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='14' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></table>");
                }
                else
                {
                    // The thirteen header cells follow the same order as the cells in each data
                    // row below, so adding or moving a column means changing both places.
                    PageHtml.Append(" <table id=\"table1\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\">" +
                                       "<thead>" +
                                        "<tr>"
                        + "<td>" + LanguageHelper.GetKey("Organization") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_avg") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("DataList_zFen") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsListByUserGroup_orgUsercount") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_jgrs") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_jgl") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_lhrs") + "</td>"

                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_lhl") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_yxrs") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_yxl") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_tyrs") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("ExamStatisticsList_tyl") + "</td>"
                        + "<td>" + LanguageHelper.GetKey("MyExamPlan-sjm") + "</td>"

                                        + "</tr></thead><tbody>");
                    // Column 0 of each row is never shown. Column 1, the organization name, is
                    // HTML-encoded, and columns 2 to 12 are inserted as they are. The exam name
                    // fills the last cell of every row, so a row (id, "Sales", 78.5, …) renders
                    // "Sales", then 78.5, and so on.
                    foreach (DataRow dr in data.Rows)
                    {

                        PageHtml.AppendFormat("<tr><td title='" + LanguageHelper.GetKey("Organization") + "' >{0}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_avg") + "' >{1}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("DataList_zFen") + "' >{2}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsListByUserGroup_orgUsercount") + "' >{3}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_jgrs") + "' >{4}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_jgl") + "' >{5}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_lhrs") + "' >{6}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_lhl") + "' >{7}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_yxrs") + "' >{8}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_yxl") + "' >{9}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_tyrs") + "' >{10}</td>"
                                                + "<td title='" + LanguageHelper.GetKey("ExamStatisticsList_tyl") + "'>{11}</td>"
                                                + "<td>{12}</td></tr>",
                                                                                         Server.HtmlEncode(Convert.ToString(dr[1])),
                                                                                         dr[2],
                                                                                         dr[3],
                                                                                         dr[4],
                                                                                         dr[5],
                                                                                         dr[6],
                                                                                         dr[7],
                                                                                         dr[8],
                                                                                         dr[9],
                                                                                         dr[10],
                                                                                         dr[11],
                                                                                         dr[12],
                                                                                Server.HtmlEncode(Convert.ToString(examPagerInfo.Examination_Name)));
                    }
                    // Closes the tbody and table opened before the loop; it is reached only when
                    // at least one row was written.
                    PageHtml.Append("</tbody></table>");
                }
            }
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            // Reads key from the request again so the same paper is queried. Each input is parsed
            // on its own, so goodScore "60", fineScore "" and bestScore "90" pass 60, -1 and 90.
            DataBindGrid(Request["key"], ParseScore(goodScore.Value), ParseScore(fineScore.Value), ParseScore(bestScore.Value));
        }

        private static int ParseScore(string value)
        {
            int result;
            // Any text that TryParse rejects becomes -1, including null, empty, decimal or
            // out-of-range input. For example "85" gives 85 and "8.5" gives -1.
            return int.TryParse(value, out result) ? result : -1;
        }
    }
}
