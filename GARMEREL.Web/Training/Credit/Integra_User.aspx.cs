/*
 * Builds a paged list of one user's credit records, along with that user's total credit, for the
 * user ID given in the query-string Key. Page_Load only subscribes to the pager's pageHandler
 * event. Each time that event fires, DataBindGrid reads the request values and builds a SQL filter
 * from them. It then fills TableHtml, the date fields and the pager's record count.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Credit
{
    //积分Grid绑定
    public partial class Integra_User : System.Web.UI.Page
    {
        public string TableTitle = "PRINOVIO_Integra_List";//列表定义的显示字段
        public string TableHtml = string.Empty;
        /// <summary>
        /// These public fields keep their defaults when no Key is supplied, so the total stays "0"
        /// and the dates and table stay empty.
        /// </summary>
        public string xuefen = "0";
        public string start = "";
        public string end = "";
        public string uid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only through this handler, so nothing is listed until the pager
            // raises pageHandler.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            // Without a Key nothing is queried and TableHtml stays empty.
            if (Request.QueryString["Key"] != null)
            {
                //总积分
                xuefen = new ADOTKS_Integra().GetUserCredit(Request.QueryString["Key"].ToString());
                int recordCount = 0;
                string fieldSortSql = string.Empty;
                string keyWords = string.Empty;
                WinForms form = new WinForms();
                string sqlWhere = "";
                uid = Request.QueryString["Key"].ToString();
                // Single quotes are doubled so the ID stays inside the SQL string literal, e.g.
                // ab'c becomes ab''c.
                sqlWhere = " and User_ID = '" + uid.Replace("'", "''") + "'";
                ADOTKS_Param param = new ADOTKS_Param();
                DateTime paramStart = Convert.ToDateTime(param.GetByKey("Integra_Startdate").ParamValue + " 00:00:00");
                DateTime paramEnd = Convert.ToDateTime(param.GetByKey("Integra_Enddate").ParamValue + " 23:59:59");
                DateTime nowh = DateTime.Now;

                // The end bound defaults to today and is always pushed to 23:59:59 so records from
                // that whole last day match; a value Convert.ToDateTime cannot parse throws.
                if (Request["end"] == null || Request["end"] == "")
                {
                    end = System.DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59";
                }
                else
                {
                    end = Convert.ToDateTime(Request["end"]).ToString("yyyy-MM-dd") + " 23:59:59";
                }


                // The date range is added only when start is given, so an end value alone never
                // changes the query; both bounds are re-formatted as yyyy-MM-dd before entering
                // the SQL text.
                if (Request["start"] != null && Request["start"] != "")
                {
                    start = Convert.ToDateTime(Request["start"]).ToString("yyyy-MM-dd") + " 00:00:00";
                    sqlWhere += (" AND Integra_date between '" + start + "' and '"+end+"'");
                }
                // GetListHTML takes the pager's current index and size, returns this page's table
                // HTML and reports the total number of matching rows through recordCount.
                TableHtml = form.GetListHTML(
                    TableTitle
                   , sqlWhere
                   , PageControl1.PageIndex
                   , PageControl1.PageSize
                   , out fieldSortSql
                   , out keyWords
                   , out recordCount
                   , false);
                // The pager receives the overall total rather than this page's row count.
                PageControl1.RecordCount = Convert.ToInt32(recordCount);
            }
        }
    }
}
