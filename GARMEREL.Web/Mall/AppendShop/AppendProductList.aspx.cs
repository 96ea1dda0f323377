/*
 * Shows a paged list of append products whose HTML WinForms builds from the Base_AppendProduct
 * window definition into wintable, with the count passed back to the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;

using RM.Common.DotNetUI;

namespace GARMEREL.Web.Mall.AppendShop
{
    public class AppendProductList : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected GARMEREL.Web.UserControl.PageControl PageControl1;

        public string windowsname = "Base_AppendProduct";
        public string wintable = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only when PageControl1 raises pageHandler, so the handler is
            // attached on every request.
            PageControl1.pageHandler += new EventHandler(this.pager_PageChanged);
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

     

        private void DataBindGrid()
        {
           
            int totalCount = 0;
            string ScriptCommon = "";
            string ScriptMetadata = "";
            WinForms be = new WinForms();
          
            // The script outputs are not used.
            wintable = be.GetListHTML(windowsname, "", PageControl1.PageIndex, PageControl1.PageSize, out ScriptCommon, out ScriptMetadata, out totalCount, false);

            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }
    }
}
