/*
 * Builds the courseware type list as nested HTML lists for the page to render, from one table of
 * all types. Root entries are the rows whose parent id is '0', and each entry's children are found
 * by recursively filtering the same table on that entry's id. The HTML is built only on the first
 * request, not on postbacks.
 */
using RM.Common.DotNetConfig;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Courseware_CourType : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the generated list items; it starts empty on each request and stays empty on a
        /// postback.
        /// </summary>
        public System.Text.StringBuilder strHtml = new System.Text.StringBuilder();
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitInfo();
            }
        }

        #region 加载类型列表
        /// <summary>
        /// 加载类型列表
        /// </summary>
        public void InitInfo()
        {
            DataTable dtNode = user_idao.GetAllTable();
            // When the table has no rows, a single item shows the localized Null text in red
            // instead of a tree.
            if (RM.Common.DotNetData.DataTableHelper.IsExistRows(dtNode))
            {
                DataView dvNode = new DataView(dtNode);
                dvNode.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView drvNode in dvNode)
                {
                    strHtml.Append("<li>");
                    // Names are HTML-encoded, while the id goes unencoded into a hidden span
                    // beside the name.
                    strHtml.Append("<div>" + HttpUtility.HtmlEncode(drvNode["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + drvNode["CoursewareType_CtId"].ToString() + "</span></div>");
                    strHtml.Append(GetTreeNode(drvNode["CoursewareType_CtId"].ToString(), dtNode));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Null","")+ "</span></div>");
                strHtml.Append("</li>");
            }
        }

        #region 递归实现无限极分类
        /// <summary>
        /// 扩展方法实现无限极分类
        /// </summary>
        /// <param name="parentID">父ID</param>
        /// <param name="dtNode">数据表</param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            System.Text.StringBuilder strTree = new System.Text.StringBuilder();
            DataView dvNode = new DataView(dtNode);
            // Each call scans the whole table through a new DataView, so depth is bounded only by
            // the data; a parent chain that loops back on itself would recurse without end.
            dvNode.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            // Leaf nodes return an empty string, so no empty ul is written.
            if (dvNode.Count > 0)
            {
                strTree.Append("<ul>");
                foreach (DataRowView drvNode in dvNode)
                {
                    strTree.Append("<li>");
                    strTree.Append("<div>" + HttpUtility.HtmlEncode(drvNode["CoursewareType_CtName"].ToString()));
                    strTree.Append("<span style='display:none'>" + drvNode["CoursewareType_CtId"].ToString() + "</span></div>");
                    strTree.Append(GetTreeNode(drvNode["CoursewareType_CtId"].ToString(), dtNode));
                    strTree.Append("</li>");
                }
                strTree.Append("</ul>");
            }
            return strTree.ToString();
        }
        #endregion
        #endregion
    }
}
