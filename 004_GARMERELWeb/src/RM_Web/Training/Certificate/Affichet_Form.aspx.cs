using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Affichet
{
    /// <summary>
    /// 发布公告: 写 PRINOVIO_Affichet 和接收范围 PRINOVIO_AffichetUserGroup (users = "编号|类别|名称,...",
    /// 类别 用户/所属角色, 编号为空即全体用户), 用户在通知公告列表 (GetAffichetList) 中看到。
    /// </summary>
    public class Affichet_Form : GARMEREL.Web.App_Code.PageBase
    {
        protected HtmlInputText Affichet_Name;
        protected HtmlTextArea Affichet_Content;
        public string UserOptions = "";

        protected override void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                Save();
            }
            BindUsers();
        }

        /// <summary>
        /// 可选的接收者: 全体用户、各角色、各用户
        /// </summary>
        private void BindUsers()
        {
            StringBuilder sb = new StringBuilder("<label><input type=\"checkbox\" name=\"users\" value=\"|全体|全体用户\" />全体用户</label> ");
            DataTable roles = DataFactory.SqlDataBase().GetDataTableBySQL(new StringBuilder("SELECT Roles_ID, Roles_Name FROM Base_Roles WHERE DeleteMark=1 ORDER BY SortCode"));
            DataTable users = DataFactory.SqlDataBase().GetDataTableBySQL(new StringBuilder("SELECT User_ID, User_Account, User_Name FROM Base_UserInfo WHERE DeleteMark=1 ORDER BY User_Account"));
            foreach (DataRow dr in roles.Rows)
            {
                sb.Append(Option(dr["Roles_ID"], "所属角色", dr["Roles_Name"]));
            }
            foreach (DataRow dr in users.Rows)
            {
                sb.Append(Option(dr["User_ID"], "用户", dr["User_Name"] + "(" + dr["User_Account"] + ")"));
            }
            UserOptions = sb.ToString();
        }

        private static string Option(object id, string userClass, object name)
        {
            string value = HttpUtility.HtmlAttributeEncode(id + "|" + userClass + "|" + name);
            return "<label><input type=\"checkbox\" name=\"users\" value=\"" + value + "\" />" + HttpUtility.HtmlEncode(name.ToString()) + "</label> ";
        }

        private void Save()
        {
            string users = Request.Form["users"] ?? "";
            if (Affichet_Name.Value.Trim() == "" || users == "")
            {
                ShowMsgHelper.Alert_Error("请填写公告标题并选择接收人");
                return;
            }
            SessionUser user = RequestSession.GetSessionUser();
            PRINOVIO_Affichet model = new PRINOVIO_Affichet();
            model.Affichet_Id = CommonHelper.GetGuid;
            model.Affichet_Name = Affichet_Name.Value.Trim();
            model.Affichet_Content = Affichet_Content.Value;
            model.Affichet_Date = DateTime.Now;
            model.Affichet_UserId = user.UserId.ToString();
            model.Affichet_UserName = user.UserName;
            model.DeleteMark = 1;
            model.Affichet_UserGroup = users;
            if (ADOTKS_Affichet.Add(model) <= 0)
            {
                ShowMsgHelper.Alert_Error("操作失败");
                return;
            }
            foreach (string item in users.Split(','))
            {
                string[] parts = item.Split('|');
                PRINOVIO_AffichetUserGroup group = new PRINOVIO_AffichetUserGroup();
                group.AffichetUserGroup_Id = CommonHelper.GetGuid;
                group.AffichetUserGroup_AffichetId = model.Affichet_Id;
                group.AffichetUserGroup_ClassId = parts[0];
                group.AffichetUserGroup_UserClass = parts.Length > 1 ? parts[1] : "用户";
                group.AffichetUserGroup_ClassName = parts.Length > 2 ? parts[2] : "";
                group.DeleteMark = 1;
                ADOTKS_AffichetUserGroup.Add(group);
            }
            ShowMsgHelper.AlertMsg("操作成功");
        }
    }
}
