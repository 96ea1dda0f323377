/*
 * Serves a competition sign-up page built from configurable fields and handles its submission in
 * the same load handler. On a non-postback request with two or fewer form fields, it renders an
 * HTML template and fills its "<$RegTable $>" placeholder with rows from Bind and GetZiding,
 * driven by Base_AppendProperty. With more fields, it saves every "z_"-prefixed field as a
 * property of the session user, registers that user for the posted competition, and writes a short
 * reply. add_ItemForm builds one batch that replaces a user's organisation, role, group and right
 * links.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using GARMEREL.Busines;
using System.Text;
using System.Data;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.ExamCompet
{
    /// <summary>
    /// 自定义表单
    /// </summary>
    public class compet_Form : System.Web.UI.Page
    {
        /// <summary>
        /// Collects only the generated table rows and the hidden competition id. It is separate
        /// from the local strHtml in Page_Load, which holds the whole page template.
        /// </summary>
        public StringBuilder strhtml = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // More than two posted fields marks a submission; otherwise the form is being
                // shown.
                if (Request.Form.Count > 2)//操作
                {
                    Hashtable parameters = new Hashtable();
                    // GetSessionUser() is dereferenced directly, so a submission requires a
                    // signed-in session.
                    string user_id = RequestSession.GetSessionUser().UserId.ToString();
                    // DeleteMark defaults to 2 when i_DeleteMark is not posted. The later check
                    // compares its text, so a posted "2" and the default behave alike.
                    if (Request.Form["i_DeleteMark"] != null)
                    {
                        parameters["DeleteMark"] = Request.Form["i_DeleteMark"];
                    }
                    else
                    {
                        parameters["DeleteMark"] = 2;
                    }
                    #region 附加列赋值

                    string perty = "";
                    if (Request.Form != null)
                    {
                        // Form[i] reads the value at the same position as Keys[i]. Only "z_"
                        // fields are kept, as name|value pairs with the prefix removed and a ';'
                        // after each: z_Phone=1 and z_City=A give "Phone|1;City|A;".
                        for (int i = 0; i < Request.Form.Keys.Count; i++)
                        {
                            if (Request.Form.Keys[i] != null && Request.Form.Keys[i].ToString() != "")
                            {
                                if (Request.Form.Keys[i].StartsWith("z_"))
                                {
                                    perty = perty + Request.Form.Keys[i].Substring(2) + "|" + Request.Form[i].ToString() + ";";
                                }
                            }
                        }
                    }
                    // Cutting the trailing ';' keeps Split(';') from producing an empty last
                    // entry, so "Phone|1;City|A" splits into two items. With no z_ fields perty
                    // stays empty and Split returns one empty string.
                    if (perty != null && perty != "")
                    {
                        perty = perty.Substring(0, perty.Length - 1);
                    }

                    #endregion
                    IRM_System dal = new GARMEREL.Busines.DAL.RM_System_Dal();
                    bool result = dal.Add_AppendPropertyInstance2(user_id, perty.Split(';'));//根据用户ID 先删除对应的信息，、再保存
                    // The competition registration is attempted only after the property save
                    // reports success.
                    if (result == true)
                    {
                        #region 加入竞赛用户表
                        // A registration row is added only when the form posts a non-empty
                        // ExamCompet_Id, which the display branch emits as a hidden field from the
                        // key query value. Each row gets a new GUID, DeleteMark 1 and the current
                        // time.
                        if (!string.IsNullOrEmpty(Request.Form["ExamCompet_Id"]))
                        {
                            PRINOVIO_Compet_UserList Compet_User = new PRINOVIO_Compet_UserList();
                            Compet_User.CUID = CommonHelper.GetGuid;
                            Compet_User.ExamCompet_Id = Request.Form["ExamCompet_Id"].ToString();
                            Compet_User.DeleteMark = 1;
                            Compet_User.User_ID = user_id;
                            Compet_User.Cu_datetime = DateTime.Now;
                            int Backup = new ADOTKS_Compet_UserList().Add(Compet_User);
                        }
                        #endregion

                        // Other modes write only the text "0".
                        if (parameters["DeleteMark"].ToString() == "2")
                        {
                            Response.Write("<center><a href='/'>0</a></center>");//如果操作类型是注册，则返回首页      
                        }
                        else
                        {
                            Response.Write("0");
                        }
                    }
                    else
                    {
                        // A failed property save writes a link back to the member registration
                        // page with the localised failure text.
                        Response.Write("<center><a href='/Member/Register.aspx'>" + LanguageHelper.GetKey("Member_InsertShibai") + "</a></center>");//注册失败
                    }
                }
                else//展示
                {
                    Templates dal_Templates = new Templates();
                    // The folder comes from the Template app setting. The file is the page's last
                    // URL segment with "aspx" replaced by "htm", so compet_Form.aspx maps to
                    // /Template/<folder>/compet_Form.htm.
                    string template = ConfigHelper.GetAppSettings("Template");//模板文件夹名称
                    StringBuilder strHtml = new StringBuilder();
                    //根据不同模板获取不同模板共用文件。如/template/TrainingCenter/_cn_common/Include.htm
                    strHtml.Append(dal_Templates.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                    // Bind must run before the placeholder replacement because it fills strhtml.
                    // The hidden ExamCompet_Id input is appended after the button row and
                    // attribute-encoded because it echoes the key query value.
                    Bind();
                    if (Request["key"] != null && Request["key"] != "")
                    {
                        strhtml.Append(@"<input type=""hidden"" name=""ExamCompet_Id"" id=""ExamCompet_Id"" value=""" + HttpUtility.HtmlAttributeEncode(Request["key"]) + @"""/>");
                    }
                    // The placeholder must match the template exactly, including the space before
                    // "$>"; if it is absent, StringBuilder.Replace changes nothing and no rows
                    // appear.
                    strHtml.Replace("<$RegTable $>", strhtml.ToString());
                    Response.Write(dal_Templates.TemplateOver(strHtml.ToString()));
                }
            }
        }

        /// <summary>
        /// Wraps the generated field rows between a blank spacer row and a row holding the sign-up
        /// link, whose onClick calls the page script CheckValid().
        /// </summary>
        public void Bind()
        {
            strhtml.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
            //根据自定义属性获取注册表格
            GetZiding();
            strhtml.Append("<tr><td colspan='2'><center><a href='#' id='regbtn' onClick='CheckValid()'>竞赛报名</a></center></td></tr><tr><td colspan='2'>&nbsp;</td></tr>");
        }
        #region 添加
        /// <summary>
        /// 往数据库写入用户信息
        /// </summary>
        /// <param name="item_value"></param>
        /// <param name="user_id"></param>
        /// <returns></returns>
        public bool add_ItemForm(string[] item_value, string user_id)
        {
            // Builds one batch of parameterised statements and runs it in a single
            // BatchExecuteBySql call. Any exception makes the method return false, for example an
            // item without '|', where str[1] does not exist.
            try
            {
                int n = 0;
                string id;
                string value;
                // Four slots hold the delete statements and one more slot is reserved per item.
                // Slots 0 to 3 always delete the user's rows in Base_StaffOrganize, Base_UserRole,
                // Base_UserInfoUserGroup and Base_UserRight, so the inserts that follow replace
                // those links rather than add to them.
                StringBuilder[] strSql = new StringBuilder[item_value.Length + 4];
                object[] obj = new object[item_value.Length + 4];
                //先删除该用户现拥有的部门、角色、工作组 and 权限
                StringBuilder strSql0 = new StringBuilder();
                strSql0.Append("Delete From Base_StaffOrganize Where User_ID =@User_ID");
                SqlParam[] parameters0 = {
                                             new SqlParam("@User_ID",user_id)
                                         };
                strSql[0] = strSql0;
                obj[0] = parameters0;
                StringBuilder strSql1 = new StringBuilder();
                strSql1.Append("Delete From Base_UserRole Where User_ID =@User_ID");
                SqlParam[] parameters1 = { new SqlParam("@User_ID", user_id) };
                strSql[1] = strSql1;
                obj[1] = parameters1;
                StringBuilder strSql2 = new StringBuilder();
                strSql2.Append("Delete From Base_UserInfoUserGroup Where User_ID =@User_ID");
                SqlParam[] parameters2 = { new SqlParam("@User_ID", user_id) };
                strSql[2] = strSql2;
                obj[2] = parameters2;
                StringBuilder strSql3 = new StringBuilder();
                strSql3.Append("Delete From Base_UserRight Where User_ID =@User_ID");
                SqlParam[] parameters3 = { new SqlParam("@User_ID", user_id) };
                strSql[3] = strSql3;
                obj[3] = parameters3;
                n = 4;
                // Each non-empty item is "id|marker": the marker picks the target table, and id
                // becomes the organisation, role, group or menu id. For ["X|所属部门", ""], the arrays
                // have length 6, slot 4 gets the Base_StaffOrganize insert for organisation X, and
                // the empty item is skipped without advancing n.
                foreach (string item in item_value)
                {
                    if (item.Length > 0)
                    {
                        string[] str = item.Split('|');
                        id = str[0];
                        value = str[1];
                        if (value == "所属部门")
                        {
                            //再插入新选择的
                            StringBuilder strSql4 = new StringBuilder();
                            strSql4.Append("Insert into Base_StaffOrganize(");
                            strSql4.Append("StaffOrganize_Id,Organization_ID,User_ID,CreateUserId,CreateUserName");
                            strSql4.Append(")Values(");
                            strSql4.Append("@StaffOrganize_Id,@Organization_ID,@User_ID,@CreateUserId,@CreateUserName)");
                            // Every insert gets a fresh GUID key, the target user id, an empty
                            // CreateUserId and a fixed CreateUserName.
                            SqlParam[] parameters4 = {
					            new SqlParam("@StaffOrganize_Id", CommonHelper.GetGuid),
					            new SqlParam("@Organization_ID",id),
					            new SqlParam("@User_ID",user_id),
					            new SqlParam("@CreateUserId",""),
					            new SqlParam("@CreateUserName","注册")
                            };
                            strSql[n] = strSql4;
                            obj[n] = parameters4;
                        }
                        else if (value == "所属角色")
                        {
                            StringBuilder strSql4 = new StringBuilder();
                            strSql4.Append("Insert into Base_UserRole(");
                            strSql4.Append("UserRole_ID,User_ID,Roles_ID,CreateUserId,CreateUserName");
                            strSql4.Append(")Values(");
                            strSql4.Append("@UserRole_ID,@User_ID,@Roles_ID,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameters4 = {
					            new SqlParam("@UserRole_ID", CommonHelper.GetGuid),
					            new SqlParam("@User_ID",user_id),
					            new SqlParam("@Roles_ID",id),
					            new SqlParam("@CreateUserId",""),
					            new SqlParam("@CreateUserName","注册")
                            };
                            strSql[n] = strSql4;
                            obj[n] = parameters4;
                        }
                        else if (value == "用户工作组")
                        {
                            StringBuilder strSql4 = new StringBuilder();
                            strSql4.Append("Insert into Base_UserInfoUserGroup(");
                            strSql4.Append("UserInfoUserGroup_ID,User_ID,UserGroup_ID,CreateUserId,CreateUserName");
                            strSql4.Append(")Values(");
                            strSql4.Append("@UserInfoUserGroup_ID,@User_ID,@UserGroup_ID,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameters4 = {
					            new SqlParam("@UserInfoUserGroup_ID", CommonHelper.GetGuid),
					            new SqlParam("@User_ID",user_id),
					            new SqlParam("@UserGroup_ID",id),
					            new SqlParam("@CreateUserId",""),
					            new SqlParam("@CreateUserName","注册")
                            };
                            strSql[n] = strSql4;
                            obj[n] = parameters4;
                        }
                        else if (value == "用户权限")
                        {
                            StringBuilder strSql4 = new StringBuilder();
                            strSql4.Append("Insert into Base_UserRight(");
                            strSql4.Append("UserRight_ID,User_ID,Menu_Id,CreateUserId,CreateUserName");
                            strSql4.Append(")Values(");
                            strSql4.Append("@UserRight_ID,@User_ID,@Menu_Id,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameters4 = {
					            new SqlParam("@UserRight_ID", CommonHelper.GetGuid),
					            new SqlParam("@User_ID",user_id),
					            new SqlParam("@Menu_Id",id),
					            new SqlParam("@CreateUserId",""),
					            new SqlParam("@CreateUserName","注册")
                            };
                            strSql[n] = strSql4;
                            obj[n] = parameters4;
                        }
                        // n advances once per non-empty item, so each statement lands in the slot
                        // after the previous one, starting at 4.
                        n++;
                    }
                }
                // Any non-negative result counts as success, including zero affected rows.
                if (DataFactory.SqlDataBase().BatchExecuteBySql(strSql, obj) >= 0)
                    return true;
                else
                    return false;

            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region 获取列表
        /// <summary>
        /// 根据自定义属性，获取注册表格
        /// </summary>
        public void GetZiding()
        {
            // Reads the Base_AppendProperty rows whose Property_Function is '竞赛报名信息', excluding
            // control id '0'. Each row becomes table markup through
            // ControlBindHelper.GetControlProperty and is appended to strhtml in the order the
            // query returns rows.
            StringBuilder strSql = new StringBuilder();
            string tdStr = "";
            strSql.Append("Select * from dbo.Base_AppendProperty where Property_Function ='竞赛报名信息'  and property_Control_ID!='0' ");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, "", "", 300);
            // With no matching rows nothing is appended, so only Bind's spacer and button rows
            // remain.
            if (DataTableHelper.IsExistRows(dt))
            {
                int i = 0;
                // Each column is read with ToString(), so database nulls arrive as empty strings
                // and behave like unset settings.
                foreach (DataRow dr in dt.Rows)
                {
                    string name = dr["Property_Name"].ToString();
                    string id = dr["Property_Control_ID"].ToString();
                    string type = dr["Property_Control_Type"].ToString();
                    string length = dr["Property_Control_Length"].ToString();
                    string style = dr["Property_Control_Style"].ToString();
                    string check = dr["Property_Control_Validator"].ToString();//验证合法性
                    string maxlength = dr["Property_Control_Maxlength"].ToString();
                    string colspan = dr["Property_Colspan"].ToString();
                    string DataSource = dr["Property_Control_DataSource"].ToString();
                    string Event = dr["Property_Event"].ToString();
                    // A non-empty validator becomes datacol, err and checkexpession attributes,
                    // with err carrying the field label. Validator V on label Email gives
                    // datacol="yes" err="Email" checkexpession="V".
                    if (check != "")
                    {
                        check = " datacol=\"yes\" err=\"" + name + "\" checkexpession=\"" + check + "\"";
                    }
                    // A colspan of "0" means no span and marks the field as a normal one for
                    // pairing below; any other number N becomes the text colspan=N.
                    if (colspan == "0")
                    {
                        colspan = "";
                    }
                    else
                    {
                        colspan = "colspan=" + colspan;
                    }
                    if (id == "User_IDcardNo")
                    {
                        name = "<font color=\"red\">*</font> " + name;
                    }
                    //如果是普通文本框，通过赋值tdStr判断是否换行，如果两个或的字段是normal。自动判断是否换行。
                    if (colspan == "")
                    {
                        // i alternates for consecutive normal fields, so three of them receive 0,
                        // 1 and 0. A spanning field receives the current i unchanged and does not
                        // flip it.
                        if (i == 0)
                        {
                            tdStr = ControlBindHelper.GetControlProperty(type, name, id, style, length, check, i, colspan, DataSource, Event, maxlength);
                            i = 1;
                        }
                        else if (i == 1)
                        {
                            tdStr = ControlBindHelper.GetControlProperty(type, name, id, style, length, check, i, colspan, DataSource, Event, maxlength);
                            i = 0;
                        }
                    }
                    else
                    {
                        tdStr = ControlBindHelper.GetControlProperty(type, name, id, style, length, check, i, colspan, DataSource, Event, maxlength);
                    }
                    // Header cells are right-aligned by rewriting every <th> tag in the returned
                    // markup.
                    tdStr=tdStr.Replace("<th>", "<th align=\"right\">");
                    tdStr.Replace("</tr>", "<td></td></tr>");
                    strhtml.Append(tdStr);
                }
            }
        }
        #endregion

    }

}
