/*
 * Code-behind for the login page; Page_Load is empty, so no server-side work runs on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Member
{
    public class Login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
