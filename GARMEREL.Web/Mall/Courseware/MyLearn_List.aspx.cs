/*
 * Renders the backstage learning-list page from an HTML template chosen by the Template setting
 * and this request's own file name. It adds the session user id and DistributedUrl as template
 * values before writing the output of TemplateOver.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using GARMEREL.Busines;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall.Courseware
{
    public partial class MyLearn_List : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates ado = new Templates();
            string TempName = (ConfigHelper.GetAppSettings("Template")); //用到的模版
            StringBuilder strHtml = new StringBuilder();
            // The last URL segment with aspx changed to htm picks the file, e.g. MyLearn_List.aspx
            // becomes /Template/{Template}/Backstage/CS/MyLearn_List.htm; Replace changes every
            // "aspx" in the segment.
            strHtml.Append(ado.HtmlCommon(Server.MapPath("/Template/" + TempName + "/Backstage/CS/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")),"/Backstage"));
            string userid = "";
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
                // userid is added only for signed-in users, so otherwise the template gets no
                // userid value.
                ado.Add("userid", userid);
            }
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            ado.Add("DistributedUrl", DistributedUrl);
            Response.Write(ado.TemplateOver(strHtml.ToString()));
        }
    }
}
