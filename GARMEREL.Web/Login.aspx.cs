/*
 * Writes the HTML that Slogin builds from Slogin.htm and the request URL, then ends the response
 * so nothing else is sent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Web.Mall;


namespace GARMEREL.Web
{
    public class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Slogin t = new Slogin();
            Response.Write(t.GetHTML(Request.Url.ToString(), "Slogin.htm"));
            Response.End();
        }
    }
}
