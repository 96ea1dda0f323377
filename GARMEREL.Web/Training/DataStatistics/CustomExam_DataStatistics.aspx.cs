/*
 * Lists exam results for a chosen exam as an HTML table, restricted by the logged-in user's role.
 * The search button and the pager both call DataBindGrid. DataBindGrid builds an extra SQL filter,
 * asks WinForms.GetListHTML for one page of rows, and puts the HTML in TableHtml and the total
 * count in the pager. Both dropdowns start with a "0" placeholder item, which DataBindGrid treats
 * as "nothing chosen".
 */
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace GARMEREL.Web.Training.DataStatistics
{
    public class CustomExam_DataStatistics : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlSelect Cus;
        protected System.Web.UI.HtmlControls.HtmlSelect Exam;
        protected System.Web.UI.HtmlControls.HtmlInputText txtCus;
        protected System.Web.UI.HtmlControls.HtmlInputText txtExam;
        protected System.Web.UI.WebControls.LinkButton lbtSearch;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The pager handler is attached on every request, postbacks included, because event
            // subscriptions do not survive between requests. Without it, page clicks would not
            // re-query.
            this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            if (!IsPostBack)
            {
                // The "0" value of these placeholders is what DataBindGrid rejects, so no grid is
                // loaded until real choices are posted into txtCus and txtExam.
                Cus.Items.Add(new ListItem(LanguageHelper.GetKey("plaese_sel", ""), "0"));
                Exam.Items.Add(new ListItem(LanguageHelper.GetKey("plaese_sel", ""), "0"));
            }
        }


        /// <summary>
        /// Passed to GetListHTML as the first argument, which selects the list to render.
        /// </summary>
        public string TableTitle = "CorrectExam_List";

        /// <summary>
        /// Stays empty until DataBindGrid runs with a valid course and exam.
        /// </summary>
        public string TableHtml = string.Empty;

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            StringBuilder sbWhere = new StringBuilder();
            // Role type "2" limits rows to members of the organizations returned by GetUserOrg.
            // Role type "4" limits rows to users who share any organization with the current user.
            // Any other role, or no session user, adds no restriction.
            if (RequestSession.GetSessionUser()!=null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sbWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select User_ID from  Base_StaffOrganize where Organization_ID in(" + new CalroTra.Dal.Mall_DAL().GetUserOrg(RequestSession.GetSessionUser().UserId.ToString()) + "))");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sbWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ))");
                }
            }
            string Cus = txtCus.Value;
            string Ex = txtExam.Value;

            // Both values must be present and not "0", but only the exam id is added to the
            // filter. If this check fails, TableHtml stays empty and the pager's record count is
            // left as it was.
            if (!string.IsNullOrEmpty(txtExam.Value) && !string.IsNullOrEmpty(txtCus.Value) && txtExam.Value != "0" && txtCus.Value != "0")
            {
                // Single quotes are doubled so the exam id stays inside the SQL string literal.
                sbWhere.Append(" AND [PRINOVIO_Result].Result_ExamId ='" + txtExam.Value.Replace("'", "''") + "' ");
                int RecordCount = 0;
                String allScore = string.Empty;
                String maxScore = string.Empty;
                WinForms WinForms = new WinForms();
                // Paging comes from the pager's current PageIndex and PageSize. allScore and
                // maxScore are returned but not used on this page.
                TableHtml = WinForms.GetListHTML(TableTitle, sbWhere.ToString(), this.PageControl1.PageIndex, this.PageControl1.PageSize, out allScore, out maxScore, out RecordCount, false);

                this.PageControl1.RecordCount = Convert.ToInt32(RecordCount);
            }
        }

        /// <summary>
        /// 查询操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            string Cus = txtCus.Value;
            string Ex = txtExam.Value;

            DataBindGrid();
        }

       
    }
}
