/*
 * Builds an HTML table of examination papers into TableHtml, which the page markup renders. On the
 * first load the dropdown gets two options, "0" and "1". Each request subscribes to the pager's
 * event, whose handler binds the paged list through DataBindGrid. DataBindGrid keeps the exam-type
 * filter in Session, limits rows by the user's role type, and asks WinForms.GetListHTML for the
 * page's HTML and the total count. Choosing any option other than "0" renders the list from
 * GetExamListByEdit instead, without paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;

using CalroTra.Models;

namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class ExaminationPaper_List : GARMEREL.Web.App_Code.PageBase
    {
           /// <summary>
           /// Passed unchanged as the first argument of GetListHTML.
           /// </summary>
           public string TableTitle = "ExaminationPaper_List";
           /// <summary>
           /// Both list builders append to this and neither clears it, so if both run in one
           /// request their tables follow one another.
           /// </summary>
           public StringBuilder TableHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                ddlSelect.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("Exam_zcsj", ""),"0"));
                ddlSelect.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("Exam_zzbjsj", ""), "1"));
            }
            // Event subscriptions do not survive between requests, so this runs on postbacks too;
            // the grid is bound only when PageControl1 raises pageHandler.
            this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {

            DataBindGrid(Request["eT"]);
        }

        private void DataBindGrid(string examType)
        {
            // A non-empty eT replaces the remembered filter, the literal 'null' clears it, and an
            // empty or missing eT reuses Session; e.g. eT=1 stores "1", and a later request with
            // no eT filters by "1" again.
            if (!string.IsNullOrEmpty(examType))
            {
                if (examType != "'null'")
                {
                    Session["examType"] = examType;
                }
                else
                {
                    examType = null;
                    Session["examType"] = examType;
                }

            }
            else
            {
                if (Session["examType"] != null)
                {
                    examType = Session["examType"].ToString();
                }
            }

            StringBuilder strWhere = new StringBuilder();

            /*员工*/
            if (RequestSession.GetSessionUser() != null)//这个页面允许匿名访问
            {
                // Role type "2" sees only its own papers; role type "4" sees papers of users
                // sharing an organisation with it, plus papers granted to it in
                // PRINOVIO_UserRightCE with status 1; other roles and anonymous visitors get no
                // restriction.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    strWhere.Append(" AND PRINOVIO_ExaminationPaper.Examination_UserID IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    strWhere.Append(" AND (PRINOVIO_ExaminationPaper.Examination_UserID IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' )) or Examination_EpId IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RequestSession.GetSessionUser().UserId + "' and status=1))");
                }
            }
            // The type is added only if it is a comma-separated list of integers or quoted tokens
            // of letters, digits, '_' or '-', such as "1,2" or "'A','B'"; any other text drops the
            // type filter instead of inserting it.
            if (!string.IsNullOrEmpty(examType) && Regex.IsMatch(examType, @"^\s*('[0-9A-Za-z_-]*'|-?[0-9]+)\s*(,\s*('[0-9A-Za-z_-]*'|-?[0-9]+)\s*)*$")) strWhere.AppendFormat(" AND PRINOVIO_ExaminationPaper.EXAMINATION_EXAMTYPE IN ({0}) ", examType);
            int total = 0;
            string TableTitles = string.Empty;
            string _strtable = string.Empty;
            WinForms win = new WinForms();
            // GetListHTML receives the filter, page index and size, returns the HTML, and reports
            // the full match count through total.
            TableHtml.Append(win.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out TableTitles,out _strtable, out total, true));
            // The pager needs the full count to work out how many pages exist.
            PageControl1.RecordCount = Convert.ToInt32(total);

       


           
        }

    
        /// <summary>
        /// 显示我可编辑的考试
        /// </summary>
        private void ShowEditExamData()
        {
            ADOTKS_ExaminationPaper cl = new ADOTKS_ExaminationPaper();

            // Neither the role nor the type filter from DataBindGrid applies to this list.
            System.Collections.IList list = cl.GetExamListByEdit();

            TableHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead>");
            // Nine header columns, matching the colspan of the no-data row.
            TableHtml.Append("<tr><td style='width: 35px; text-align: center;'><label id='checkAllOff' title='"+ LanguageHelper.GetKey("Quanxuan","")+"' onclick='CheckAllLine()'></label></td><td>" + LanguageHelper.GetKey("exam_name","") + "</td><td>" + LanguageHelper.GetKey("User_CreatDate","") + "</td><td>" + LanguageHelper.GetKey("Exam_kaoshimaxNum2","") + "</td><td>" + LanguageHelper.GetKey("test_level","") + "</td><td>" + LanguageHelper.GetKey("answer_date","") + "</td><td>" + LanguageHelper.GetKey("exam_num","") + "</td><td>" + LanguageHelper.GetKey("exam_readm","") + "</td><td>" + LanguageHelper.GetKey("Exam_yulan","") + "</td></tr>");
            TableHtml.Append("</thead><tbody>");
            if (list != null && list.Count > 0)
            {
                int i = 1;
                foreach (PRINOVIO_ExaminationPaper item in list)
                {
                    // Rows are numbered from 1 and even rows get class 'alt', so rows 2, 4 and 6
                    // are shaded.
                    if (i % 2 == 0)
                    {
                        // Only the name is HTML-encoded; the paper ID fills both the checkbox
                        // value and the HashKey of the preview link, and the last column shows key
                        // "S" when Examination_IsRandom is 1, else "F".
                        TableHtml.AppendFormat("<tr class='alt'><td style='width: 35px; text-align: right;'>{0}<input type='checkbox' name='checkbox' value='{1}'></td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td><td><a href=\"/Training/Exam/ExamPrint.aspx?HashKey={1}\" target=\"_blank\" >"+ LanguageHelper.GetKey("Exam_yulan","") + "</a></td></tr>", i, item.Examination_EpId, System.Web.HttpUtility.HtmlEncode(item.Examination_Name), item.Examination_CreateDate, item.Examination_Count, item.Examination_Level, item.Examination_QuestionDate, item.Examination_QuestionCount, item.Examination_IsRandom == 1 ? LanguageHelper.GetKey("S","") : LanguageHelper.GetKey("F",""));
                    }
                    else
                    {
                        TableHtml.AppendFormat("<tr><td style='width: 35px; text-align: right;'>{0}<input type='checkbox' name='checkbox' value='{1}'></td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td><td><a href=\"/Training/Exam/ExamPrint.aspx?HashKey={1}\" target=\"_blank\" >" + LanguageHelper.GetKey("ExamPrint_Title","") + "</a></td></tr>", i, item.Examination_EpId, System.Web.HttpUtility.HtmlEncode(item.Examination_Name), item.Examination_CreateDate, item.Examination_Count, item.Examination_Level, item.Examination_QuestionDate, item.Examination_QuestionCount, item.Examination_IsRandom == 1 ? LanguageHelper.GetKey("S","") : LanguageHelper.GetKey("F",""));
                    }

                    i++;
                }
                TableHtml.Append("</tbody></table>");
            }
            else TableHtml.Append("<tr><td colspan='9' style='color:red;text-align:center'><img src=\"/Template/default/Images/nodata.gif\"/></td></tr></tbody></table>");
        }

        protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "0" is the first option added in Page_Load and shows the paged list; any other value
            // shows the unpaged list.
            if (ddlSelect.SelectedValue=="0")
                DataBindGrid(Request["eT"]);
            else
                ShowEditExamData();
        }
    }
}
