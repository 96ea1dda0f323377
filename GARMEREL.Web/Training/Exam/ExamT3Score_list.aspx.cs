/*
 * On the first load, reads the session user's account, password and role type into public string
 * fields, and looks up the user's code by user id. When that lookup or the trim of its result
 * throws, the user code falls back to an empty string.
 */
using System;
using RM.Common;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using System.Data.SqlClient;
using CalroTra.Models;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.Exam
{
    public class ExamT3Score_list : GARMEREL.Web.App_Code.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // On postbacks the fields are not filled and keep their empty-string defaults.
            if (!IsPostBack)
            {
                username = RequestSession.GetSessionUser().UserAccount.ToString();
                userpwd = RequestSession.GetSessionUser().UserPwd.ToString();
                Roletype = RequestSession.GetSessionUser().RoleType.ToString();
                try
                {
                    ui = aui.GetByKey(RequestSession.GetSessionUser().UserId.ToString().Trim());
                    usercode = ui.User_Code.Trim();
                }
                catch (Exception)
                {
                    usercode = "";
                }
            }
        }

        public string username = string.Empty;
        public string userpwd = string.Empty;
        public string Roletype = string.Empty;
        public string usercode = string.Empty;
        private ADOBase_UserInfo aui = new ADOBase_UserInfo();
        private Base_UserInfo ui = new Base_UserInfo();
    }
}
