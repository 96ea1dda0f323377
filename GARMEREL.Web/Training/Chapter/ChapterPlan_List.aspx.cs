/*
 * Shows one page of a list as ready-made table HTML, fetched under the fixed title in TableTitle.
 * Nothing binds until PageControl1 raises its paging event. The handler then passes the pager's
 * index and size, keeps the HTML in TableHtml and hands the total back to the pager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.Chapter
{
    public partial class ChapterPlan_List : GARMEREL.Web.App_Code.PageBase
    {
        private ADOTKS_Param dal = new ADOTKS_Param();
        public string TableTitle = "PRINOVIO_ChapterPlan_List";

        public string TableHtml = string.Empty;  //拼接的DataTable通用表格


        protected void Page_Load(object sender, EventArgs e)
        {
            // Subscribed on every request, postbacks included, so the pager's event reaches this
            // page each time.
            PageControl1.pageHandler += new EventHandler(this.PageControl1_pageHandler);
        }

        //处理分页处理事件
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            int outRecordCount = 0;
            string outIds = string.Empty;
            string outMessage = string.Empty;
            WinForms dal = new WinForms();

            // The empty second argument and the final false go through unchanged; of the out
            // values only the record count is used.
            this.TableHtml = dal.GetListHTML(this.TableTitle, "", this.PageControl1.PageIndex, this.PageControl1.PageSize, out outIds, out outMessage, out outRecordCount, false);
            //显示分页
            this.PageControl1.RecordCount = Convert.ToInt32(outRecordCount);
        }

    }
}
