/*
 * Shows an outside address inside an iframe on a themed page whose template is chosen from the
 * request name. The "url" parameter is filtered by SafeUrl and the "title" parameter is
 * HTML-encoded. When the template mentions ToIfram, its placeholder becomes an iframe pointing at
 * the filtered address, and the title placeholder gets the title. The filtered address is also
 * registered as "Href" before rendering.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 公司介绍
    /// </summary>
    public partial class Mall_Ifram : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string URL = Request.Url.ToString();//URL
            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
           string theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string strUrl = SafeUrl(Request["url"]);
            string strTitle = HttpUtility.HtmlEncode(Request["title"]);
            if (htmls.ToString().IndexOf("ToIfram") > 0)
            {

                string Ifram = "<iframe  src =\"" + strUrl + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\" width=\"100%\" height='800'></iframe>";
                htmls.Replace("<$ToIfram $>", Ifram).Replace("<$title $>", strTitle);
            }
            html.Add("Href", strUrl);
            string _HTML = html.TemplateOver(htmls.ToString());
            Response.Write(_HTML);
            Response.End();
        }

        internal static string SafeUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return url;
            string u = url.Trim();
            int colon = u.IndexOf(':');
            int sep = u.IndexOfAny(new[] { '/', '?', '#' });
            if (colon >= 0 && (sep < 0 || colon < sep))
            {
                string scheme = u.Substring(0, colon).ToLowerInvariant();
                if (scheme != "http" && scheme != "https") return "";
            }
            return HttpUtility.HtmlEncode(u);
        }
    }
}
