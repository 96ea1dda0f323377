/*
 * Hands the token from WebHelper.GetToken to the control's markup through GetToken, and Page_Load
 * does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetUI;
namespace GARMEREL.Web.UserControl
{
    public class SubmitCheck : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        public string GetToken()
        {
            return WebHelper.GetToken();
        }
    }
}
