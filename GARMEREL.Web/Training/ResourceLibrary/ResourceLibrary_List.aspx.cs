/*
 * Shows a paged resource library list whose HTML is produced by WinForms.GetListHTML from the list
 * definition named in TableTitle. Page_Load only subscribes to the pager's pageHandler event. The
 * grid is built in DataBindGrid when PageControl1 raises that event; it fills TableHtml for the
 * markup and returns the total record count to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
namespace GARMEREL.Web.Training.ResourceLibrary
{
    public class ResourceLibrary_List : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        /// <summary>
        ///  页头描述
        /// </summary>

        public string TableTitle = "PRINOVIO_ResourceLibraryList";
        public string TableHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Only the subscription happens on load, so TableHtml stays empty until the pager
            // raises pageHandler.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);

        }
        /// <summary>
        /// 生成分页HTML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {

            StringBuilder sb = new StringBuilder("");

            int totalRecord = 0;
            string totalSql = string.Empty;
            string outFileName = string.Empty;
            GARMEREL.Busines.DAL.WinForms webForms = new GARMEREL.Busines.DAL.WinForms();

            // GetListHTML gets an empty filter and the pager's current page index and size, and
            // returns the HTML for that page plus the total record count through totalRecord.
            TableHtml = webForms.GetListHTML(TableTitle, sb.ToString(), PageControl1.PageIndex, PageControl1.PageSize,
               out totalSql, out outFileName, out totalRecord, true);


            // The total from GetListHTML is handed back to the pager.
            PageControl1.RecordCount = Convert.ToInt32(totalRecord);
        }
    }
}
