/*
 * Builds an HTML table of users who have not logged in since a chosen time, filtered by name,
 * organization and role, and exposes it through the public TableHtml builder. Page_Load subscribes
 * to the paging control's event. That handler fills the two dropdowns on the first request and
 * then calls DataBindGrid, which composes a SQL where fragment from the form inputs and the
 * session user's role type. DataBindGrid then fetches one page or every row from GetUserMaxLog and
 * appends one table row per user. GetRole and GetOrg each append one cell inside that row loop, so
 * their call order fixes the column order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StuLongTermUnknown : System.Web.UI.Page
    {
        /// <summary>
        /// Shared row markup: DataBindGrid, GetRole and GetOrg all append into this one builder for
        /// the current page instance.
        /// </summary>
        public StringBuilder TableHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is bound only through the paging control's event, so the handler is
            // attached on every request, postbacks included.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        /// <summary>
        /// 分页控件
        /// </summary>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            // Dropdown items are added only on the first request, while the grid is rebound on
            // every paging event.
            if (!IsPostBack)
            {
                bindorg();
                bingrole();
            }
            DataBindGrid();
        }
        public void bindorg()
        {
            // Role types "4" and "2" see only organizations the session user is linked to in
            // Base_StaffOrganize; others, or no session user, get the unfiltered list.
            Mall_DAL dal = new Mall_DAL();
            string sql = "";
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "4" || RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sql += "  AND Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ) ";
                }
            }
            DataTable dtmenu = dal.GetOrganizeList(sql);
            // The "0" value is the sentinel DataBindGrid reads as "no organization filter".
            orgid.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("plaese_sel"), "0"));
            foreach (DataRow row in dtmenu.Rows)
            {
                orgid.Items.Add(new ListItem(row["Organization_Name"] + "", row["Organization_ID"] + ""));
            }
        }
        /// <summary>
        /// 绑定下拉角色
        /// </summary>
        public void bingrole()
        {
            // Same sentinel pattern as bindorg, but the role list is not narrowed by the session
            // user's role type.
            IRM_System_IDAO ISysDAO = new RM_System_Dal();
            DataTable dtRole = ISysDAO.InitRoleList();
            roleid.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("plaese_sel"), "0"));
            foreach (DataRow row in dtRole.Rows)
            {
                roleid.Items.Add(new ListItem(row["Roles_Name"] + "", row["Roles_ID"] + ""));
            }
        }

        /// <summary>
        /// 从数据库中查询数据
        /// </summary>
        private void DataBindGrid(int isall = 0)
        {
            TableHtml.Clear(); // 分页控件加载时已绑定过一次, 按钮事件再绑定时不重复
            // Passed to GetRole and GetOrg for the per-user lookups made inside the row loop.
            Mall_DAL dal = new Mall_DAL();
            int totalCount = 0;
            string where = "";
            string sortExpression = "";

            // Keeps only users with no login log entry between the entered value and now; e.g. a
            // date 30 days back leaves users whose last login, if any, is older. DateTime.Now is
            // rendered with the server culture.
            if (!string.IsNullOrEmpty(day.Value))
            {
                where += " and User_Account not in(select User_Account from Base_SysLoginlog where SYS_LOGINLOG_TIME between '" + day.Value.Trim().Replace("'", "''") + "' and '" + DateTime.Now + "')";
            }
            if (!string.IsNullOrEmpty(name.Value))
            {
                where += " and User_Name like N'%" + name.Value.Replace("'", "''") + "%'";
            }
            // All conditions are joined with AND, so each selected filter narrows the result
            // further.
            if (orgid.Value != "0")
            {
                where += " and User_ID in (select User_ID from Base_StaffOrganize where Organization_ID='" + orgid.Value.Replace("'", "''") + "')";
            }
            if (RequestSession.GetSessionUser() != null)
            {
                // Limits rows to users who share at least one organization with the session user,
                // matching the scoping in bindorg.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "4" || RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    where += "  AND User_ID IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='"
                        + RequestSession.GetSessionUser().UserId + "' )) ";
                }
            }
            if (roleid.Value != "0")
            {
                where += " and User_ID in (select User_ID from  Base_UserRole where Roles_ID='" + roleid.Value.Replace("'", "''") + "')";
            }
            DataTable dt = new DataTable();
            // isall 1 loads every matching row and hides the pager; otherwise PageIndex and
            // PageSize select one page, and totalCount, set by ref, feeds the pager's RecordCount.
            if (isall == 1)
            {
                dt = new ADOBase_UserInfo().GetUserMaxLog(where, sortExpression);
                PageControl1.Visible = false;
            }
            else
            {
                dt = new ADOBase_UserInfo().GetUserMaxLog(where, sortExpression, PageControl1.PageIndex, PageControl1.PageSize, ref totalCount);
                PageControl1.RecordCount = totalCount;
                PageControl1.Visible = true;
            }
            if (dt != null)
            {
                // Cells per row are code, name, email, phone, roles, organizations, created date,
                // last login and idle days, in append order.
                foreach (DataRow sdr in dt.Rows)
                {
                    TableHtml.Append("<tr>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(sdr["User_Code"] + "") + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(sdr["User_Name"] + "") + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(sdr["Email"] + "") + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(sdr["Phone"] + "") + "</td>");
                    GetRole(dal, sdr);
                    GetOrg(dal, sdr);
                    // Adding "" turns DBNull into an empty string, so this test catches null
                    // dates.
                    if (string.IsNullOrEmpty(sdr["CreateDate"] + ""))
                    {
                        TableHtml.Append("<td></td>");
                    }
                    else
                    {
                        TableHtml.Append("<td>" + Convert.ToDateTime(sdr["CreateDate"]).ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date")) + "</td>");
                    }
                    if (string.IsNullOrEmpty(sdr["Student_lastlogindata"] + ""))
                    {
                        // When a user never logged in, the localized text replaces the date and
                        // idle days count from CreateDate; e.g. created 40 days ago gives 40.
                        TableHtml.Append("<td>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("StuLongTermUn") + "</td>");
                        TableHtml.Append("<td>" + (string.IsNullOrEmpty(sdr["CreateDate"] + "") ? "" : (DateTime.Now - Convert.ToDateTime(sdr["CreateDate"])).Days + "") + "</td>");
                    }
                    else
                    {
                        TableHtml.Append("<td>" + Convert.ToDateTime(sdr["Student_lastlogindata"] + "").ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date")) + "</td>");
                        // TimeSpan.Days is whole days, truncated; a login 2.9 days ago shows 2.
                        TableHtml.Append("<td>" + (DateTime.Now - Convert.ToDateTime(sdr["Student_lastlogindata"])).Days + "</td>");
                    }
                    TableHtml.Append("</tr>");
                }
            }
        }

        /// <summary>
        /// 部门
        /// </summary>
        private void GetOrg(Mall_DAL dal, DataRow item)
        {
            // Joins organization names with commas and no trailing comma, since j equals
            // Rows.Count only on the last row; e.g. A, B, C gives "A,B,C". A null table gives an
            // empty cell.
            DataTable org = dal.GetUserInfoOrg(item["User_ID"] + "");
            string organizestr = "";
            if (org != null)
            {
                int j = 0;
                foreach (DataRow orgitem in org.Rows)
                {
                    j++;
                    if (org.Rows.Count != j)
                    {
                        organizestr += orgitem["Organization_Name"] + ",";
                    }
                    else
                    {
                        organizestr += orgitem["Organization_Name"];
                    }
                }
            }
            TableHtml.Append("<td>" + organizestr + "</td>");
        }

        /// <summary>
        /// 角色
        /// </summary>
        private DataTable GetRole(Mall_DAL dal, DataRow item)
        {
            // Uses the same joining as GetOrg for role names, and returns the fetched table. It is
            // called before GetOrg, which puts the role cell before the organization cell.
            DataTable org = dal.GetUserInfoRole(item["User_ID"] + "");
            string role = "";
            if (org != null)
            {
                int j = 0;
                foreach (DataRow roleItem in org.Rows)
                {
                    j++;
                    if (org.Rows.Count != j)
                    {
                        role += roleItem["Roles_Name"] + ",";
                    }
                    else
                    {
                        role += roleItem["Roles_Name"];
                    }
                }
            }
            TableHtml.Append("<td>" + role + "</td>");
            return org;
        }
        /// <summary>
        /// 点击查询事件
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            // Rebinds with the current filters and the pager's current page.
            DataBindGrid();
        }
        /// <summary>
        /// 全部导出Excel事件
        /// </summary>
        protected void Unnamed2_Click(object sender, EventArgs e)
        {
            // Passing 1 loads all matching rows into TableHtml and hides the pager.
            DataBindGrid(1);
        }
    }
}
