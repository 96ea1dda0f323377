/*
 * Returns the courseware-type hierarchy as HTML table rows drawn as an indented tree.
 * ProcessRequest reads typechildId, then GetTreeTable loads every type once and writes a row for
 * each root. Recursion through GetTableTreeNode writes each root's descendants right under it. Row
 * ids record the path, so the third child of the first root is node-0-3, and each child row gets
 * the class child-of- followed by its parent's row id.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Data;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Template.default_dx
{
    public class GetType : IHttpHandler
    {

        /// <summary>
        /// Filled by GetTreeTable and written out by ProcessRequest.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        ADOTKS_CoursewareType bll = new ADOTKS_CoursewareType();
        StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// Stays null if the request has no such value, so no row is highlighted.
        /// </summary>
        string typechildId = "";


        public void ProcessRequest(HttpContext context)
        {
            typechildId = context.Request["typechildId"];
            GetTreeTable();
            context.Response.Write(TableTree_CoursewareType.ToString());
            // Ends the response straight after the rows, so nothing else is sent.
            context.Response.End();
        }

        /// <summary>
        /// 课程分类
        /// </summary>
        private void GetTreeTable()
        {
            DataTable dtRoot = bll.GetAllTable();
            DataView dvRoot = new DataView(dtRoot);
            // Roots are counted from 0 here, while children are counted from 1 in
            // GetTableTreeNode.
            dvRoot.RowFilter = " CoursewareType_ParentId = '0'";
            int i = 0;
            string noderId;
            foreach (DataRowView DRV in dvRoot)
            {
                noderId = "node-" + i.ToString();
                TableTree_CoursewareType.Append("<tr id='" + noderId + "'>");

                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span onclick=\"GetClickPrant('" + JsArg(DRV["CoursewareType_CtId"].ToString()) + "')\" class=\"folder\">" + HttpUtility.HtmlEncode(DRV["CoursewareType_CtName"].ToString()) + "</span></td>");
                TableTree_CoursewareType.Append("</tr>");

                // Passes the root's type id as the parent filter and its row id as the prefix for
                // its children's row ids.
                TableTree_CoursewareType.Append(GetTableTreeNode(DRV["CoursewareType_CtId"].ToString(), dtRoot, noderId));
                i++;
            }
        }

        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            StringBuilder str = new StringBuilder();
            // Each call makes a new view over the same table, so the data is loaded only once;
            // recursion stops at a type with no children.
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            int i = 1;
            foreach (DataRowView DRV in dv)
            {
                //子节点的id在父节点的ID后面用-再加入i来标识,是唯一的。
                string nodeId = parentTRID + "-" + i.ToString();
                str.Append("<tr id='" + nodeId + "' class='child-of-" + parentTRID + "'>");

                //找到父节点的好子结点，调用js方法改变样式。
                if (DRV["CoursewareType_CtId"].ToString() == typechildId)
                {
                    // Same markup as the else branch except for the red colour.
                    str.Append("<td style='padding-left:20px;'><span style=\"color:red;\" onclick=\"GetClickchildId('" + JsArg(parentID) + "','" + JsArg(DRV["CoursewareType_CtId"].ToString()) + "')\" class=\"folder\">" + HttpUtility.HtmlEncode(DRV["CoursewareType_CtName"].ToString()) + "</span></td>");
                }
                else
                {
                    str.Append("<td style='padding-left:20px;'><span onclick=\"GetClickchildId('" + JsArg(parentID) + "','" + JsArg(DRV["CoursewareType_CtId"].ToString()) + "')\" class=\"folder\">" + HttpUtility.HtmlEncode(DRV["CoursewareType_CtName"].ToString()) + "</span></td>");
                }

                str.Append("</tr>");
                //递归找子节点
                str.Append(GetTableTreeNode(DRV["CoursewareType_CtId"].ToString(), dtMenu, nodeId));
                i++;
            }
            return str.ToString();
        }

        private static string JsArg(string value)
        {
            // JavaScript-escapes the value for the single-quoted script string, then
            // attribute-encodes it for the double-quoted onclick attribute.
            return HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(value));
        }

        public bool IsReusable
        {
            get
            {
                // Not reusable, so each request gets a new instance with empty builders.
                return false;
            }
        }
    }
}
