using System;
using System.Text;
using System.Web;
using System.Web.UI;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.UserControl
{
    /// <summary>
    /// 分页控件: 页面在 Page_Load 中挂上 pageHandler, 在处理方法里按 PageIndex / PageSize 取数据并设置 RecordCount。
    /// 页面自己已绑定 (在 Page_Load 或按钮事件里设置了 RecordCount) 就不再引发, 没有绑定时 (首次打开, 翻页) 在页面事件都处理完后 (LoadComplete) 引发一次;
    /// 首次打开时页面在挂上 pageHandler 之前就绑定了的 (CorrectExam_List 先绑定再填下拉框), 此时下拉框等已就绪, 再引发一次。
    /// 翻页按钮以回发 (__doPostBack) 提交新页码, 表单里的查询条件随之提交; 别的回发 (查询, 下拉框, 删除 ...) 从第 1 页开始。
    /// </summary>
    public class PageControl : System.Web.UI.UserControl, IPostBackEventHandler
    {
        /// <summary>
        /// 翻页 (及页面加载) 时引发: 页面在此绑定数据
        /// </summary>
        public event EventHandler pageHandler;

        private int pageIndex = 1;
        /// <summary>
        /// 0 means the size has not yet been read from configuration.
        /// </summary>
        private int pageSize = 0;
        private int recordCount = 0;
        /// <summary>
        /// bound is true once RecordCount was set in this request. boundUnhooked is true when it
        /// was set before any pageHandler was attached.
        /// </summary>
        private bool bound = false;
        private bool boundUnhooked = false;

        /// <summary>
        /// 分页按钮的 HTML (标记中输出)
        /// </summary>
        public string PageHtml = string.Empty;

        /// <summary>
        /// 当前页 (从 1 开始)
        /// </summary>
        public int PageIndex
        {
            get { return pageIndex; }
            // Values below 1 are stored as 1.
            set { pageIndex = value < 1 ? 1 : value; }
        }

        /// <summary>
        /// 每页条数 (默认取 Web.config 的 PageSize, 没有为 15)
        /// </summary>
        public int PageSize
        {
            get
            {
                if (pageSize <= 0)
                {
                    int size;
                    // A missing, non-numeric or non-positive setting gives 15. The result is
                    // cached in the field, and setting PageSize to 0 or less makes the getter read
                    // the setting again.
                    pageSize = int.TryParse(ConfigHelper.GetAppSettings("PageSize"), out size) && size > 0 ? size : 15;
                }
                return pageSize;
            }
            set { pageSize = value; }
        }

        /// <summary>
        /// 总记录数 (由页面在 pageHandler 中设置)
        /// </summary>
        public int RecordCount
        {
            get { return recordCount; }
            // Negative counts are stored as 0.
            set { recordCount = value < 0 ? 0 : value; bound = true; boundUnhooked = pageHandler == null; }
        }

        /// <summary>
        /// 总页数 (至少 1)
        /// </summary>
        public int PageCount
        {
            get
            {
                // Ceiling division: 31 records at 15 per page gives (31+14)/15 = 3. 0 records
                // gives 0, which is raised to 1.
                int count = (RecordCount + PageSize - 1) / PageSize;
                return count < 1 ? 1 : count;
            }
        }

        /// <summary>
        /// 翻页回发时取新页码 (页面的 Page_Load 里绑定时已是新页码), 别的回发从第 1 页开始
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (IsPostBack)
            {
                int index;
                // Only a postback aimed at this control carries a page number. It is read in
                // OnInit so the page's Page_Load already sees it. Any other postback starts again
                // from the field's initial value 1.
                if (Request.Form["__EVENTTARGET"] == UniqueID && int.TryParse(Request.Form["__EVENTARGUMENT"], out index))
                {
                    PageIndex = index;
                }
            }
            // LoadComplete runs after Page_Load and the postback events, so the page has had its
            // chance to bind by then.
            Page.LoadComplete += new EventHandler(PageControl_LoadComplete);
        }

        /// <summary>
        /// 页面的加载和按钮事件都已处理: 页面没有自己绑定, 或首次打开时在挂上 pageHandler 之前绑定的, 引发 pageHandler
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void PageControl_LoadComplete(object sender, EventArgs e)
        {
            // Raised when nobody has bound yet, or on first load when binding happened before the
            // handler was attached.
            if ((!bound || (!IsPostBack && boundUnhooked)) && pageHandler != null)
            {
                pageHandler(this, EventArgs.Empty);
            }
            //页码超过总页数 (转到输入的页码过大): 回到最后一页, 有记录时再绑定
            if (PageIndex > PageCount)
            {
                // For example, with 3 pages and 9 typed in, the index drops to 3 and the data is
                // bound again. With 0 records PageCount is 1 and nothing is rebound.
                PageIndex = PageCount;
                if (RecordCount > 0 && pageHandler != null)
                {
                    pageHandler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 翻页回发: 新页码已在初始化时取用, 在 LoadComplete 时绑定, 这里不再重复绑定
        /// </summary>
        /// <param name="eventArgument">新页码</param>
        public void RaisePostBackEvent(string eventArgument)
        {
        }

        /// <summary>
        /// 生成分页 HTML (页面的事件都已处理, RecordCount 已定)
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            //注册 __doPostBack 脚本
            Page.ClientScript.GetPostBackEventReference(this, string.Empty);
            PageHtml = BuildPageHtml();
        }

        /// <summary>
        /// 翻到指定页的脚本
        /// </summary>
        /// <param name="index">页码</param>
        protected string PostBackScript(int index)
        {
            return "__doPostBack('" + UniqueID + "','" + index + "');";
        }

        /// <summary>
        /// 分页按钮: 首页 上一页 下一页 尾页 跳转
        /// </summary>
        protected virtual string BuildPageHtml()
        {
            StringBuilder sb = new StringBuilder();
            string goId = ClientID + "_go";
            // parseInt gives NaN for non-numeric input, so n>0 rejects it along with zero and
            // negatives. Numbers that are too large are clamped in LoadComplete.
            string goScript = "var n=parseInt(document.getElementById('" + goId + "').value,10);if(n>0){__doPostBack('" + UniqueID + "',n);}";
            sb.Append("<div class=\"Page\" id=\"" + ClientID + "\">");
            sb.AppendFormat(LanguageHelper.GetKey("Page_Info", "共 {0} 条记录 每页 {1} 条 第 {2}/{3} 页"), RecordCount, PageSize, PageIndex, PageCount);
            sb.Append("&nbsp;");
            AppendButton(sb, LanguageHelper.GetKey("Page_firstPage", "首页"), 1, PageIndex != 1);
            AppendButton(sb, LanguageHelper.GetKey("Page_UpPage", "上一页"), PageIndex - 1, PageIndex > 1);
            AppendButton(sb, LanguageHelper.GetKey("Page_DownPage", "下一页"), PageIndex + 1, PageIndex < PageCount);
            AppendButton(sb, LanguageHelper.GetKey("Page_LastPage", "尾页"), PageCount, PageIndex != PageCount);
            sb.Append(LanguageHelper.GetKey("Page_GoTo", "转到"));
            // Enter runs the jump, and return false keeps the form from submitting on its own.
            sb.Append(" <input type=\"text\" id=\"" + goId + "\" value=\"" + PageIndex + "\" style=\"width:30px;text-align:center;\" onkeydown=\"if(event.keyCode==13){" + goScript + "return false;}\" /> ");
            sb.Append("<input type=\"button\" class=\"button\" value=\"确定\" onclick=\"" + goScript + "\" />");
            sb.Append("</div>");
            return sb.ToString();
        }

        private void AppendButton(StringBuilder sb, string text, int index, bool enabled)
        {
            sb.Append("<input type=\"button\" class=\"button\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\"");
            if (enabled)
            {
                sb.Append(" onclick=\"" + PostBackScript(index) + "\"");
            }
            else
            {
                // Disabled buttons get no onclick.
                sb.Append(" disabled=\"disabled\"");
            }
            sb.Append(" /> ");
        }
    }
}
