/*
 * Edits the ErCsType app setting: the text area is filled from the setting on load, and Save
 * writes its text back and redirects to the index page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_ClassTypeTwo_List : App_Code.PageBase
    {
        public string alert = "";

        protected void Page_Load(object sender, EventArgs e)
        {


            string str = ConfigHelper.GetAppSettings("ErCsType");
            // Filling only an empty text area keeps the text posted with Save from being replaced
            // by the stored setting before it is written.
            if (this.str.Value == "")
            {
                this.str.Value = str;
            }
        }
        protected void Save_Click(object sender, EventArgs e)
        {
            RM.Common.DotNetConfig.ConfigHelper.SetValue("ErCsType", this.str.Value);
            Response.Write("<center>" + LanguageHelper.GetKey("CG") + "</center>");
            Response.Redirect("~/Index.htm");
        }
    }
}
