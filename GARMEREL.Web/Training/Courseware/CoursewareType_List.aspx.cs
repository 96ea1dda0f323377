/*
 * Renders the courseware-type hierarchy as table rows for a tree table, on the first request only.
 * GetTreeTable loads all types once and takes the roots whose parent id is '0'. For each root it
 * writes a row, then calls GetTableTreeNode, which writes the descendants recursively from the
 * same DataTable. Row ids encode the path (node-0, node-0-1, node-0-1-2), and each child row
 * carries a child-of class naming its parent's row id, which ties the rows together. Each row
 * shows the name, a hidden id, a count from GetCourCount, the stored questions count and a sort
 * code.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class CoursewareType_List : GARMEREL.Web.App_Code.PageBase
    {
        /// <summary>
        ///课程类型数据处理对象 
        /// </summary>
        ADOTKS_CoursewareType bll = new ADOTKS_CoursewareType();

        /// <summary>
        /// 课程类型table
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                GetTreeTable();
              
            }


        }
        /// <summary>
        /// 课程类型树形菜单
        /// </summary>
        private void GetTreeTable()
        {
            // One load of the whole table serves every level of the recursion; only the per-row
            // counts go back to bll.
            DataTable dtMenu = bll.GetAllTable();

            System.Data.DataView dvMenu = new DataView(dtMenu);
            dvMenu.RowFilter = " CoursewareType_ParentId = '0'";

            // Root rows are numbered from 0, while children in GetTableTreeNode are numbered from
            // 1.
            int num = 0;
            foreach (System.Data.DataRowView drvMenu in dvMenu)
            {
                string parentTRID = "node-" + num.ToString();

                TableTree_CoursewareType.Append("<tr id='" + parentTRID + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(drvMenu["CoursewareType_CtName"].ToString()) + "</span></td>");
                TableTree_CoursewareType.Append("<td style='display:none'>" + drvMenu["CoursewareType_CtId"].ToString() + "</td>");
                TableTree_CoursewareType.AppendFormat("<td style=\"padding-left:20px;\">{0}</td>", bll.GetCourCount(drvMenu["CoursewareType_CtId"].ToString()));
                TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + drvMenu["CoursewareType_QuestionsCount"].ToString() + "</td>");
                //父节点
                string sort = string.IsNullOrEmpty(drvMenu["CoursewareType_SortCode"].ToString()) ? "0" : drvMenu["CoursewareType_SortCode"].ToString();


                TableTree_CoursewareType.Append("<td  style=\"padding-left:20px;\">"+sort+"</td>");
                TableTree_CoursewareType.Append("</tr>");

                // Child rows are appended right after their parent's row, giving depth-first
                // order.
                TableTree_CoursewareType.Append(GetTableTreeNode(drvMenu["CoursewareType_CtId"].ToString(), dtMenu, parentTRID, sort));
                num += 1;
            }


        }


        /// <summary>
        /// 课程类型树形节点
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <param name="parentTRID"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID, string sort)
        {
            StringBuilder sbNode = new StringBuilder();
            System.Data.DataView dvMenu = new DataView(dtMenu);
            // Picks the rows whose parent is parentID; a leaf yields no rows, which ends the
            // recursion.
            dvMenu.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";

            int num = 1;
            foreach (System.Data.DataRowView drvMenu in dvMenu)
            {
                // For example, the second child of node-0 gets the id node-0-2 and the class
                // child-of-node-0.
                string childTRID = parentTRID + "-" + num.ToString();


                sbNode.Append("<tr id='" + childTRID + "' class='child-of-" + parentTRID + "'>");
                sbNode.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(drvMenu["CoursewareType_CtName"].ToString()) + "</span></td>");
                sbNode.Append("<td style='display:none'>" + drvMenu["CoursewareType_CtId"].ToString() + "</td>");
                sbNode.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", bll.GetCourCount(drvMenu["CoursewareType_CtId"].ToString()));
                sbNode.Append("<td style=\"padding-left:20px;\">" + drvMenu["CoursewareType_QuestionsCount"].ToString() + "</td>");
                string sortcode = string.IsNullOrEmpty(drvMenu["CoursewareType_SortCode"].ToString()) ? "0" : drvMenu["CoursewareType_SortCode"].ToString();
                // Only the direct parent's code is shown as a prefix, not the whole chain: with
                // root 3, child 1 and grandchild 5, the child shows 3 - 1 and the grandchild shows
                // 1 - 5.
                sbNode.AppendFormat("<td  style=\"padding-left:20px;\">{0} - {1}</td>",sort, sortcode);

					sbNode.Append("</tr>");

                    // The child's row id and own sort code become the parent values for the next
                    // level down.
                    sbNode.Append(GetTableTreeNode(drvMenu["CoursewareType_CtId"].ToString(), dtMenu, childTRID, sortcode));
                num += 1;
            }
            return sbNode.ToString();

        }



}
}
