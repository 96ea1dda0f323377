/*
 * Lists members through the shared WinForms list builder, paged by PageControl1. Page_Load only
 * subscribes pager_PageChanged to the pager's pageHandler event. The grid HTML in wintable is
 * built in DataBindGrid when that event fires, and DataBindGrid also passes the total record count
 * back to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace GARMEREL.Web.Member
{
    using RM.Common.DotNetBean;
    using RM.Common.DotNetCode;
    using RM.Common.DotNetData;
    using RM.Common.DotNetFile;
    using RM.Common.DotNetJson;
    using RM.Common.DotNetUI;
    using GARMEREL.Busines.DAL;
    using GARMEREL.Web.App_Code;

    public class Member_List : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        #region 变量区

        /// <summary>
        /// Key passed to GetListHTML to select which list definition to render.
        /// </summary>
        public string windowsname = "Member_Member_List";
        public string wintable = "";//绘制表头HTML和表格目标数据

       
        #endregion

        #region 加载区
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Subscribed on every request, postbacks included, because event handlers are not kept
            // between requests.
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);


        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();

        }

        #region 分页组件绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBindGrid()
        {
            int recordC = 0;
            string fields;
            string childsorts;
            WinForms winf = new WinForms();
            // Builds header and row HTML for the pager's current index and size, and returns the
            // total row count through recordC.
            wintable = winf.GetListHTML(windowsname, "", PageControl1.PageIndex, PageControl1.PageSize, out fields, out childsorts, out recordC, false);
            PageControl1.RecordCount = Convert.ToInt32(recordC);

        }
        #endregion

        #endregion
    }

}
