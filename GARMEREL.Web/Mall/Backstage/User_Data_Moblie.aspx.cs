/*
 * Renders a template from the theme's Backstage/UserCeneter folder, chosen by the requested page
 * name with "aspx" turned into "htm", and writes it to the response. The user id is registered as
 * "userid" only when a session user exists, so anonymous visitors get no value for it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using CalroTra.Models;
using System.Text;

namespace GARMEREL.Web.Mall.Backstage
{
    /// <summary>
    /// 内容：手机端跳转显示使用
    /// </summary>
    public partial class User_Data_Moblie : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates html = new CalroTra.Dal.Templates();
            String theme = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            System.Text.StringBuilder htmls = new System.Text.StringBuilder();

            htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + theme + "/Backstage/UserCeneter/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();//用户ID
                html.Add("userid",userid);
            }
            // TemplateOver runs after the optional userid has been added, so that value is
            // available during rendering.
            Response.Write(html.TemplateOver(htmls.ToString()));
        }
    }
}
