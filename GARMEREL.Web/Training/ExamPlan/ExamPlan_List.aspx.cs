/*
 * Serves the exam plan list page: on load it may delete one plan named in the request, then
 * attaches the pager handler that renders the list. The list query is narrowed by the session
 * user's role type before the shared list builder produces the rows for the current page. Deleting
 * removes the plan, its user assignments and one Redis cache entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using GARMEREL.Busines;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Text;
using System.Web.SessionState;
using RM.Common.DotNetRedis;

namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_List : App_Code.PageBase, IRequiresSessionState
    {
        /// <summary>
        /// TableTitle is the key passed to GetListHTML; TableHtml receives the rendered rows from
        /// DataBindGrid.
        /// </summary>
        public string TableTitle = "PRINOVIO_ExamPlanList";
        public string TableHtml = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["action"] == "delete")
            {
                //管理员和教师才能删; 部门级管理员 (2) 只删自己的计划, 同列表
                PRINOVIO_ExamPlan plan = new ADOTKS_ExamPlan().GetByKey(Request["planid"]);
                // Deletion needs a found plan and a manager user; role type "2" must also own the
                // plan, while other manager roles may delete any plan. For example, a role "2"
                // user deleting another user's plan is skipped.
                if (plan != null && RequestSession.GetSessionUser().IsManager && (RequestSession.GetSessionUser().RoleType != "2" || plan.ExamPlan_UserId == RequestSession.GetSessionUser().UserId))
                {
                    delete(Request["planid"]);
                }
            }
            // The handler is attached on every load, including postbacks, because the grid is
            // bound only from the pager event.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }
        /// <summary>
        /// 加载考试计划列表
        /// </summary>
        private void DataBindGrid()
        {
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append("");
            if (RequestSession.GetSessionUser() != null)
            {
                // Role "2" sees only its own plans; role "4" sees plans created by anyone sharing
                // one of its organizations; any other role adds no filter.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sbWhere.Append(" AND PRINOVIO_ExamPlan.ExamPlan_UserId IN ('" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sbWhere.Append(" AND PRINOVIO_ExamPlan.ExamPlan_UserId IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId.ToString() + "' ))");
                }
            }
            int count = 0;
            string colStr = string.Empty;
            string colWidth = string.Empty;
            WinForms winform = new WinForms();
            // count receives the total matching rows across all pages, which becomes the pager's
            // record count.
            TableHtml = winform.GetListHTML(TableTitle, sbWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out colStr, out colWidth, out count, false);
            PageControl1.RecordCount = Convert.ToInt32(count);
        }

        /// <summary>
        /// delete
        /// </summary>
        /// <param name="examPlanUsers_PlanId"></param>
        private void delete(string examPlanUsers_PlanId)
        {
            // The plan is removed first, then its user assignments by the same plan id.
            int planSucc = new ADOTKS_ExamPlan().DelExamPlanById(examPlanUsers_PlanId);
            int i = new ADOTKS_ExamPlanUsers().Delete(examPlanUsers_PlanId); ;
            //删除redis缓存
            HashOperator adoredis = new HashOperator();
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            // Clears the current user's cached exam plan entry so their next read reloads it.
            adoredis.Remove("ADOTKS_ExamPlanGetMyExamPlan" + userid);
        }
    }
}
