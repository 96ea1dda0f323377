/*
 * Renders the template whose name matches this page through TemplateOver, with no data added,
 * writes the HTML and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using System.Text;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    public class RegisterDis : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates html = new Templates();//模板处理类
            string model = ConfigHelper.GetAppSettings("Template");
            StringBuilder temp = new StringBuilder();
            // The template file is the last URL segment with "aspx" swapped for "htm" under the
            // folder named by the Template setting.
            temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            string html2 = html.TemplateOver(temp.ToString());
            Response.Write(html2);
            Response.End();
        }
    }
}
