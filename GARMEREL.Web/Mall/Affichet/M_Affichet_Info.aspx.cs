/*
 * Looks up the record keyed by the affid request value through ADOTKS_Affichet.GetByKey and copies
 * its Affichet_Name and Affichet_Content into the public name and content fields; when affid is
 * missing or empty, both fields stay empty strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Models;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall.Affichet
{
    public partial class M_Affichet_Info : System.Web.UI.Page
    {
        public string name = "";
        public string content = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            PRINOVIO_Affichet model = new PRINOVIO_Affichet();
            ADOTKS_Affichet ado = new ADOTKS_Affichet();

            if (!string.IsNullOrEmpty(Request["affid"]))
            {
                model = ADOTKS_Affichet.GetByKey(Request["affid"].ToString());
                name = model.Affichet_Name;
                content = model.Affichet_Content;
            }
        }
    }
}
