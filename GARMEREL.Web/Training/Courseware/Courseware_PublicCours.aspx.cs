/*
 * Serves a static HTML template in place of this page. The page's own file name, with "aspx"
 * swapped for "htm", is looked up in the template folder named by the Template app setting, and
 * HtmlCommon's result is written out.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_PublicCours : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates temp = new Templates();
            string name = ConfigHelper.GetAppSettings("Template");

            StringBuilder sb = new StringBuilder();
            // For a request ending in Courseware_PublicCours.aspx, the path is
            // /Template/{name}/Courseware_PublicCours.htm. Response.End stops the request, so no
            // page markup follows.
            sb.Append(temp.HtmlCommon(Server.MapPath("/Template/" + name + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            Response.Write(sb);
            Response.End();
        }
    }
}
