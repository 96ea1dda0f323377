/*
 * Lists the detail records of one QA entry, optionally limited to a creation-date range, through
 * the paging control. Page_Load only wires pager_PageChanged to the pager. That handler builds a
 * SQL filter fragment from the qaid, start and end request values. DataBindGrid then passes the
 * fragment with the pager's index and size to WinForms.GetListHTML under the "GetQADetail"
 * definition, storing the HTML in wintable and the total in the pager.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using GARMEREL.Busines;

using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Mall.QA
{
    public partial class QADetail_List : System.Web.UI.Page
    {
        public string wintable = "";
        public string windowsname = "GetQADetail";
        public string qaid = "";
        public string start = "";
        public string end = "";
        protected void Page_Load(object sender, EventArgs e)
        {         
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
        }
        protected void pager_PageChanged(object sender,EventArgs e)
        {

            qaid = Request["qaid"];
            // Single quotes are doubled so the value stays inside its quoted literal. A missing
            // qaid gives QA_ID=''.
            String sql = "and QA_ID='" + (qaid ?? "").Replace("'", "''") + "'";
            start = Request["start"];
            end = Request["end"];
            if (string.IsNullOrEmpty(end))
            {
                // A missing end defaults to today's short date in server culture, so a start alone
                // means "from start until today".
                end = DateTime.Now.ToShortDateString();
            }
            if ((start != "") && (start != null))
            {
                sql += " and QADetail_CrateDate between '" + start.Replace("'", "''") + "' and '" + end.Replace("'", "''") + "'";
            }

            DataBindGrid(sql);
        }


        private void DataBindGrid(string sql)
        {
            int count = 0;
            string winwidth = "";
            string winheight = "";
            GARMEREL.Busines.DAL.WinForms wfm = new WinForms();
            wintable = wfm.GetListHTML(windowsname, sql, PageControl1.PageIndex, PageControl1.PageSize, out winwidth, out winheight, out count, false);
            PageControl1.RecordCount = Convert.ToInt32(count);
        }
    }
}
