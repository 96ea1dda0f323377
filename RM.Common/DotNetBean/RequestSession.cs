/*
 * Keeps the logged-in SessionUser in the current ASP.NET session under one fixed key and answers
 * the manager check that handlers make before doing work. Every member goes through the Session
 * property, so with no HttpContext or no session, saving and removing do nothing, and reading
 * gives null or false.
 */
using System.Web;
using System.Web.SessionState;

namespace RM.Common.DotNetBean
{
    /// <summary>
    /// 当前登录用户: 存取 HttpContext.Current.Session 中的 SessionUser
    /// </summary>
    public static class RequestSession
    {
        /// <summary>Session 中保存登录用户的键</summary>
        public const string SessionKey = "RM_SESSION_USER";

        private static HttpSessionState Session
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // Session is also null inside handlers that do not implement
                // IRequiresSessionState.
                return context == null ? null : context.Session;
            }
        }

        /// <summary>
        /// 保存登录用户
        /// </summary>
        public static void AddSessionUser(SessionUser user)
        {
            HttpSessionState session = Session;
            if (session == null) return;
            session[SessionKey] = user;
        }

        /// <summary>
        /// 取登录用户, 未登录 (或没有 Session) 返回 null
        /// </summary>
        public static SessionUser GetSessionUser()
        {
            HttpSessionState session = Session;
            if (session == null) return null;
            // The as-cast gives null when the key holds something other than a SessionUser.
            return session[SessionKey] as SessionUser;
        }

        /// <summary>
        /// 登录着的是否后台管理的角色 (SessionUser.IsManager); 未登录为 false
        /// </summary>
        public static bool IsManager()
        {
            SessionUser user = GetSessionUser();
            // Needs both a stored user and its IsManager flag; a missing user counts as not a
            // manager.
            return user != null && user.IsManager;
        }

        /// <summary>
        /// 退出: 删除登录用户
        /// </summary>
        public static void DelSessionUser()
        {
            HttpSessionState session = Session;
            if (session == null) return;
            session.Remove(SessionKey);
        }
    }
}
