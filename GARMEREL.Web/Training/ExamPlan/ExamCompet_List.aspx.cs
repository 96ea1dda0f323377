/*
 * Lists exam competitions of every type through WinForms.GetListHTML, paged by PageControl1 and
 * narrowed by the session user's role. A request with action=delete first deletes the competition
 * named by planid and then carries on with the normal paging setup.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;
using System.Web.SessionState;
using RM.Common.DotNetBean;




namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamCompet_List : PageBase, IRequiresSessionState
    {
        public string TableTitle = "PRINOVIO_ExamCompetList";
        public string TableHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The delete runs before the pager is wired, so the list built afterwards no longer
            // shows the deleted row.
            if (Request["action"] == "delete")
            {
                delete(Request["planid"]);
            }
            //加载分页事件
            this.PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }


        private void DataBindGrid()
        {

            StringBuilder sqlstrb = new StringBuilder();
            //考试登记
            sqlstrb.Append("");
            // Role "2" sees only its own competitions. Role "4" sees competitions created by users
            // in any of its organizations. Without a session user, or for other roles, there is no
            // filter.
            if (RequestSession.GetSessionUser() != null)
            {
                //考试登记员工
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sqlstrb.Append(" AND PRINOVIO_ExamCompet.ExamCompet_UserId IN (\'" + RequestSession.GetSessionUser().UserId.ToString() + "')");
                }
                    //考试考核组织者
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sqlstrb.Append(@" AND PRINOVIO_ExamCompet.ExamCompet_UserId IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + @"' ))");
                }
            }
            int RecordCount_out = 0;
            string titlekey = string.Empty;
            string strPaixu = string.Empty;
            var tablecs = new WinForms();
            // GetListHTML takes the template name, the filter and the paging values, and returns
            // the markup plus the record count through out parameters.
            TableHtml = tablecs.GetListHTML(TableTitle, sqlstrb.ToString(), this.PageControl1.PageIndex, this.PageControl1.PageSize, out titlekey, out strPaixu, out  RecordCount_out, false);
            this.PageControl1.RecordCount = Convert.ToInt32(RecordCount_out);

        }

        /// <summary>
        /// Removes the competition by id and then the ExamCompetUsers rows keyed by the same id.
        /// The second delete runs whatever the first returns.
        /// </summary>
        private void delete(string ExamCompetUsers_PlanId)
        {
            ADOTKS_ExamCompetUsers competUsers = new ADOTKS_ExamCompetUsers();
            int i = new ADOTKS_ExamCompet().DelExamCompetById(ExamCompetUsers_PlanId);//根据exampland编号删除
            int num = competUsers.Delete(ExamCompetUsers_PlanId);//根据exampland编号删除考试计划员工
        }
    }
}
