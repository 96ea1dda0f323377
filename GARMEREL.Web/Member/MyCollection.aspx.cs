/*
 * Keeps the session user's id in the public userid field when the page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;

using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Member
{
    public partial class MyCollection : System.Web.UI.Page
    {
        public string userid = ""; 
        protected void Page_Load(object sender, EventArgs e)
        {
            userid = RequestSession.GetSessionUser().UserId.ToString();
        }
    }
}
