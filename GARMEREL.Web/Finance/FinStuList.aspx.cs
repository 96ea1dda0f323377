/*
 * Shows a paged list of the rows for one order and one member, taken from the "orderid" and
 * "userid" request values. The list is produced by the generic WinForms list builder, configured
 * by the "FinUser_info" window name. The grid is filled only when the pager raises its
 * page-changed event, and the generated HTML is stored in wintable.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Finance
{
    /// <summary>
    /// 学生参加考试列表
    /// </summary>
    public partial class FinStuList : PageBase
    {
        /// <summary>
        /// 学生参加考试列表
        /// </summary>
        public string windowsname = "FinUser_info";
        public string wintable = "";

        public string time = "";

        /// <summary>
        /// 学生参加考试列表
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postbacks included, so that the pager's
            // event can reach DataBindGrid.
            PageControl1.pageHandler += pager_PageChanged;
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            string Strwhere = "";
           
            //订单id
            if (!string.IsNullOrEmpty(Request["orderid"]) && !string.IsNullOrEmpty(Request["userid"]))
            {
                // Both ids are required. Single quotes are doubled before each value is placed
                // inside the quoted filter text.
                Strwhere =
                    Strwhere + "AND  c.Order_ID='" + Request["orderid"].Trim().Replace("'", "''") + "' AND Member_ID='" + Request["userid"].Trim().Replace("'", "''") + "'";
            }
            else
            {
                // If either id is missing, the method returns before querying, leaving wintable
                // empty and the record count unchanged.
                return;
            }

           

            int Count = 0;
            string filedOrder, where;
            WinForms dal = new WinForms();

            wintable = dal.GetListHTML(windowsname, Strwhere, PageControl1.PageIndex,
                PageControl1.PageSize, out filedOrder, out where, out Count, false);

            // The total returned by the list builder sets the pager's record count and therefore
            // its page count.
            this.PageControl1.RecordCount = Convert.ToInt32(Count);

        }
    }
}
