/*
 * Fills the fields that the mobile header markup prints. Page_Load sets the localized back and
 * home labels and Page_PreRender sets the page title, all HTML-encoded. Page_Load also adds a
 * viewport meta tag to the server-side head unless one with that name is already there.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.UserControl
{
    /// <summary>
    /// 手机页面的顶部栏: 返回, 标题 (页面的 title, 没有时为站点名称), 回到手机首页;
    /// 页面有 &lt;head runat="server"&gt; 时补上手机的 viewport 设置。与 mobile_foot 配对使用。
    /// </summary>
    public class mobile_head : System.Web.UI.UserControl
    {
        /// <summary>
        /// 手机首页
        /// </summary>
        public string home_url = "/Frame/MainMobile.aspx";

        /// <summary>
        /// 标题 (已作 HTML 编码)
        /// </summary>
        public string head_title = "";

        /// <summary>
        /// 返回 / 首页 文字 (已作 HTML 编码)
        /// </summary>
        public string back_text = "";
        public string home_text = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            back_text = HttpUtility.HtmlEncode(LanguageHelper.GetKey("Back", "返回"));
            home_text = HttpUtility.HtmlEncode(LanguageHelper.GetKey("Page_firstPage", "首页"));

            HtmlHead head = Page.Header;
            if (head != null)
            {
                bool hasViewport = false;
                // Only direct children of the head are checked, and the name comparison ignores
                // case.
                foreach (Control c in head.Controls)
                {
                    HtmlMeta meta = c as HtmlMeta;
                    if (meta != null && string.Equals(meta.Name, "viewport", StringComparison.OrdinalIgnoreCase))
                    {
                        hasViewport = true;
                    }
                }
                if (!hasViewport)
                {
                    HtmlMeta viewport = new HtmlMeta();
                    viewport.Name = "viewport";
                    // The added viewport disables user zoom by fixing the scale at 1.
                    viewport.Content = "width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no";
                    head.Controls.Add(viewport);
                }
            }
        }

        /// <summary>
        /// 标题在页面事件处理完后再取 (页面可能在事件中设置 Title)
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            string title = Page.Header != null ? Page.Header.Title : null;
            // With no server-side head or an empty title, the CustomerCompanyName setting is used.
            // If that is missing too, the title is empty.
            if (string.IsNullOrEmpty(title))
            {
                title = ConfigHelper.GetAppSettings("CustomerCompanyName");
            }
            head_title = HttpUtility.HtmlEncode(title ?? "");
        }
    }
}
