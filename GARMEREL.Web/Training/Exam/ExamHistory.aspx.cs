/*
 * Shows the signed-in user's exam result history as a paged HTML table, filtered by an exam-type
 * dropdown. Page_Load turns away requests that have no session user, fills the dropdown on the
 * first request and rebinds the table on postbacks. The pager's page-change event also rebinds.
 * DataBindGrid builds a SQL condition fragment from the session user id and the dropdown value,
 * then gets the list HTML and total count from WinForms.GetListHTML, and the count feeds the
 * pager.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using System;
using System.Linq;
using System.Text;
using GARMEREL.Web.UserControl;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Exam
{
    public class ExamHistory : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddl_PpType;
        protected PageControl PageControl1;
        /// <summary>
        /// 表格标题
        /// </summary>
        public string TableTitle = "ExamHistory_List";
        /// <summary>
        /// 测试记录列表
        /// </summary>
        public string TableHtml = string.Empty;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                // Without a session user the session is dropped and the browser is sent to the
                // index page, with the current script URL in the url query value.
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            if (!Page.IsPostBack)
            {
                ddl_PpType.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("ExamHistory_List_All"), "0"));
                ddl_PpType.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("ExamHistory_List_Tongkao"), "1"));
                ddl_PpType.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("ExamHistory_List_zikao"), "2"));
                ddl_PpType.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("ExamHistory_List_work"), "3"));
            }
            else
            {
                DataBindGrid();
            }
            // The pager handler is attached on every request, since event subscriptions do not
            // carry over between requests; without it, page changes would not rebind.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        

        private void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            int count = 0;
            string viewKeyField = string.Empty;
            // Every query is limited to results whose Result_ResultToMember equals the session
            // user's id, and later conditions are appended with AND.
            StringBuilder strWhere = new StringBuilder(string.Format(" AND [PRINOVIO_Result].[Result_ResultToMember]='{0}' ", RequestSession.GetSessionUser().UserId));
            // Value 0 adds no type condition, so all of the user's results are listed; values 1 to
            // 3 each match either a type name or a fixed type id.
            switch (Convert.ToInt32(ddl_PpType.SelectedValue))
            {
                case 1://统考
                    strWhere.Append(" AND ([PRINOVIO_ExaminationPaper].[Examination_TypeName]='统考' or  [PRINOVIO_ExaminationPaper].[Examination_ExamTypeId]='d1c3024d-ff70-4bd2-9c92-25fc20910603')");
                    break;
                case 2://自考
                    strWhere.Append(" AND ([PRINOVIO_ExaminationPaper].[Examination_TypeName]='自考' or  [PRINOVIO_ExaminationPaper].[Examination_ExamTypeId]='4a3d1232-7a77-4ee0-891d-00a516f24ca4')");
                    break;
                case 3://作业
                    strWhere.Append(" AND ([PRINOVIO_ExaminationPaper].[Examination_TypeName]='作业' or  [PRINOVIO_ExaminationPaper].[Examination_ExamTypeId]='fc87ba05-dac9-4ba5-8a2a-9e80292405fc')");
                    break;
            }
            string jsonFilterKey;
            WinForms table = new WinForms();
            TableHtml = table.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out viewKeyField, out jsonFilterKey, out count, false);
            PageControl1.RecordCount = Convert.ToInt32(count);
        }
    }
}
