/*
 * Renders one page of the PRINOVIO_Campaign table into TableHtml, using the same pager-driven flow
 * as the ask-volume list. The pager's pageHandler event triggers DataBindGrid. DataBindGrid reads
 * the page position from the pager and writes the total row count back to it.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using GARMEREL.Web.UserControl;
using System;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Campaign
{
    public partial class CampaignList : System.Web.UI.Page
    {
        
        public string TableTitle = "PRINOVIO_Campaign";
        public string TableHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {

            int totalCount = 0;
            string strtitlejs = string.Empty;
            string strdatasql = string.Empty;
            WinForms WinForms = new WinForms();
            // Unlike the ask-volume list, the last GetListHTML argument is false. The SQL and
            // title-script outputs go unused.
            TableHtml = WinForms.GetListHTML(TableTitle, "", PageControl1.PageIndex, PageControl1.PageSize, out strdatasql, out strtitlejs, out totalCount, false);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }

    }
}
