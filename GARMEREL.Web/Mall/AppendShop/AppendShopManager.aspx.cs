/*
 * Page class with an empty load handler, so no server-side work runs on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Mall.AppendShop
{
    public partial class AppendShopManager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
