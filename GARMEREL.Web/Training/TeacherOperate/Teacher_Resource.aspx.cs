/*
 * Serves a page built from an HTML template rather than a normal Web Forms render. It loads the
 * template for this page and fills the iframe and title placeholders when the template contains
 * them. For a signed-in user it adds the GetTeaInfo result under the name Tea. It then writes the
 * rendered result and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;

/// <summary>
/// 找资源模块页面
/// </summary>
/// 
namespace GARMEREL.Web.Training.TeacherOperate
{
    public class Teacher_Resource : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates tempbll = new Templates();

            string templatename = ConfigHelper.GetAppSettings("Template");

            StringBuilder sw = new StringBuilder();


            // The template path reuses this page's file name, so Teacher_Resource.aspx loads
            // Teacher_Resource.htm from the configured template folder.
            sw.Append(tempbll.HtmlCommon(Server.MapPath("/Template/" + templatename + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            //传来的参数

            string url = Request["url"];//页面地址


            string title = Request["title"];//页面标题



             if (sw.ToString().IndexOf("ToIfram") > 0)
            {
                  string temp;

                temp = "<iframe  src =\"" + GARMEREL.Web.Mall.Mall_Ifram.SafeUrl(url) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\" width=\"100%\"></iframe>";

                // StringBuilder.Replace changes sw in place, so both placeholders are replaced in
                // the builder that TemplateOver reads later.
                sw.Replace("<$ToIfram $>", temp).Replace("<$title $>", HttpUtility.HtmlEncode(title));
             }
             if (RequestSession.GetSessionUser() != null)
             {
                 // RoleType "1" passes "1" as the second GetTeaInfo argument; every other
                 // signed-in role passes an empty string, and anonymous visitors get no Tea value.
                 if (RequestSession.GetSessionUser().RoleType.ToString() == "1")
                 {

                     tempbll.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), "1"));
                 }
                 else
                 {
                     tempbll.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), ""));
                 }
             }
            string tempstr = tempbll.TemplateOver(sw.ToString());

            Response.Write(tempstr);
            Response.End();
        }
    }
}
