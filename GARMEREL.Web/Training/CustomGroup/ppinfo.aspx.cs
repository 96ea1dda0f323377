/*
 * Renders a table of learners and their study progress for the custom group whose ID arrives in
 * the cgid request value. As on the credit page, Page_Load only hooks the pager's event. Each
 * event runs DataBindGrid, which fetches one page of rows and appends the resulting HTML to
 * pptable.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using RM.Common.DotNetData;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class ppinfo : System.Web.UI.Page
    {

        ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        public StringBuilder pptable = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            int recordCount = 0;
            string cgId = Request["cgid"];
            // Passes an empty first argument plus the group ID, and gets back one page of rows
            // together with the total count through recordCount.
            DataTable dt = adoPrinovioType.GetCoursPro("", cgId, PageControl1.PageIndex, PageControl1.PageSize, out recordCount);
            PageControl1.RecordCount = Convert.ToInt32(recordCount);
            pptable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
            pptable.Append("<td>学员姓名</td><td>学习进度</td>");
            pptable.Append("</tr></thead><tbody>");
            if (dt != null && dt.Rows.Count >= 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Names are HTML-encoded, while xnum and knum are written as xnum/knum and
                    // their ratio sets the bar width. For example, 3 of 4 gives 3/4.0*100 = 75,
                    // formatted with no decimals as 75%.
                    pptable.Append("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["USER_Name"])) + "</td><td>" +
                        "<div class=\"pb-wrapper\"><div class=\"pb-container\"><div class=\"pb-text\">" + dr["xnum"] + "/" + dr["knum"] + "</div>" +
                        "<div style=\"width: " + Convert.ToDouble(Convert.ToDouble(dr["xnum"]) / Convert.ToDouble(dr["knum"]) * 100).ToString("0") + "%;\" class=\"pb-value\"></div></div></div>" +
                        "</td></tr>");
                }
                pptable.Append("</tbody></table>");
            }
            else
            {
                // This branch is taken when dt is null; it shows the localized text for the Null
                // key in red.
                pptable.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='3' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null", "") + "</td></tr></table>");
            }
        }
    }
}
