/*
 * Looks up the "tabname" request value, builds a URL to the matching fixed H5 page on this same
 * server through localhost, fetches that page's HTML with WebHtmlHelper and writes it into the
 * response. A missing or unknown tab name matches no case, so the response stays empty.
 */
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.APPH5
{
    public class AppH5Location : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            GetUrl(context);
        }

        public void GetUrl(HttpContext context)
        {
            string url = "http://localhost:" + context.Request.ServerVariables["SERVER_PORT"];
            string tabName = context.Request["tabname"];
            // Matching is case-sensitive. "home" and "mylearnmodel" are lowercase and the others
            // start with a capital, so "Home" writes nothing.
            switch (tabName)
            {
                case "home":
                    url = url + "/APPH5/home.html";
                    context.Response.Write(openHtml(url));
                    break;
                case "MyCourse":
                    url = url + "/APPH5/MyCourseList.html";
                    context.Response.Write(openHtml(url));
                    break;
                case "MyLearn":
                    url = url + "/APPH5/MyLearnList.html";
                    context.Response.Write(openHtml(url));
                    break;
                case "mylearnmodel":
                    url = url + "/APPH5/MyLearnModel.htm";
                    context.Response.Write(openHtml(url));
                    break;
                case "CourseInfo":
                    url = url + "/APPH5/CourseInfo.html";
                    context.Response.Write(openHtml(url));
                    break;
                case "MyExamPlan":
                    url = url + "/APPH5/MyExamPlanList.html";
                    context.Response.Write(openHtml(url));
                    break;
                case "MyExamList":
                    url = url + "/APPH5/MyExamList.html";
                    context.Response.Write(openHtml(url));
                    break;
            }
        }

        /// <summary>
        /// 打开本地Html
        /// </summary>
        /// <param name="url"></param>
        public string openHtml(string url)
        {
            string html = WebHtmlHelper.GetWebHtml(url);
            // An empty or null page body is returned to the caller as the text "0" rather than as
            // empty output.
            if (string.IsNullOrEmpty(html)) return "0";
            return WebHtmlHelper.GetWebHtml(url);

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
