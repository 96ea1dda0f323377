/*
 * Renders a paged table from the list definition "PRINOVIO_XJ" with no filter. Binding happens
 * only when the paging control raises its page event. DataBindGrid then passes an empty condition
 * to WinForms.GetListHTML and stores the total count back on the control.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace GARMEREL.Web.Training.CreditRanking
{
    public partial class Ranking_List : PageBase
    {

        public string TableHtml = "";//获取得到的表格内容
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postback or not, because event
            // subscriptions do not survive between requests.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {

            DataBindGrid();
        }
        private void DataBindGrid()
        {
            int totalCount = 0;
            string tableName = string.Empty;
            string strOrder = string.Empty;
            WinForms wf = new WinForms();
            string st = "";
            TableHtml = wf.GetListHTML("PRINOVIO_XJ", st, PageControl1.PageIndex, PageControl1.PageSize, out tableName, out strOrder, out totalCount);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);//在分页无刷新控件中赋值记录总数
        }    
    }
}
