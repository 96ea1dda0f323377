/*
 * Builds an HTML pager for list pages from the page size, the total count and the "page" query
 * value of the current request. PageDown.getfanye (div/a markup, fixed labels) and
 * NewPageDown.getfanye (ul/li markup, labels from a template argument) both call Render. Render
 * clamps the requested page, picks a window of up to NumberCount page numbers, and emits every
 * button through Item. Link addresses come from GetPageUrl, which starts from the raw request URL,
 * so every other query parameter is kept and only page changes.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// 前台列表的翻页条。当前页取自网址参数 page (从 1 起), 翻页链接保留本页网址的其他参数, 只换 page。
    /// </summary>
    public class PageDown
    {
        /// <summary>
        /// 链接显示的页码个数 (当前页居中)
        /// </summary>
        public const int NumberCount = 10;

        /// <summary>
        /// 翻页条 HTML: 共 n 条 p/总页 页, 首页 上一页 页码 下一页 尾页
        /// </summary>
        /// <param name="pageSize">每页条数</param>
        /// <param name="recordCount">总条数</param>
        public string getfanye(int pageSize, int recordCount)
        {
            // Div/a markup with the default labels first, previous, next, last.
            return Render(pageSize, recordCount, new string[] { "首页", "上一页", "下一页", "尾页" }, false);
        }

        /// <summary>
        /// 总页数: 总条数除以每页条数向上取整, 至少 1 页 (每页条数小于 1 时按 1)
        /// </summary>
        private static int GetPageCount(int recordCount, int pageSize)
        {
            // A page size below 1 is treated as 1, so the division below never divides by zero.
            if (pageSize < 1)
            {
                pageSize = 1;
            }
            if (recordCount < 1)
            {
                // No records still gives one page, so the info shows "1/1" and page 1 stays valid.
                return 1;
            }
            // Ceiling division: 25 records at 10 per page give (25 + 9) / 10 = 3 pages.
            return (recordCount + pageSize - 1) / pageSize;
        }

        /// <summary>
        /// 把请求的页码限制在 1 到总页数之间; 不是数字时为第 1 页
        /// </summary>
        private static int GetCurrentPage(string requested, int pageCount)
        {
            int page;
            // A missing, non-numeric or below-1 value gives page 1; TryParse also fails on null.
            if (!int.TryParse(requested, out page) || page < 1)
            {
                page = 1;
            }
            // A page past the end is clamped to the last: ?page=9 with 3 pages shows page 3.
            return Math.Min(page, Math.Max(pageCount, 1));
        }

        /// <summary>
        /// 把网址中的 page 参数换成给定页码 (其他参数不变)
        /// </summary>
        private static string GetPageUrl(string rawUrl, int page)
        {
            string url = rawUrl ?? "";
            // The fragment is cut off first, otherwise it would be parsed into the last
            // parameter's value.
            int hash = url.IndexOf('#');
            if (hash >= 0)
            {
                url = url.Substring(0, hash);
            }
            int question = url.IndexOf('?');
            string path = question >= 0 ? url.Substring(0, question) : url;
            // ParseQueryString decodes the values and they are re-encoded below, so the query text
            // can change form, e.g. %20 comes back as "+".
            NameValueCollection query = HttpUtility.ParseQueryString(question >= 0 ? url.Substring(question + 1) : "");
            // Setting through the indexer replaces every existing page value, or adds the key at
            // the end when it is absent.
            query["page"] = page.ToString();
            // "?" is always added because page is always present.
            StringBuilder sb = new StringBuilder(path).Append('?');
            bool first = true;
            foreach (string key in query.AllKeys)
            {
                // Repeated keys such as a=1&a=2 are written back as separate pairs.
                foreach (string value in query.GetValues(key) ?? new string[] { "" })
                {
                    if (!first)
                    {
                        sb.Append('&');
                    }
                    first = false;
                    // A parameter without "=" is parsed under a null key and is written back as
                    // its bare value.
                    if (key != null)
                    {
                        sb.Append(HttpUtility.UrlEncode(key)).Append('=');
                    }
                    sb.Append(HttpUtility.UrlEncode(value));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成翻页条
        /// </summary>
        /// <param name="labels">首页, 上一页, 下一页, 尾页 的文字</param>
        /// <param name="asList">true: ul/li 结构; false: div/a 结构</param>
        internal static string Render(int pageSize, int recordCount, string[] labels, bool asList)
        {
            HttpContext context = HttpContext.Current;
            string rawUrl = context != null ? context.Request.RawUrl : "";
            string requested = context != null ? context.Request.QueryString["page"] : null;
            int pageCount = GetPageCount(recordCount, pageSize);
            int page = GetCurrentPage(requested, pageCount);

            // Window example: page 15 of 20 gives 10..19; page 19 of 20 gives start 14 and end 20,
            // then start is pulled back to 11 so ten numbers still show; page 3 of 20 gives 1..10.
            int start = Math.Max(1, page - NumberCount / 2);
            int end = Math.Min(pageCount, start + NumberCount - 1);
            // Pulling start back after end is capped keeps the window full near the last page;
            // with fewer than ten pages start ends at 1.
            start = Math.Max(1, end - NumberCount + 1);

            StringBuilder sb = new StringBuilder();
            sb.Append(asList ? "<ul class=\"pagination\">" : "<div class=\"pagedown\">");
            // The info item has no link; a negative count shows as 0.
            Item(sb, asList, "pageinfo", null, "共 " + Math.Max(recordCount, 0) + " 条 " + page + "/" + pageCount + " 页");
            // On page 1 the first and previous buttons are disabled spans without links.
            Item(sb, asList, page > 1 ? null : "disabled", page > 1 ? GetPageUrl(rawUrl, 1) : null, labels[0]);
            Item(sb, asList, page > 1 ? null : "disabled", page > 1 ? GetPageUrl(rawUrl, page - 1) : null, labels[1]);
            for (int i = start; i <= end; i++)
            {
                // The current page is shown without a link and marked "current".
                Item(sb, asList, i == page ? "current" : null, i == page ? null : GetPageUrl(rawUrl, i), i.ToString());
            }
            // On the last page the next and last buttons are disabled spans.
            Item(sb, asList, page < pageCount ? null : "disabled", page < pageCount ? GetPageUrl(rawUrl, page + 1) : null, labels[2]);
            Item(sb, asList, page < pageCount ? null : "disabled", page < pageCount ? GetPageUrl(rawUrl, pageCount) : null, labels[3]);
            sb.Append(asList ? "</ul>" : "</div>");
            return sb.ToString();
        }

        /// <summary>
        /// A null url gives a span, otherwise a link. In div mode the class goes on the span and
        /// links get none; in list mode the class goes on the li. Text is HTML-encoded and the url
        /// attribute-encoded.
        /// </summary>
        private static void Item(StringBuilder sb, bool asList, string cssClass, string url, string text)
        {
            string classAttr = string.IsNullOrEmpty(cssClass) ? "" : " class=\"" + cssClass + "\"";
            string inner = url == null
                ? "<span" + (asList ? "" : classAttr) + ">" + HttpUtility.HtmlEncode(text) + "</span>"
                : "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(text) + "</a>";
            sb.Append(asList ? "<li" + classAttr + ">" + inner + "</li>" : inner);
        }
    }

    /// <summary>
    /// 模板用的翻页条 (ul/li 结构)。模板写 &lt;$Page(首页,上一页,下一页,尾页) Page$&gt;,
    /// 括号里以逗号分隔的四个文字作为按钮文字 (为空或不足四个时用默认文字)。
    /// </summary>
    public class NewPageDown
    {
        /// <param name="pageSize">每页条数</param>
        /// <param name="recordCount">总条数</param>
        /// <param name="labels">模板参数: 首页,上一页,下一页,尾页</param>
        public string getfanye(int pageSize, int recordCount, string labels)
        {
            string[] text = new string[] { "首页", "上一页", "下一页", "尾页" };
            // Labels may be separated by an ASCII comma, a full-width comma or "|". Blank or
            // missing parts keep their default, e.g. "A,,C" gives A, default previous, C, default
            // last.
            string[] given = (labels ?? "").Split(new char[] { ',', '，', '|' });
            for (int i = 0; i < text.Length && i < given.Length; i++)
            {
                if (given[i].Trim().Length > 0)
                {
                    text[i] = given[i].Trim();
                }
            }
            // List markup (ul/li) for templates.
            return PageDown.Render(pageSize, recordCount, text, true);
        }
    }
}
