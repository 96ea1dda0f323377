/*
 * Builds the courseware list page. Three things become SQL conditions: the course-type filter
 * (from the ctKey request value or remembered in session), the signed-in user's role, and a
 * keyword box. WinForms.GetListHTML turns those conditions into table HTML for the pager's current
 * page. Both the pager's pageHandler event and the search button rebuild through DataBindGrid, and
 * the search resets to page 1 first. The session key PRINOVIO_Courseware_TypeId carries the last
 * type filter between requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Web.App_Code;
using System.Text;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class CS_List : PageBase, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// 表格标题
        /// </summary>
        public string TableTitle = "PRINOVIO_Courseware_List";

        /// <summary>
        /// 表格数据Html
        /// </summary>
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Attached on every load, postbacks included, so a page change always reaches
            // DataBindGrid.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["ctKey"]);
        }

        /// <summary>
        /// 查询语言
        /// </summary>
        /// <param name="ctKey"></param>
        private void DataBindGrid(string ctKey)
        {
            // A non-empty ctKey is remembered in session. The quoted text 'null' clears the
            // remembered filter. With no ctKey, the remembered one is reused. E.g. ctKey=5 then a
            // request without ctKey still filters by 5.
            if (!string.IsNullOrEmpty(ctKey))
            {
                if (ctKey != "'null'")
                {
                    Session["PRINOVIO_Courseware_TypeId"] = ctKey;
                }
                else
                {
                    ctKey = null;
                    Session["PRINOVIO_Courseware_TypeId"] = ctKey;
                }
            }
            else
            {
                if (Session["PRINOVIO_Courseware_TypeId"] != null)
                {
                    ctKey = Session["PRINOVIO_Courseware_TypeId"].ToString();
                }
            }
            int recordCount = 0;//总记录数
            string strColumns = string.Empty;//要显示的列
            string fatherId = string.Empty;
            StringBuilder sbWhere = new StringBuilder(" AND 1=1 ");
            WinForms winForm = new WinForms();
            // RoleType 2 sees only its own courseware. RoleType 4 sees courseware taught by anyone
            // sharing one of its organizations, plus courseware granted to it in
            // PRINOVIO_UserRightCE with status 0. Any other role gets no restriction here.
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sbWhere.Append(" AND PRINOVIO_Courseware.Courseware_CsTeacherId IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sbWhere.Append(" AND (PRINOVIO_Courseware.Courseware_CsTeacherId IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' )) or Courseware_CsID IN( select CEId from PRINOVIO_UserRightCE where  User_ID='" + RequestSession.GetSessionUser().UserId + "' and status=0))");
                }
            }
            //课程类型
            if (!string.IsNullOrEmpty(ctKey))
            {
                // Type ids go through QuoteIdList, so "3,4" becomes IN ('3','4').
                sbWhere.AppendFormat(" AND PRINOVIO_Courseware.Courseware_CtId IN ({0}) ", QuoteIdList(ctKey));
            }
            //关键字查询
            if (!string.IsNullOrEmpty(search_Bar.Value) && !string.IsNullOrEmpty(search_Bar.Value.Trim()) && !string.IsNullOrEmpty(search_Bar.Value.Replace("'", "")))
            {
                // Apostrophes are stripped from the keyword, which is matched against
                // Courseware_CsName or Courseware_CsPySimple. A blank or apostrophe-only keyword
                // adds nothing.
                sbWhere.AppendFormat(" AND (PRINOVIO_Courseware.Courseware_CsName LIKE '%{0}%' OR PRINOVIO_Courseware.Courseware_CsPySimple LIKE '%{0}%') ", search_Bar.Value.Replace("'", "").Trim());
            }

            // The total row count comes back through recordCount for the pager.
            TableHtml = winForm.GetListHTML(TableTitle, sbWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out strColumns, out fatherId, out recordCount, true);

            PageControl1.RecordCount = Convert.ToInt32(recordCount);
        }

        /// <summary>
        /// 将逗号分隔的编号转为带引号的SQL列表
        /// </summary>
        internal static string QuoteIdList(string ids)
        {
            // Splits on commas, trims spaces and outer apostrophes from each piece, doubles inner
            // ones and re-quotes it, e.g. "1,'2'" becomes '1','2'. An empty piece becomes ''.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "'" + parts[i].Trim().Trim('\'').Replace("'", "''") + "'";
            }
            return string.Join(",", parts);
        }

        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            // Returning to page 1 keeps a narrower search from requesting a page past its end.
            // RecordCount is replaced with the real total by DataBindGrid.
            PageControl1.PageIndex = 1;
            PageControl1.RecordCount = 1;
            DataBindGrid(Request["ctKey"]);
        }

    }
}
