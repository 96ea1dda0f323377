/*
 * Renders one page of a list as server-built HTML: each request, and each pager event, asks the
 * WinForms data class for that page's HTML and passes the total record count back to the pager.
 */
using System;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class QuestionnaireSys : System.Web.UI.Page
    {
        public string TableTitle = "PRINOVIO_MyQuestion_List";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            DataBindGrid();
            // Because the handler is attached after the first bind, a pager change binds again in
            // the handler with the pager's current index.
            this.PageControl1.pageHandler += PageControl1_pageHandler;
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            int count = 0;
            var errorMsg = string.Empty;
            var js = string.Empty;
            GARMEREL.Busines.DAL.WinForms dal=new Busines.DAL.WinForms();
            TableHtml = dal.GetListHTML(TableTitle, string.Empty, PageControl1.PageIndex, PageControl1.PageSize, out errorMsg, out js, out count,false);
            PageControl1.RecordCount = Convert.ToInt32(count);
        }
    }
}
