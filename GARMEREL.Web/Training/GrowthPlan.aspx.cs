/*
 * Builds one menu link per role returned by the training-plan data access and collects the HTML in
 * the public Winmenu string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using RM.Common;

namespace GARMEREL.Web.Training
{
    public partial class GrowthPlan : GARMEREL.Web.App_Code.PageBase
    {
        private CalroTra.Dal.ADOTKS_TrainingPlan tp = new CalroTra.Dal.ADOTKS_TrainingPlan();

        public string Winmenu = "";
   
        /// <summary>
        /// bindMenu runs on every load, postbacks included; each request gets a new page instance,
        /// so Winmenu starts empty and links do not pile up.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            bindMenu();


        }
        public void bindMenu()
        {
          

                DataTable dt = tp.GetRoles();
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    { 
                        Winmenu += "<div><a href=\"#\" onclick=\" onGetValue('GrowthPlan_List.aspx?id=" + dr["Roles_ID"] + "');return false;\">" + dr["Roles_Name"] + "</a></div>";
                    }
                }
           
        }
    }
}
