/*
 * Shows the paged list configured under the name "PRINOVIO_Evaluation". WinForms.GetListHTML
 * builds the table HTML into the public wintable field, which the page markup reads. The grid is
 * built only when the pager raises its page event.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using GARMEREL.Web.UserControl;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.LearnToSet
{
    public class EvaluationSet_List : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected LoadButton LoadButton1;
        protected PageControl PageControl1;

        public string windowsname = "PRINOVIO_Evaluation";
        public string wintable = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The subscription must be repeated on every request, since event handlers are not
            // kept between requests.
            PageControl1.pageHandler += new System.EventHandler(this.pager_PageChanged);
        }
        protected void pager_PageChanged(object sender, System.EventArgs e)
        {
            DataBindGrid();
        }

        void DataBindGrid()
        {
            int totalcount = 0;
            string strPKey = "";
            string fildOrder = "";
            WinForms wf = new WinForms();
            wintable = wf.GetListHTML(windowsname, "", PageControl1.PageIndex, PageControl1.PageSize, out strPKey, out fildOrder, out totalcount, false);
            // Passing the total back lets the pager work out how many pages there are.
            PageControl1.RecordCount = Convert.ToInt32(totalcount);
        }
    }
}
