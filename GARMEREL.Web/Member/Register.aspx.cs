/*
 * Serves a member registration page: a request with more than two form fields is processed as a
 * submitted registration, and any other request gets the registration form rendered from a
 * template. Submission runs in a fixed order: save an optional photo, build a Hashtable of user
 * columns, check the account with UserNameYan, insert Base_UserInfo, optionally call the T3 SOAP
 * services, write organization links through RegisterPick and add_ItemForm, then store the extra
 * "z_" properties. Rendering calls Bind, which fills the strhtml field row by row (custom rows via
 * GetZiding), and the template placeholder is then replaced with it. The same generated user id
 * ties the photo folder, database rows, session and member record together.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Security;
using System.Collections;
using System.ServiceModel;
using System.Web;
using GARMEREL.Busines;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetJson;
using RM.Common.DotNetImage;
using RM.Common.DotNetUI;
using CalroTra.Models;
using CalroTra.Dal;
using System.Data.SqlClient;
using GARMEREL.Web.T3Sever;


namespace GARMEREL.Web.Member
{
    /// <summary>
    /// 注册。
    /// </summary>
    public class Register : System.Web.UI.Page
    {

        #region 加载页面
        /// <summary>
        /// 加载页面。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Three no-cache settings are sent on every response, so neither the form nor a
            // registration result is served from a browser or proxy cache.
            Response.AddHeader("Pragma", "no-cache");
            Response.AddHeader("Cache-Control", "no-cache");
            Response.CacheControl = "no-cache";
            // All work, both processing and rendering, sits inside this branch; a request with
            // IsPostBack true gets only the cache headers.
            if (!IsPostBack)
            {
                // The form field count picks the mode. A plain GET has zero form fields and
                // renders the form; a real submission carries account, name, password and more, so
                // it takes the processing path.
                if (Request.Form.Count > 2)
                {
                    // ht collects column name to value pairs for Base_UserInfo. A key that is
                    // never set is simply not part of the insert.
                    Hashtable ht = new Hashtable();
                    // One id is generated per submission and reused as User_ID, the photo folder
                    // name, the organization rows' User_ID, the append-property owner, the T3 user
                    // id and the session user id.
                    string userid = CommonHelper.GetGuid;
                    HttpFileCollection files = HttpContext.Current.Request.Files;

                    // The photo is optional, and only the first uploaded file is considered,
                    // whatever its input name.
                    if (files != null && files.Count > 0 && files[0].ContentLength > 0)
                    {
                        long fileSize = files[0].ContentLength;
                        string fileType = files[0].ContentType;
                        string fileName = files[0].FileName;
                        string ext = System.IO.Path.GetExtension(fileName);
                        // name is the file name from its last dot onward. For example "me.PNG"
                        // gives ".PNG", which passes the check below because it is lowercased
                        // before comparison.
                        int len = fileName.LastIndexOf(".");
                        string name = fileName.Substring(len).ToString();
                        string[] allowExt = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
                        // A disallowed extension ends the request with an empty response; no user
                        // row is created.
                        if (Array.IndexOf(allowExt, name.ToLowerInvariant()) < 0)
                        {
                            return;
                        }
                        // The year, month, day, hour, minute, second and millisecond are
                        // concatenated without padding into one string, which serves as the stored
                        // file name's prefix.
                        string all = DateTime.Now.Year.ToString() + DateTime.Now.Month + DateTime.Now.Day
                        + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + DateTime.Now.Millisecond;
                        // The rooted virtual path is mapped to a physical folder
                        // Resources/{userid}/Img under the site root, one folder per new user.
                        string dirpath = Server.MapPath("/Resources/" + userid + "/Img/");
                        if (!System.IO.Directory.Exists(dirpath))
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(dirpath);
                            }
                            catch (Exception ex)
                            {

                                // If the folder cannot be created, the request ends with an empty
                                // response and no registration.
                                return;
                            }
                        }
                        // The saved file is named with the timestamp prefix followed by the
                        // extension as the user typed it, in its original case.
                        dirpath = dirpath + all + name;
                        files[0].SaveAs(dirpath);
                        string fengmian = Server.MapPath("/Resources/" + userid + "/Img/fengmian.jpg");

                        // A 200 by 200 thumbnail is written to fengmian.jpg in the same folder.
                        // Only this thumbnail's virtual path, not the original file, is stored as
                        // User_Photo.
                        ImgOperate.MakeThumbnail(dirpath, fengmian, 200, 200, "Cut", 0);//生成缩略图

                        ht["User_Photo"] = "/Resources/" + userid + "/Img/fengmian.jpg";

                    }
                    // Optional posted fields are copied only when present, so absent ones leave
                    // their columns out of the insert.
                    if (Request.Form["i_User_Code"] != null)
                    {
                        ht["User_Code"] = Request.Form["i_User_Code"];
                    }

                    ht["User_Name"] = Request.Form["i_User_N"];
                    ht["User_Account"] = Request.Form["i_User_A"];
                    ht["Phone"] = Request.Form["i_User_Phone"];
                    // The stored password is the Md5Helper.MD5 result of i_SysUp, not the posted
                    // text. The same hashed value later goes into SessionUser.UserPwd.
                    ht["User_Pwd"] = Md5Helper.MD5(Request.Form["i_SysUp"], 32);
                    if (Request.Form["i_User_Sex"] != null)
                    {
                        ht["User_Sex"] = Request.Form["i_User_Sex"];
                    }

                    if (Request.Form["i_E"] != null)
                    {
                        ht["Email"] = Request.Form["i_E"];
                    }

                    // When no name field was posted, the account text doubles as the user name.
                    // This overwrites the null set a few lines above.
                    if (Request.Form["i_User_N"] == null)
                    {
                        ht["User_Name"] = Request.Form["i_User_A"];
                    }

                    RM_UserInfo_IDAO userAccount = new RM_UserInfo_Dal();
                    // This call requires i_User_Account's value in ht, which is posted as
                    // i_User_A, because ToString is called on it directly.
                    bool flagUserAccount = userAccount.UserNameYan(ht["User_Account"].ToString());
                    // A false result writes the bare text "2" and stops before any insert. Any
                    // photo uploaded with this request has already been saved to disk by this
                    // point.
                    if (!flagUserAccount)
                    {
                        Response.Write("2");
                        return;
                    }

                    ht["User_ID"] = userid;
                    ht["CreateUserName"] = "注册";
                    ht["ModifyDate"] = DateTime.Now;
                    // Province is read through Request, which also searches the query string and
                    // cookies, while city and area come from Request.Form only. The Chinese
                    // placeholder texts mean nothing was chosen, so the column is left out.
                    if (Request["txtProvince"] != "选项省")
                    {
                        ht["province"] = Request["txtProvince"];
                    }
                    if (Request.Form["txtCity"] != "选项市")
                    {
                        ht["city"] = Request.Form["txtCity"];
                    }
                    if (Request.Form["txtArea"] != "选项区")
                    {
                        ht["area"] = Request.Form["txtArea"];
                    }
                    // A posted DeleteMark is stored as text and a missing one as the integer 2.
                    // Both are compared later via ToString() == "2" to choose between showing a
                    // link and logging the user in.
                    if (Request.Form["i_DeleteMark"] != null)
                    {
                        ht["DeleteMark"] = Request.Form["i_DeleteMark"];
                    }
                    else
                    {
                        ht["DeleteMark"] = 2;
                    }

                    //注册人不能自己定后台管理的角色类型
                    if (Request.Form["i_User_RoleType"] != null && !SessionUser.IsManagerRole(Request.Form["i_User_RoleType"]))
                    {
                        ht["User_RoleType"] = Request.Form["i_User_RoleType"];
                    }
                    else
                    {
                        ht["User_RoleType"] = "3";
                    }
                    string xa = "";
                    if (Request.Form != null)
                    {
                        // Every non-empty form key starting with "z_" is appended as "name|value;"
                        // with the prefix removed. This includes z_Org and z_Role, which are also
                        // used for organizations below.
                        for (int i = 0; i < Request.Form.Keys.Count; i++)
                        {
                            if (Request.Form.Keys[i] != null && Request.Form.Keys[i].ToString() != "")
                            {
                                if (Request.Form.Keys[i].StartsWith("z_"))
                                {
                                    xa = xa + Request.Form.Keys[i].Substring(2) + "|" + Request.Form[i].ToString() + ";";
                                }
                            }
                        }
                    }
                    bool flag_xa = false;
                    // The trailing separator is trimmed. For example, z_OICQ=123 and z_Tel=555
                    // give "OICQ|123;Tel|555". flag_xa records whether any z_ field existed at
                    // all.
                    if (xa != null && xa != "")
                    {
                        flag_xa = true;
                        xa = xa.Substring(0, xa.Length - 1);
                    }
                    bool flag = true;//编辑内容是否成功的标志。
                    // The user row is written from ht with User_ID as the key column and null
                    // passed as the key value. The generated User_ID is already in ht.
                    flag = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", null, ht);
                    if (flag)
                    {
                        #region 激活T3论坛
                        string t3serveropen = ConfigHelper.GetAppSettings("T3SeverOpen");
                        // The setting must equal the exact text "True"; any other casing or a
                        // missing key skips the T3 calls.
                        if (t3serveropen == "True")
                        {
                            // The result of AddUserInfo is ignored, so registration continues
                            // whether or not the external services succeed.
                            AddUserInfo(Request, userid);
                        }

                        #endregion

                        #region 注册组织
                        string itemValue = "";
                        // RegisterPick filters both posted lists, so entries other than
                        // departments and work groups are dropped. For example "a|所属部门,b|所属角色"
                        // becomes "a|所属部门".
                        if (!string.IsNullOrEmpty(Request.Form["z_Org"]))
                        {
                            itemValue += RegisterPick(Request.Form["z_Org"]);
                        }
                        if (!string.IsNullOrEmpty(Request.Form["z_Role"]))
                        {
                            if (itemValue != "")
                            {
                                itemValue += ",";
                            }
                            itemValue += RegisterPick(Request.Form["z_Role"]);
                        }
                        else
                        {
                            if (itemValue != "")
                            {
                                itemValue += ",";
                            }
                            // If no z_Role was posted, the RegisterTo app setting is appended
                            // unfiltered. With the example above and RegisterTo "r|所属角色",
                            // itemValue becomes "a|所属部门,r|所属角色".
                            itemValue += ConfigHelper.GetAppSettings("RegisterTo");
                        }
                        bool b_result = false;
                        // An empty itemValue splits into one empty string, which add_ItemForm
                        // skips, leaving only its delete statements.
                        if (add_ItemForm(itemValue.Split(','), userid))
                        {
                            b_result = true;
                            // DeleteMark "2" shows a link home. Any other value creates a session
                            // and writes addMember's numeric result as the response body.
                            if (ht["DeleteMark"].ToString() == "2")
                            {
                                Response.Write("<center><a href='/'>" + LanguageHelper.GetKey("Member_regscuss") + "</a></center>");
                            }
                            else
                            {
                                SessionUser user = new SessionUser();
                                user.UserId = userid;
                                user.UserAccount = ht["User_Account"] + "";
                                user.UserName = ht["User_Name"] + "";
                                user.UserPwd = ht["User_Pwd"] + "";
                                user.Open = "";
                                RequestSession.AddSessionUser(user);
                                Response.Write(addMember(user));
                            }

                        }
                        else
                        {
                            Response.Write("<center><a href='/Member/Register.aspx'>" + LanguageHelper.GetKey("Member_resShibai") + "</a></center>");

                        }
                        #endregion
                        #region 注册字段
                        // The append-property step runs only after the organization step
                        // succeeded; the user row already exists either way.
                        if (b_result)
                        {
                            RM_System_IDAO system = new RM_System_Dal();
                            // With no z_ fields, xa is empty, so the array passed here holds one
                            // empty string.
                            flag = system.Add_AppendPropertyInstance(userid, xa.Split(';'));
                            if (flag)
                            {
                                // This branch runs only when no z_ field was posted. The success
                                // output, session setup and addMember call above then run a second
                                // time; that second addMember finds the member and returns 0.
                                if (!flag_xa)
                                {
                                    if (ht["DeleteMark"].ToString() == "2")
                                    {
                                        Response.Write("<center><a href='/'>" + LanguageHelper.GetKey("Member_regscuss") + "</a></center>");
                                    }
                                    else
                                    {
                                        SessionUser user = new SessionUser();
                                        user.UserId = userid;
                                        user.UserAccount = ht["User_Account"] + "";
                                        user.UserName = ht["User_Name"] + "";
                                        user.UserPwd = ht["User_Pwd"] + "";
                                        user.Open = "";
                                        RequestSession.AddSessionUser(user);
                                        Response.Write(addMember(user));
                                    }
                                }
                            }
                            else
                            {
                                Response.Write("<center><a href='/Member/Register.aspx'>" + LanguageHelper.GetKey("Member_InsertShibai") + "</a></center>");

                            }
                        }
                        #endregion
                    }
                    else
                    {
                        Response.Write("<center><a href='/Member/Register.aspx'>" + LanguageHelper.GetKey("Member_resShibai2") + "</a></center>");

                    }

                }
                else
                {
                    // Render path: the template file is /Template/{Template setting}/ plus the
                    // last URL segment with "aspx" replaced by "htm". For example Register.aspx
                    // maps to Register.htm.
                    Templates tem = new Templates();
                    string TemplateName = ConfigHelper.GetAppSettings("Template");
                    StringBuilder html = new StringBuilder();
                    html.Append(tem.HtmlCommon(Server.MapPath("/Template/" + TemplateName + "/" + Request.Url.Segments[(Request.Url.Segments.Length - 1)].Replace("aspx", "htm")), ""));
                    // Bind must run before the Replace below, because it is what fills the strhtml
                    // field that replaces the "<$RegTable $>" placeholder.
                    DataTable table = Bind();
                    tem.Add("Register", table);

                    html.Replace("<$RegTable $>", strhtml.ToString());
                    Response.Write(tem.TemplateOver(html.ToString()));
                }

            }
        }
        #endregion
        #region 添加会员信息
        /// <summary>
        /// 添加会员信息。
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private static int addMember(SessionUser user)
        {
            // The member record uses the user id as its key. An existing record ends the method
            // with 0 and nothing is written, so repeated calls for the same user add nothing.
            PRINOVIO_Member_Main mem = new ADOTKS_Member_Main().GetByKey(user.UserId.ToString());
            if (mem != null)
            {
                return 0;
            }

            mem = new PRINOVIO_Member_Main();
            mem.Member_ID = user.UserId.ToString();
            mem.Member_Name = user.UserName.ToString();
            mem.FIN_AvailableMoney = 0;
            // The result is 0 both when the member already existed and when the insert reported
            // rows; 1 comes only when the insert returns zero or less. The new member starts with
            // an available balance of 0.
            if (new ADOTKS_Member_Main().AddMember_MainByUserId(mem) > 0)
            {
                return 0;
            }

            return 1;
        }
        #endregion
        #region 动态生成表单
        /// <summary>
        /// 动态生成表单。
        /// </summary>
        /// <returns></returns>
        public DataTable Bind()
        {
            StringBuilder sqlstr = new StringBuilder();
            // Only rows with DeleteMark=1 become form fields, and they appear in Mr_Order order.
            sqlstr.Append("Select Mr_Name,Mr_Code,Mr_Explain,Mr_System FROM Member_Register where DeleteMark=1 order by Mr_Order asc");
            DataTable table = DataFactory.SqlDataBase().GetDataTableBySQL(sqlstr, "", "", 300);
            // Rows are appended to the strhtml field, never returned as text. A table with no rows
            // produces a single failure-message row instead of inputs and a submit link.
            if (table != null && table.Rows.Count > 0)
            {
                strhtml.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Built-in rows ("0") are rendered by fixed markup whose input names match
                    // what Page_Load reads. All other rows come from GetZiding.
                    if (table.Rows[i]["Mr_System"].ToString() == "0") //不是自定义的
                    {
                        string MrCode = table.Rows[i]["Mr_Code"].ToString();
                        if (MrCode == "User_Code")
                        {
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\" name=\"i_" + table.Rows[i]["Mr_Code"].ToString() + "\"  type=\"text\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"NotNull\" style=\"width: 200px\" onblur='Ycode()' /></td></tr><tr><td></td><td><span id='ycodeid'>" + table.Rows[i]["Mr_Explain"].ToString() + "</span></td></tr>");
                            strhtml.Append("<tr id=\"zdylie\"></tr>");
                        }
                        else if (MrCode == "User_Account")
                        {
                            // The account field posts as i_User_A, the name Page_Load stores as
                            // User_Account and checks with UserNameYan.
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\" name=\"i_User_A\"  type=\"text\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"NotNull\" style=\"width: 200px\" onblur='Yusername()' /></td></tr><tr><td><td><span id='ynjg'>" + table.Rows[i]["Mr_Explain"].ToString() + "</span></td></tr>");
                        }
                        else if (MrCode == "User_Name")
                        {
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\" name=\"i_User_N\"  type=\"text\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"NotNull\" style=\"width: 200px\"  /></td></tr><tr><td></td><td><span id='ynjg'>" + table.Rows[i]["Mr_Explain"].ToString() + "</span></td></tr>");
                        }
                        else if (MrCode == "Email")
                        {
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\"  name=\"i_E\" type=\"text\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"EmailOrNull\" style=\"width: 200px\" /></td></tr><tr><td></td><td>" + table.Rows[i]["Mr_Explain"].ToString() + "</td></tr>");
                        }
                        else if (MrCode == "User_Pwd")
                        {
                            // The password posts as i_SysUp, which Page_Load hashes. The
                            // confirmation input X_User_Pwd has no name attribute, so it is never
                            // posted; its Equal check against i_SysUp only drives the client-side
                            // checks.
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td id='pwdtd'><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\"  name=\"i_SysUp\"   type=\"hidden\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"NotNull\" style=\"width: 200px\" onblur=\"yanzheng('X_" + table.Rows[i]["Mr_Code"].ToString() + "')\"  /> </td></tr><tr><td></td><td>" + table.Rows[i]["Mr_Explain"].ToString() + "</td></tr>");
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + LanguageHelper.GetKey("Member_queren") + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"X_" + table.Rows[i]["Mr_Code"].ToString() + "\"  type=\"password\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"Equal\" eqvalue=\"i_SysUp\" style=\"width: 200px\" /></td></tr><tr><td></td><td>" + table.Rows[i]["Mr_Explain"].ToString() + "</td></tr>");
                        }
                        else if (MrCode == "User_Photo")
                        {
                            // The file input's name does not matter to Page_Load, which only reads
                            // the first entry of Request.Files.
                            strhtml.Append("<tr><th align=\"right\">" + LanguageHelper.GetKey("User_Photo") + "</th><td><input id=\"S_User_Photo\" name=\"S_User_Photo\" onchange=\"submitForm()\"  type=\"file\"></td></tr>");
                        }
                        else if (MrCode == "User_IDcardNo")
                        {
                            strhtml.Append("<tr><th align=\"right\"><font color=\"red\">*</font> " + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\" name=\"i_" + table.Rows[i]["Mr_Code"].ToString() + "\"  type=\"text\" class=\"txt\" datacol=\"yes\" err=\"" + table.Rows[i]["Mr_Name"].ToString() + "\" checkexpession=\"NotNull\" style=\"width: 200px\"  /></td></tr><tr><td></td><td><span id='ynjg'>" + table.Rows[i]["Mr_Explain"].ToString() + "</span></td></tr>");
                        }
                        else if (MrCode == "User_Sex")
                        {
                            // The select posts 1 or 0 as i_User_Sex, which Page_Load copies into
                            // User_Sex when present.
                            strhtml.Append("<tr><th align=\"right\">" + table.Rows[i]["Mr_Name"].ToString() + "</th><td id='pwdtd'><select  name=\"i_User_Sex\" id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\"  style=\"width: 200px\"><option value=\"1\">" + LanguageHelper.GetKey("User_man") + "</option><option value=\"0\">" + LanguageHelper.GetKey("User_woman") + "</option></select> </td></tr><tr><td></td><td>" + table.Rows[i]["Mr_Explain"].ToString() + "</td></tr>");
                        }
                        else
                        {
                            // Any other built-in code posts as "i_" plus the code, with no
                            // validation attributes. Of such names, Page_Load stores only
                            // i_DeleteMark and i_User_RoleType.
                            strhtml.Append("<tr><th align=\"right\">" + table.Rows[i]["Mr_Name"].ToString() + "</th><td><input id=\"S_" + table.Rows[i]["Mr_Code"].ToString() + "\" name=\"i_" + table.Rows[i]["Mr_Code"].ToString() + "\"  type=\"text\" class=\"txt\" style=\"width: 200px\"  /></td></tr><tr><td></td><td><span id='mre_" + MrCode + "'>" + table.Rows[i]["Mr_Explain"].ToString() + "</span></td></tr>");
                        }

                    }
                    else
                    {
                        // Custom rows pass their code and explanation; GetZiding returns an empty
                        // string when no property definition matches.
                        strhtml.Append(GetZiding(table.Rows[i]["Mr_Code"].ToString(), table.Rows[i]["Mr_Explain"].ToString()));
                    }
                }

                // The submit link runs the client-side CheckValid function rather than a server
                // button.
                strhtml.Append("<tr><td colspan='2'><center><a href='#' id='regbtn' onClick='CheckValid()'>" + LanguageHelper.GetKey("register_qdzc") + "</a></center></td></tr><tr><td colspan='2'>&nbsp;</td></tr>");
            }
            else
            {
                strhtml.Append("<tr><td colspan='2'><center>" + LanguageHelper.GetKey("Member_resShibai2") + "</center></td></tr>");
            }
            return table;
        }
        #endregion
        #region 添加组织机构
        /// <summary>
        /// 注册人自己选的组织: 只收注册页可选的部门和工作组 ("编号|所属部门", "编号|用户工作组"), 不收角色和权限
        /// </summary>
        private static string RegisterPick(string value)
        {
            // Each comma-separated entry must have exactly one pipe followed by one of the two
            // allowed names. For example "x|所属部门,y|所属角色,z|用户工作组" gives "x|所属部门,z|用户工作组", and an
            // empty input gives "".
            return string.Join(",", Array.FindAll(value.Split(','), v => System.Text.RegularExpressions.Regex.IsMatch(v, @"^[^|]*\|(所属部门|用户工作组)$")));
        }

        /// <summary>
        /// 添加组织机构。
        /// </summary>
        /// <param name="item_value"></param>
        /// <param name="user_id"></param>
        public bool add_ItemForm(string[] item_value, string user_id)
        {
            try
            {
                int int_m = 0;
                string id = "";
                string code = "";
                // The arrays hold four delete statements plus one slot per entry. Slots for empty
                // entries at the end stay null, and an entry with an unrecognized name still
                // advances int_m, leaving its slot null.
                StringBuilder[] sqlStringList = new StringBuilder[item_value.Length + 4];
                object[] parameterList = new object[item_value.Length + 4];
                #region 删除Base_StaffOrganize组织关系
                // The four deletes clear the user's existing department, role, work group and
                // right links first, so the batch replaces them rather than adding to them.
                StringBuilder sqlStr0 = new StringBuilder();
                sqlStr0.Append("Delete From Base_StaffOrganize Where User_ID =@User_ID");
                SqlParam[] parameter0 = new SqlParam[]{
														   new SqlParam("@User_ID",user_id)
													   };
                sqlStringList[0] = sqlStr0;
                parameterList[0] = parameter0;
                #endregion
                #region 删除Base_UserRole组织关系
                StringBuilder sqlStr1 = new StringBuilder();
                sqlStr1.Append("Delete From Base_UserRole Where User_ID =@User_ID");
                SqlParam[] parameter1 = new SqlParam[]{
														new SqlParam("@User_ID",user_id)
													};
                sqlStringList[1] = sqlStr1;
                parameterList[1] = parameter1;
                #endregion
                #region 删除Base_UserInfoUserGroup组织关系
                StringBuilder sqlStr2 = new StringBuilder();
                sqlStr2.Append("Delete From Base_UserInfoUserGroup Where User_ID =@User_ID");
                SqlParam[] parameter2 = new SqlParam[]{
														   new SqlParam("@User_ID",user_id)
													   };
                sqlStringList[2] = sqlStr2;
                parameterList[2] = parameter2;
                #endregion
                #region 删除Base_UserRight组织关系
                StringBuilder sqlStr3 = new StringBuilder();
                sqlStr3.Append("Delete From Base_UserRight Where User_ID =@User_ID");
                SqlParam[] parameter3 = new SqlParam[]{
														   new SqlParam("@User_ID",user_id)
													   };
                sqlStringList[3] = sqlStr3;
                parameterList[3] = parameter3;
                #endregion
                int_m = 4;

                foreach (string vtemp in item_value)
                {
                    // Empty entries, such as those from a trailing comma or an empty itemValue,
                    // are skipped without using a slot.
                    if (vtemp.Length > 0)
                    {
                        // An entry without a pipe makes value[1] throw. The catch below then
                        // returns false and nothing is executed.
                        string[] value = vtemp.Split('|');
                        id = value[0];
                        code = value[1];
                        if (code == "所属部门")
                        {
                            #region 添加组织机构

                            StringBuilder sqlStr = new StringBuilder();
                            sqlStr.Append("Insert into Base_StaffOrganize(");
                            sqlStr.Append("StaffOrganize_Id,Organization_ID,User_ID,CreateUserId,CreateUserName");
                            sqlStr.Append(")Values(");
                            sqlStr.Append("@StaffOrganize_Id,@Organization_ID,@User_ID,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameter = new SqlParam[]{
                                                                     new SqlParam("@StaffOrganize_Id",CommonHelper.GetGuid),
                                                                     new SqlParam("@Organization_ID",id),
                                                                     new SqlParam("@User_ID",user_id),
                                                                     new SqlParam("@CreateUserId",""),
                                                                     new SqlParam("@CreateUserName","注册")
                                                                 };
                            sqlStringList[int_m] = sqlStr;
                            parameterList[int_m] = parameter;
                            #endregion
                        }
                        else if (code == "所属角色")
                        {
                            #region 添加角色组织关系

                            StringBuilder sqlStr = new StringBuilder();
                            sqlStr.Append("Insert into Base_UserRole(");
                            sqlStr.Append("UserRole_ID,User_ID,Roles_ID,CreateUserId,CreateUserName");
                            sqlStr.Append(")Values(");
                            sqlStr.Append("@UserRole_ID,@User_ID,@Roles_ID,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameter = new SqlParam[]{
                                                                     new SqlParam("@UserRole_ID",CommonHelper.GetGuid),
                                                                     new SqlParam("@User_ID",user_id),
                                                                     new SqlParam("@Roles_ID",id),
                                                                     new SqlParam("@CreateUserId",""),
                                                                     new SqlParam("@CreateUserName","注册")

                                                                 };
                            sqlStringList[int_m] = sqlStr;
                            parameterList[int_m] = parameter;
                            #endregion
                        }
                        else if (code == "用户工作组")
                        {
                            #region 用户工作组

                            StringBuilder sqlStr = new StringBuilder();
                            sqlStr.Append("Insert into Base_UserInfoUserGroup(");
                            sqlStr.Append("UserInfoUserGroup_ID,User_ID,UserGroup_ID,CreateUserId,CreateUserName");
                            sqlStr.Append(")Values(");
                            sqlStr.Append("@UserInfoUserGroup_ID,@User_ID,@UserGroup_ID,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameter = new SqlParam[]{
                                                                     new SqlParam("@UserInfoUserGroup_ID",CommonHelper.GetGuid),
                                                                     new SqlParam("@User_ID",user_id),
                                                                     new SqlParam("@UserGroup_ID",id),
                                                                     new SqlParam("@CreateUserId",""),
                                                                     new SqlParam("@CreateUserName","注册")

                                                                 };
                            sqlStringList[int_m] = sqlStr;
                            parameterList[int_m] = parameter;
                            #endregion
                        }
                        else if (code == "用户权限")
                        {
                            #region 用户权限

                            StringBuilder sqlStr = new StringBuilder();
                            sqlStr.Append("Insert into Base_UserRight(");
                            sqlStr.Append("UserRight_ID,User_ID,Menu_Id,CreateUserId,CreateUserName");
                            sqlStr.Append(")Values(");
                            sqlStr.Append("@UserRight_ID,@User_ID,@Menu_Id,@CreateUserId,@CreateUserName)");
                            SqlParam[] parameter = new SqlParam[]{
                                                                     new SqlParam("@UserRight_ID",CommonHelper.GetGuid),
                                                                     new SqlParam("@User_ID",user_id),
                                                                     new SqlParam("@Menu_Id",id),
                                                                     new SqlParam("@CreateUserId",""),
                                                                     new SqlParam("@CreateUserName","注册")

                                                                 };
                            sqlStringList[int_m] = sqlStr;
                            parameterList[int_m] = parameter;
                            #endregion
                        }

                        int_m++;
                    }

                }
                //执行Sql语句，以事物方式执行，要么全部成功，要么全部失败。
                return (DataFactory.SqlDataBase().BatchExecuteBySql(sqlStringList, parameterList) >= 0) ? true : false;

            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region 返回动态表单值
        /// <summary>
        /// 返回动态表单值。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="shuoming"></param>
        /// <returns></returns>
        public string GetZiding(string code, string shuoming)
        {
            StringBuilder sqlstr = new StringBuilder();
            string strhtml = "";
            // Single quotes in the code are doubled before it is placed inside the SQL literal.
            // Only properties tagged '用户附加信息' that match this control id are read.
            sqlstr.Append("Select * from dbo.Base_AppendProperty where Property_Function ='用户附加信息' and Property_Control_ID='" + ("" + code).Replace("'", "''") + "' ");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(sqlstr, "", "", 300);
            if (DataTableHelper.IsExistRows(dt))
            {
                // For rows without a colspan, colspanflag alternates between 0 and 1 and is passed
                // to the helper, which presumably decides row opening and closing. Rows with a
                // colspan leave it unchanged.
                int colspanflag = 0;
                foreach (DataRow row in dt.Rows)
                {
                    string Property_Name = row["Property_Name"].ToString();
                    string Property_Control_ID = row["Property_Control_ID"].ToString();
                    string Property_Control_Type = row["Property_Control_Type"].ToString();
                    string Property_Control_Length = row["Property_Control_Length"].ToString();
                    string Property_Control_Style = row["Property_Control_Style"].ToString();
                    string Property_Control_Validator = row["Property_Control_Validator"].ToString();
                    string Property_Control_Maxlength = row["Property_Control_Maxlength"].ToString();
                    string Property_Colspan = row["Property_Colspan"].ToString();
                    string Property_Control_DataSource = row["Property_Control_DataSource"].ToString();
                    string Property_Event = row["Property_Event"].ToString();
                    // A non-empty validator name is expanded into the same datacol, err and
                    // checkexpession attributes that the built-in fields use.
                    if (Property_Control_Validator != "")
                    {
                        Property_Control_Validator = " datacol=\"yes\" err=\"" + Property_Name + "\" checkexpession=\"" + Property_Control_Validator + "\"";
                    }
                    // A colspan of "0" means no attribute; any other value becomes, for example,
                    // "colspan=2".
                    if (Property_Colspan == "0")
                    {
                        Property_Colspan = "";
                    }
                    else
                    {
                        Property_Colspan = "colspan=" + Property_Colspan + "";
                    }

                    if (Property_Control_ID == "User_IDcardNo")
                    {
                        Property_Name = "<font color=\"red\">*</font> " + Property_Name;
                    }

                    if (Property_Colspan == "")
                    {
                        if (colspanflag == 0)
                        {
                            // Each iteration assigns rather than appends, so when several rows
                            // match, the returned markup is the last row's.
                            strhtml = ControlBindHelper.GetControlProperty
                        (
                        Property_Control_Type,
                        Property_Name,
                        Property_Control_ID,
                        Property_Control_Style,
                        Property_Control_Length,
                        Property_Control_Validator,
                        colspanflag,
                        Property_Colspan,
                        Property_Control_DataSource,
                        Property_Event,
                        Property_Control_Maxlength
                        );
                            colspanflag = 1;
                        }
                        else if (colspanflag == 1)
                        {
                            strhtml = ControlBindHelper.GetControlProperty
                    (
                    Property_Control_Type,
                    Property_Name,
                    Property_Control_ID,
                    Property_Control_Style,
                    Property_Control_Length,
                    Property_Control_Validator,
                    colspanflag,
                    Property_Colspan,
                    Property_Control_DataSource,
                    Property_Event,
                    Property_Control_Maxlength
                    );
                            colspanflag = 0;
                        }

                    }
                    else
                    {
                        strhtml = ControlBindHelper.GetControlProperty
                        (
                        Property_Control_Type,
                        Property_Name,
                        Property_Control_ID,
                        Property_Control_Style,
                        Property_Control_Length,
                        Property_Control_Validator,
                        colspanflag,
                        Property_Colspan,
                        Property_Control_DataSource,
                        Property_Event,
                        Property_Control_Maxlength
                        );

                    }


                }


            }
            // The description cell is added to the generated markup. When it contains "</tr>", the
            // cell is inserted before every closing tag; otherwise the cell and a closing "</tr>"
            // are appended. An empty result is returned unchanged.
            strhtml = strhtml.Replace("<th>", "<th align=\"right\">");
            if (!string.IsNullOrEmpty(strhtml))
            {
                if (strhtml.Contains("</tr>"))
                {
                    return strhtml.Replace("</tr>", "<td>" + shuoming + "</td></tr>");
                }
                else
                {
                    return strhtml + "<td>" + shuoming + "</td></tr>";
                }
            }
            else
            {
                return strhtml;
            }



        }
        #endregion

        /// <summary>
        /// This builder is shared between Bind, which appends to it, and the render branch of
        /// Page_Load, which reads it. It lives for one page instance, which ASP.NET creates per
        /// request.
        /// </summary>
        public StringBuilder strhtml = new StringBuilder();



        #region 激活T3论坛账号
        /// <summary>
        /// The user is registered with the T3 SOAP service using form values, the generated id and
        /// the current time as text. The raw posted i_SysUp is passed, not the MD5 value stored
        /// locally.
        /// </summary>
        private bool AddUserInfo(HttpRequest request, string userid)
        {
            CONS_InterfaceSoapClient T3Sever = new CONS_InterfaceSoapClient();
            bool flag = T3Sever.AddCons(userid, request.Form["i_User_Name"], request.Form["z_OICQ"],
                                         "", "", "", request.Form["z_User_Tel"], request.Form["z_Email"],
                                         request.Form["z_User_Sex"], request.Form["i_User_Account"], "", "", "", "", "", System.DateTime.Now.ToString()
                                         , System.DateTime.Now.ToString(), "", "", "", userid, "", "", "",
                                         request["i_User_Account"], System.DateTime.Now.ToString(), request["i_SysUp"], "注册", "2", request.Form["i_User_Name"], "", "", "", "", 0);
            string messagesText;
            bool b;
            // An SMS is sent only when z_User_Tel was posted, and an email only when i_Email was
            // posted; both messages are the user name followed by the MessagesText setting. Their
            // results are discarded, and only AddCons's result is returned.
            if (!string.IsNullOrEmpty(request.Form["z_User_Tel"]))
            {
                messagesText = ConfigHelper.GetAppSettings("MessagesText");
                b = AddShorMessage(request.Form["z_User_Tel"], request.Form["i_User_Name"] + messagesText);  //向导师手机发送短消息。 
            }
            if (!string.IsNullOrEmpty(request.Form["i_Email"]))
            {
                messagesText = ConfigHelper.GetAppSettings("MessagesText");
                bool c = AddEmailMessage(request.Form["i_Email"], request.Form["i_User_Name"] + messagesText);  //向邮箱发送邮件。  
            }
            return flag;
        }

        public bool AddShorMessage(string tel, string text)
        {
            // A new SOAP client is created per call, and the service's own boolean result is
            // returned.
            T3ShortMessageSever.Service1SoapClient shortmessage = new T3ShortMessageSever.Service1SoapClient();
            return shortmessage.insertSMS(tel, text);
        }

        public bool AddEmailMessage(string email, string text)
        {
            // The email goes through the same CONS interface client type that AddCons uses, not
            // the SMS service.
            CONS_InterfaceSoapClient email_st = new CONS_InterfaceSoapClient();
            return email_st.AddSMS_Email_Send(email, text);
        }
        #endregion
    }
}
