/*
 * Fetches the HTML of the page that made the request and stores it in the application cache under
 * action plus Param. It acts only when the referrer has the same scheme and host as this request
 * and the setting with the fixed id has Set_IsOpen equal to 0. Nothing is written to the response
 * in any case.
 */
using System;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetUI;
using System.Web.Caching;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.DataStatistics
{
    /// <summary>
    /// DataCaCheHtml 的摘要说明
    /// </summary>
    public class DataCaCheHtml : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            //从前台取到参数
            string action = context.Request["action"];
            string Param = context.Request["Param"];
            string user = context.Request["user"];
            //获取需要存入缓存的Url
            Uri referrer = context.Request.UrlReferrer;
            if (referrer == null || !String.Equals(referrer.Scheme + "://" + referrer.Authority, context.Request.Url.Scheme + "://" + context.Request.Url.Authority, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string url = referrer.AbsoluteUri;
            //存入缓存的页面Html片
            String windowshtml = String.Empty;
            ADOTKS_LearnToSet adotkslt = new ADOTKS_LearnToSet();
            var DataStatisticsLts = adotkslt.GetByKey("383CD57C-764C-B228-AAFC-2D25F77DCD12");
            var isTrue = false;
            if (DataStatisticsLts != null)
            {
                if (DataStatisticsLts.Set_IsOpen == 0)
                {
                    isTrue = true;
                }
            }
            if (isTrue)
            {
                switch (action)
                {
                    //个人考试统计
                    case "Exam_Per":
                        windowshtml = CreditHtmlAddCache(context, action, Param, url, windowshtml);
                        break;
                    case "ExamPlan_Personal":
                        // For personal exam plans, the user value is appended to both the fetched
                        // URL and the cache key, so each user gets a separate entry. Action
                        // ExamPlan_Personal, Param p and user u give the key
                        // "ExamPlan_Personalpu".
                        url += "&UserId=" + HttpUtility.UrlEncode(user);
                        Param += user;
                        windowshtml = CreditHtmlAddCache(context, action, Param, url, windowshtml);
                        break;
                }
            }
        }

        /// <summary>
        /// 地址加入缓存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="action"></param>
        /// <param name="Param"></param>
        /// <param name="url"></param>
        /// <param name="windowshtml"></param>
        /// <returns></returns>
        private static String CreditHtmlAddCache(
            HttpContext context,String action, String Param, String url, String windowshtml)
        {
            //取出键为Action+参数的缓存
            if (context.Cache.Get(action + Param) == null)
            {
                //获取指定页面的HTML
                windowshtml = WebHtmlHelper.GetWebHtml(url);
                // Fetched only when no entry exists under that key, so an existing entry is never
                // refreshed here; Insert with no expiry keeps it until the cache removes it.
                context.Cache.Insert(action + Param, windowshtml);
            }
            // When the entry already existed, this returns the passed-in value unchanged, because
            // the cached HTML is not read back.
            return windowshtml;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
