/*
 * Shows a paged HTML table for the "GetNewSheHe" list definition. Page_Load subscribes
 * DataBindGrid to the pager's pageHandler event, and each time it fires the page asks GetListHTML
 * for the current page with no filter. It then hands the total row count back to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.LearnToSet
{
    public partial class NewsSet_List : System.Web.UI.Page
    {
        public string windowsname = "GetNewSheHe";
        public string wintable = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            this.PageControl1.pageHandler += new EventHandler(this.pager_PageChanged);
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            int rowCount;
            string sqlFields;
            string sqlTables;
            WinForms dal = new WinForms();
            // Unlike LearnToSet_List, the final argument here is false; the SQL parts come back
            // through out but are not used afterwards.
            wintable = dal.GetListHTML(windowsname, "", PageControl1.PageIndex, PageControl1.PageSize, out sqlFields, out sqlTables, out rowCount, false);
            PageControl1.RecordCount = Convert.ToInt32(rowCount);
        }
    }
}
