/*
 * Add-and-edit form for a review record and the users assigned to it. On first load it fills the
 * attribute dropdown. When a key is given, it also loads the record's fields and its assigned
 * users, which reach the page as JavaScript calls in getuserlist. Saving stores the form values
 * under the existing key or a new GUID, then replaces the assigned users with those posted in the
 * users field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Review
{
    /// <summary>
    /// 作业管理 - 添加 修改
    /// </summary>
    public partial class PRINOVIO_Review_Form : PageBase
    {
        #region 参数
        private ADOTKS_ReviewUser userdal = new ADOTKS_ReviewUser();

        private string key = string.Empty;
        public string getuserlist = "";
        //JS
        public StringBuilder moreScript = new StringBuilder();

        #endregion

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The key is read on every request, including the save postback, so Save_Click can
            // tell a new record from an existing one.
            key = Request["key"];

            if (!this.Page.IsPostBack)
            {
                // The dropdown is filled before InitialData, so its options exist when the stored
                // values are applied to the controls.
                InitParentId();

                if (!string.IsNullOrEmpty(key))
                    InitialData();
            }
        }

        /// <summary>
        /// 编辑时 初始化数据
        /// </summary>
        private void InitialData()
        {
            Hashtable jobj = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_Review", "PRINOVIO_Review_ID", key);
            if (jobj.Count > 0 && jobj != null)
            {
                ControlBindHelper.SetWebControls(Page, jobj);
            }

            //作业人
            IList listuser = userdal.GetAll(key);
            foreach (PRINOVIO_ReviewUser r in listuser)
            {
                // Each user becomes one Getusers2Input call with two arguments: the id and class
                // joined by '|', and the name. Both are JavaScript-encoded so quotes inside them
                // cannot break the script string.
                getuserlist += "Getusers2Input('" + System.Web.HttpUtility.JavaScriptStringEncode(r.UserClassID + "|" + r.UserClass) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(r.UserClassName) + "');";
            }


        }
        #endregion

        #region InitParentId 
        /// <summary>
        /// 绑定父分类
        /// </summary>
        private void InitParentId()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT RWorksAttribute_id,RWorksAttribute_name FROM PRINOVIO_Review_WA WHERE DeleteMark = 1  ORDER BY RWorksAttribute_name ASC");
            DataTable data = DataFactory.SqlDataBase().GetDataTableBySQL(strSql);
            // Only attributes with DeleteMark 1 are listed, sorted by name, with a localized
            // prompt as the first option.
            ControlBindHelper.BindHtmlSelect(data, RWorksAttribute_id, "RWorksAttribute_name", "RWorksAttribute_id", LanguageHelper.GetKey("plaese_sel"));
        }
        #endregion

        #region Save_Click 提交
        protected void Save_Click(object sender, EventArgs e)
        {
            string retKeyvalue = string.Empty;
            string UserID = string.Empty;

            if (string.IsNullOrEmpty(key))
            {
                // A new record gets a fresh GUID, but key itself stays empty and is what
                // Submit_AddOrEdit receives. The GUID is written into the record and links the
                // user rows to it.
                retKeyvalue = CommonHelper.GetGuid;
            }
            else
                retKeyvalue = key;

            // 获得控件上绑定的值
            Hashtable jobj = ControlBindHelper.GetWebControls(this.Page);
            jobj[("PRINOVIO_Review_ID")] = retKeyvalue;
            jobj[("User_ID")] = RequestSession.GetSessionUser().UserId;
            jobj[("User_Name")] = RequestSession.GetSessionUser().UserName;

            if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_Review", "PRINOVIO_Review_ID", key, jobj))
            {

                //作业人
                string[] users = (Request.Form["users"] ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Each posted entry has the form "id|class|name"; for example, "u1|Dept|Sales"
                // gives UserClassID u1, UserClass Dept and UserClassName Sales. An entry with
                // fewer than three parts throws. Existing rows are deleted first, so a
                // resubmission replaces the list instead of adding duplicates.
                userdal.Delete(retKeyvalue);
                for (int i = 0; i < users.Length; i++)
                {
                    PRINOVIO_ReviewUser tr = new PRINOVIO_ReviewUser()
                    {
                        PRINOVIO_Review_ID = retKeyvalue,
                        PRINOVIO_ReviewUser_ID = CommonHelper.GetGuid,
                        UserClass = users[i].Split('|')[1],
                        UserClassID = users[i].Split('|')[0],
                        UserClassName = users[i].Split('|')[2]
                    };
                    userdal.Add(tr);
                }


                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG") + "！");
            }
            else
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB") + "！");
        }
        #endregion

    }
}
