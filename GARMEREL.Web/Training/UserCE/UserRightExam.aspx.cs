/*
 * Lists examination papers in a paged grid, optionally filtered by exam type. Page_Load only
 * records the key value and subscribes to the pager's event. The grid is built only when
 * PageControl1 raises pageHandler, which calls DataBindGrid with the eT request value.
 * DataBindGrid reduces eT to a comma list of plain or single-quoted digit tokens before placing it
 * in an SQL IN clause. It then has WinForms render the list HTML into TableHtml and passes the
 * total row count back to the pager. ShowEditExamData builds a similar table directly from the
 * editable exam list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Collections;
using RM.Common.DotNetUI;

using System.Linq;

using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;

using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.UserCE
{
    public partial class UserRightExam : Page
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string TableTitle = "ExaminationPaper_List";
        public string userkey = "";
        /// <summary>
        /// Gets or sets the table HTML.
        /// </summary>
        public StringBuilder TableHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            userkey = Request["key"];
            // Without this subscription the grid is never bound, because DataBindGrid is called
            // only from the handler.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
          
        }
       /// <summary>
        /// 绑定Grid
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {



            // eT carries the exam-type filter; missing or empty means no type condition.
            DataBindGrid(Request["eT"]);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="examType">The exam type filter.</param>
        private void DataBindGrid(string examType)
        {
            StringBuilder strWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(examType))
            {
                // Keeps only digits, commas and apostrophes, so "1,'2',a3,''" becomes
                // "1,'2',3,''".
                examType = new string(examType.Where(ch => (ch >= '0' && ch <= '9') || ch == ',' || ch == '\'').ToArray());
                // Then drops any token that is not a digit run, bare or wrapped in single quotes:
                // "1,'2',3,''" becomes "1,'2',3" because '' has no digits.
                examType = string.Join(",", examType.Split(',').Where(token => IsExamTypeToken(token)).ToArray());
            }
            // If every token was removed, no IN clause is added, so an unusable filter lists all
            // types instead of none.
            if (!string.IsNullOrEmpty(examType))
                strWhere.AppendFormat(" AND PRINOVIO_ExaminationPaper.EXAMINATION_EXAMTYPE IN ({0}) ", examType);
           
            int totalRow = 0;
            string Thead = string.Empty;
            string Tbody = string.Empty;
            WinForms winForms = new WinForms();
                // TableTitle selects the list definition, and the pager's current index and size
                // choose the slice. Thead and Tbody are returned but not used here; only the
                // combined HTML and totalRow are.
                TableHtml.Append(winForms.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out Thead, out Tbody, out totalRow, true));
            // Gives the pager the full row count so it can work out the number of pages.
            PageControl1.RecordCount = Convert.ToInt32(totalRow);

        }

        /// <summary>
        /// A token counts only if, after stripping one pair of surrounding quotes, it is non-empty
        /// and all digits; a lone "'" has length 1, is not stripped, and fails the digit test.
        /// </summary>
        private static bool IsExamTypeToken(string token)
        {
            string value = token.Length >= 2 && token[0] == '\'' && token[token.Length - 1] == '\'' ? token.Substring(1, token.Length - 2) : token;
            return value.Length > 0 && value.All(ch => ch >= '0' && ch <= '9');
        }

        /// <summary>
        /// Writes its own table header and rows into TableHtml. Even-numbered rows get class 'alt'
        /// so rows alternate in style. The random column shows the "S" text when
        /// Examination_IsRandom is 1 and "F" otherwise.
        /// </summary>
        private void ShowEditExamData()
        {
            ADOTKS_ExaminationPaper adoExaminationPaper = new ADOTKS_ExaminationPaper();
            IList examList = adoExaminationPaper.GetExamListByEdit();
            TableHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead>");
            TableHtml.Append("<tr><td style='width: 35px; text-align: center;'><label id='checkAllOff' title='" + LanguageHelper.GetKey("Quanxuan", "") + "' onclick='CheckAllLine()'></label></td><td>" + LanguageHelper.GetKey("exam_name", "") + "</td><td>" + LanguageHelper.GetKey("User_CreatDate", "") + "</td><td>" + LanguageHelper.GetKey("learMaxNum", "") + "</td><td>" + LanguageHelper.GetKey("test_level", "") + "</td><td>" + LanguageHelper.GetKey("answer_date", "") + "</td><td>" + LanguageHelper.GetKey("exam_num", "") + "</td><td>" + LanguageHelper.GetKey("exam_readm", "") + "</td></tr>");
            TableHtml.Append("</thead><tbody>");
            // With no exams, a single no-data row is written and the table is closed in that
            // branch instead.
            if (examList != null && examList.Count > 0)
            {

                int rowNum = 1;

                foreach (PRINOVIO_ExaminationPaper examinationPaper in examList)
                {
                    //预留给判断奇偶数显示颜色

                    if (rowNum % 2 == 0)
                    {
                        TableHtml.AppendFormat("<tr class='alt'><td style='width: 35px; text-align: right;'>{0}<input type='checkbox' name='checkbox' value='{1}'></td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td></tr>", rowNum, examinationPaper.Examination_EpId, examinationPaper.Examination_Name, examinationPaper.Examination_CreateDate, examinationPaper.Examination_Count, examinationPaper.Examination_Level, examinationPaper.Examination_QuestionDate, examinationPaper.Examination_QuestionCount, examinationPaper.Examination_IsRandom == 1 ? LanguageHelper.GetKey("S","") : LanguageHelper.GetKey("F",""));
                    }
                    else
                    {
                        TableHtml.AppendFormat("<tr><td style='width: 35px; text-align: right;'>{0}<input type='checkbox' name='checkbox' value='{1}'></td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td></tr>", rowNum, examinationPaper.Examination_EpId, examinationPaper.Examination_Name, examinationPaper.Examination_CreateDate, examinationPaper.Examination_Count, examinationPaper.Examination_Level, examinationPaper.Examination_QuestionDate, examinationPaper.Examination_QuestionCount, examinationPaper.Examination_IsRandom == 1 ? LanguageHelper.GetKey("S","") : LanguageHelper.GetKey("F",""));
                    }

                    rowNum++;

                }
                TableHtml.Append("</tbody></table>");
            }
            else
                TableHtml.Append("<tr><td colspan='9' style='color:red;text-align:center'><img src=\"/Template/default/Images/nodata.gif\"/></td></tr></tbody></table>");
        }
    }
}
