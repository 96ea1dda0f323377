/*
 * Renders the teaching-management shell from a template file named after this page, then ends the
 * response. It fills the iframe marker with the "url" request value, falling back to
 * TeachingRight.aspx. It fills the title marker and, when a session user exists, the user name. It
 * also registers the user's organization ids under "org" before TemplateOver produces the final
 * HTML. Both request values are HTML-encoded only when they are inserted.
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
    public partial class Teaching_management : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Templates template = new Templates();
            //各页模版选择
            string template_html = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            StringBuilder str = new StringBuilder();
            str.Append(template.HtmlCommon(Server.MapPath("/Template/" + template_html + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string aa = Request["url"];
            string title = Request["title"];
            if (str.ToString().IndexOf("ToIfram") > 0)
            {
                // Falling back when the target is this page itself keeps the shell from loading
                // itself inside its own iframe.
                if (string.IsNullOrEmpty(aa) || aa == "/Training/TeachingMent/Teaching_management.aspx")
                {
                    aa = "/Training/TeachingMent/TeachingRight.aspx";
                }
                string haha = "<iframe  src =\"" + HttpUtility.HtmlEncode(aa) + "\" frameborder=\"0\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\" scrolling=\"auto\" id=\"main\" name=\"main\"  width=\"100%\"></iframe>";
                str.Replace("<$ToIfram $>", haha).Replace("<$title $>", HttpUtility.HtmlEncode(title));

            }


            //登录人

            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                str.Replace("<$UserName %>", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString());

                // Joins each Organization_ID row value with commas; for example, rows "A" and "B"
                // give "A,B".
                string org = string.Join(",", new ADOBase_UserInfo().GetPersonOrganization(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString()).Rows.Cast<System.Data.DataRow>().Select(r => r["Organization_ID"].ToString()));
                template.Add("org", org);

            }

            // Must run after template.Add, so that "org" is available when the template is
            // finished.
            string mode = template.TemplateOver(str.ToString());
            Response.Write(mode);
            Response.End();
        }
    }
}
