/*
 * Renders a page from an HTML template and bypasses normal page output. Page_Load reads the file
 * named after the current page from the configured template folder. It replaces the iframe and
 * title markers with the encoded "url" and "title" request values, runs TemplateOver, writes the
 * result and ends the response.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using RM.Common.DotNetConfig;  //调用语言方法

namespace GARMEREL.Web.Training.TeachingMent
{
    public partial class Teaching_Condition : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Templates template = new Templates();
            //各页模版选择
            string template_html = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder str = new StringBuilder();
            // For example, with the "Template" setting "T1", a request for Teaching_Condition.aspx
            // reads /Template/T1/Teaching_Condition.htm.
            str.Append(template.HtmlCommon(Server.MapPath("/Template/" + template_html + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string aa = HttpUtility.HtmlAttributeEncode(Request["url"]);
            string title = HttpUtility.HtmlEncode(Request["title"]);
            // IndexOf must be greater than 0, so a marker at the very start of the template counts
            // as absent.
            if (str.ToString().IndexOf("ToIfram") > 0)
            {
                string haha = "<iframe  src =\"" + aa + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\" width=\"100%\"></iframe>";
                str.Replace("<$ToIfram $>", haha).Replace("<$title $>", title);

            }


            string mode = template.TemplateOver(str.ToString());
            Response.Write(mode);
            // Ending the response here stops any further page output after the template HTML.
            Response.End();
        }
    }
}
