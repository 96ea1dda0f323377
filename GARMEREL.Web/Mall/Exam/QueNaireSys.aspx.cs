/*
 * Renders a page from an HTML template under /Template/{Template}/Backstage/Exam/, chosen by
 * changing aspx to htm in the requested page name, so QueNaireSys.aspx loads QueNaireSys.htm. It
 * adds userid only for a signed-in user and always adds the DistributedUrl setting. TemplateOver
 * merges these values into the markup before the result is written.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Mall.Exam
{
    /// <summary>
    /// 调研
    /// </summary>
    public class QueNaireSys : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CalroTra.Dal.Templates tmagess = new CalroTra.Dal.Templates();

            string template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");

            System.Text.StringBuilder MyList = new System.Text.StringBuilder();
            MyList.Append(tmagess.HtmlCommon(Server.MapPath("/Template/" + template + "/Backstage/Exam/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), "/Backstage"));
            if (RequestSession.GetSessionUser() != null)
            {
                tmagess.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            string htmllink = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
            tmagess.Add("DistributedUrl", htmllink);
            String str = tmagess.TemplateOver(MyList.ToString());
            Response.Write(str);
        }
    }
}
