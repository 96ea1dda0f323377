/*
 * Checks for a session user and sends anyone without one to the login page. It then prepares the
 * target URL and an object-literal string of the other query values for the page markup. URL
 * defaults to index.aspx and is replaced by the HTML-encoded retURL when one is given.
 */
using System;
using System.Web;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;

using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.tiku
{
    public partial class frame : System.Web.UI.Page
    {
        public string URL = "index.aspx";
        public string prames = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();

                // Response.Redirect with a single argument ends the request here, so the code
                // below runs only for a logged-in user.
                Response.Redirect("/Frame/mLogin.htm");
            }
            if (!String.IsNullOrEmpty(Request["retURL"]))
            {
                URL = Server.HtmlEncode(Request["retURL"]);
                int aa = 0;
                foreach (string ky in Request.QueryString.AllKeys)
                {
                    aa += 1;
                    if (ky != "retURL")
                    {
                        if (!String.IsNullOrEmpty(ky))
                        {
                            if (this.prames == "")
                            {
                                // From ?retURL=x&a=1&b=2 this builds 'a':'1','b':'2', with keys
                                // and values JavaScript-escaped; retURL and null or empty keys are
                                // skipped.
                                this.prames = this.prames + "'" + HttpUtility.JavaScriptStringEncode(ky) + "':'" + HttpUtility.JavaScriptStringEncode(Request[ky]) + "'";
                            }
                            else
                            {
                                this.prames = this.prames + ",'" + HttpUtility.JavaScriptStringEncode(ky) + "':'" + HttpUtility.JavaScriptStringEncode(Request[ky]) + "'";
                            }
                        }
                    }
                }
            }
        }
    }
}
