/*
 * Renders the UserCeneter template named after the requested page, passing "/Backstage" to
 * HtmlCommon. It registers userid for a signed-in user plus DistributedUrl, then writes the merged
 * text.
 */
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using System;
using System.Text;

namespace GARMEREL.Web.Mall.UserCeneter
{
public class User_Data_Moblie : System.Web.UI.Page
{
	 
    protected void Page_Load(object sender, EventArgs e)
    {
        Templates template = new Templates();
        string moban = ConfigHelper.GetAppSettings("Template");
        StringBuilder html = new StringBuilder();
        html.Append(template.HtmlCommon(Server.MapPath("/Template/" + moban + "/UserCeneter/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));

        string userid = "";
        if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
        {

            userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            template.Add("userid", userid);
        }
        string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
        template.Add("DistributedUrl", DistributedUrl);

        // Unlike the other template pages, the response is not ended here, so normal page
        // processing continues after this write.
        Response.Write(template.TemplateOver(html.ToString()));
    }
}
}
