/*
 * Builds the HTML table rows listing the logged-in user's items, fetched by user ID and optionally
 * narrowed by a name keyword from the query string. The rows are left in the public content field
 * for the page markup to output. When there is no session user, nothing is fetched and content
 * stays empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
namespace GARMEREL.Web.Mall.Affichet
{
    public class M_Affichet_List : System.Web.UI.Page
    {
        protected global::GARMEREL.Web.UserControl.mobile_head Head1;
        protected global::GARMEREL.Web.UserControl.mobile_foot Foot;
        public string content = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            StringBuilder htmlstr = new StringBuilder();
            ADOTKS_Affichet fiche = new ADOTKS_Affichet();
            if (RequestSession.GetSessionUser() != null)
            {
                string stuid = RequestSession.GetSessionUser().UserId.ToString();
                string whrstr = "";
                // An absent keyword parameter is null, not "", so it still enters this branch and
                // yields like '%%', which matches any non-null name.
                if (Request.QueryString["keyword"] != "")
                {
                    // Single quotes in the keyword are doubled so the text stays inside one SQL
                    // string literal.
                    whrstr = "and Affichet_Name like '%" + (Request.QueryString["keyword"] ?? "").Replace("'", "''") + "%'";
                
                }
                IList<PRINOVIO_Affichet> affichelist = ADOTKS_Affichet.GetAffichetListByUserid(stuid, whrstr);
                if (affichelist != null && affichelist.Count > 0)
                {
                    foreach (PRINOVIO_Affichet amm in affichelist)
                    {
                        // Each row links to M_Affichet_Info.aspx with the item's id as affid and
                        // opens in a new window; the name is used both as the tooltip and as the
                        // link text.
                        content += "<tr><td><a target=\"_blank\" title=\""+amm.Affichet_Name+"\" href=\"/Mall/Affichet/M_Affichet_Info.aspx?affid=" + amm.Affichet_Id + "\">" + amm.Affichet_Name + "</a></td><td>"+amm.Affichet_Date+"</td></tr>";
                    }

                }
                else {
                    // A null or empty result replaces everything with a single placeholder row.
                    content = "<tr>暂无数据</tr>";
                }
            }
        }
    }
}
