/*
 * Renders the page whose template shares the requested page's name directly under
 * /Template/{Template setting}/. It adds the session user's id when someone is logged in, and the
 * DistributedUrl setting, before TemplateOver writes the result.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CalroTra.Dal;
using RM.Common.DotNetConfig;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Mall
{
    public partial class caiwudingdan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates html = new Templates();
            string t = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();
            // Unlike the backstage pages, no subfolder is added to the path and an empty string is
            // passed as the second HtmlCommon argument.
            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + t + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                html.Add("userid", userid);
            }
            string url = ConfigHelper.GetAppSettings("DistributedUrl");
            html.Add("DistributedUrl", url);
            Response.Write(html.TemplateOver(htmls.ToString()));
        }
    }
}
