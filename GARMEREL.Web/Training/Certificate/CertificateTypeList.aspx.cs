/*
 * Renders every certificate type as table rows for a tree-table view, exposed to the markup
 * through the public TableTree_CoursewareType builder. Top-level types get the row ids node-0,
 * node-1 and so on. GetTableTreeNode recurses through the children, giving each row an id that
 * extends its parent's id and a child-of-<parent id> class, so nesting lives in ids and classes
 * rather than in HTML structure. Each row shows the type's name, a hidden id cell and its count.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using CalroTra.Dal;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Certificate
{
    public partial class CertificateTypeList : PageBase
    {
        /// <summary>
        /// Built only on the first load, so it stays empty on postbacks.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetTreeTable();
            }
        }
        #region 生成证书类型树形列表
        /// <summary>
        /// 生成证书类型树形列表
        /// </summary>
        private void GetTreeTable()
        {
            DataTable dt = ADOTKS_CertificateType.GetAllCertificateType();
            DataView dv = new DataView(dt);
            // Root types are those whose parent id is '0'.
            dv.RowFilter = " CertificateType_ParentId = '0'";
            int i = 0;
            string trid = "";
            foreach (DataRowView item in dv)
            {
                // Root row ids use a zero-based index, so the first root is node-0.
                trid = "node-" + i.ToString();
                TableTree_CoursewareType.Append("<tr id='" + trid + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + item["CertificateType_Name"].ToString() + "</span></td>");
                TableTree_CoursewareType.Append("<td style='display:none'>" + item["CertificateType_Id"].ToString() + "</td>");
                TableTree_CoursewareType.AppendFormat("<td style=\"padding-left:20px;\">{0}</td>", item["CertificateType_Count"]);
                TableTree_CoursewareType.Append("</tr>");
                TableTree_CoursewareType.Append(GetTableTreeNode(item["CertificateType_Id"].ToString(), dt, trid));
                i++;
            }
        }
        /// <summary>
        /// 树形菜单节点拼接
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <param name="parentTRID"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            StringBuilder html = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CertificateType_ParentId = '" + parentID + "'";
            // Child indices start at 1, so the second child of node-0 is node-0-2 and its first
            // child is node-0-2-1.
            int i = 1;
            string newid = "";
            foreach (DataRowView item in dv)
            {
                newid = parentTRID + "-" + i;
                html.Append("<tr id='" + newid + "' class='child-of-" + parentTRID + "'>");
                html.Append("<td style='padding-left:20px;'><span class=\"folder\">" + item["CertificateType_Name"].ToString() + "</span></td>");
                html.Append("<td style='display:none'>" + item["CertificateType_Id"].ToString() + "</td>");
                html.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", item["CertificateType_Count"]);
                html.Append("</tr>");
                // Recursion stops at types that have no children, because their filtered view is
                // empty and nothing is appended.
                html.Append(GetTableTreeNode(item["CertificateType_Id"].ToString(), dtMenu, newid));
                i++;
            }
            return html.ToString();
        }
        #endregion
    }
}
