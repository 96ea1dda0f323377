/*
 * Lists questionnaire questions as a paged HTML grid, optionally limited to one exam id taken from
 * the request. Page_Load hooks the pager's event on every request. The handler passes examId to
 * DataBindGrid, which builds a filter, asks the shared list builder for the grid markup and row
 * total, and hands the total back to the pager.
 */
using System;
using System.Web.UI;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.QuesNaire
{
    /// <summary>
    /// 问卷调查试题管理页
    /// </summary>
    public partial class Questionnaire_QueList : PageBase
    {
        /// <summary>
        /// Passed as the list key to GetListHTML; the rendered markup lands in TableHtml for the
        /// page to output.
        /// </summary>
        public string TableTitle = "PRINOVIO_QueNaiQuestion_List";
        public string TableHtml = string.Empty;

        protected override void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(this.PageControl1_pageHandler);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["examId"]);
        }

        /// <summary>
        /// 绑定试题列表
        /// </summary>
        /// <param name="examId"></param>
        private void DataBindGrid(string examId)
        {
            string whereInfoSql = string.Empty;
            if (!string.IsNullOrEmpty(examId))
                whereInfoSql = string.Format(" AND [PRINOVIO_ExaminationPaper].[Examination_EpId] = '{0}'", examId.Replace("'", "''"));
            int total = 0;
            string strColumns = string.Empty; string _ids = string.Empty;
            WinForms dal = new WinForms();
            TableHtml = dal.GetListHTML(TableTitle, whereInfoSql, PageControl1.PageIndex, PageControl1.PageSize, out strColumns, out _ids, out total, false);
            PageControl1.RecordCount = Convert.ToInt32(total);
        }
    }
}
