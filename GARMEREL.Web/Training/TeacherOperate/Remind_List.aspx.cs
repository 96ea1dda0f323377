/*
 * Lists the session user's reminders in a pager. DataBindGrid filters by the "status" query value
 * and, unless it is 0, by "type". It renders the table HTML into TableHtml for the markup, then
 * passes the same type to ADOTKS_Remind.Delete.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using GARMEREL.Web.UserControl;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.TeacherOperate
{
    public class Remind_List : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected PageControl PageControl1;

        public string TableTitle = "PRINOVIO_Remind";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            PageControl1.pageHandler += new System.EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, System.EventArgs e)
        {
            DataBindGrid();
        }

        void DataBindGrid()
        {
            StringBuilder sb = new StringBuilder("");
            // Convert.ToInt32 returns 0 for a missing value, so no type means no type filter and
            // no status means status 0; text that is not a number throws.
            int Type = Convert.ToInt32(Request["type"]);
            int Status = Convert.ToInt32(Request["status"]);
            // Type and status are integers, so they are appended without quotes; the user id comes
            // from the session and is quoted.
            sb.Append(" and Rem_GetUserID='" + RequestSession.GetSessionUser().UserId + "' and Rem_Status=" + Status);
            if (Type != 0)
            {
                sb.Append(" and Rem_Type=" + Type);
            }
            int totalcount = 0;
            string strPKey = string.Empty;
            string fildOrder = string.Empty;
            WinForms win = new WinForms();
            TableHtml = win.GetListHTML(TableTitle, sb.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out strPKey, out fildOrder, out totalcount, true);
            PageControl1.RecordCount = Convert.ToInt32(totalcount);
            ADOTKS_Remind ado = new ADOTKS_Remind();
            // This runs on each page event, after the list has been rendered.
            ado.Delete(Type);
        }
    }
}
