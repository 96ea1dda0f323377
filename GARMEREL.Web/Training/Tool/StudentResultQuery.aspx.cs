/*
 * Searches tool-exam results in a paged grid, filtered by exam type and by class. On the first
 * load it fills the class and type dropdowns. On every request it hooks the pager, whose handler
 * reads eK and cK from the request, builds the filter, and lets the shared list builder render
 * TableHtml and return the total.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Tool
{
    public partial class StudentResultQuery : Web.App_Code.PageBase
    {
        public string TableTitle = "PRINOVIO_ToolResultList";

        public string TableHtml = string.Empty;

        protected override void Page_Load(object sender, EventArgs e)
        {
            // Hooked before the first-load check, so paging works on postbacks too.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            if (!IsPostBack)
            {
                //绑定年级
                BindClassInfoData();
                //绑定ExamType
                BindTypeData();
            }
        }

        /// <summary>
        /// 绑定班级信息
        /// </summary>
        private void BindClassInfoData()
        {
            string[] classNames = ADOTKS_ToolResuSou.GetClassList();
            // A null list gives one placeholder item with an empty value. An empty array instead
            // gives only the "all" item.
            if (classNames == null)
            {
                this.ddl_byClass.Items.Add(new ListItem("没有数据", ""));
            }
            else
            {
                // The "all" entry has an empty value, so choosing it adds no class filter.
                this.ddl_byClass.Items.Add(new ListItem("全部", ""));
                foreach (string item in classNames)
                {
                    this.ddl_byClass.Items.Add(new ListItem(item, item));
                }

            }
        }

        /// <summary>
        /// 绑定类型
        /// </summary>
        private void BindTypeData()
        {
            // Exam types are listed newest first and bound by name, with the id as value and an
            // "all" entry placed first.
            StringBuilder strSql = new StringBuilder("SELECT  ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode ORDER BY ToolExamCode_Date DESC");

            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, "", "", 300);
            ControlBindHelper.BindDropDownList(dt, this.ddl_resultType, "ToolExamCode_Name", "ToolExamCode_Id", "全部");
        }

        private void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["eK"], Request["cK"]);
        }

        private void DataBindGrid(string examId, string referencePoint)
        {
            StringBuilder strWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(examId))
                strWhere.AppendFormat(" AND ToolResuSou_ExamCode_Id = '{0}' ", examId.Replace("'", "''"));
            if (!string.IsNullOrEmpty(referencePoint))
            {
                strWhere.AppendFormat(" AND [PRINOVIO_ToolResuSou].ToolResuSou_Class = '{0}' ", referencePoint.Replace("'", "''"));
            }
            int total = 0;
            string strColumns = string.Empty; string _ids = string.Empty;
            WinForms dal = new WinForms();
            TableHtml = dal.GetListHTML(TableTitle, strWhere.ToString(),
                PageControl1.PageIndex, PageControl1.PageSize,
                out strColumns, out _ids, out total, false);
            PageControl1.RecordCount = Convert.ToInt32(total);
        }

    }
}
