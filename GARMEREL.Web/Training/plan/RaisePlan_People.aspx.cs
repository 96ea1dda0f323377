/*
 * Code-behind with an empty Page_Load; the page relies on PageBase and declares that it needs
 * session state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.plan
{
    public partial class RaisePlan_People : GARMEREL.Web.App_Code.PageBase, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
