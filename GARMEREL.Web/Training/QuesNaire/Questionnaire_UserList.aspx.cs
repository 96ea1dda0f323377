/*
 * Lists users' questionnaire rows from the list configured as "PRINOVIO_QueNaiLeft". The rows are
 * filtered by the exam id in "HashKey" and, optionally, by a user-name search.
 * WinForms.GetListHTML renders the list into TableHtml for the markup and reports the row count to
 * the pager. Both a pager event and the search button rebuild the list.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using GARMEREL.Web.App_Code;
using GARMEREL.Web.UserControl;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire_UserList : PageBase
    {        
        public string TableTitle = "PRINOVIO_QueNaiLeft";
        public string TableHtml = string.Empty;
        /// <summary>
        /// 页面加载，绑定分页事件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //--------事件注册--开始-------------
            this.PageControl1.pageHandler += PageControl1_pageHandler;            
            //--------事件注册--结束-------------
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        private void PageControl1_pageHandler(object sender, EventArgs e)
        {
            //绑定表格
            DataBindGrid();
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void DataBindGrid()
        {
            string key = Request["HashKey"];

            int rowCount = 0;
            string primaryKey = string.Empty;
            string wheresql = string.Empty;
            if (!string.IsNullOrEmpty(txt_Search.Value))
            {
                // Quotes are doubled before the value goes inside the LIKE pattern; "O'Neil"
                // becomes '%O''Neil%'.
                wheresql = string.Format(" AND PRINOVIO_QueNaiLeft_UserName like '%{0}%'", txt_Search.Value.Replace("'", "''"));
            }
            // The exam filter is always appended. A missing HashKey becomes '', so only rows with
            // an empty exam id match.
            wheresql = wheresql + " and PRINOVIO_QueNaiLeft_ExamId ='" + (key ?? string.Empty).Replace("'", "''") + "'";            
            //------加载表格--开始-------
            WinForms winBll = new WinForms();
            // key is reused as an out argument, which overwrites the HashKey value after the where
            // clause has been built.
            TableHtml = winBll.GetListHTML(TableTitle, wheresql, this.PageControl1.PageIndex, this.PageControl1.PageSize, out key, out primaryKey, out rowCount, false);
            this.PageControl1.RecordCount = Convert.ToInt32(rowCount);
            //------加载表格--结束-------
        }
        /// <summary>
        /// 关键字搜索
        /// </summary>
        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            DataBindGrid();
        }
    }
}
