using System;
using System.Web;
using System.Web.UI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.App_Code
{
    /// <summary>
    /// 后台管理页面的基类: 页面打开前检查登录用户, 没有登录 (或 Session 已超时) 转到登录页。
    /// 派生页面照常写 Page_Load (可 override, 也可直接声明)。
    /// </summary>
    public class PageBase : System.Web.UI.Page
    {
        /// <summary>
        /// 登录页
        /// </summary>
        public const string LoginUrl = "/Frame/Login.aspx";

        /// <summary>
        /// 检查登录: 在页面的任何加载代码之前进行
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPreInit(EventArgs e)
        {
            // A missing session user covers both a user who never logged in and a session that has
            // timed out.
            if (RequestSession.GetSessionUser() == null)
            {
                // Session can be null when no session state is available, so it is checked before
                // it is cleared.
                if (Context.Session != null)
                {
                    Context.Session.Abandon();
                    Context.Session.Clear();
                }
                // Passing true ends the request, so base.OnPreInit and the later page events never
                // run for anonymous users.
                Response.Redirect(LoginUrl, true);
                return;
            }
            base.OnPreInit(e);
        }

        /// <summary>
        /// 页面加载; 派生页面重写它 (或自己声明 Page_Load)
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        protected virtual void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
