/*
 * Sets public strings for the page markup. purl becomes a /Resources/Face/ path when the request
 * supplies one and otherwise stays the default image. faceImg comes from the session user and
 * falls back to the Mall User_Image.ashx handler with the user id. Anonymous visitors are
 * redirected to Index.htm carrying the current script url.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Training.Face
{
    public partial class WebForm1 : System.Web.UI.Page
    {
        public string userid = "";
        public string faceImg = "";
        public string purl = "/Template/default/Images/NullPhoto.gif";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["purl"] != null && Request["purl"] != "")
            {
                purl = "/Resources/Face/" + Request["purl"];
            }

            // The session is abandoned and cleared before redirecting, so nothing left from the
            // old session survives into the login page.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                faceImg = RequestSession.GetSessionUser().faceImg.ToString();
                if (string.IsNullOrEmpty(faceImg))
                {
                    faceImg = "/Mall/User_Image.ashx?id=" + RequestSession.GetSessionUser().UserId;
                }
            }
        }
    }
}
