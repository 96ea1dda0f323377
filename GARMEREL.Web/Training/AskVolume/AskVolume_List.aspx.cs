/*
 * Renders one page of the PRINOVIO_AskVolume table as HTML in the public TableHtml field.
 * Page_Load subscribes DataBindGrid's wrapper to the pager's pageHandler event on every request.
 * Each time that event fires, WinForms.GetListHTML builds the page from the pager's PageIndex and
 * PageSize. The total it reports is fed back as the pager's RecordCount.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetUI;
using GARMEREL.Web.UserControl;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GARMEREL.Web.Training.AskVolume
{
    public partial class AskVolume_List : System.Web.UI.Page
    {
        public string TableTitle = "PRINOVIO_AskVolume";
        public string TableHtml;

        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        public void DataBindGrid()
        {

            int totalCount = 0;
            string strtitlejs = string.Empty;
            string strdatasql = string.Empty;
            WinForms WinForms = new WinForms();
            // Only the HTML and the total count are kept; the SQL and title-script outputs are
            // discarded. The final argument is true here.
            TableHtml = WinForms.GetListHTML(TableTitle, "", PageControl1.PageIndex, PageControl1.PageSize, out strdatasql, out strtitlejs, out totalCount, true);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }

    }
}
