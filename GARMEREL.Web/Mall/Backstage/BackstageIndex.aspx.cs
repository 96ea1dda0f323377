/*
 * Serves the backstage home page by rendering an HTML template in place of the page's own markup.
 * Page_Load builds the template name from the last URL segment, writes whatever GetHTML returns,
 * and then ends the response. GetHTML loads that file from the configured theme's Backstage
 * folder, registers the session user's id when someone is signed in, registers the DistributedUrl
 * setting, and renders the result with TemplateOver.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.Backstage
{
    /// <summary>
    /// 后台首页
    /// </summary>
    public partial class BackstageIndex : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // For a request ending in /BackstageIndex.aspx the template name becomes
            // BackstageIndex.htm; Replace changes every "aspx" in the segment, not just the
            // extension.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));
            Response.End();
        }
        /// <summary>
        /// 模板解析部分 
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="moban">模板地址</param>
        /// <returns>返回HTML</returns>
        public string GetHTML(string url, string moban)
        {

            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();//模板解析
            String theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            System.Text.StringBuilder htmls = new System.Text.StringBuilder(); //新建html
            if (RequestSession.GetSessionUser() != null)
            {
                html.Add("userid", RequestSession.GetSessionUser().UserId);//用户ID
            }
            string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");//分布式的url
            html.Add("DistributedUrl", DistributedUrl);

            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/Backstage/" + moban), "/Backstage"));
            string _HTML = html.TemplateOver(htmls.ToString());

            return _HTML;
        }
    }
}
