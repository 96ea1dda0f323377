/*
 * Renders the learning-detail template from the theme's Backstage/CS folder, named after the
 * requested page with "aspx" replaced by "htm". For a signed-in user it registers the user id and
 * the "key" request value as "epid". DistributedUrl from configuration is registered in every
 * case, and the rendered result is written to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System.Text;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines;

namespace GARMEREL.Web.Mall.Courseware
{
    public partial class MyLearn_ListDetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
            String theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder htmls = new StringBuilder();

            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/Backstage/CS/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            string userid = "";
            string epid = "";
            //访问的登录状态
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();//用户ID
                // epid is read only for signed-in users, so anonymous requests leave it unset in
                // the template even when "key" is present.
                epid = Request["key"];//课件ID
                html.Add("userid", userid);
                html.Add("epid", epid);
            }
          
            string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");//分布式的url
            html.Add("DistributedUrl", DistributedUrl);
            Response.Write(html.TemplateOver(htmls.ToString()));
        }
       

    }
}
