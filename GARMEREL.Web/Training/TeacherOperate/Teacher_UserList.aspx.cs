/*
 * Popup page that lists users to choose from, filtered by a training plan or exam plan. Page_Load
 * only subscribes to the pager; the grid is built when PageControl1 raises pageHandler, which
 * calls DataBindGrid. DataBindGrid maps the status query value to a SQL fragment that narrows
 * User_ID, then asks WinForms.GetListHTML for the current page as HTML plus a record count, which
 * goes back to the pager. TableTitle and TableHtml are public so the markup can read them.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using System.Text;

namespace GARMEREL.Web.Training.TeacherOperate
{
    /// <summary>
    /// 选择用户弹出窗口
    /// </summary>
    public partial class Teacher_UserList : System.Web.UI.Page
    {
        /// <summary>
        /// Passed to GetListHTML as the list identifier that selects which list is rendered.
        /// </summary>
        public string TableTitle = "Teacher_UserList";
        /// <summary>
        /// Holds the rendered rows for the markup; it stays empty until the pager fires its event.
        /// </summary>
        public string TableHtml = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every load, including postbacks, so paging clicks always
            // reach DataBindGrid.
            this.PageControl1.pageHandler += new System.EventHandler(this.PageControl1_pageHandler);
        }

        protected void PageControl1_pageHandler(object sender, System.EventArgs e)
        {
            DataBindGrid();
        }
        private void DataBindGrid()
        {
            StringBuilder StrWhere = new StringBuilder("");
            string status = Request["status"];
            string planid = Request["planid"];
            string ExamId = Request["ExamId"];
            // Single quotes are doubled so the value stays inside the quoted SQL literals below. A
            // missing planid stays null and concatenates as an empty string, giving Planid=''.
            if (planid != null)
                planid = planid.Replace("'", "''");
            if (ExamId != null)
                ExamId = ExamId.Replace("'", "''");
            // Any status other than 0 to 6, including a missing one, adds no condition, so the
            // list is not narrowed by plan.
            switch (status)
            {
                //发送消息选项
                case "0":
                    // Plan members are the union of users whose role, organization or user group
                    // appears as PUserClassID for the plan in PRINOVIO_TrainingPlanUser; this case
                    // lists all of them.
                    StrWhere.Append(" and User_ID in  ( select user_ID from( select User_ID from Base_UserRole where Roles_id in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') union select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') )  aa )");
                    break;
                //发布催课
                case "1":
                    // Members who have a PRINOVIO_Credit row with deletemark=1 and either a
                    // CreditExplain containing "@" plus the plan id, or as many credit rows for
                    // the plan's coursewares as the plan has coursewares. For example, a plan with
                    // 3 coursewares gives cc=3, so a user with 3 matching credit rows matches.
                    StrWhere.Append(" and user_ID in (select User_ID from PRINOVIO_Credit   where User_ID in( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') ) and deletemark=1 and (CreditExplain like '%@" + planid + "%' or User_ID in (select USER_ID from ( select (select count(*) from PRINOVIO_TrainingPlanCS where planid='" + planid + "') 'cc',count(csid) as cscount,user_id from PRINOVIO_Credit where User_ID in(select user_id from Base_UserInfo where deletemark=1 ) and CSID in(select courseware_csid from PRINOVIO_TrainingPlanCS where Planid='" + planid + "' )group by user_id) AA WHERE  AA.cc=AA.cscount )   ))");
                    break;
                //发布提醒
                case "2":
                    // Plan members with no credit row whose CreditExplain holds the plan tag and
                    // who do not match the case 1 test. It also drops members who have no
                    // PRINOVIO_Schedule row for any plan courseware, so what is left have a
                    // schedule row for at least one plan courseware.
                    StrWhere.Append(" and User_ID  in(select user_ID from( select User_ID from Base_UserRole where Roles_id in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') union select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where Planid='" + planid + "') )  aa where User_ID not in(select User_ID from PRINOVIO_Credit   where User_ID in( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') ) and deletemark=1 and CreditExplain like '%@" + planid + "%') and user_ID not in(select User_ID from PRINOVIO_Credit   where User_ID in( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') ) and deletemark=1 and (CreditExplain like '%@" + planid + "%' or User_ID in (select USER_ID from ( select (select count(*) from PRINOVIO_TrainingPlanCS where planid='" + planid + "') 'cc',count(csid) as cscount,user_id from PRINOVIO_Credit where User_ID in(select user_id from Base_UserInfo where deletemark=1 ) and CSID in(select courseware_csid from PRINOVIO_TrainingPlanCS where Planid='" + planid + "' )group by user_id) AA WHERE  AA.cc=AA.cscount ))) and  User_ID not in(select  DISTINCT (aa.User_ID)   from ( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "' ) union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "')  ) as aa left join  PRINOVIO_Schedule as bb on aa.User_ID=bb.User_ID and Courseware_CsID  in (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID='" + planid + "') where bb.User_ID is null) )");
                    break;
                //学员监控
                case "3":
                    // The left join keeps plan members with no PRINOVIO_Schedule row for any of
                    // the plan's coursewares, since bb.User_ID is null only when no such row
                    // exists.
                    StrWhere.Append(" and  User_ID in(select  DISTINCT (aa.User_ID)   from ( select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "' ) union select User_ID from Base_StaffOrganize where Organization_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "') union select User_ID from Base_UserRole where Roles_ID in(select PUserClassID from PRINOVIO_TrainingPlanUser where PlanID ='" + planid + "')  ) as aa left join  PRINOVIO_Schedule as bb on aa.User_ID=bb.User_ID and Courseware_CsID  in (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID='" + planid + "') where bb.User_ID is null)");
                    break;
                //预约发布
                case "4":
                    // Exam plan members, built from roles, organizations and user groups listed as
                    // ExamPlanUsers_ClassId for the plan in PRINOVIO_ExamPlanUsers.
                    StrWhere.Append(" and User_ID in(select user_ID from( select User_ID from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId='" + planid + "') union  select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId='" + planid + "')  union  select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId='" + planid + "') )  aa )");
                    break;
                //成绩发布
                case "5":
                    // Exam plan members who have a PRINOVIO_Result row with deletemark=1 for the
                    // given ExamId.
                    StrWhere.Append("and User_ID in( select user_ID from ( select User_ID from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId ='" + planid + "')  union select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers  where ExamPlanUsers_PlanId='" + planid + "')  union select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers  where ExamPlanUsers_PlanId='" + planid + "')  ) aa where User_Id  in (select Result_ResultToMember from PRINOVIO_Result where deletemark=1 and Result_ExamId='" + ExamId + "' ))");
                    break;
                //补考
                case "6":
                    // The reverse of case 5: exam plan members with no such result row for ExamId.
                    StrWhere.Append(" and User_ID in( select user_ID from ( select User_ID from Base_UserRole where Roles_id in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId ='" + planid + "')  union select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers  where ExamPlanUsers_PlanId='" + planid + "')  union select User_ID from Base_UserInfoUserGroup where UserGroup_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers  where ExamPlanUsers_PlanId='" + planid + "')  ) aa where User_Id not in (select Result_ResultToMember from PRINOVIO_Result where deletemark=1 and Result_ExamId='" + ExamId + "' ))");
                    break;
            }

            int recordCount = 0;
            string jsScript;
            string hrefJs;
            WinForms WindowDAL = new WinForms();
            // The page index and size come from the pager, and recordCount comes back through the
            // out parameter.
            TableHtml = WindowDAL.GetListHTML(TableTitle, StrWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out jsScript, out hrefJs, out recordCount, true);
            // Giving the pager the count lets it work out how many pages there are.
            PageControl1.RecordCount = System.Convert.ToInt32(recordCount);
        }
    }
}
