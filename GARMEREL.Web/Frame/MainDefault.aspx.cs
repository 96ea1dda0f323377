/*
 * Builds the main frame's menu for the logged-in user, or sends a visitor with no session to the
 * login page. All of the user's menu rows are loaded in one query. Each top-level row (ParentId
 * '0') becomes a link in the selector bar and a panel of the same id holding its nested submenu.
 * MenuTree recurses over that same DataTable by parent id, so the whole tree is filtered in
 * memory. Menu names are HTML-encoded before they are put into markup.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Frame
{
    public partial class MainDefault : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //主框架菜单: 登录用户有权限的 Base_SysMenu, 一级菜单做成选择栏 (htmlMenuSelect), 其下级菜单做成面板 (htmlMenuPanel)
            SessionUser user = RequestSession.GetSessionUser();
            if (user == null)
            {
                Response.Redirect("/Frame/Login.aspx");
                // The return keeps the rest of the method from running even if the redirect does
                // not end the request.
                return;
            }
            DataTable dt = new RM_System_Dal().GetMenuHtml(user.UserId);
            // A null table leaves both placeholders with their markup content.
            if (dt == null)
            {
                return;
            }
            StringBuilder select = new StringBuilder();
            StringBuilder panel = new StringBuilder();
            // Each top-level id is used twice: in showMenu('id') and in the panel id menu_id, so a
            // click in the bar refers to its own panel.
            foreach (DataRow dr in dt.Select("ParentId='0'", "SortCode ASC"))
            {
                string id = dr["Menu_Id"].ToString();
                select.Append("<a href=\"javascript:void(0)\" onclick=\"showMenu('" + id + "')\">" + HttpUtility.HtmlEncode(dr["Menu_Name"].ToString()) + "</a> ");
                panel.Append("<div class=\"menupanel\" id=\"menu_" + id + "\"><h3>" + HttpUtility.HtmlEncode(dr["Menu_Name"].ToString()) + "</h3>" + MenuTree(dt, id) + "</div>");
            }
            htmlMenuSelect.InnerHtml = select.ToString();
            htmlMenuPanel.InnerHtml = panel.ToString();
        }

        /// <summary>
        /// 下级菜单: 有地址的菜单在主窗口 (iframe main) 打开, Target 为 Open 的在新窗口打开
        /// </summary>
        private string MenuTree(DataTable dt, string parentId)
        {
            // Single quotes are doubled because parentId goes into a DataTable filter expression.
            // An id of a'b becomes ParentId='a''b'.
            DataRow[] rows = dt.Select("ParentId='" + parentId.Replace("'", "''") + "' AND Menu_Type<>3", "SortCode ASC");//按钮 (Menu_Type 3) 由页面的 LoadButton 显示
            // Returning "" for a node with no children means leaves get no empty <ul>. A parent
            // with children x and y, where x has none, yields <ul><li>x</li><li>y…</li></ul>.
            if (rows.Length == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder("<ul>");
            foreach (DataRow dr in rows)
            {
                string name = HttpUtility.HtmlEncode(dr["Menu_Name"].ToString());
                string url = dr["NavigateUrl"].ToString();
                // Only the exact value "Open" opens a new window. Empty or any other Target goes
                // to the main frame.
                string target = dr["Target"].ToString() == "Open" ? "_blank" : "main";
                sb.Append("<li>");
                // A row with an empty NavigateUrl is shown as plain text rather than a link. The
                // url is attribute-encoded for the href.
                sb.Append(url == "" ? name : "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target=\"" + target + "\">" + name + "</a>");
                sb.Append(MenuTree(dt, dr["Menu_Id"].ToString()));
                sb.Append("</li>");
            }
            return sb.Append("</ul>").ToString();
        }
    }
}
