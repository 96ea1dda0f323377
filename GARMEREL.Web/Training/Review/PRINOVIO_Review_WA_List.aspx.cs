/*
 * Pages through the PRINOVIO_Review_WA list with no extra filter. Page_Load hooks the pager event
 * on every request. Each page event renders the current page to TableHtml through
 * WinForms.GetListHTML and hands the total row count back to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetJson;

namespace GARMEREL.Web.Training.Review
{
    /// <summary>
    /// 评论管理
    /// </summary>
    public partial class PRINOVIO_Review_WA_List : System.Web.UI.Page
    {
        public string TableTitle = "PRINOVIO_Review_WA";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new System.EventHandler(this.PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, System.EventArgs e)
        {
            this.DataBindGrid();
        }
        private void DataBindGrid()
        {
            int totalRows = 0; string CurrentFields = string.Empty; string Heads = string.Empty;
            // Left empty, so GetListHTML gets an empty where clause and every row is paged.
            StringBuilder strWhere = new StringBuilder("");

            WinForms getwinform = new WinForms();
            TableHtml = getwinform.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out CurrentFields, out Heads, out totalRows, false);
            this.PageControl1.RecordCount = System.Convert.ToInt32(totalRows);
        }

    }
}
