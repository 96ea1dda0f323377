using System.Web;
using CalroTra.Models;
using CalroTra.Dal;
namespace GARMEREL.Web.Mall.AD
{
    /// <summary>
    /// 广告点击统计
    /// </summary>
    public class ClickCount : IHttpHandler
    {

        /// <summary>
        /// Reads the ad id from "id", adds one to its visit count, then redirects the browser to
        /// the ad's target.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write("Hello World");
            string id = context.Request["id"];
            PRINOVIO_Mall_AD ad = new ADOTKS_Mall_AD().GetByKey(id);
            ad.AD_VisitCount = ad.AD_VisitCount + 1;
            new ADOTKS_Mall_AD().UpdateAD_VisitCount(ad);
            context.Response.Redirect("http://" + ad.AD_Href);
            context.Response.End();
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
