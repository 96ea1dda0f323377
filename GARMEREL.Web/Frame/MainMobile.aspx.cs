/*
 * On the first, non-postback load, a visitor with no session user is redirected to the mobile
 * login page. Postbacks and logged-in users get the page as it is.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Frame
{
    public class MainMobile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                if (RequestSession.GetSessionUser() == null)
                {
                    Response.Redirect("~/Frame/mlogin.htm");
                }
            }
        }
    }
}
