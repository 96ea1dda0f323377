/*
 * Shows a paged grid of learning modules. PageControl1 raises its page event, and the handler asks
 * WinForms.GetListHTML for the grid HTML of the list named by TableTitle. It keeps that HTML in
 * TableHtml and passes the record total back to the pager.
 */
using System;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web;
namespace GARMEREL.Web.Training.Learn
{
    public class LearnModel_List : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;
        public string TableTitle = "PRINOVIO_LearningModelList";//网格标题 
        public string TableHtml = string.Empty;
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Event subscriptions are not kept between requests, so the handler is attached on
            // every load, postbacks included.
            PageControl1.pageHandler += new System.EventHandler(PageControl1_pageHandler);
        }
        /// <summary>
        /// 获取学习模块
        /// </summary>
        protected void PageControl1_pageHandler(object sender, System.EventArgs e)//自定义事件
        {
            DataBindGrid();
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBindGrid()
        {

            WinForms dal = new WinForms();
            int total = 0;
            string gvIDColumn = string.Empty;
            string titleHtmlID = string.Empty;
            // Sends the pager's current index and size with an empty second argument; the
            // ID-column and title-id outputs are not used afterwards.
            TableHtml = dal.GetListHTML(TableTitle, "", PageControl1.PageIndex, PageControl1.PageSize, out gvIDColumn, out titleHtmlID, out total,true);
            // The total lets the pager work out how many pages to offer.
            PageControl1.RecordCount = Convert.ToInt32(total);
        }
    }
}
