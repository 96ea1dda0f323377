/*
 * Renders one page of the Questionnaire_List grid as HTML for the markup, and keeps the pager's
 * record count in step with the data it returns.
 */
using System;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class Questionnaire_List : PageBase
    {
        public string TableTitle = "Questionnaire_List";

        //用于初始化表格表头自定义显示列数据
        //第一列必须是键列
        public string TableHtml = string.Empty;

     
        protected void Page_Load(object sender, EventArgs e)
        {
            DataBindGrid();


            // The grid is built on every load, and built again through this handler whenever the
            // pager raises pageHandler, so that build reads the pager's new PageIndex.
            this.PageControl1.pageHandler += PageControl1_pageHandler;
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }


        /// <summary>
        /// 初始化表格数据
        /// </summary>
        private void DataBindGrid()
        {
            int temp;
            string temp1;
            string temp2;

            GARMEREL.Busines.DAL.WinForms BLL = new GARMEREL.Busines.DAL.WinForms();
            TableHtml = BLL.GetListHTML(TableTitle, string.Empty, this.PageControl1.PageIndex, this.PageControl1.PageSize, out temp1, out temp2, out temp, false);
            this.PageControl1.RecordCount = Convert.ToInt32(temp);
        }

    }
}
