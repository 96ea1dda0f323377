/*
 * Shows a paged list of competition exam results, limited by the signed-in user's role and
 * optionally by a LIKE search. Page_Load binds the grid on every request, postbacks included, then
 * attaches the paging handler. On first load it also adds the two search field choices. The paging
 * event and the search button bind again. DataBindGrid builds an AND-prefixed condition string and
 * passes it to WinForms.GetListHTML, which returns the table HTML and the total count.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Text.RegularExpressions;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using GARMEREL.Web.App_Code;
using System.Web.SessionState;

namespace GARMEREL.Web.Training.ExamCompet
{
    public partial class CompetResult : PageBase, IRequiresSessionState
    {

        public string TableTitle = "PRINOVIO_CompetResult"; //标准表格标题编码。
        public string TableHtml = string.Empty;//获取得到的表格内容
        protected void Page_Load(object sender, EventArgs e)
        {
            DataBindGrid(Request["isThrough"]);
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            if (!IsPostBack)
            {
                Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("CompetList_ExamPlan"), "ExamCompet_Name"));
                Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("MyExamPlan-sjm"), "Exam_Plan_ExamName"));
            }
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["isThrough"]);
        }
        private void DataBindGrid(string isThrough)
        {
            StringBuilder strWhere = new StringBuilder();
            // Without a session user no role restriction is added. RoleType "3" limits results to
            // members of the organisations returned by Mall_DAL.GetUserOrg, whose text is placed
            // inside IN (...). "2" and "4" limit results to members of the organisations the user
            // belongs to. Any other role sees all results.
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "3")
                {
                    strWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select User_ID from  Base_StaffOrganize where Organization_ID in(" + new Mall_DAL().GetUserOrg(RequestSession.GetSessionUser().UserId.ToString()) + "))");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "2" || RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    //部门经理、主管、副主管、副经理和岗位管理员 区别为：岗位管理员看的是当前的部门成绩  其他就是看岗位成绩                   
                    strWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ))");
                 }
            }
            // When the query string carries selectname and selectvalue, they override the dropdown
            // and the text box; either way the value has its single quotes doubled and is trimmed
            // only when it comes from the text box.
            if (txt_Search.Value != "" || Request.QueryString["selectname"] != null)
            {
                //增加模糊查询
                string selectName = Request.QueryString["selectname"] != null ? Request.QueryString["selectname"].ToString() : Searchwhere.Items[Searchwhere.SelectedIndex].Value;
                string selectValue = (Request.QueryString["selectvalue"] != null ? Request.QueryString["selectvalue"].ToString() : txt_Search.Value.Trim()).Replace("'", "''");
                // Neither item added in Page_Load equals "ExamPlan_Name", so this branch is
                // reached through the selectname query parameter; it matches results whose exam
                // plan name contains the text.
                if (selectName == "ExamPlan_Name")//搜索试卷名称
                {
                    strWhere.Append(" AND [PRINOVIO_Result].Result_ExamId IN (SELECT ExamPlan_ExamId FROM dbo.PRINOVIO_ExamPlan WHERE ExamPlan_Name LIKE '%" + selectValue + "%') ");
                }
                else if (Regex.IsMatch(selectName, @"^[\w\.\[\]]+$"))
                {
                    strWhere.Append(" AND (" + selectName + " like '%" + selectValue + "%')");
                }
            }
            int totalCount = 0;
            string tableName = string.Empty;
            string strOrder = string.Empty;
            GARMEREL.Busines.DAL.WinForms wf = new GARMEREL.Busines.DAL.WinForms();

            TableHtml = wf.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out tableName, out strOrder, out totalCount);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);//在分页无刷新控件中赋值记录总数
        }


        protected void lbtSearch_Click(object sender, EventArgs e)//搜索按钮
        {
            DataBindGrid(Request["isThrough"]);
        }
    }
}
