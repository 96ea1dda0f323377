/*
 * Lists training plans page by page, narrowing rows by the session user's role before asking
 * WinForms.GetListHTML for the grid HTML and record count. Page_Load only subscribes to the pager,
 * so the grid is filled when PageControl1 raises pageHandler.
 */
using System;
using System.Text;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.plan
{

    public partial class Plan_List : PageBase, System.Web.SessionState.IRequiresSessionState
    {

        public string TableTitle = "PRINOVIO_Plan_List";
        //用于初始化表格表头自定义显示列数据

        //第一列必须是键列

        public string TableHtml = string.Empty;


        protected void Page_Load(object sender, EventArgs e)
        {

            this.PageControl1.pageHandler += PageControl1_pageHandler;
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        /// <summary>
        /// 初始化表格数据
        /// </summary>
        private void DataBindGrid()
        {
            StringBuilder sb = new StringBuilder("");

            // With no session user the filter stays empty and every plan is listed; role 2 sees
            // only plans whose User_ID is their own, and role 4 sees plans created by anyone
            // sharing one of their organizations.
            if (RequestSession.GetSessionUser() != null)
            {
                //授课老师角色
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                    sb.Append(" AND User_ID IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                //组织管理员角色
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                    sb.Append(" AND User_ID IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ))");
            }
            int tempCount;

            string temp1;
            string temp2;


            WinForms BLL = new WinForms();

            TableHtml = BLL.GetListHTML(TableTitle, sb.ToString(), this.PageControl1.PageIndex, this.PageControl1.PageSize, out temp1, out temp2, out tempCount, true);

            // The count returned through the out parameter sets the pager's RecordCount, which the
            // pager uses for its paging.
            this.PageControl1.RecordCount = Convert.ToInt32(tempCount);
        }




    }
}
