/*
 * Imports users from an uploaded Excel sheet into user, staff-organization, user-role and property
 * tables. Save_Click saves the upload to a temp file, reads Sheet1 into a DataTable, and loads the
 * existing organizations, roles and user property definitions. For each row with a user name, it
 * creates any missing department or role at once through Submit_AddOrEdit. It then adds rows to
 * four in-memory tables that share a fresh GUID as the user key. These tables are written with
 * SqlBulkCopyImport only after every row is read, and an alert reports whether all four imports
 * succeeded.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using System.Data;


using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;

using GARMEREL.Busines;

using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using RM.Common;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetEncrypt;

namespace GARMEREL.Web.Training.UserStudents
{
    public partial class AddUserForm :App_Code.PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string site =Request["site"];
            HttpPostedFile postFile = file.PostedFile;
            // A request with no posted file skips the whole import and shows the empty-file alert.
            if (postFile != null)
            {
                string fileName = postFile.FileName;
                if (fileName.Contains("\\"))
                {
                    fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1, fileName.Length - (fileName.LastIndexOf("\\") + 1));

                }

                string path = System.IO.Path.GetTempPath();

                // The temp name is a new GUID plus the original extension, so uploads that share a
                // file name do not overwrite each other.
                path = System.IO.Path.Combine(path, CommonHelper.GetGuid + System.IO.Path.GetExtension(fileName));
                postFile.SaveAs(path);

                DataTable dt;
                // The finally deletes the temp file even when reading the sheet throws; that
                // exception then leaves Save_Click.
                try
                {
                    dt = ExcelToDS(path, site);
                }
                finally
                {
                    System.IO.File.Delete(path);
                }
                // organdt and roledt stay in memory and are extended as departments and roles are
                // created, so later rows in the same file find them without another query.
                DataTable organdt = user_idao.GetOrganizeList();


                DataTable roledt = systemidao.InitRoleList();



                DataTable userdt = systemidao.AppendProperty_List("用户附加信息");


                DataTable shenfenzhenghao=null,dianhua=null, gongzuoidanwei=null;
                // Definitions are looked up only for the sheet columns 身份证号码, 手机号码 and 工作单位. Each
                // table stays null when its column is absent from the sheet.
                foreach (DataColumn item in dt.Columns)
                {
                    try
                    {

                        if (item.ColumnName == "身份证号码")
                        {
                            // CopyToDataTable throws InvalidOperationException on an empty
                            // sequence. A column with no matching definition therefore reaches the
                            // catch, which sets null.
                            shenfenzhenghao = userdt.Select().Where(p => p["Property_Name"].ToString().Equals(item.ColumnName)).CopyToDataTable();
                        }
                    }
                    catch (Exception e1)
                    {
                        shenfenzhenghao = null;
                    }
                    try
                    {
                        

                        if (item.ColumnName == "手机号码")
                        {
                            dianhua = userdt.Select().Where(p => p["Property_Name"].ToString().Equals(item.ColumnName)).CopyToDataTable();
                        }
                    }
                    catch (Exception e2)
                    {
                        dianhua = null;
                    }
                    try
                    {

                        if (item.ColumnName == "工作单位")
                        {
                            gongzuoidanwei = userdt.Select().Where(p => p["Property_Name"].ToString().Equals(item.ColumnName)).CopyToDataTable();
                        }
                    }
                    catch (Exception e3)
                    {
                        gongzuoidanwei = null;
                    }
                }


                // The optional columns are added only when the sheet has the matching header, and
                // the same checks later decide whether each row fills them.
                DataTable userimportdt = new DataTable();
                userimportdt.TableName = "Base_UserInfo";
                userimportdt.Columns.Add("User_ID", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_Code", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_Account", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_Pwd", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_Name", Type.GetType("System.String"));
                userimportdt.Columns.Add("Email", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_RoleType", Type.GetType("System.String"));
                userimportdt.Columns.Add("DeleteMark", Type.GetType("System.String"));
                userimportdt.Columns.Add("Phone", Type.GetType("System.String"));
                userimportdt.Columns.Add("User_Sex", Type.GetType("System.Int32"));
                if (dt.Columns.Contains("省份"))
                {
                    userimportdt.Columns.Add("province", Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("城市"))
                {
                    userimportdt.Columns.Add("city", Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("地区"))
                {
                    userimportdt.Columns.Add("area", Type.GetType("System.String"));
                }
                if (dt.Columns.Contains("职称"))
                {
                    userimportdt.Columns.Add("Title", Type.GetType("System.String"));
                }


                


                // One scratch row is reused for every sheet row. Rows.Add(ItemArray) copies its
                // values into a new row, so refilling the scratch row does not change rows already
                // added.
                DataRow userimportdr = userimportdt.NewRow();

                






                DataTable staffdt = new DataTable();
                staffdt.TableName = "Base_StaffOrganize";
                staffdt.Columns.Add("StaffOrganize_Id", Type.GetType("System.String"));
                staffdt.Columns.Add("Organization_ID", Type.GetType("System.String"));
                staffdt.Columns.Add("User_ID", Type.GetType("System.String"));
                staffdt.Columns.Add("CreateDate", Type.GetType("System.String"));

                //部门结束
                //绑定角色开始

                DataTable roleimportdt = new DataTable();
                roleimportdt.TableName = "Base_UserRole";
                roleimportdt.Columns.Add("UserRole_ID", Type.GetType("System.String"));
                roleimportdt.Columns.Add("User_ID", Type.GetType("System.String"));
                roleimportdt.Columns.Add("Roles_ID", Type.GetType("System.String"));
                roleimportdt.Columns.Add("CreateDate", Type.GetType("System.String"));

                DataTable userpropertyimportdt = new DataTable();
                userpropertyimportdt.TableName = "Base_AppendPropertyInstance";
                userpropertyimportdt.Columns.Add("PropertyInstance_ID", Type.GetType("System.String"));
                userpropertyimportdt.Columns.Add("Property_Control_ID", Type.GetType("System.String"));
                userpropertyimportdt.Columns.Add("PropertyInstance_Value", Type.GetType("System.String"));
                userpropertyimportdt.Columns.Add("PropertyInstance_Key", Type.GetType("System.String"));

                

                // An exception on any row jumps to the catch below, which writes the error. The
                // rows gathered before it are still bulk imported.
                try
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        // dr[...] + "" turns DBNull into an empty string, so rows whose 用户名 is
                        // blank or missing are skipped.
                        if (string.IsNullOrEmpty(dr["用户名"] + ""))
                        {
                            continue;
                        }

                        #region 部门添加
                        // One GUID per user links its user, staff, role and property rows.
                        string userkey = CommonHelper.GetGuid;


                        //循环部门
                        DataTable dep = null;
                        try
                        {

                            

                            // 部门 may list several departments separated by commas, and spaces are
                            // removed from each name, so "A, B" gives "A" and "B". An empty cell
                            // gives one empty name, which is handled like any other.
                            String[] orgspirt = (dr["部门"] + "").Split(',');

                            for (int i = 0; i < orgspirt.Count(); i++)
                            {
                                if (organdt.Select().Where(p => p["Organization_Name"].ToString().Equals(orgspirt[i].Replace(" ", ""))).Count() == 0)
                                {


                                    Hashtable htOrgan = new Hashtable();
                                    htOrgan["Organization_ID"] = CommonHelper.GetGuid;
                                    htOrgan["Organization_Name"] = orgspirt[i].Replace(" ", "");
                                    htOrgan["ParentId"] = 0;
                                    htOrgan["DeleteMark"] = 1;
                                    htOrgan["CreateDate"] = DateTime.Now;
                                    // A missing organization is inserted right away with ParentId
                                    // 0 and DeleteMark 1. If that insert fails, Save_Click returns
                                    // and nothing from the file is bulk imported.
                                    bool OrgArr = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_Organization", "Organization_ID", "", htOrgan);
                                    if (OrgArr)
                                    {
                                        // Adding the new organization to organdt lets later rows,
                                        // and the staff step below, find it by name.
                                        DataRow organdr = organdt.NewRow();
                                        organdr["Organization_ID"] = htOrgan["Organization_ID"] + "";
                                        organdr["Organization_Name"] = htOrgan["Organization_Name"] + "";
                                        organdr["ParentId"] = htOrgan["ParentId"] + "";
                                        organdr["DeleteMark"] = htOrgan["DeleteMark"] + "";
                                        organdr["CreateDate"] = Convert.ToDateTime(htOrgan["CreateDate"]);
                                        organdt.Rows.Add(organdr);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        catch (Exception e1)
                        {
                            dep = null;
                        }
                        //部门添加结束
                        #endregion
                        #region 添加角色
                        DataTable roleimport = null;
                        //找角色
                        try
                        {
                            // Roles are matched by name with spaces removed. No match makes
                            // CopyToDataTable throw, which leaves roleimport null.
                            roleimport = roledt.Select().Where(p => p["Roles_Name"].ToString().Equals((dr["角色"] + "").Replace(" ", ""))).CopyToDataTable();
                        }
                        catch (Exception e2)
                        {
                            roleimport = null;
                        }

                        // A missing role is inserted at once and added to roledt. If the insert
                        // fails, roleimport stays null and the user gets no role row.
                        if (roleimport == null)
                        {
                            Hashtable htOrgan = new Hashtable();
                            htOrgan["Roles_ID"] = CommonHelper.GetGuid;
                            htOrgan["Roles_Name"] = (dr["角色"] + "").Replace(" ", "");
                            htOrgan["ParentId"] = 0;
                            htOrgan["DeleteMark"] = 1;
                            htOrgan["CreateDate"] = DateTime.Now;
                            bool OrgArr = DataFactory.SqlDataBase().Submit_AddOrEdit("Base_Roles", "Roles_ID", "", htOrgan);
                            if (OrgArr)
                            {
                                DataRow organdr = roledt.NewRow();
                                organdr["Roles_ID"] = htOrgan["Roles_ID"];
                                organdr["Roles_Name"] = (dr["角色"] + "").Replace(" ", "");
                                organdr["ParentId"] = htOrgan["ParentId"] + "";
                                organdr["DeleteMark"] = htOrgan["DeleteMark"] + "";
                                organdr["CreateDate"] = Convert.ToDateTime(htOrgan["CreateDate"]);
                                roledt.Rows.Add(organdr);
                                roleimport = new DataRow[] { organdr }.CopyToDataTable();
                            }
                        }
                        #endregion

                        userimportdr["User_ID"] = userkey;
                        userimportdr["User_Code"] = (dr["工号或学号"] + "").Replace(" ", "");
                        userimportdr["User_Account"] = (dr["用户名"]+"").Replace(" ", "");
                        // The password column receives the Md5Helper.MD5 result over the
                        // space-stripped sheet value rather than the value itself.
                        userimportdr["User_Pwd"] = Md5Helper.MD5((dr["密码"] + "").Replace(" ", ""), 32);
                        userimportdr["User_Name"] = (dr["姓名"] + "").Replace(" ", "");
                        userimportdr["Email"] = (dr["邮箱"] + "").Replace(" ", "");
                        //项目写0 平台写3
                        userimportdr["User_RoleType"] = "3";
                        userimportdr["DeleteMark"] = "1";
                        userimportdr["Phone"] = (dr["电话号码"] + "").Replace(" ", "");
                        // Sex is 1 only for the exact text 男 and 0 otherwise, including when the
                        // column is absent.
                        int sex = 0;
                        if (dt.Columns.Contains("性别"))
                        {
                            if ((dr["性别"] + "") == "男")
                            {
                                sex = 1;
                            }

                        }
                        userimportdr["User_Sex"] = sex;
                        
                        // These fill the optional columns under the same header checks that
                        // created them, so a row never writes to a column that does not exist.
                        if (dt.Columns.Contains("省份"))
                        {
                            userimportdr["province"] = (dr["省份"] + "").Replace(" ", "");
                        }
                        if (dt.Columns.Contains("城市"))
                        {
                            userimportdr["city"] = (dr["城市"] + "").Replace(" ", "");
                        }
                        if (dt.Columns.Contains("地区"))
                        {
                            userimportdr["area"] = (dr["地区"] + "").Replace(" ", "");
                        }
                        if (dt.Columns.Contains("职称"))
                        {
                            userimportdr["Title"] = (dr["职称"] + "").Replace(" ", "");
                        }
                        // The scratch row's values are copied here, so the next sheet row can
                        // overwrite every field it sets.
                        userimportdt.Rows.Add(userimportdr.ItemArray);
                        #region 添加用户部门

                        if (organdt != null)
                        {
                            String[] orgspirt = (dr["部门"] + "").Split(',');

                            for (int i = 0; i < orgspirt.Count(); i++)
                            {
                                DataRow stadr = staffdt.NewRow();
                                // If a department's insert threw above, its name is still absent
                                // here. CopyToDataTable then throws into the outer catch, ending
                                // the row loop.
                                dep = organdt.Select().Where(p => p["Organization_Name"].ToString().Equals(orgspirt[i].Replace(" ", ""))).CopyToDataTable();

                                stadr["StaffOrganize_Id"] = CommonHelper.GetGuid;
                                // When several organizations share a name, the first match
                                // supplies the ID.
                                stadr["Organization_ID"] = dep.Rows[0]["Organization_ID"];
                                stadr["User_ID"] = userkey;
                                stadr["CreateDate"] = DateTime.Now;
                                staffdt.Rows.Add(stadr.ItemArray);
                            }
                        }
                        #endregion
                        #region 添加角色


                        // A role row is added only when a role was found or created for this sheet
                        // row.
                        if (roleimport != null)
                        {

                            DataRow roleimdr = roleimportdt.NewRow();

                            roleimdr["UserRole_ID"] = CommonHelper.GetGuid;
                            roleimdr["User_ID"] = userkey;
                            roleimdr["Roles_ID"] = roleimport.Rows[0]["Roles_ID"];
                            roleimdr["CreateDate"] = DateTime.Now;
                            roleimportdt.Rows.Add(roleimdr.ItemArray);
                        }
                        #endregion

                        #region 添加自定义字段
                        // Property rows are added only for definitions found before the loop.
                        // PropertyInstance_Key ties each value to the user key.
                        if (shenfenzhenghao != null)
                        {
                            DataRow userpropertydr = userpropertyimportdt.NewRow();
                            userpropertydr["PropertyInstance_ID"] = CommonHelper.GetGuid;
                            userpropertydr["Property_Control_ID"] =shenfenzhenghao.Rows[0]["Property_Control_ID"] + "";
                            userpropertydr["PropertyInstance_Value"] =(dr["身份证号码"] + "").Replace(" ", "");
                            userpropertydr["PropertyInstance_Key"] = userkey;
                            userpropertyimportdt.Rows.Add(userpropertydr.ItemArray);
                        }
                        if (gongzuoidanwei != null)
                        {
                            DataRow userpropertydr = userpropertyimportdt.NewRow();
                            userpropertydr["PropertyInstance_ID"] = CommonHelper.GetGuid;
                            userpropertydr["Property_Control_ID"] = gongzuoidanwei.Rows[0]["Property_Control_ID"] + "";
                            userpropertydr["PropertyInstance_Value"] = (dr["工作单位"] + "").Replace(" ", "");
                            userpropertydr["PropertyInstance_Key"] = userkey;
                            userpropertyimportdt.Rows.Add(userpropertydr.ItemArray);
                        }
                        #endregion
                        
                    }

                }
                catch (Exception ex)
                {
                    Response.Write("读取数据错误："+ex.ToString());
                }
                //数据导入到数据库中

                try
                {
                    
                    // The four tables are imported one after another, and nothing in this method
                    // undoes an earlier success when a later import fails.
                    bool userInfoTable = idb.SqlBulkCopyImport(userimportdt);
                    bool staffInfo = idb.SqlBulkCopyImport(staffdt);
                    bool roleInfo = idb.SqlBulkCopyImport(roleimportdt);
                    bool userpropertyInfo = idb.SqlBulkCopyImport(userpropertyimportdt);


                    // All four imports must return true for the success message.
                    if (userInfoTable && staffInfo != false && roleInfo != false && userpropertyInfo)
                    {
                        ShowMsgHelper.ParmAlertMsg("操作成功！");
                    }
                    else
                    {
                        ShowMsgHelper.Alert_Error("操作失败！");
                    }
                
                }
                catch (Exception ex)
                {
                    Response.Write("导入数据库时错误："+ex.ToString());
                }
            }
            else
            {
                ShowMsgHelper.Alert_Error("文件不能为空！");
            }
        }


        /// <summary>
        /// 把EXCEL文件转换成DataTable格式数据
        /// </summary>
        /// <param name="Path">EXCEL文件路径</param>
        /// <returns></returns>
        private DataTable ExcelToDS(string Path, string ExtandName)
        {
            // Only the sheet named Sheet1 is read through ExcelHelper.
            DataTable ds = ExcelHelper.ExcelToDataSet("Sheet1", Path);



            return ds;
        }
        /// <summary>
        /// These DAL objects are created with each page instance and supply the organization, role
        /// and property lookups that Save_Click uses.
        /// </summary>
        RM_System_IDAO systemidao = new RM_System_Dal();
        RM_UserInfo_IDAO user_idao = new RM_UserInfo_Dal();


        IDbHelper idb = new SqlServerHelper("");
    }
}
