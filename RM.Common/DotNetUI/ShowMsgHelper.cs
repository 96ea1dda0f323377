/*
 * Writes small script blocks into the current response that show an alert and then reload this
 * page, its opener window or its parent frame, or only alert. Every message becomes a quoted
 * JavaScript literal through JsString, and all output goes through WriteScript, which writes
 * nothing when there is no current request. The script is written at the point of the call, so it
 * lands wherever the response output stands at that moment.
 */
using System.Text;
using System.Web;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// 向当前页面输出提示脚本 (写入 HttpContext.Current.Response)
    /// </summary>
    public static class ShowMsgHelper
    {
        /// <summary>
        /// 提示后刷新本页 (以 GET 重新打开, 不重复提交)
        /// </summary>
        public static void Alert(string message)
        {
            // Assigning location.href to itself loads the same address with GET, so a form that
            // was just posted is not sent again.
            WriteScript("alert(" + JsString(message) + ");window.location.href=window.location.href;");
        }

        /// <summary>
        /// 操作成功提示: 若本页由别的窗口打开, 刷新打开者并关闭本窗口; 否则以 GET 重新打开本页
        /// </summary>
        public static void AlertMsg(string message)
        {
            // Reading a cross-origin opener's location throws; the catch lets window.close still
            // run.
            WriteScript("alert(" + JsString(message) + ");"
                + "if(window.opener&&!window.opener.closed){try{window.opener.location.reload();}catch(e){}window.close();}"
                + "else{window.location.href=window.location.href;}");
        }

        /// <summary>
        /// 操作成功提示: 本页在框架 (iframe) 中时刷新上一级页面, 否则以 GET 重新打开本页
        /// </summary>
        public static void ParmAlertMsg(string message)
        {
            // parent differs from window only inside a frame; in a top-level page both are the
            // same object.
            WriteScript("alert(" + JsString(message) + ");"
                + "if(window.parent&&window.parent!==window){window.parent.location.reload();}"
                + "else{window.location.href=window.location.href;}");
        }

        /// <summary>
        /// 错误提示 (只弹出, 页面保持不变)
        /// </summary>
        public static void Alert_Error(string message)
        {
            WriteScript("alert(" + JsString(message) + ");");
        }

        /// <summary>
        /// 警告提示 (只弹出)
        /// </summary>
        public static void Alert_Wern(string message)
        {
            // Gives the same output as Alert_Error and showWarningMsg.
            WriteScript("alert(" + JsString(message) + ");");
        }

        /// <summary>
        /// 警告提示 (只弹出)
        /// </summary>
        public static void showWarningMsg(string message)
        {
            WriteScript("alert(" + JsString(message) + ");");
        }

        /// <summary>
        /// 输出任意脚本: 脚本写在页面内容之前, 页面载入后才运行 (调用方的脚本显示页面上的元素)
        /// </summary>
        public static void ShowScript(string script)
        {
            // Because the block can be written before the page markup, the script waits for
            // DOMContentLoaded so the elements it uses exist.
            WriteScript("document.addEventListener('DOMContentLoaded',function(){" + script + "});");
        }

        private static void WriteScript(string script)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            // The script is written verbatim; only message text passed through JsString is
            // escaped.
            context.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }

        /// <summary>
        /// 转成 JavaScript 字符串字面量 (单引号)
        /// </summary>
        public static string JsString(string text)
        {
            // Null gives ''. Backslash, both quotes and line breaks are escaped, and "<" becomes
            // \x3C so a message containing "</script>" cannot close the surrounding block; e.g.
            // It's becomes 'It\'s'.
            StringBuilder sb = new StringBuilder("'");
            foreach (char c in text ?? "")
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\x3C"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.Append("'").ToString();
        }
    }
}
