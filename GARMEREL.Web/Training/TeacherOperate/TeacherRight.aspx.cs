/*
 * Serves the skin template named after the requested page, writing it straight to the response
 * instead of rendering the page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using GARMEREL.Busines;

namespace GARMEREL.Web.Training.TeacherOperate
{
    public partial class TeacherRight : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates t = new Templates();
            string skinid = ConfigHelper.GetAppSettings("Template");
            StringBuilder str = new StringBuilder();
            // The template file is the last URL segment with "aspx" replaced; for example,
            // TeacherRight.aspx becomes /Template/{skin}/TeacherRight.htm.
            str.Append(t.HtmlCommon(Server.MapPath("/Template/" + skinid + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));//获得企业模板 完整 
            Response.Write(t.TemplateOver(str.ToString()));
            // Stops here so no page markup follows the template.
            Response.End();
        }
    }
}
