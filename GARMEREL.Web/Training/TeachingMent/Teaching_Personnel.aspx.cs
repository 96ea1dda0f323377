/*
 * Serves a page from an HTML template and can wrap a caller-given URL in an iframe. The template
 * path joins the Template app setting with the page's file name, with aspx swapped for htm. The
 * filled template is written out and the response is ended.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.TeachingMent
{
    public partial class Teaching_Personnel : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            Templates adotemplate = new CalroTra.Dal.Templates();
            string UseCSS = ConfigHelper.GetAppSettings("Template");    //加载css样示文件
            StringBuilder strbuilder = new StringBuilder();
            // For example, with setting X, a request ending in Teaching_Personnel.aspx loads
            // /Template/X/Teaching_Personnel.htm.
            strbuilder.Append(adotemplate.HtmlCommon(Server.MapPath("/Template/" + UseCSS + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string urlPath = Request["url"];
            string titleName = Request["title"];
            if (strbuilder.ToString().IndexOf("ToIfram") > 0)
            {
                string iframUrl = "<iframe  src =\"" + GARMEREL.Web.Mall.Mall_Ifram.SafeUrl(urlPath) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" " +
                               "id=\"main\" name=\"main\" width=\"100%\"></iframe>";

                // The url query value fills the iframe and the HTML-encoded title fills its
                // placeholder, but only when the ToIfram marker is found past the template's first
                // character.
                strbuilder.Replace("<$ToIfram $>", iframUrl).Replace("<$title $>", HttpUtility.HtmlEncode(titleName));
            }
            string ContenMian = adotemplate.TemplateOver(strbuilder.ToString());
            Response.Write(ContenMian);
            Response.End();
        }
    }
}
