/*
 * Renders a member-centre page from the configured template set, adding the logged-in user's id
 * when there is one, plus the DistributedUrl setting, then writes TemplateOver's output.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using System.Text;
using CalroTra.Dal;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Mall.Backstage
{
    public class User_Data : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Templates t = new Templates();
            string tem = ConfigHelper.GetAppSettings("Template");
            String Url = ConfigHelper.GetAppSettings("DistributedUrl");
            StringBuilder sb = new StringBuilder();
            // The template file follows the page name, e.g. User_Data.aspx maps to
            // /Template/<Template>/Backstage/UserCeneter/User_Data.htm; every "aspx" in the name
            // is replaced.
            sb.Append(t.HtmlCommon(Server.MapPath("/Template/" + tem + "/Backstage/UserCeneter/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                t.Add("userid",userid);
            }
            t.Add("DistributedUrl", Url);
            Response.Write(t.TemplateOver(sb.ToString()));
        }
    }
}
