/*
 * Fills public string fields that the page markup can read. They hold the signed-in user's
 * account, password and role type, plus the user code from the user record looked up by the
 * session user's id. This runs only on the first GET, so on postback the fields stay empty.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamT3Sign_list : System.Web.UI.Page
    {

        private ADOBase_UserInfo aui = new ADOBase_UserInfo();
        private Base_UserInfo ui = new Base_UserInfo();

        public string username = string.Empty;
        public string userpwd = string.Empty;
        public string Roletype = string.Empty;
        public string usercode = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                username = RequestSession.GetSessionUser().UserAccount.ToString();
                userpwd = RequestSession.GetSessionUser().UserPwd.ToString();
                Roletype = RequestSession.GetSessionUser().RoleType.ToString();
                // Any exception from the lookup or from trimming the code leaves usercode empty
                // instead of failing the page.
                try {
                    ui = aui.GetByKey(RequestSession.GetSessionUser().UserId.ToString().Trim());
                    usercode = ui.User_Code.Trim();
                }
                catch (Exception)
                {
                    usercode = "";
                }
            }
        }
    }

}
