/*
 * Renders the list configured under "PRINOVIO_Review" one page at a time into TableHtml, using
 * WinForms.GetListHTML. The pager's pageHandler event, registered in Page_Load, drives each
 * rebuild and receives the total row count back.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using GARMEREL.Web.App_Code;
using GARMEREL.Web.UserControl;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_List : PageBase
    {        
        public string TableTitle = "PRINOVIO_Review";
        public string TableHtml = string.Empty;
        /// <summary>
        /// 页面加载，绑定分页事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //--------事件注册--开始-------------
            this.PageControl1.pageHandler += PageControl1_pageHandler;
            //--------事件注册--结束-------------
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            //绑定表格
            DataBindGrid();
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void DataBindGrid()
        {           
            int rowCount = 0;
            string primaryKey = string.Empty;//主键        
            string strTableColumn = string.Empty;
            // It stays empty, so every row of the configured list is paged through. Conditions
            // added here would use the leading " AND ..." fragment form that the questionnaire
            // list passes to the same method.
            System.Text.StringBuilder strWhere = new System.Text.StringBuilder("");
            //------加载表格--开始-------
            WinForms winBll = new WinForms();
            // The page index and size come from the pager; the out parameters return the key, the
            // column list and the total rows.
            TableHtml = winBll.GetListHTML(TableTitle, strWhere.ToString(), this.PageControl1.PageIndex, this.PageControl1.PageSize, out primaryKey, out strTableColumn, out rowCount, false);
            // Without this count the pager could not show how many pages exist.
            this.PageControl1.RecordCount = Convert.ToInt32(rowCount);
            //------加载表格--结束-------
        }
    }
}
