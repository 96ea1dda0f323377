/*
 * Shows a paged HTML table built from the "LearnToSet_List" list definition. Page_Load only
 * subscribes DataBindGrid to the pager's pageHandler event, so the table is built when
 * PageControl1 raises it. DataBindGrid passes an empty where clause and the current page index and
 * size to GetListHTML, then gives the returned row count back to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using GARMEREL.Web.App_Code;
using System.Text;

namespace GARMEREL.Web.Training.LearnToSet
{
    public partial class LearnToSet_List : PageBase, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Names the list definition that GetListHTML renders.
        /// </summary>
        public string TableTitle = "LearnToSet_List";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The subscription is made again on each request, because event wiring does not
            // survive between requests.
            this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);

        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        void DataBindGrid()
        {

            StringBuilder TableWhere = new StringBuilder("");

            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
            }
           


            int rowcount;
            string tablesql = string.Empty;
            string fieldsql = string.Empty;
            WinForms dal = new WinForms();
            // fieldsql and tablesql receive the SQL parts that GetListHTML used; rowcount is the
            // total across all pages.
            TableHtml = dal.GetListHTML(TableTitle, TableWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out fieldsql, out tablesql,out rowcount,true);
            
            // The total lets the pager work out how many pages exist.
            PageControl1.RecordCount = Convert.ToInt32(rowcount);
        }
    }
}
