/*
 * Builds the certificate list page. The optional comma-separated type ids in the tId request value
 * and the keyword box become extra SQL conditions. WinForms.GetListHTML turns those conditions
 * into table HTML for the pager's current page. Each rebuild is driven by the pager's pageHandler
 * event, and a search click first resets the pager to page 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Web.App_Code;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetJson;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.Certificate
{
    /// <summary>
    /// 证书列表
    /// </summary>
    public partial class Certificate_List : PageBase
    {
        /// <summary>
        /// 表格标题
        /// </summary>
        public string TableTitle = "Certificate_List";
        /// <summary>
        /// 表格数据Html
        /// </summary>
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every load, postbacks included, so it is in place
            // whenever the pager raises it.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["tId"]);
        }
        /// <summary>
        /// 查询语言
        /// </summary>
        /// <param name="ctKey"></param>
        private void DataBindGrid(string ctKey)
        {
            int recordCount = 0;//总记录数
            string strColumns = string.Empty;//要显示的列
            string fatherId = string.Empty;
            // Starting with AND 1=1 lets every later condition be appended with its own leading
            // AND.
            StringBuilder sbWhere = new StringBuilder(" AND 1=1 ");
            WinForms winForm = new WinForms();
            //类型
            if (!string.IsNullOrEmpty(ctKey))
            {
                // Each type id is quoted by QuoteIdList, e.g. tId "3, '7'" gives IN ('3','7').
                sbWhere.AppendFormat(" AND PRINOVIO_Certificate.Certificate_TypeId IN ({0}) ", QuoteIdList(ctKey));
            }
            //关键字查询
            if (!string.IsNullOrEmpty(search_Bar.Value) && !string.IsNullOrEmpty(search_Bar.Value.Trim()) && !string.IsNullOrEmpty(search_Bar.Value.Replace("'", "")))
            {
                // Apostrophes are stripped from the keyword before it is embedded, and a keyword
                // that is blank or only apostrophes adds no condition. The name is compared as an
                // N-prefixed literal, the remark as a plain one.
                sbWhere.AppendFormat(" AND (Certificate_Name LIKE N'%{0}%' OR Certificate_Remark LIKE '%{0}%') ", search_Bar.Value.Replace("'", "").Trim());
            }

            // The returned total row count feeds the pager; strColumns and fatherId are filled by
            // the call but not read here.
            TableHtml = winForm.GetListHTML(TableTitle, sbWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out strColumns, out fatherId, out recordCount, false);

            PageControl1.RecordCount = Convert.ToInt32(recordCount);
        }
        /// <summary>
        /// 将逗号分隔的编号转为带引号的SQL列表
        /// </summary>
        private static string QuoteIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                // Outer spaces and apostrophes are trimmed, inner apostrophes are doubled, and the
                // piece is re-quoted, e.g. " 'o'k' " becomes 'o''k'.
                parts[i] = "'" + parts[i].Trim().Trim('\'').Replace("'", "''") + "'";
            }
            return string.Join(",", parts);
        }
        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            // Going back to page 1 keeps a narrower search from asking for a page beyond its end.
            // RecordCount is set to 1 here and replaced by the real total inside DataBindGrid.
            PageControl1.PageIndex = 1;
            PageControl1.RecordCount = 1;
            DataBindGrid(Request["tId"]);
        }
    }
}
