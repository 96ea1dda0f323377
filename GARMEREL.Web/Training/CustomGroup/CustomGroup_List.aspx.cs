/*
 * Renders the custom-group list as nested HTML table rows, built only on the first request. Role
 * type "1" sees every group tree starting from groups whose CGFID is '0'. Any other role sees, as
 * top-level rows, the groups whose CustomGroup_Organize text contains one of its user-group, role
 * or organization IDs or its own user ID. Each top-level row is followed at once by its
 * descendants from GetTableTreeNode, and all rows end up in TableTree_CoursewareType. Row ids
 * encode the path (node-0, node-0-1, node-0-1-2), and each child row carries class
 * child-of-<parent row id>.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using System.Data;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class CustomGroup_List : PageBase
    {
        /// <summary>
        /// Source of the whole custom-group table, which both branches filter in memory.
        /// </summary>
        ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        /// <summary>
        /// Collects every generated row; on postbacks nothing is appended, so it stays empty.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first GET; postbacks skip the query entirely.
            if (!IsPostBack)
            {
                GetTreeTable();
            }
        }

        /// <summary>
        /// 获取数据集合
        /// </summary>
        private void GetTreeTable()
        {
            // The current user's id, bound below as @UserID.
            string user = RequestSession.GetSessionUser().UserId.ToString();
            DataTable roUserTable = new DataTable();
            // Loaded once and reused for the top-level filtering and every level of recursion.
            DataTable mydatatable = adoPrinovioType.GetAllTable();
            // Roles other than "1" only see groups tied to their memberships.
            if (RequestSession.GetSessionUser().RoleType.ToString() != "1")
            {
                StringBuilder stb = new StringBuilder();
                // UNION yields one distinct column holding every user-group, role and organization
                // id linked to the user, plus the user id itself.
                stb.Append(@"select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID
union
select Roles_ID from Base_UserRole where user_id =@UserID
union
select Organization_ID from Base_StaffOrganize where user_id =@UserID
union 
select @UserID ");
                SqlParam[] arrParam = new SqlParam[]{
                   new SqlParam("@UserID",user)
                 };
                DataSet userds = DataFactory.SqlDataBase().GetDataSetBySQL(stb, arrParam);
                if (userds != null && userds.Tables.Count > 0)
                {
                    // Shared across all membership ids, so top-level ids stay unique: two matches
                    // for the first id give node-0 and node-1, and a match for the next gives
                    // node-2.
                    int count = 0;
                    roUserTable = userds.Tables[0];
                    foreach (DataRow row1 in roUserTable.Rows)
                    {
                        DataView dv = new DataView(mydatatable);
                        // A LIKE '%id%' substring test, so a group whose organize text holds two
                        // of the user's ids is matched once per id, and a group at any depth can
                        // appear as a top-level row.
                        dv.RowFilter = " CustomGroup_Organize like '%" + row1[0].ToString() + "%'";
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView row in dv)
                            {
                                string treeID = "node-" + count.ToString();
                                TableTree_CoursewareType.Append("<tr id='" + treeID + "'>");
                                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(row["CGName"].ToString()) + "</span></td>");
                                TableTree_CoursewareType.Append("<td style='display:none'>" + row["CGID"].ToString() + "</td>");
                                TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CGDescr"].ToString() + "</td>");
                                TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Count"].ToString() + "</td>");
                                TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Organize"].ToString() + "</td>");
                                TableTree_CoursewareType.Append("</tr>");
                                // Children are appended right after their parent so the rows keep
                                // tree order.
                                TableTree_CoursewareType.Append(GetTableTreeNode(row["CGID"].ToString(), mydatatable, treeID, ""));
                                count++;
                            }
                        }
                    }
                }
            }
            else
            {
                DataView dv = new DataView(mydatatable);
                // Only root groups start a tree; every other group is reached through the
                // recursion.
                dv.RowFilter = " CGFID = '0'";
                int count = 0;
                foreach (DataRowView row in dv)
                {
                    string treeID = "node-" + count.ToString();
                    TableTree_CoursewareType.Append("<tr id='" + treeID + "'>");
                    TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(row["CGName"].ToString()) + "</span></td>");
                    TableTree_CoursewareType.Append("<td style='display:none'>" + row["CGID"].ToString() + "</td>");
                    TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CGDescr"].ToString() + "</td>");
                    TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Count"].ToString() + "</td>");
                    TableTree_CoursewareType.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Organize"].ToString() + "</td>");
                    TableTree_CoursewareType.Append("</tr>");
                    TableTree_CoursewareType.Append(GetTableTreeNode(row["CGID"].ToString(), mydatatable, treeID, ""));
                    count++;
                }
            }
        }


        /// <summary>
        /// 获取递归表格数据
        /// </summary>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID, string sort)
        {
            // Returns the rows for all descendants of parentID depth-first, or an empty string
            // when it has none. Each child gets id parentTRID-n and class child-of-parentTRID, and
            // its own subtree follows it. The recursion ends only if the CGFID links contain no
            // cycle.
            StringBuilder stringBuilder = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CGFID = '" + parentID + "'";
            // Children count from 1 while top-level rows count from 0, so node-0's children are
            // node-0-1, node-0-2 and so on.
            int count = 1;
            foreach (DataRowView row in dv)
            {
                string thisTreeID = parentTRID + "-" + count.ToString();
                stringBuilder.Append("<tr id='" + thisTreeID + "' class='child-of-" + parentTRID + "'>");
                stringBuilder.Append("<td style='padding-left:20px;'><span class=\"folder\">" + HttpUtility.HtmlEncode(row["CGName"].ToString()) + "</span></td>");
                stringBuilder.Append("<td style='display:none'>" + row["CGID"].ToString() + "</td>");
                stringBuilder.Append("<td  style=\"padding-left:20px;\">" + row["CGDescr"].ToString() + "</td>");
                stringBuilder.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Count"].ToString() + "</td>");
                stringBuilder.Append("<td style=\"padding-left:20px;\">" + row["CustomGroup_Organize"].ToString() + "</td>");
                stringBuilder.Append("</tr>");
                //递归下一层
                stringBuilder.Append(GetTableTreeNode(row["CGID"].ToString(), dtMenu, thisTreeID, ""));
                count++;
            }
            return stringBuilder.ToString();

        }
    }
}
