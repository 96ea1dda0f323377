/*
 * Renders the page's HTML template and writes it to the response after TemplateOver resolves its
 * tags. The template is chosen from the Template setting and the requested file name, with aspx
 * changed to htm. When a session user exists, that user's id is registered as userid.
 * DistributedUrl from the app settings is registered in every case.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Mall
{
    using RM.Common.DotNetBean;
    using RM.Common.DotNetConfig;
    using RM.Common.DotNetUI;
    using CalroTra.Models;
    using CalroTra.Dal;
    using System.Text;
    public class lishikaosi : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates template = new CalroTra.Dal.Templates();
            string residiipath = ConfigHelper.GetAppSettings("Template");
            StringBuilder Htractitemlist = new StringBuilder();
            Htractitemlist.Append(template.HtmlCommon(Server.MapPath("/Template/" + residiipath + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

                // Stays empty for anonymous visitors, and in that case no userid value is added.
                string userid_page="";
            if (RequestSession.GetSessionUser() != null)
            {
                userid_page = RequestSession.GetSessionUser().UserId.ToString();
                template.Add("userid", userid_page);

            }
                string DistributedUrl =
        ConfigHelper.GetAppSettings("DistributedUrl");
                template.Add("DistributedUrl", DistributedUrl);

            Response.Write(template.TemplateOver(Htractitemlist.ToString()));//模板解析替标签出来
           

        }
    }
}
