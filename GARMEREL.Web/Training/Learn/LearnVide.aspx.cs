/*
 * Looks up the recording named by the "Key" query value and exposes its courseware name and user
 * name through public fields read by the page markup. The key field also holds the raw query
 * value, or "" when it is absent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Training.Learn
{
    public class LearnVide : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        public string csname = "";
        public string ziyuan = "";
        public string username = "";

        public string key = "";
        
        protected void Page_Load(object sender, EventArgs e)
        {
            bind();
            // Assigned after bind runs; bind declares its own local key, which hides this field.
            key = Request.QueryString["Key"] ?? "";
        }
        private void bind()
        {
            
            if (Request.QueryString["Key"] != null && (Request.QueryString["Key"].ToString() != ""))
            {
                string key = Request.QueryString["Key"];
              
                // Single quotes are doubled so the key stays inside the quoted literal of the
                // where fragment.
                DataTable dt = new CalroTra.Dal.ADOTKS_Recorded2().GetModelByWhere(" and recorded_id='" + key.Replace("'", "''") + "'");
                // When no row matches, csname and username keep their empty defaults.
                if (dt != null && dt.Rows.Count > 0)
                {
                    csname = dt.Rows[0]["courseware_csname"].ToString();
                    username = dt.Rows[0]["user_name"].ToString();
                }
            }
        }
    }
}
