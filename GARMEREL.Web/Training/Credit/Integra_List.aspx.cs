/*
 * Shows a paged list of records filtered on Integra_date against the configured Integra_Startdate
 * to Integra_Enddate period. The list can also be narrowed to one organisation and to a user name
 * or account search. Page_Load fills the search field choices once and attaches the paging
 * handler, whose page event rebinds with no search text. The search button rebinds with a LIKE
 * condition. DataBindGrid builds one condition string and hands it to WinForms.GetListHTML, which
 * returns the table HTML and the total row count.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.Credit
{
    public partial class Integra_List : PageBase
    {
        /// <summary>
        /// Supplies the period boundaries on every bind; the stored values must be date-only text
        /// so that appending a time of day still parses.
        /// </summary>
        private ADOTKS_Param dal = new ADOTKS_Param();
        public string TableTitle = "PRINOVIO_IntegraUserlist"; //标准表格标题编码。
        public string TableHtml = string.Empty;//获取得到的表格内容
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                logname.Items.Add(new ListItem(LanguageHelper.GetKey("User_Name"), "Uname"));
                logname.Items.Add(new ListItem(LanguageHelper.GetKey("User_Accout"), "Ulog"));
            }
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {

            DataBindGrid("");
        }
        private void DataBindGrid(string sqlwhere3)
        {
            int totalCount = 0;
            string oid = Request["Organization_ID"];
            string tableName = string.Empty;
            string strOrder = string.Empty;
            WinForms wf = new WinForms();
            // Both boundaries are widened to whole days: a stored day D gives D 00:00:00 as the
            // start and D 23:59:59 as the end, and Convert.ToDateTime throws if the combined text
            // is not a date.
            DateTime DTime = Convert.ToDateTime(dal.GetByKey(@"Integra_Startdate").ParamValue+" 00:00:00");
            DateTime ETime = Convert.ToDateTime(dal.GetByKey(@"Integra_Enddate").ParamValue+" 23:59:59");
            DateTime Now = DateTime.Now;
            String Time = "";
            // The window depends on the current time. Before the period opens it selects rows
            // dated before the start; during the period, rows strictly between start and end;
            // after the period, rows dated after the end.
            if (Now <= DTime)
            {
                Time = " AND Integra_date < '" + DTime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }
            else if (Now >= DTime && Now <= ETime)
            {
                Time = " AND Integra_date > '" + DTime.ToString("yyyy-MM-dd HH:mm:ss") + "' AND Integra_date < '" + ETime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            else
            {
                Time = " AND Integra_date > '" + ETime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
            }
            string str = "";
            // Organization_ID is concatenated without quotes, so the pattern admits only word
            // characters and hyphens, optionally wrapped in single quotes. Both 12 and 'abc-1'
            // pass; a value with spaces adds no organisation filter.
            if (oid != "" && oid != null && Regex.IsMatch(oid, @"^'?[\w\-]+'?$"))
            {
                str = " and aa.User_ID in(select User_ID from Base_StaffOrganize where Organization_ID=" + oid + ") ";
            }
            // The date condition comes first and the organisation and search conditions follow,
            // with a '|' between the two parts.
            Time = Time + "|"+str+sqlwhere3;
           TableHtml = wf.GetListHTML(TableTitle, Time, PageControl1.PageIndex, PageControl1.PageSize, out tableName, out strOrder, out totalCount);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);//在分页无刷新控件中赋值记录总数
        }
      

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            string logname1 = logname.Value;
            string serbar1 = search_Bar.Value;
            string searchbar = "";
            // Any choice other than "Uname" searches by account; single quotes are doubled so the
            // typed text stays inside the LIKE literal.
            if (logname.Value != "Uname")
            {
                searchbar = " and User_Account like '%" + search_Bar.Value.Replace("'", "''") + "%'";
            }
            else
            {
                searchbar = " and User_Name like '%" + search_Bar.Value.Replace("'", "''") + "%'";
            }
            DataBindGrid(searchbar);
        }
    }
}
