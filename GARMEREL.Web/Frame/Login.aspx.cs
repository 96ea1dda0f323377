/*
 * Serves the login page by clearing the session and loading the configured template's HTML file
 * for this page. It fills the DistributedUrl placeholder from app settings and writes the result
 * before ending the response.
 */
using System;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using CalroTra.Dal;
using RM.DataBase.DataBase;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Frame
{
    public partial class Login : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

             //清空Session
             Session.Clear();
         

            CalroTra.Dal.Templates CMModel_temp = new CalroTra.Dal.Templates();
            string Template = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("Template");
            System.Text.StringBuilder Maindo_Windows = new System.Text.StringBuilder();
            // The last URL segment picks the template file, e.g. Login.aspx maps to
            // /Template/<Template>/Login.htm.
            Maindo_Windows.Append(CMModel_temp.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

            string xiala = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
            CMModel_temp.Add("DistributedUrl", xiala);


            Response.Write(CMModel_temp.TemplateOver(Maindo_Windows.ToString()));
            // End stops normal page processing, so the .aspx markup is not rendered after the
            // template.
            Response.End();
        }


    }
}
