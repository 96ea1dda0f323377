/*
 * Renders this page from an HTML template rather than the aspx markup. The template is chosen from
 * the Template app setting and the requested file name. If the template contains ToIfram, its
 * placeholders receive an iframe for the url parameter, passed through Mall_Ifram.SafeUrl, and the
 * HTML-encoded title. For a logged-in user, teacher data is added under "Tea". TemplateOver then
 * builds the output, which is written directly.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using CalroTra.Models;

namespace GARMEREL.Web.Training.TeacherOperate
{
    public partial class Teacher_Condition : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates tps = new Templates();
            string templatename = ConfigHelper.GetAppSettings("Template");
            StringBuilder str = new StringBuilder();
            // For example, a request for Teacher_Condition.aspx with Template "default" loads
            // /Template/default/Teacher_Condition.htm. Replace swaps every "aspx" in the segment,
            // not only the extension.
            str.Append(tps.HtmlCommon(Server.MapPath("/Template/" + templatename + "/" + (Request.Url.Segments[Request.Url.Segments.Length - 1]).Replace("aspx", "htm")), ""));
            string surl = Request["url"];
            string title = Request["title"];
            if (str.ToString().IndexOf("ToIfram") > 0)
            {
                string ifram = "<iframe  src =\"" + GARMEREL.Web.Mall.Mall_Ifram.SafeUrl(surl) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\" width=\"100%\"></iframe>";
                str.Replace("<$ToIfram $>", ifram).Replace("<$title $>", HttpUtility.HtmlEncode(title));
            }
            if (RequestSession.GetSessionUser() != null)
            {
                // RoleType "1" passes "1" as the second GetTeaInfo argument; every other role
                // passes an empty string.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "1")
                {
                    tps.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), "1"));
                }
                else
                {
                    tps.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), ""));
                }
            }
            string Template = tps.TemplateOver(str.ToString());
            Response.Write(Template);
            // Ending the response here keeps the aspx markup from rendering after the template
            // output.
            Response.End();
        }
    }
}
