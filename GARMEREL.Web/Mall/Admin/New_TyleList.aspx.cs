/*
 * Builds HTML table rows for a tree of course types from GetNewType on the first load and leaves
 * them in TableTree_CoursewareType. Top-level rows are those with T_FID '0', and each row is
 * followed by its children, found recursively by matching T_FID to the row's T_ID.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;

using RM.Common.DotNetUI;
using System.Text;
using RM.Common.DotNetCode;
namespace GARMEREL.Web.Mall.Admin
{
    public class New_TyleList : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;

        Mall_DAL dal = new Mall_DAL();
        public StringBuilder TableTree_CoursewareType = new StringBuilder();//表格树
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the build, leaving the builder empty.
            if (!IsPostBack)
            {
                GetTreeTable();
            }
        }

        private void GetTreeTable()
        {
            var allTyle = dal.GetNewType();//获取课件类型
            DataTable dtMenu = new DataTable();
            if (allTyle != null)
            {
                dtMenu = allTyle.Tables[0];
            }
            DataView myDate = new DataView(dtMenu);
            // Roots get ids node-0, node-1 and so on, in the order of the view.
            myDate.RowFilter = " T_FID = '0'";
            int i = 0;
            //双循环遍历构造菜单
            foreach (DataRowView dr in myDate)
            {//生成表格树的方法
                string NODE = "node-" + i.ToString();//节点编号
                TableTree_CoursewareType.Append("<tr id='" + NODE + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + dr["T_TypeName"].ToString() + "</span></td>");
                // The hidden cell carries the type id in each row.
                TableTree_CoursewareType.Append("<td style='display:none'>" + dr["T_ID"].ToString() + "</td>");
                TableTree_CoursewareType.Append("</tr>");
                TableTree_CoursewareType.Append(GetTableTreeNode(dr["T_ID"].ToString(), dtMenu, NODE));
                i++;
            }
        }
        //根据点击获得方法，把表格打印成树。
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            StringBuilder menu = new StringBuilder();
            DataView myDate = new DataView(dtMenu);
            // A child of node-0 gets id node-0-1, node-0-2 and class child-of-node-0, and its own
            // children continue as node-0-1-1; numbering under a parent starts at 1 while roots
            // start at 0.
            myDate.RowFilter = "T_FID = '" + parentID + "'";
            int i = 1;
            // Recursion stops only at nodes without children, so the T_FID links must form a tree.
            foreach (DataRowView dr in myDate)
            {
                string NODE = parentTRID + "-" + i.ToString();
                menu.Append("<tr id='" + NODE + "'" + " class='child-of-" + parentTRID + "'>");
                menu.Append("<td style='padding-left:20px;'><span class=\"folder\">" + dr["T_TypeName"].ToString() + "</span></td>");
                menu.Append("<td style='display:none'>" + dr["T_ID"].ToString() + "</td>");
                menu.Append("</tr>");
                menu.Append(GetTableTreeNode(dr["T_ID"].ToString(), dtMenu, NODE));
                i++;
            }
            return menu.ToString();
        }
    }
}
