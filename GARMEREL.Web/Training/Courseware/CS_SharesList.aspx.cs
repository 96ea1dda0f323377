/*
 * Lists the shares of one courseware page by page. The first request copies the CoursewareKey
 * request value into view state. Each paging event from PageControl1 then runs DataBindGrid, which
 * queries ADOTKS_Shares for the current page, fills the rp_Item repeater and gives the pager the
 * total row count.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using RM.Common.DotNetUI;
using System.Collections.Generic;

using RM.Common.DotNetCode;
using CalroTra.Dal;

namespace GARMEREL.Web.Training.Courseware
{
    public partial class CS_SharesList : App_Code.PageBase
    {
        


        /// <summary>
        /// Kept in view state so the key from the first request survives postbacks; an absent entry
        /// reads as an empty string.
        /// </summary>
        public string CoursewareKey
        {
            get { return ViewState["CoursewareKey"] == null ? string.Empty : ViewState["CoursewareKey"].ToString(); }
            set { ViewState["CoursewareKey"] = value; }
        }
        /// <summary>
        /// 操作类实例化
        /// </summary>
        private ADOTKS_Shares saAdo = new ADOTKS_Shares();
        public int SumDataCount = 0;  //总数量
        protected void Page_Load(object sender, EventArgs e)
        {

            
            // Only the first request reads the key from the request; postbacks use the value held
            // in view state.
            if (!this.Page.IsPostBack) CoursewareKey = Request["CoursewareKey"];
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);

        }
        /// <summary>
        /// 页码变化时触发的方法
        /// </summary>
        /// <remarks>点击下一页、上一页以及text中填充数字后点击“确定”都会触发这个方法</remarks>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {

            string strwhere = string.Empty;
            IList<SqlParam> parms = null;

            // With no key, parms stays null and the filter stays empty, so shares are queried
            // without a courseware filter.
            if (!string.IsNullOrEmpty(CoursewareKey))
            {
                parms = new List<SqlParam> {new SqlParam("@CoursewareId", CoursewareKey)};
                strwhere = " AND [Shares_SaCsId] = @coursewareId";
            }
            // SumDataCount is passed by ref so the call can set the total row count next to the
            // page rows; that total drives the pager below.
            DataTable dtItem = saAdo.GetSharesListInfo(parms,PageControl1.PageIndex, PageControl1.PageSize, ref SumDataCount, strwhere);
            ControlBindHelper.BindRepeaterList(dtItem, rp_Item);

            PageControl1.RecordCount = Convert.ToInt32(SumDataCount);
        }

        public override void Dispose()
        {
            ViewState["CoursewareKey"] = null;
            base.Dispose();
        }
    }
}
