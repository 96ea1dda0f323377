/*
 * Renders the teacher home page from an HTML template picked by the requested page name. It can
 * wrap a requested URL in an iframe, adds teacher data for the signed-in user and writes the
 * finished HTML straight to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using System.Text;

namespace GARMEREL.Web.Training.TeacherOperate
{
    public partial class Teacher_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates t = new Templates();
            string sTemplate = ConfigHelper.GetAppSettings("Template");
            StringBuilder strHtml = new StringBuilder();
            // The template path comes from the last URL segment with aspx swapped for htm, so
            // Teacher_Index.aspx loads /Template/{Template setting}/Teacher_Index.htm.
            strHtml.Append(t.HtmlCommon(Server.MapPath("/Template/" + sTemplate + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string GotoUrl = Request["url"];
            string Title = Request["title"];

            if (strHtml.ToString().IndexOf("ToIfram") > 0)
            {
                // An empty url, or one pointing back at this page, falls back to TeacherRight.aspx
                // so the index never loads itself inside its own frame.
                if (string.IsNullOrEmpty(GotoUrl) || GotoUrl == "/Training/TeacherOperate/Teacher_Index.aspx")
                {
                    GotoUrl = "/Training/TeacherOperate/TeacherRight.aspx";
                }
                //首页Ifram
                string bodyerar = "<iframe  src =\"" + GARMEREL.Web.Mall.Mall_Ifram.SafeUrl(GotoUrl) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\"  width=\"100%\"></iframe>";
                // The title is HTML-encoded before it replaces its placeholder.
                strHtml.Replace("<$ToIfram $>", bodyerar).Replace("<$title $>", HttpUtility.HtmlEncode(Title));
            }


            //首页右侧
            if (RequestSession.GetSessionUser() != null)
            {
                // RoleType 1 passes "1" as the second GetTeaInfo argument; every other role passes
                // an empty string.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "1")
                {

                    t.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), "1"));
                }
                else
                {

                    t.Add("Tea", new ADOBase_UserInfo().GetTeaInfo(RequestSession.GetSessionUser().UserId.ToString(), ""));
                }

            }
            string html = t.TemplateOver(strHtml.ToString());
            Response.Write(html);
            // Ending the response stops the page's own markup from being added after the template
            // output.
            Response.End();
        }
    }
}
