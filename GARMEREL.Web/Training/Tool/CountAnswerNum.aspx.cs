/*
 * Lists the PRINOVIO_Result listing as paged HTML, optionally narrowed to a creation-date range
 * from two text inputs. Page_Load hooks the pager's pageHandler event. Each time the pager raises
 * it, init builds the filter, takes the current page's markup from WinForms.GetListHTML into
 * tabHtml, and hands the returned total back to the pager.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using System.Data;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.Tool
{
    public partial class CountAnswerNum : System.Web.UI.Page 
    {
        public string TableTitle = "PRINOVIO_Result";

        public string tabHtml = string.Empty;

        ADOTKS_Result ado_result = new ADOTKS_Result();
        DataTable dt = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
          
        }

        public void PageControl1_pageHandler(object sender, EventArgs e)
        {
            init();
        }

        public void init()
        {
                // The always-true base lets each later filter be appended with a leading " and"
                // without checking whether it is the first one.
                string sql = "  1=1";
                string _start = start.Value.ToString();
                string _end = end.Value.ToString();

                DateTime startDate, endDate;
                // The date clause is added only when both values are non-empty and both parse.
                // Otherwise every row matches. Parsed values are rewritten in invariant yyyy-MM-dd
                // HH:mm:ss form, and between includes both ends.
                if (_start != "" && _end != "" && DateTime.TryParse(_start, out startDate) && DateTime.TryParse(_end, out endDate))
                {
                    sql += " and Result_CreateDate between '" + startDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' and '" + endDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                }

                int recordCount = 0;
                string ordFld = string.Empty;
                string ordType = string.Empty;

                WinForms win_form = new WinForms();
                tabHtml = win_form.GetListHTML(TableTitle, sql.ToString(), PageControl1.PageIndex, PageControl1.PageSize,out ordFld,out ordType,out recordCount, true);                PageControl1.RecordCount = Convert.ToInt32(recordCount);

        }
    }
}
