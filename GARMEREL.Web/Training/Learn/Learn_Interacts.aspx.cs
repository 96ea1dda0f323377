/*
 * Page code-behind that copies the session user's name into a public field on each load, so the
 * page markup can read it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models; 
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines; 
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_Interacts : App_Code.PageBase
    {
        ADOTKS_Interacts ati = new ADOTKS_Interacts();
        /// <summary>
        /// Stays empty until `Page_Load` assigns it.
        /// </summary>
        public string username = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            username = RequestSession.GetSessionUser().UserName.ToString();
        }
    }
}
