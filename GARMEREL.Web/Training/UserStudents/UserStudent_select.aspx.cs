/*
 * Gathers the user-search criteria from the current request on every load and packs them into a
 * JSON string in the public json field. UserList reads a fixed set of user fields, UserAppend
 * reads query-string keys prefixed with z_, and init splits checkbox_value into organization, role
 * and position IDs. Field and extension entries are "name|value" strings, while the three ID lists
 * hold bare IDs. init serializes the five lists as a JsonList, the same type the User_serlect
 * handler deserializes, and leaves json empty when every list is empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;
using RM.Common.DotNetConfig;

/// <summary>
///UserStudent_select 的摘要说明
/// </summary>
namespace GARMEREL.Web.Training.UserStudents
{
    public partial class UserStudent_select : System.Web.UI.Page
    {
        #region   初始化方法
        /// <summary>
        /// There is no IsPostBack check, so init runs on postbacks too and json always reflects the
        /// current request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            init();
        }
        #region 初始化
        /// <summary>
        /// Fills the five criteria lists and serializes them into json. When no list gets an entry,
        /// json keeps its initial empty string, which is how an empty filter shows up.
        /// </summary>
        public void init()
        {
            List<string> userList = new List<string>();//存储用户表中的字段元素
            List<string> appendList = new List<string>();//存储公共元素表中的字段元素
            List<string> orgList = new List<string>();//存储公共元素表中的组织元素
            List<string> roleList = new List<string>();//存储公共元素表中的角色元素
            List<string> groupList = new List<string>();//存储公共元素表中的岗位元素
            userList = UserList();
            appendList = UserAppend();
            //取视图中的组织
            //得到要传递过来的字符串中的元素，判断选中的组织
            if (Request["checkbox_value"] != null)
            {
                // checkbox_value is a comma list of "id|type" pairs, for example "12|A,7|B". The
                // type part decides which of the three ID lists gets the id.
                string val = Request["checkbox_value"];
                string strId = "";
                if (!String.IsNullOrEmpty(val))
                {
                    string[] id = val.Split(',');

                    foreach (string item in id)
                    {
                        //取到用逗号拼接的字符串后用“|”分隔
                        strId = item;
                        // Each item must contain a '|', otherwise strIds[1] throws. Only the id
                        // before the first '|' is kept, and the type is the text between the first
                        // and second '|'.
                        string[] strIds = strId.Split('|');
                        //取视图中的组织
                        string orgId = strIds[0];
                        string type = strIds[1];
                        // The match is exact string equality against the values GetKey returns.
                        // Items whose type equals none of the three values are dropped without
                        // error.
                        if (type == LanguageHelper.GetKey("Role_Form_ssbm"))
                        {
                            orgList.Add(orgId);
                        }
                        //取视图中的角色
                        else if (type == LanguageHelper.GetKey("Role_Info_ssjc"))
                        {
                            roleList.Add(orgId);
                        }
                        //取视图中的岗位
                        else if (type == LanguageHelper.GetKey("UserGroup"))
                        {
                            groupList.Add(orgId);
                        }
                    }
                }
            }
            //判断list长度，如果不为空则表示有条件查询，为空则表示条件为空，传递的值为空值。
            if (userList.Count > 0 || appendList.Count > 0 || orgList.Count > 0 || roleList.Count > 0 || groupList.Count > 0)
            {
                //创建序列化器
                JavaScriptSerializer serialize = new JavaScriptSerializer();
                //创建实体类对象
                JsonList jsonList = new JsonList();
                // The lists are assigned as they are, so an empty list serializes as an empty JSON
                // array rather than being left out.
                jsonList.userlist = userList;
                jsonList.appendlist = appendList;
                jsonList.orglist = orgList;
                jsonList.rolelist = roleList;
                jsonList.grouplist = groupList;

                json = serialize.Serialize(jsonList);
            }
        }
        #endregion
        #endregion
        #region 视图的中的字段选择
        /// <summary>
        /// Adds one "field|value" entry for each listed parameter that is present, even when its
        /// value is empty. For example, User_Name=Li gives "User_Name|Li", and the handler later
        /// discards empty values. Request[...] looks in the query string, form, cookies and server
        /// variables, so any of them can supply a value.
        /// </summary>
        public List<string> UserList()
        {
            //声明参数，用来接收传递的值
            #region  视图中的用户列表
            List<string> userList = new List<string>();
            //账户
            if (Request["User_Code"] != null)
            {
                userList.Add("User_Code" + "|" + Request["User_Code"]);
            }
            //姓名
            if (Request["User_Name"] != null)
            {
                userList.Add("User_Name" + "|" + Request["User_Name"]);
            }
            //性别
            if (Request["User_Sex"] != null)
            {
                userList.Add("User_Sex" + "|" + Request["User_Sex"]);
            }

            //账户状态
            if (Request["deletemark"] != null)
            {
                userList.Add("deletemark" + "|" + Request["deletemark"]);
            }
            //账户
            if (Request["User_Account"] != null)
            {
                userList.Add("User_Account" + "|" + Request["User_Account"]);
            }
            //邮箱
            if (Request["Email"] != null)
            {
                userList.Add("Email" + "|" + Request["Email"]);
            }
            //职务
            if (Request["Title"] != null)
            {
                userList.Add("Title" + "|" + Request["Title"]);
            }
            //电话
            if (Request["Phone"] != null)
            {
                userList.Add("Phone" + "|" + Request["Phone"]);
            }
            //省
            if (Request["txtProvince"] != null)
            {
                // The txt-prefixed inputs are stored under the plain names Province, City and
                // Area, which are the names the handler's switch compares against.
                userList.Add("Province" + "|" + Request["txtProvince"]);
            }
            //市
            if (Request["txtCity"] != null)
            {
                userList.Add("City" + "|" + Request["txtCity"]);
            }
            //区
            if (Request["txtArea"] != null)
            {
                userList.Add("Area" + "|" + Request["txtArea"]);
            }

            #endregion
            return userList;

        }

        /// <summary>
        /// Treats every query-string key that starts with z_ as an extension property and cuts the
        /// prefix off, so ?z_Hobby=ski yields "Hobby|ski". Only the query string is scanned, not
        /// form fields, and StartsWith is case-sensitive.
        /// </summary>
        public List<string> UserAppend()
        {
            #region 系统设置中的自定义操作
            List<string> appendList = new List<string>();
            for (int i = 0; i < Request.QueryString.Count; i++)
            {
                // Null or empty keys are skipped before StartsWith is called. A bare value with no
                // '=' is one such case.
                if (Request.QueryString.Keys[i] != null && Request.QueryString.Keys[i].ToString() != string.Empty)
                {
                    if (Request.QueryString.Keys[i].StartsWith("z_"))
                    {
                        // For a repeated key, QueryString[i] returns the values joined by commas,
                        // so ?z_A=1&z_A=2 gives "A|1,2".
                        appendList.Add(Request.QueryString.Keys[i].Substring(2) + "|" + Request.QueryString[i].ToString());

                    }
                }
            }
            #endregion
            return appendList;

        }
        /// <summary>
        /// Holds the serialized criteria. It stays empty unless init found at least one criterion.
        /// </summary>
        public string json = "";
        #endregion

    }
}
