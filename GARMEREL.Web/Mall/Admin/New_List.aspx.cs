/*
 * Lists mall news in a paged grid whose HTML comes from WinForms.GetListHTML for the GLSNewList
 * layout. The page control raises pageHandler, which rebuilds wintable for its current page index
 * and size. The handler then stores the total count back on the control so it can draw the page
 * links.
 */
using System;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.Admin
{
    public class New_List : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        public string windowsname = "GLSNewList";
        public string wintable = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);//绑定一个委托事件
        }
        /// <summary> 
        /// 分页处理
        /// </summary>
        protected void pager_PageChanged(object sender, EventArgs e)
        {
            this.DataBindGrid();
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void DataBindGrid()
        {
            int totalCount = 0;
            string table = "";
            string query = "";
            string where = "";
            int fid;
            // A numeric fid narrows the list to news whose N_type is fid or the T_FID of type fid
            // in Mall_NewType; a missing or non-numeric fid shows everything.
            if (Request.QueryString["fid"] != null && int.TryParse(Request.QueryString["fid"], out fid))
            {
                where =" and ( N_type ="+fid+" or N_type in (select T_FID from Mall_NewType where T_ID="+fid+"  ) ) " ;
            }
            WinForms Forms = new WinForms();

            wintable = Forms.GetListHTML(windowsname, where, PageControl1.PageIndex, PageControl1.PageSize, out table, out query, out totalCount,false);
                  PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }
    }
}
