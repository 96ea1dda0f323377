/*
 * Stamps the signed-in user's name onto the OK anchor as a custom "ffuser" attribute on every
 * load, so client script on the page can read it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class CS_AddShares : GARMEREL.Web.App_Code.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            btnOK.Attributes["ffuser"] = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName + "";
        }
    }
}
