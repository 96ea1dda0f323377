using System;
using System.Web;

namespace RM.Common.DotNetUI
{
    /// <summary>
    /// 防重复提交的令牌
    /// </summary>
    public static class WebHelper
    {
        /// <summary>
        /// 会话中保存令牌的键
        /// </summary>
        public const string TokenKey = "__SubmitToken";

        /// <summary>
        /// 生成新令牌, 存入会话 (有会话时) 并返回, 供表单的隐藏域提交后比对
        /// </summary>
        public static string GetToken()
        {
            // "N" gives 32 hex digits with no hyphens.
            string token = Guid.NewGuid().ToString("N");
            HttpContext context = HttpContext.Current;
            if (context != null && context.Session != null)
            {
                // Without a session the token is still returned, but it is not stored.
                context.Session[TokenKey] = token;
            }
            return token;
        }
    }
}
