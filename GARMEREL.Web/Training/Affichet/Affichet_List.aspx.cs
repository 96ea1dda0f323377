/*
 * Renders one page of notices for the signed-in user as an HTML table accumulated in pageHtml.
 * Nothing is built in Page_Load; each time the paging control raises its event, DataBindGrid
 * fetches a page for the session user's id and Open value and appends the header, rows and closing
 * tags. The count returned by reference becomes the pager's record count.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using RM.Common.DotNetData;
using GARMEREL.Busines;
using RM.Common.DotNetCode;


using CalroTra.Models;


using CalroTra.Dal;


namespace GARMEREL.Web.Training.Affichet
{
    public partial class Affichet_List : GARMEREL.Web.App_Code.PageBase
    {
        public StringBuilder pageHtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Page_Load only wires the pager event, so the table exists only when PageControl1
            // raises pageHandler.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            // Rows are built only on the first request; on a postback pageHtml stays empty.
            if (!IsPostBack)
            {
                string userid = RequestSession.GetSessionUser().UserId + "";
                string user = RequestSession.GetSessionUser().Open + "";
                // The DAL call fills total through ref; it is later handed to the pager as
                // RecordCount.
                int total = 0;
                var list = CalroTra.Dal.ADOTKS_Affichet.GetAffichetList(userid, user, PageControl1.PageIndex, ref total, PageControl1.PageSize, null);

                pageHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead>");
                pageHtml.Append("<tr><td>" + LanguageHelper.GetKey("Affichet_Notice") + "</td><td>" + LanguageHelper.GetKey("Affichet_time") + "</td><td>" + LanguageHelper.GetKey("Affichet_Publisher") + "</td><td>" + LanguageHelper.GetKey("Cz") + "</td></tr>");
                pageHtml.Append("</thead><tbody>");

                // Both counts must be positive; otherwise one four-column row with the localized
                // "Null" message is shown and RecordCount is left unchanged.
                if (total > 0 && list.Count > 0)
                {
                    foreach (PRINOVIO_Affichet affichet in list)
                    {
                        // The notice id fills {0} twice, once in each anchor's data attribute;
                        // both anchors use href javascript:; so clicking does not navigate by
                        // itself.
                        pageHtml.AppendFormat("<tr><td><a href='javascript:;' class='linkDetail' title='" + LanguageHelper.GetKey("GetLook") + "' data='{0}'>{1}</a></td><td>{2}</td><td>{3}</td><td><a href='javascript:;' class='linkDetail' data='{0}'>" + LanguageHelper.GetKey("GetLook") + "</a></td></tr>", affichet.Affichet_Id, affichet.Affichet_Name, affichet.Affichet_Date, affichet.Affichet_UserName);
                    }
                    pageHtml.Append("</tbody></table>");
                    PageControl1.RecordCount = total;
                }
                else
                {
                    pageHtml.Append("<tr><td colspan='4' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></tbody></table>");
                }
            }
        }
    }
}
