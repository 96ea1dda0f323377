/*
 * Builds a paged, filtered list of exam results for marking as an HTML string that is stored in
 * TableHtml. Page_Load first checks for a session user; if there is none, it clears the session
 * and redirects to the login page, passing along the current URL. Otherwise it attaches the pager
 * handler, fills both dropdowns on the first load and rebinds the list. Page loads, pager events
 * and the search button all call DataBindGrid. DataBindGrid turns the dropdown choice, the user's
 * role and the search text into a SQL condition fragment for WinForms.GetListHTML.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.UserControl;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamBusyworkCorrect : System.Web.UI.Page
    {
        /// <summary>
        /// Key passed to GetListHTML to pick the list definition to render.
        /// </summary>
        public string TableTitle = "CorrectExam_BusyworkList";
        public string TableHtml = string.Empty;//要加载的动态表单html
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
            }
            else
            {
                // Event subscriptions are not kept between requests, so the pager handler is
                // attached on every request, postbacks included.
                this.PageControl1.pageHandler += new System.EventHandler(PageControl1_pageHandler);
                if (!this.Page.IsPostBack)
                {
                    this.ddl_PpType.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("CorrectExam_list_yxtpg"), "0"));
                    this.ddl_PpType.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("CorrectExam_list_ysdpg"), "1"));
                    this.ddl_PpType.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("CorrectExam_list_qbsj"), "2"));
                    this.Searchwhere.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamBusyworkCorrect_Name"), "Examination_Name"));
                }
                DataBindGrid(Request["isThrough"]);
            }
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["isThrough"]);
        }

        /// <summary>
        /// 数据列表绑定
        /// </summary>
        private void DataBindGrid(string isThrough)
        {
            StringBuilder strcondition = new StringBuilder();
            // 获取传递的isThrough
            if (!this.Page.IsPostBack)
            {
                // On the first load, any non-empty isThrough query value selects index 1, so the
                // list opens showing only rows with Result_IsCorrect = 1.
                if (!string.IsNullOrEmpty(isThrough)) this.ddl_PpType.SelectedIndex = 1;
            }
            // Index 0 filters to Result_IsCorrect = 0 and index 1 to Result_IsCorrect = 1; index 2
            // adds no filter, so all results are listed.
            if (ddl_PpType.SelectedIndex == 1)
            {
                strcondition.Append(" AND [PRINOVIO_Result].[Result_IsCorrect] =1 ");
            }
            else if (ddl_PpType.SelectedIndex == 0)
            {
                strcondition.Append(" AND [PRINOVIO_Result].[Result_IsCorrect] =0");
            }
            else { }
            //-------根据权限
            if (RequestSession.GetSessionUser() != null)
            {
                // Role types "2" and "4" see only rows with DELETEMARK = 1 whose ResultToMember
                // shares an organization with the current user.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2" || RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    strcondition.Append(" and [PRINOVIO_Result].[DELETEMARK]=1 and result_ResultToMember in (select User_ID from Base_StaffOrganize where "
                          + " Organization_ID in(select Organization_ID from Base_StaffOrganize where User_ID ='" + RequestSession.GetSessionUser().UserId.ToString() + "'))");
                }
            }
            // Single quotes are doubled so the search text stays inside the LIKE literal; for
            // example, O'Neil becomes O''Neil.
            if (!string.IsNullOrEmpty(txt_Search.Value))
                strcondition.Append(" AND [PRINOVIO_ExaminationPaper].Examination_Name LIKE '%" + txt_Search.Value.Replace("'", "''") + "%'");

            int pageCount = 0;
            string filed = string.Empty;
            string sort = string.Empty;
            WinForms bll = new WinForms();
            TableHtml = bll.GetListHTML(TableTitle, strcondition.ToString(), PageControl1.PageIndex, this.PageControl1.PageSize, out filed, out sort, out pageCount, false);
            // The count returned in pageCount is handed to the pager as its record count.
            this.PageControl1.RecordCount = Convert.ToInt32(pageCount);
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            DataBindGrid(Request["isThrough"]);
        }
    }
}
