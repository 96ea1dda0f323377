/*
 * Loads one courseware script on the first request, looking it up by the "id" request value, and
 * keeps its title and content in public string fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class Courseware_Script_Zhishi : System.Web.UI.Page
    {
        public string key = "";
        public string content = "";
        public string title = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is read on every request, but the lookup runs only on first load when the id
            // is non-empty.
            key = Request["id"];
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    InitData();
                }
            }
        }
        public void InitData()
        {
            //id--必传  传对应转发识知id
            System.Collections.Hashtable data = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_CoursewareScript", "Script_ID", key);
            // Without a matching row, content and title keep their empty initial values.
            if (data.Count > 0 && data != null)
            {
                content = data["SCRIPT_CONTENT"].ToString();
                title = data["SCRIPT_TITLE"].ToString();
            }
        }
    }
}
