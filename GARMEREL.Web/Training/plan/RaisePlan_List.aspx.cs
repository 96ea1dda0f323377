/*
 * Shows a paged list from the PRINOVIO_RaisePlan_List definition, narrowed by the session user's
 * role. Page_Load only attaches the paging control's event, so the list is built when that control
 * raises pageHandler. DataBindGrid then builds an extra condition, asks GetListHTML for the page's
 * HTML and gives the total count back to the pager.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace GARMEREL.Web.Training.plan
{
    public partial class RaisePlan_List : System.Web.UI.Page
    {
        /// <summary>
        /// The name passed to GetListHTML to choose which list definition is rendered.
        /// </summary>
        public string TableTitle = "PRINOVIO_RaisePlan_List";
        public string TableHtml = string.Empty;


        /// <summary>
        /// The handler is attached on every request, postbacks included, so paging keeps working
        /// after a postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //绑定列表事件
            this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        //列表
        private void DataBindGrid()
        {
            // Stays empty with no session user or a role type other than 2 or 4, so no condition
            // is added.
            StringBuilder sb = new StringBuilder("");
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                //组织级用户查看本组织员工
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    // Role type 2 sees only rows for its own user id; quotes are doubled inside
                    // the literal.
                    sb.Append(" AND User_ID IN ('" + RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString().Replace("'", "''") + "')");
                }
                //管理员角色用户查看本组织下及子组织下员工
                else if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    // Role type 4 sees every user who shares any organization with the session
                    // user.
                    sb.Append(" AND User_ID IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + Convert.ToString((object)RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId).Replace("'", "''") + "' ))");
                }
            }
            int recordCount = 0;
            string filed = string.Empty;
            string err = string.Empty;
            GARMEREL.Busines.DAL.WinForms dal = new GARMEREL.Busines.DAL.WinForms();
            // recordCount comes back through the out parameter and sets the pager's total, from
            // which it works out the page count.
            this.TableHtml = dal.GetListHTML(TableTitle, sb.ToString(), this.PageControl1.PageIndex, this.PageControl1.PageSize,out filed,out err, out recordCount, true);
            //计算总件数
            this.PageControl1.RecordCount = Convert.ToInt32(recordCount);
        }
}
}
