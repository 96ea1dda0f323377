/*
 * Shows a paged list of exam plans, with the HTML grid built by WinForms.GetListHTML from the list
 * definition named in TableTitle and stored in cstable for the markup. On first load it fills the
 * search-field dropdown and the button text from language keys. On postbacks DataBindGrid rebuilds
 * the role filter and the optional LIKE search, then refreshes the grid and the pager's record
 * count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetUI;
using CalroTra.Models;
using RM.Common.DotNetCode;
using System.Linq;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;
namespace GARMEREL.Web.Training.ExamPlan.UserController
{
    public partial class ExamSchedule_List : PageBase
    {
        #region--初始化界面方法--

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                Searchwhere.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamPlan_kaoshijihuaName",""), "ExamPlan_Name"));
                Searchwhere.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("MyExamPlan-sjm",""), "Exam_Plan_ExamName"));
                lbtSearch.Text = RM.Common.DotNetConfig.LanguageHelper.GetKey("GetButton", "");
            }
            // Attached on every request so the pager's event reaches this page on postbacks.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            // The grid is bound only on postbacks, so the first GET leaves cstable empty; a
            // postback that fires a pager or search event binds a second time.
            if (IsPostBack) DataBindGrid(); 
        }
        #endregion

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            int recordcount = 0;
            string fieldDic = string.Empty;
            string dictionary = string.Empty;
            WinForms winbll = new WinForms();
            string swhere = string.Empty;
            // Role 2 sees only its own plans; role 4 sees plans of users sharing any of its
            // organizations; other roles get no role restriction.
            if (RequestSession.GetSessionUser() != null)
                {
                    if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                    {
                        swhere += " AND PRINOVIO_ExamPlan.ExamPlan_UserId IN ('" +
                        RequestSession.GetSessionUser().UserId + "')";
                    }
                    else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                    {
                        swhere += " AND PRINOVIO_ExamPlan.ExamPlan_UserId IN (  select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='"
                            + RequestSession.GetSessionUser().UserId + "' ))";
                    }
                }
            // The first check rejects null or empty input and the second rejects input made only
            // of whitespace.
            if (!string.IsNullOrEmpty(txt_Search.Value) && !string.IsNullOrEmpty(txt_Search.Value.Trim()))
            {
                // Only these two column names can reach the SQL; any other posted value falls back
                // to ExamPlan_Name.
                string searchField = Searchwhere.Value == "Exam_Plan_ExamName" ? "Exam_Plan_ExamName" : "ExamPlan_Name";
                // Quotes are doubled inside the Unicode LIKE literal, e.g. ab'c becomes LIKE
                // N'%ab''c%'.
                swhere += string.Format(" and {0} LIKE N'%{1}%'", searchField, txt_Search.Value.Trim().Replace("'", "''"));
            }
            // recordcount comes back as an out parameter and sets the pager's total below.
            cstable = winbll.GetListHTML(TableTitle, swhere, PageControl1.PageIndex, PageControl1.PageSize, out fieldDic, out dictionary, out recordcount, false);
            PageControl1.RecordCount = Convert.ToInt32(recordcount);  
        }

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        #region--变量--
        public String cstable = "";
        /// <summary>
        /// Name of the list definition handed to GetListHTML.
        /// </summary>
        public String TableTitle = "ExamSchedule_List";//标题
        #endregion
    }
}
