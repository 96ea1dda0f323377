/*
 * Shows PRINOVIO_Courseware_List rows as HTML built by WinForms.GetListHTML, paged through
 * PageControl1. Page_Load records the key parameter and subscribes to the pager's event, and each
 * paging event rebuilds TableHtml, filtered by the ctKey request parameter.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using System.Text;
using System.Text.RegularExpressions;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.UserControl;

namespace GARMEREL.Web.Training.UserCE
{
    public partial class UserRightCE_Form : System.Web.UI.Page
    {
        public string TableTitle = "PRINOVIO_Courseware_List";
        public string TableHtml = string.Empty;
        public string userkey = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            userkey = Request["key"];
            // The handler is attached on every request because event subscriptions are not kept
            // between postbacks.
            this.PageControl1.pageHandler += new System.EventHandler(PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["ctKey"]);
        }

        /// <summary>
        /// 数据列表绑定
        /// </summary>
        private void DataBindGrid(string ctKey)
        {
            int pageCount = 0;      //总数量
            string filed = string.Empty;        //没用到
            string sort = string.Empty;
            StringBuilder condition = new StringBuilder(" AND 1=1 ");
            WinForms bll = new WinForms();
            if (!string.IsNullOrEmpty(ctKey))
            {
                // Accepts only a comma-separated list of word or hyphen tokens, each optionally
                // single-quoted, such as 'a1','b-2', which yields Courseware_CtId IN ('a1','b-2').
                // Any other value appends 1=0, so no rows come back. An empty ctKey applies no
                // filter.
                if (Regex.IsMatch(ctKey, @"^\s*'?[\w\-]+'?\s*(,\s*'?[\w\-]+'?\s*)*$"))
                    condition.AppendFormat(" AND {0} IN ({1}) ", "PRINOVIO_Courseware.Courseware_CtId", ctKey);
                else
                    condition.Append(" AND 1=0 ");
            }
            TableHtml = bll.GetListHTML(TableTitle, condition.ToString(), PageControl1.PageIndex, this.PageControl1.PageSize, out filed, out sort, out pageCount, true);
            // The out value is the total record count, which the pager needs to work out its page
            // links.
            this.PageControl1.RecordCount = Convert.ToInt32(pageCount);
        }
    }
}
