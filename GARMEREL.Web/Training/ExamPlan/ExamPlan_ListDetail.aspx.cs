/*
 * Lists the records tied to one exam plan. The pager's page event loads the plan named by the epid
 * request value and turns its comma-separated ExamPlan_ExamId into a quoted SQL IN list matched
 * against Examination_EpId. WinForms.GetListHTML then renders the pager's current page of the
 * GetPlanExam list into TableHtml. Binding happens only through that event, which Page_Load hooks
 * on every request.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetJson;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_ListDetail : System.Web.UI.Page
    {
        /// <summary>
        /// List name given to GetListHTML as its first argument on every bind.
        /// </summary>
        public string TableTitle = "GetPlanExam";
        public string TableHtml = string.Empty;
        public string epid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new System.EventHandler(this.PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, System.EventArgs e)
        {
            this.DataBindGrid();
        }
        private void DataBindGrid()
        {
            //考试计划的key
            epid = Request["epid"];
            ADOTKS_ExamPlan adoep = new ADOTKS_ExamPlan();
            var model = adoep.GetByKey(epid);
            string[] exlist = model.ExamPlan_ExamId.Split(',');
            string id = "";
            // Each element is wrapped in quotes with inner quotes doubled, and only the last gets
            // no trailing comma: "a,b" becomes 'a','b', and an empty ExamPlan_ExamId becomes ''.
            for (int i = 0; i < exlist.Length; i++)
            {
                if ((i + 1) == exlist.Length)
                {
                    id += "'" + exlist[i].Replace("'", "''") + "'";
                }
                else
                {
                    id += "'" + exlist[i].Replace("'", "''") + "',";
                }
            }
            int totalRows = 0; string CurrentFields = string.Empty; string Heads = string.Empty;
            //通过考试ID来得到考试的列表
            StringBuilder strWhere = new StringBuilder("");
            strWhere.Append(" and Examination_EpId in(" + id + ")");
            WinForms getwinform = new WinForms();
            TableHtml = getwinform.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out CurrentFields, out Heads, out totalRows, false);
            // The pager sizes itself from the total that GetListHTML returned through totalRows.
            this.PageControl1.RecordCount = System.Convert.ToInt32(totalRows);
        }

    }
}
