/*
 * Lists records for the window definition PRINOVIO_StuReviewList as an HTML table that the page
 * markup reads from wintable. Page_Load only subscribes to the pager's pageHandler event, so the
 * grid is built whenever PageControl1 raises it. DataBindGrid passes the pager's index and size to
 * WinForms.GetListHTML and feeds the returned total back to the pager as RecordCount.
 */
using System;
using System.Web;
using System.Web.Security;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Models;

namespace GARMEREL.Web.LiveTelecast
{
    public class StuReview_List : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;
        public string windowsname = "PRINOVIO_StuReviewList";
        public string wintable = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Subscribing on every load, not just the first, keeps the handler attached across
            // postbacks, because event wiring does not survive between requests.
            PageControl1.pageHandler += new EventHandler(this.pager_PageChanged);
        }
        protected void pager_PageChanged(Object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            int totalCount = 0;//总条数
            string strTitle = "";//窗体表头
            string strCoumns = "";//表格数据
            WinForms form = new WinForms();
            wintable = form.GetListHTML(windowsname, "", PageControl1.PageIndex, PageControl1.PageSize, out strTitle, out strCoumns, out totalCount, false);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }

    }
}
