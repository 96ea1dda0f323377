/*
 * Lists login log entries whose SYS_LOGINLOG_TIME falls between two chosen days, paged through
 * PageControl1. Both the paging event and the search button rebind through DataBindGrid.
 * DataBindGrid reads the start and end inputs and defaults each empty one to today. It writes that
 * default back into the input so the form shows the range in use.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StudentLoginLog : System.Web.UI.Page
    {

        public string TableTitle = "PRINOVIO_StudetloginLog"; //标准表格标题编码。
        public string TableHtml = string.Empty;//获取得到的表格内容
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

            }
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);

        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {

            DataBindGrid();
        }
        private void DataBindGrid()
        {
            int totalCount = 0;
            string tableName = string.Empty;
            string strOrder = string.Empty;
            WinForms wf = new WinForms();
            string strSql = "";
            string Start1="";
            string End1 = "";
            // Each date is normalised to yyyy-MM-dd before use; text that is not a date makes
            // Convert.ToDateTime throw.
            if (string.IsNullOrEmpty(start.Value))
            {
                DateTime dt = DateTime.Now;
                dt = dt.Date;
                Start1 = dt.ToString("yyyy-MM-dd");
                start.Value = Start1;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(start.Value);
                Start1 = dt.ToString("yyyy-MM-dd");
            }
            if (string.IsNullOrEmpty(end.Value))
            {
                DateTime dt = DateTime.Now;
                dt = dt.Date;
                End1 = dt.ToString("yyyy-MM-dd");
                end.Value = End1;
            }
            else
            {
                DateTime dt = Convert.ToDateTime(end.Value);
                End1 = dt.ToString("yyyy-MM-dd");
            } 
            // The range covers whole days inclusively, so start and end both left empty give today
            // 00:00:00 to 23:59:59. An end day earlier than the start day matches no rows.
            strSql = " SYS_LOGINLOG_TIME between '" + Start1 + " 00:00:00' and  '" + End1 + " 23:59:59'";
            TableHtml = wf.GetListHTML(TableTitle, strSql, PageControl1.PageIndex, PageControl1.PageSize, out tableName, out strOrder, out totalCount);
            PageControl1.RecordCount = Convert.ToInt32(totalCount);//在分页无刷新控件中赋值记录总数
        }


        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
    }
}
