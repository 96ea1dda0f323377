/*
 * Builds the toolbar HTML for the current page from the menu rows the signed-in user may use.
 * Page_Load reads the session user, GetButtonList queries the matching button rows for the request
 * path, and BuildButtonHtml turns them into anchor tags, using GetScript for each click handler.
 * With no user, or on any query or build error, ButtonHtml stays empty and the error message is
 * logged.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.UserControl
{
    /// <summary>
    /// 工具栏按钮: 按当前登录用户的权限输出本页的操作按钮。
    /// 按钮是主框架菜单 (Base_SysMenu) 中本页菜单 (NavigateUrl 为本页地址) 下 Menu_Type = 3 的子项,
    /// 用户直接 (Base_UserRight) 或经角色 (Base_UserRole → Base_RoleRight) 有其权限才显示。
    /// 按钮的 NavigateUrl 是点击时执行的脚本 (如 add()), 以 / 或 http 开头时作为网址打开。
    /// </summary>
    public class LoadButton : System.Web.UI.UserControl
    {
        /// <summary>
        /// 按钮菜单类型 (1 一级菜单, 2 子菜单, 3 按钮)
        /// </summary>
        public const int ButtonMenuType = 3;

        /// <summary>
        /// 按钮 HTML (标记中输出)
        /// </summary>
        public string ButtonHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            SessionUser user = RequestSession.GetSessionUser();
            // With no session user or an empty UserId, ButtonHtml stays empty. No redirect happens
            // here.
            if (user == null || string.IsNullOrEmpty(user.UserId))
            {
                return;
            }
            try
            {
                DataTable dt = GetButtonList(user.UserId, Request.Path);
                ButtonHtml = BuildButtonHtml(dt);
            }
            catch (Exception ex)
            {
                new LogHelper("LoadButton").WriteLog(Request.Path + " 加载按钮失败: " + ex.Message);
                ButtonHtml = string.Empty;
            }
        }

        /// <summary>
        /// 本页下用户有权限的按钮
        /// </summary>
        /// <param name="userId">用户主键</param>
        /// <param name="pagePath">本页地址 (不含查询串)</param>
        private DataTable GetButtonList(string userId, string pagePath)
        {
            // Backslash, percent and underscore are escaped so the path matches literally under
            // ESCAPE '\'. Backslash goes first so the escapes added for % and _ are not doubled;
            // for example, /a_b.aspx becomes /a\_b.aspx.
            string likePath = pagePath.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT Menu_Id,Menu_Name,Menu_Title,Menu_Img,NavigateUrl,Target FROM Base_SysMenu ");
            strSql.Append("WHERE DeleteMark = 1 AND IsShow = 0 AND Menu_Type = @Menu_Type ");
            // A parent menu matches when its NavigateUrl is exactly the path or the path followed
            // by a query string. So /x.aspx matches /x.aspx?id=1 but not /x.aspx2.
            strSql.Append("AND ParentId IN (SELECT Menu_Id FROM Base_SysMenu WHERE DeleteMark = 1 AND (NavigateUrl LIKE @NavigateUrl ESCAPE '\\' OR NavigateUrl LIKE @NavigateUrlQuery ESCAPE '\\')) ");
            // A button is kept if the user holds it directly or through any role. Using IN yields
            // a single row even when both apply.
            strSql.Append("AND (Menu_Id IN (SELECT Menu_Id FROM Base_UserRight WHERE User_ID = @User_ID) ");
            strSql.Append("OR Menu_Id IN (SELECT Base_RoleRight.Menu_Id FROM Base_RoleRight INNER JOIN Base_UserRole ON Base_UserRole.Roles_ID = Base_RoleRight.Roles_ID WHERE Base_UserRole.User_ID = @User_ID)) ");
            strSql.Append("ORDER BY SortCode ASC");
            SqlParam[] param = new SqlParam[] {
                new SqlParam("@Menu_Type", ButtonMenuType),
                new SqlParam("@NavigateUrl", likePath),
                new SqlParam("@NavigateUrlQuery", likePath + "?%"),
                new SqlParam("@User_ID", userId)
            };
            return GARMEREL.Busines.DataFactory.SqlDataBase().GetDataTableBySQL(strSql, param);
        }

        /// <summary>
        /// 按钮 HTML
        /// </summary>
        private string BuildButtonHtml(DataTable dt)
        {
            // A null or empty table gives an empty string, so no empty btnbar div is output.
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"btnbar\">");
            foreach (DataRow row in dt.Rows)
            {
                string name = row["Menu_Name"].ToString();
                string title = row["Menu_Title"].ToString();
                string img = row["Menu_Img"].ToString();
                string script = GetScript(row["NavigateUrl"].ToString().Trim(), row["Target"].ToString().Trim());
                sb.Append("<a href=\"javascript:void(0);\" class=\"button\" id=\"btn_" + HttpUtility.HtmlAttributeEncode(row["Menu_Id"].ToString()) + "\"");
                // The tooltip falls back to Menu_Name when Menu_Title is empty.
                sb.Append(" title=\"" + HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(title) ? name : title) + "\"");
                if (script.Length > 0)
                {
                    // When there is no script, onclick is left out, leaving an inert link.
                    sb.Append(" onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\"");
                }
                sb.Append(">");
                if (!string.IsNullOrEmpty(img))
                {
                    // Menu_Img is a file name under /Themes/images/32/ and is shown at 16 pixels.
                    sb.Append("<img src=\"/Themes/images/32/" + HttpUtility.HtmlAttributeEncode(img) + "\" style=\"width:16px; height:16px;vertical-align: middle;\" alt=\"\"/>");
                }
                sb.Append(HttpUtility.HtmlEncode(name) + "</a> ");
            }
            sb.Append("</div>");
            return sb.ToString();
        }

        /// <summary>
        /// 点击脚本: NavigateUrl 为网址时按 Target 打开, 否则就是脚本
        /// </summary>
        private static string GetScript(string navigateUrl, string target)
        {
            // An empty NavigateUrl means no click action.
            if (navigateUrl.Length == 0)
            {
                return string.Empty;
            }
            if (navigateUrl.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                // A javascript: prefix, matched case-insensitively, is stripped and the rest
                // becomes the script.
                return navigateUrl.Substring("javascript:".Length);
            }
            if (navigateUrl.StartsWith("/") || navigateUrl.StartsWith("~/") || navigateUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || navigateUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // A leading ~/ loses only the tilde, so ~/a.aspx becomes /a.aspx. The URL is then
                // escaped for a single-quoted JavaScript string, backslash first.
                string url = navigateUrl.StartsWith("~/") ? navigateUrl.Substring(1) : navigateUrl;
                string jsUrl = "'" + url.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                // Target _blank or Open, in any case, opens a new window. Any other target
                // navigates the current window.
                if (string.Equals(target, "_blank", StringComparison.OrdinalIgnoreCase) || string.Equals(target, "Open", StringComparison.OrdinalIgnoreCase))
                {
                    return "window.open(" + jsUrl + ");";
                }
                return "window.location.href=" + jsUrl + ";";
            }
            // Anything else, such as add(), is returned as the script itself.
            return navigateUrl;
        }
    }
}
