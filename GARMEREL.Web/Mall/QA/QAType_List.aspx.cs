/*
 * Builds the rows of a collapsible table of question-and-answer types, nested by parent id, into
 * the public QAType builder on the first load of the page. GetTreeTable reads all types once and
 * emits the top-level rows, those whose parent id is "0". For each row it calls GetTableTreeNode,
 * which filters the same table for children and recurses. Row ids and "child-of-" classes link
 * each child row to its parent row.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Mall.QA
{
    public class QAType_List : GARMEREL.Web.App_Code.PageBase {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;

        /// <summary>
        /// 问题类型
        /// </summary>
        public StringBuilder QAType = new StringBuilder();

        /// <summary>
        /// Data access object for the question-and-answer type table, used by GetTreeTable to load
        /// every row at once.
        /// </summary>
        CalroTra.Dal.ADOTKS_QAType bll = new CalroTra.Dal.ADOTKS_QAType();
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
            // On postback the tree is not rebuilt, so QAType stays empty.
            if (!IsPostBack) {
                GetTreeTable();
            }
        }

        /// <summary>
        /// 获取树形列表
        /// </summary>
        private void GetTreeTable() {
            System.Data.DataTable dt = bll.DataTableGetAll();

            System.Data.DataView dv = new System.Data.DataView(dt);
            dv.RowFilter = " QAType_PrantId = '0'";
            int i = 0;
            foreach (System.Data.DataRowView drv in dv) {
                // Top-level rows are numbered from 0: "node-0", "node-1" and so on; their children
                // extend these ids.
                string TRID = "node-" + i.ToString();
                QAType.Append("<tr id='" + TRID + "'>");
                QAType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + System.Web.HttpUtility.HtmlEncode(drv["QAType_Name"].ToString()) + "</span></td>");
                QAType.Append("<td style='display:none'>" + drv["QAType_Id"].ToString() + "</td>");
                // An empty sort order is shown as "0".
                string Order = string.IsNullOrEmpty(drv["QAType_Order"].ToString()) ? "0" : drv["QAType_Order"].ToString();
                QAType.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", Order);
                QAType.Append("</tr>");
                QAType.Append(GetTableTreeNode(drv["QAType_Id"].ToString(),   dt, TRID, Order));
                i++;
            }
        }

        /// <summary>
        /// 树形展开
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID,   DataTable dtMenu, string parentTRID, string sort) {

            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            // parentID is placed inside quotes in the filter because the parent id column is
            // compared as text.
            dv.RowFilter = "QAType_PrantId = '" + parentID + "'";
            int i = 1;
            foreach (DataRowView drv in dv) {

                // Children are numbered from 1 under their parent, so the second child of "node-0"
                // gets "node-0-2" and the class "child-of-node-0".
                string TRID = parentTRID + "-" + i.ToString();
                sb.Append("<tr id='" + TRID + "' class='child-of-" + parentTRID + "'>");
                sb.Append("<td style='padding-left:20px;'><span class=\"folder\">" + System.Web.HttpUtility.HtmlEncode(drv["QAType_Name"].ToString()) + "</span></td>");
                sb.Append("<td style='display:none'>" + drv["QAType_Id"].ToString() + "</td>");
                string Order = string.IsNullOrEmpty(drv["QAType_Order"].ToString()) ? "0" : drv["QAType_Order"].ToString();
                // A child shows its parent's order and its own, e.g. "3 - 2". The recursion passes
                // only the child's own order down, so a grandchild with order 5 shows "2 - 5", not
                // "3 - 2 - 5".
                sb.AppendFormat("<td  style=\"padding-left:20px;\">{0} - {1}</td>", sort, Order);
                sb.Append("</tr>");
                // Recursion stops when no row has this id as its parent; the data must not contain
                // a cycle of parent ids.
                sb.Append(GetTableTreeNode(drv["QAType_Id"].ToString(),   dtMenu, TRID, Order));
                i++;
            }
            return sb.ToString();
        }
    }
}
