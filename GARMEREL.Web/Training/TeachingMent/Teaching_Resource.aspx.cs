/*
 * Serves a page from an HTML template under the configured template folder, whose file name is the
 * request's last URL segment with aspx replaced by htm. It can embed an iframe for the url query
 * value, then writes the finished template and ends the response.
 */
using System;
using System.Text;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.TeachingMent
{
    public class Teaching_Resource : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates bll = new CalroTra.Dal.Templates();
            string templatepath = ConfigHelper.GetAppSettings("Template");
            //大模板路径
            StringBuilder HTml = new StringBuilder();
            HTml.Append(bll.HtmlCommon(Server.MapPath("/Template/" + templatepath + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            string url = Request["url"];
            string title = Request["title"];
            // Placeholders are replaced only when the ToIfram marker appears after the template's
            // first character; the title is HTML-encoded before it is inserted.
            if (HTml.ToString().IndexOf("ToIfram") > 0)
            {
                string result = "<iframe  src =\"" + GARMEREL.Web.Mall.Mall_Ifram.SafeUrl(url) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\" width=\"100%\"></iframe>";
                HTml.Replace("<$ToIfram $>", result).Replace("<$title $>", System.Web.HttpUtility.HtmlEncode(title));
            }
            string result2 = bll.TemplateOver(HTml.ToString());
            Response.Write(result2);
            Response.End();
        }
    }
}
