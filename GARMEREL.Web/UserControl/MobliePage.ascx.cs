/*
 * Narrow-screen pager that reuses PageControl's paging state and postback script. It replaces the
 * HTML with only previous, current/total and next.
 */
using System;
using System.Text;
using System.Web;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.UserControl
{
    /// <summary>
    /// 手机页面的分页控件: 用法同 PageControl (pageHandler, PageIndex, PageSize, RecordCount),
    /// 只显示 上一页 / 页码 / 下一页, 适合窄屏。
    /// </summary>
    public class MobliePage : PageControl
    {
        /// <summary>
        /// 上一页 当前页/总页数 下一页
        /// </summary>
        protected override string BuildPageHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"mpage\" id=\"" + ClientID + "\" style=\"text-align:center;\">");
            // Previous is active only above page 1 and next only below PageCount, so a single page
            // shows two dimmed spans. For example, page 3 of 5 shows links to pages 2 and 4 around
            // "3/5".
            AppendLink(sb, LanguageHelper.GetKey("Page_UpPage", "上一页"), PageIndex - 1, PageIndex > 1);
            sb.Append(" <span>" + PageIndex + "/" + PageCount + "</span> ");
            AppendLink(sb, LanguageHelper.GetKey("Page_DownPage", "下一页"), PageIndex + 1, PageIndex < PageCount);
            sb.Append("</div>");
            return sb.ToString();
        }

        private void AppendLink(StringBuilder sb, string text, int index, bool enabled)
        {
            if (enabled)
            {
                sb.Append("<a href=\"javascript:void(0);\" class=\"moblie_btn\" onclick=\"" + PostBackScript(index) + "\">" + HttpUtility.HtmlEncode(text) + "</a>");
            }
            else
            {
                // A disabled link is a span with no onclick, faded by opacity.
                sb.Append("<span class=\"moblie_btn\" style=\"opacity:0.5;\">" + HttpUtility.HtmlEncode(text) + "</span>");
            }
        }
    }
}
