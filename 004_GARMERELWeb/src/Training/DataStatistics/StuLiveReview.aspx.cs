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
        public string TableHtml = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    string con = " and c.User_ID='" + RequestSession.GetSessionUser().UserId.ToString() + "'";
                    DataTable dt = adoRes.GetStuLiveReview(con);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            TableHtml += "<tr><td>"+dr["LiveTelecast_Name"]+"</td>"
                                +"<td>"+dr["User_Name"]+"</td>"
                                +"<td>"+dr["User_Code"]+"</td>"
                                +"<td>"+dr["score"]+"</td>"
                                +"<td>"+dr["review"]+"</td>"
                                +"<td>"+dr["CreateDate"]+"</td></tr>";
                            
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
