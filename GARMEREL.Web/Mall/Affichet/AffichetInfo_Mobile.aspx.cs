/*
 * Loads one announcement by the affid request value into the public model field, or redirects to
 * the mobile announcement list when that value is missing or empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Web.UserControl;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Mall.Affichet
{
    public partial class AffichetInfo_Mobile : System.Web.UI.Page
    {
        /// <summary>
        /// Stays null until DataBind is given an affid.
        /// </summary>
        public PRINOVIO_Affichet model = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included.
            DataBind();
        }

        public void DataBind()
        {
            string id = Request["affid"];
            if (!string.IsNullOrEmpty(id))
            {
                //获取公告数据
                model = ADOTKS_Affichet.GetByKey(id);
            }
            else
            {
                Response.Redirect("/Mall/Affichet/AffichetList_Mobile.aspx");
            }

            
        }
    }
}
