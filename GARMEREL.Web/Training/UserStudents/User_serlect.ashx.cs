/*
 * Answers a user search by deserializing the JsonList sent in the json parameter and turning each
 * of its lists into SQL text. Field entries become LIKE conditions, and extension entries,
 * organizations, roles and positions each add both a filter and extra subquery columns. minelist
 * records the name of every column added beyond those GetAllUser returns. After the query, each
 * row gets its organization names through GetOrg, and a second query fills one column per
 * registered member property. The reply is a serialized Tuple of the table JSON and the
 * column-name JSON, or 1 when nothing matched.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using GARMEREL.Web.Training.UserStudents;
using CalroTra.Dal;
using System.Web.Script.Serialization;
using System.Collections;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.UserStudents
{
    /// <summary>
    /// User_serlect 的摘要说明
    /// </summary>
    public class User_serlect : IHttpHandler
    {
        #region 查询方法
        /// <summary>
        /// Conditions from different lists are joined with AND. IDs within one organization, role
        /// or position list match when the user has any of them.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            //创建序列化器
            JavaScriptSerializer serialize = new JavaScriptSerializer();
            //接收前台传递过来的参数
            string json = context.Request["json"];
            //数组接收转化后的值
            var jsonList = serialize.Deserialize<JsonList>(json);
            //创始化基础类
            ADOBase_UserInfo user = new ADOBase_UserInfo();
            //查询条件，如果没有值则查询所有的
            string sqlwhere = "";
            //创建变量接收实体类中获取的值，查询字段
            string selectwhere = "";
            // Names of the added columns, in the order they were added. The list is sent to the
            // client as the second item of the reply.
            List<string> minelist = new List<string>();//存储动态创建的列名
            #region 从视图中取值
            // Every fragment added to sqlwhere begins with " and ", so sqlwhere is a run of extra
            // conditions and stays empty when no criterion applies.
            if (jsonList.userlist != null && jsonList.userlist.Count > 0)
            {
                foreach (var item in jsonList.userlist)
                {
                    // The value is the text after the first '|' and before any second one. Empty
                    // values, the three placeholder option texts and -1 count as no choice, so
                    // "Area|-1" adds nothing. An item without '|' throws here.
                    if (!string.IsNullOrEmpty(item.Split('|')[1]) && item.Split('|')[1] != "选项省" && item.Split('|')[1] != "选项市" && item.Split('|')[1] != "选项区" && item.Split('|')[1] != "-1")
                    {
                        // Each known field adds a LIKE N'%value%' clause, so every field,
                        // deletemark included, is a substring match. For example, "User_Name|Li"
                        // adds " and User_Name like N'%Li%'". A % or _ inside the value still acts
                        // as a wildcard, and unknown field names fall to default and are ignored.
                        switch (item.Split('|')[0])
                        {
                             //账户
                            case "User_Code":
                                sqlwhere = sqlwhere + " and User_Code like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //姓名
                            case "User_Name":
                                sqlwhere = sqlwhere + " and User_Name like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //性别
                            case "User_Sex":
                                sqlwhere = sqlwhere + " and User_Sex like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //账户
                            case "User_Account":
                                sqlwhere = sqlwhere + " and User_Account like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //邮箱
                            case "Email":
                                sqlwhere = sqlwhere + " and Email like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //职务
                            case "Title":
                                sqlwhere = sqlwhere + " and Title like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //电话
                            case "Phone":
                                sqlwhere = sqlwhere + " and Phone like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //省
                            case "Province":
                                sqlwhere = sqlwhere + " and Province like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //市
                            case "City":
                                sqlwhere = sqlwhere + " and City like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //区
                            case "Area":
                                sqlwhere = sqlwhere + " and Area like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            //状态
                            case "deletemark":
                                sqlwhere = sqlwhere + " and deletemark like N'%" + SqlEscape(item.Split('|')[1]) + "%'";
                                break;
                            default:
                                break;

                        }
                    }
                }
            }
            #endregion

            #region 从公共元素附加属性中取值
            if (jsonList.appendlist != null && jsonList.appendlist.Count > 0)
            {
                // Collects one condition per property. After the loop the conditions are placed
                // inside a single outer User_ID in(...) subquery.
                string sqlwhere1 = "";
                //创建一个bool类型值用来判断是否存在附加属性的查询
                bool isIn = false;
                foreach (var item in jsonList.appendlist)
                {
                    var ab = item.Split('|')[0];
                    var bc = item.Split('|')[1];
                    // Skips empty values and the placeholder select text, so those properties
                    // neither filter nor add a column.
                    if (bc != null &&bc!="" && bc!="==请选择==")
                    {
                        //激活布尔值为真，开始执行附加属性的查询
                        isIn = true;
                        //拼接条件
                        sqlwhere1 = sqlwhere1 + " and PropertyInstance_Key in(select PropertyInstance_Key from Base_AppendPropertyInstance where Property_Control_ID in(Select Mr_Code FROM Member_Register where DeleteMark=1 and Mr_System=1) and Property_Control_ID='" + SqlEscape(ab) + "' and PropertyInstance_Value like N'%" + SqlEscape(bc) + "%')";
                        // The extra column shows the matching property value for each user and is
                        // aliased by the control ID in brackets. Doubling ']' keeps a name such as
                        // a]b inside the bracketed identifier.
                        selectwhere = selectwhere + " ," + "(select PropertyInstance_Value from Base_AppendPropertyInstance where Property_Control_ID in(Select Mr_Code FROM Member_Register where DeleteMark=1 and Mr_System=1) and Property_Control_ID='" + SqlEscape(ab) + "' and PropertyInstance_Value like N'%" + SqlEscape(bc) + "%' and PropertyInstance_Key =User_ID) as [" + ab.Replace("]", "]]") + "] ";
                        // The control ID is recorded here, not a display name, because it is the
                        // alias used just above.
                        minelist.Add(ab);
                    }
                }
                // The outer clause is added only when at least one property had a value. Every
                // sqlwhere1 condition tests the same PropertyInstance_Key, so a user must match
                // all the given properties.
                if (isIn == true)
                {
                    sqlwhere += " and User_ID in(select PropertyInstance_Key from Base_AppendPropertyInstance where Property_Control_ID in(Select Mr_Code FROM Member_Register where DeleteMark=1 and Mr_System=1) " + sqlwhere1 + ")";
                }
            }
            #endregion

            #region 从组织中取值
            //判断是否从页面取值
            if (jsonList.orglist != null && jsonList.orglist.Count > 0)
            {
                // Built as a quoted comma list: IDs A and B give 'A','B'. The num+1 == Count test
                // leaves out the comma after the last ID, and since the list is non-empty here,
                // in() never ends up empty.
                string orgins = "";//存储组织ID
                int num = 0;
                foreach (var item in jsonList.orglist)
                {
                    var KeyOne = SqlEscape(item);
                    //判断是否最后一个元素，如果是则加上“’”
                    if (num + 1 == jsonList.orglist.Count)
                    {
                        orgins = orgins + "'" + KeyOne + "'";
                    }
                    else
                    {
                        orgins = orgins + "'" + KeyOne + "',";
                    }
                    // Adds one column per chosen organization, aliased as the label plus its index
                    // (label0, label1, and so on). It holds the organization name when the user
                    // belongs to it and NULL otherwise.
                    selectwhere = selectwhere + ",(select Organization_Name from Base_Organization where Organization_ID in(select Organization_ID From Base_StaffOrganize where Organization_ID='" + KeyOne + "' and Base_StaffOrganize.User_ID=Base_UserInfo.User_ID)) as '" + LanguageHelper.GetKey("Organization_Form") + num + "'";
                    minelist.Add(LanguageHelper.GetKey("Organization_Form") + num);
                    num++;
                }
                sqlwhere = sqlwhere + " and User_ID in(select User_ID From Base_StaffOrganize where Organization_ID in(" + orgins + "))";
            }
            #endregion

            #region 从角色中取值
            // Follows the same pattern as organizations, using Base_UserRole and Base_Roles, with
            // columns named from the Role_Info_ssjc label plus an index.
            if (jsonList.rolelist != null && jsonList.rolelist.Count > 0)
            {
                string roleins = "";//存储角色ID
                int num = 0;
                foreach (var item in jsonList.rolelist)
                {
                    var KeyOne = SqlEscape(item);
                    //判断是否最后一个元素，如果是则加上“’”
                    if (num + 1 == jsonList.rolelist.Count)
                    {
                        roleins = roleins + "'" + KeyOne + "'";
                    }
                    else
                    {
                        roleins = roleins + "'" + KeyOne + "',";
                    }
                    selectwhere = selectwhere + ",(select Roles_Name from Base_Roles where Roles_ID in(select Roles_ID From Base_UserRole where Roles_ID='" + KeyOne + "' and Base_UserRole.User_ID=Base_UserInfo.User_ID)) as '" + LanguageHelper.GetKey("Role_Info_ssjc") + num + "'";
                    minelist.Add(LanguageHelper.GetKey("Role_Info_ssjc") + num);
                    num++;
                }
                sqlwhere = sqlwhere + " and User_ID in(select User_ID From Base_UserRole where Roles_ID in(" + roleins + "))";
            }
            #endregion

            #region 从岗位中取值
            // Follows the same pattern again for positions, using Base_UserInfoUserGroup and
            // Base_UserGroup, with columns named from the UserGroup_Form_yhzmc label plus an
            // index.
            if (jsonList.grouplist != null && jsonList.grouplist.Count > 0)
            {
                string groupins = "";//存储岗位ID
                int num = 0;
                foreach (var item in jsonList.grouplist)
                {
                    var KeyOne = SqlEscape(item);
                    //判断是否最后一个元素，如果是则加上“’”
                    if (num + 1 == jsonList.grouplist.Count)
                    {
                        groupins = groupins + "'" + KeyOne + "'";
                    }
                    else
                    {
                        groupins = groupins + "'" + KeyOne + "',";
                    }
                    selectwhere = selectwhere + ",(select UserGroup_Name from Base_UserGroup where UserGroup_ID in(select UserGroup_ID From Base_UserInfoUserGroup where UserGroup_ID='" + KeyOne + "' and Base_UserInfoUserGroup.User_ID=Base_UserInfo.User_ID)) as '" + LanguageHelper.GetKey("UserGroup_Form_yhzmc") + num + "'";
                    minelist.Add(LanguageHelper.GetKey("UserGroup_Form_yhzmc") + num);
                    num++;
                }
                sqlwhere = sqlwhere + " and User_ID in(select User_ID From Base_UserInfoUserGroup where UserGroup_ID in(" + groupins + "))";
            }
            #endregion

            // The extra column fragment is passed first and the condition text second.
            DataTable dttResult = user.GetAllUser(selectwhere, sqlwhere);
            //dtt列表组织
            if (dttResult != null && dttResult.Rows.Count > 0)
            {
                // This column is added after the query and filled row by row through GetOrg, which
                // means one lookup per found user.
                dttResult.Columns.Add(LanguageHelper.GetKey("Organization"), typeof(string));
                minelist.Add(LanguageHelper.GetKey("Organization"));
                string userids = "";
                for (int i = 0; i < dttResult.Rows.Count; i++)
                {
                    // Builds a list like 'u1','u2', with a trailing comma. The Substring below
                    // drops that last comma, and because at least one row exists the string is
                    // never empty there.
                    userids = userids + "'" + SqlEscape(dttResult.Rows[i]["User_ID"].ToString()) + "',";
                    dttResult.Rows[i][LanguageHelper.GetKey("Organization")] = GetOrg(dttResult.Rows[i]["User_ID"].ToString());

                }
                #region 从公共扩展接口中取值
                StringBuilder sb = new StringBuilder();
                //判断是否有公共元素传进来，如果没有则不用执行动态列生成。
                //判断是否有值存在
                sb.Append("select bb.Mr_Name,Property_Control_ID,PropertyInstance_Value,PropertyInstance_Key from Member_Register bb left join Base_AppendPropertyInstance aa on aa.Property_Control_ID =bb.Mr_Code where  DeleteMark=1 and PropertyInstance_Key in (" + userids.Substring(0, userids.Length - 1) + ") order by mr_order asc ");
                DataTable dtt = DataFactory.SqlDataBase().GetDataTableBySQL(sb);
                if (dtt != null && dtt.Rows.Count > 0)
                {
                    for (int i = 0; i < dtt.Rows.Count; i++)
                    {
                        // A column is created for each distinct Mr_Name the first time it appears
                        // and is recorded in minelist. If Mr_Name equals an existing column name,
                        // that column is reused and its values are overwritten.
                        if (!dttResult.Columns.Contains(dtt.Rows[i]["Mr_Name"].ToString()))
                        {
                            dttResult.Columns.Add(dtt.Rows[i]["Mr_Name"].ToString(), typeof(string));
                            minelist.Add(dtt.Rows[i]["Mr_Name"].ToString());
                        }
                        // The value goes into the first row whose User_ID equals the instance key,
                        // and break stops the search there. If one user has several instances
                        // under the same Mr_Name, the later row in dtt wins.
                        for (int j = 0; j < dttResult.Rows.Count; j++)
                        {
                            if (dttResult.Rows[j]["User_ID"].ToString() == dtt.Rows[i]["PropertyInstance_Key"].ToString())
                            {
                                dttResult.Rows[j][dtt.Rows[i]["Mr_Name"].ToString()] = dtt.Rows[i]["PropertyInstance_Value"].ToString();
                                break;
                            }
                        }
                    }
                }
                  
                // Drops the USER_szSchool column from both the table and the name list when it is
                // present. List.Remove takes out only the first matching name.
                if (dttResult.Columns.Contains(LanguageHelper.GetKey("USER_szSchool")))
                 {
                     dttResult.Columns.Remove(LanguageHelper.GetKey("USER_szSchool"));
                     minelist.Remove(LanguageHelper.GetKey("USER_szSchool"));
                 }
                #endregion
                // The Tuple serializes as {"Item1":...,"Item2":...}. Both items are already JSON
                // strings, so the client has to parse each of them a second time.
                Tuple<String, String> t = new Tuple<String, String>(Dtb2Json(dttResult), serialize.Serialize(minelist));
                context.Response.Write(serialize.Serialize(t));
            }
            else
            { 
               // Writes 1 instead of JSON when the query returned a null table or no rows.
               context.Response.Write(1);
            }
            context.Response.End();
        }
        #endregion
        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #region 表转JSon格式
        /// <summary>
        /// 表转换为json格式
        /// </summary>
        /// <param name="dtb">表格</param>
        /// <returns></returns>
        private string Dtb2Json(DataTable dtb)
        {
            // Builds one dictionary per row, keyed by column name in column order, and serializes
            // the list as an array of objects, for example [{"User_ID":"u1","User_Name":"Li"}].
            JavaScriptSerializer jss = new JavaScriptSerializer();
            ArrayList dic = new ArrayList();
            foreach (DataRow row in dtb.Rows)
            {
                Dictionary<string, object> drow = new Dictionary<string, object>();
                foreach (DataColumn column in dtb.Columns)
                {
                    drow.Add(column.ColumnName, row[column.ColumnName]);
                }
                dic.Add(drow);
            }
            return jss.Serialize(dic);
        }
        #endregion
        /// <summary>
        /// Joins the Organization_Name values returned for the user with commas and no trailing
        /// comma, so rows A, B and C give "A,B,C". It returns an empty string when there is no
        /// table or no rows.
        /// </summary>
        private string GetOrg(string userid)
        {
            string organization = "";

            Mall_DAL mall_Dal = new Mall_DAL();
            DataTable dt = mall_Dal.GetUserInfoOrg(userid);
            if (dt != null)
            {
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    i++;
                    // The counter reaching Rows.Count marks the last row, which is the one
                    // appended without a comma.
                    if (dt.Rows.Count != i)
                    {
                        organization += dr["Organization_Name"] + ",";
                    }
                    else
                    {
                        organization += dr["Organization_Name"];
                    }

                }
            }
            return organization;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its '...' literal, turning O'Neil into
        /// O''Neil. Null is returned unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

    }
    #region JsonList
    /// <summary>
    /// JsonList 的摘要说明
    /// </summary>
    public class JsonList
    {
        /// <summary>
        /// Carries the five string lists as JSON from UserStudent_select to this handler, with the
        /// lower-case property names serving as the JSON keys on both sides. A list missing from
        /// the JSON stays null, and every section of ProcessRequest checks for null before using
        /// it.
        /// </summary>
        IList<string> _userlist;
        IList<string> _appendlist;
        IList<string> _orglist;//组织list
        IList<string> _rolelist;//角色list
        IList<string> _grouplist;//岗位list
        public IList<string> userlist
        {
            get { return _userlist; }
            set { _userlist = value; }
        }
        public IList<string> appendlist
        {
            get { return _appendlist; }
            set { _appendlist = value; }
        }
        public IList<string> orglist
        {
            get { return _orglist; }
            set { _orglist = value; }
        }
        public IList<string> rolelist
        {
            get { return _rolelist; }
            set { _rolelist = value; }
        }
        public IList<string> grouplist
        {
            get { return _grouplist; }
            set { _grouplist = value; }
        }
    }
    #endregion

}
