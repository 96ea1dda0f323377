/*
 * Lists the signed-in user's live broadcast reviews as HTML table rows, built once on first load.
 * Requests without a session user are sent to the index page instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using RM.Common.DotNetImage;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StuLiveReview : System.Web.UI.Page
    {
        ADOTKS_Result adoRes = new ADOTKS_Result();
        /// <summary>
        /// Row markup emitted by the page; it stays empty on postbacks and when the query returns
        /// no rows.
        /// </summary>
        public string TableHtml = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    // Limits the query to the current user's ID through a condition string
                    // appended to its filter.
                    string con = " and c.User_ID='" + RequestSession.GetSessionUser().UserId.ToString() + "'";
                    DataTable dt = adoRes.GetStuLiveReview(con);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Each cell is HTML-encoded, so stored names or review text appear as
                            // text rather than markup.
                            TableHtml += "<tr><td>"+HttpUtility.HtmlEncode(dr["LiveTelecast_Name"].ToString())+"</td>"
                                +"<td>"+HttpUtility.HtmlEncode(dr["User_Name"].ToString())+"</td>"
                                +"<td>"+HttpUtility.HtmlEncode(dr["User_Code"].ToString())+"</td>"
                                +"<td>"+HttpUtility.HtmlEncode(dr["score"].ToString())+"</td>"
                                +"<td>"+HttpUtility.HtmlEncode(dr["review"].ToString())+"</td>"
                                +"<td>"+HttpUtility.HtmlEncode(dr["CreateDate"].ToString())+"</td></tr>";
                            
                        }
                    }
                }
                else
                {
                    Response.Redirect("~/Index.htm");
                }
            }
        }
    }
}
