/*
 * Student login endpoint that answers with a numeric code instead of a page. After a lock check it
 * looks the student up. On a match it stores a session user and creates a Base_UserInfo row the
 * first time. It then links the student to organizations built from their college and major. Those
 * organizations are created in Base_Organization when missing. Codes written: 3 for a lock or
 * success, 4 for no match, 7 when the user insert fails, and 0 when college or major types are
 * absent.
 */
using RM.Common.DotNetConfig;
using GARMEREL.Web.Frame;
using System;
using System.Collections;
using System.Linq;
using System.Web;
using RM.Common.DotNetJson;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetBean;
using T1Dal;
using System.Data;
using CalroTra.Dal;

namespace GARMEREL.Web.T1
{
    public partial class StudentLogin : System.Web.UI.Page
    {
        /// <summary>
        /// Student data access, used to read the college and major type lists.
        /// </summary>
        studentInfo adoT1 = new studentInfo();
        /// <summary>
        /// Used by AddStuOrg and AddUserOrgRight to bind the student to an organization.
        /// </summary>
        ADOBase_UserInfo uidal = new ADOBase_UserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            // If either field is absent, nothing is written and the response body is empty.
            if (Request["username"] != null && Request["pwd"] != null)
            {
                
                string username = Request["username"].Trim();
                string pwd = Request["pwd"].Trim();
                GARMEREL.Web.Frame.Frame thisframe = new GARMEREL.Web.Frame.Frame();
                string IsLock = thisframe.GetLogin(username, pwd);
                //用户锁定方案
                if (IsLock == "3")
                {
                    Response.Write(3);
                    Response.End();
                }
                DataTable model = studentInfo.StuLogin(username, pwd);
                if (model != null)
                {
                    if (model.Rows.Count > 0)
                    {
                        // The student's Per_Id serves as user id, account and code alike.
                        SessionUser UserInfo = new SessionUser
                        {
                            UserId = model.Rows[0]["Per_Id"].ToString(),
                            UserAccount = model.Rows[0]["Per_Id"].ToString(),
                            UserCode = model.Rows[0]["Per_Id"].ToString(),//学员编号 (改密码的 StuUpdatePwdHandler 按它找学员)
                            UserName = model.Rows[0]["Per_Name"].ToString(),
                            UserPwd = model.Rows[0]["Per_Password"].ToString(),
                            Open = ""
                        };
                        RM.Common.DotNetBean.RequestSession.AddSessionUser(UserInfo);

                        GARMEREL.Busines.IDAO.RM_UserInfo_IDAO uidal = new GARMEREL.Busines.DAL.RM_UserInfo_Dal();
                        ADOBase_UserInfo usedal = new ADOBase_UserInfo();
                        // The first successful login copies the student into Base_UserInfo. The
                        // password is stored as a 32-character MD5 of the stored Per_Password,
                        // with role type 10.
                        if (usedal.GetByKey(model.Rows[0]["Per_Id"].ToString()) == null)
                        {
                            Hashtable p = new Hashtable();
                            p["User_Code"] = model.Rows[0]["Per_Id"].ToString();
                            p["User_ID"] = model.Rows[0]["Per_Id"].ToString();
                            p["User_Name"] = model.Rows[0]["Per_Name"].ToString();
                            p["User_Account"] = model.Rows[0]["Per_Id"].ToString();
                            p["User_Pwd"] = Md5Helper.MD5(model.Rows[0]["Per_Password"].ToString(), 32);
                            p["User_RoleType"] = 10;
                            RM.Common.DotNetBean.CookieHelper.WriteCookie("UserRole", "10");
                            // A failed insert ends the response with 7, so the organization
                            // binding and the success code are skipped.
                            if (!GARMEREL.Busines.DataFactory.SqlDataBase().Submit_AddOrEdit("Base_UserInfo", "User_ID", "", p))
                            {
                                Response.Write(7);
                                Response.End();
                            }
                        }
                        //绑定学员所属班级，科目
                        OrgList(model);
                        // Response.End stops the request here, so nothing after it runs.
                        Response.Write(3);//成功返回3
                        Response.End();
                    }
                    else
                    {
                        Response.Write(4);//账号或密码错误返回4
                    }
                }
                else
                {
                    Response.Write(4);
                }
            }
        }

        #region 绑定学员所属班级，科目
        /// <summary>
        /// Binds the student to organization orgid. If Base_Organization has no row with that id,
        /// AddUserOrgRight creates it under parent pranid first. If the organization list comes
        /// back null, nothing is bound.
        /// </summary>
        public void AddStuOrg(DataTable model, string orgname, string orgid, string pranid = "0")
        {
            //新增学员 所属机构:班级
            GARMEREL.Busines.IDAO.RM_UserInfo_IDAO userInfoDal = new GARMEREL.Busines.DAL.RM_UserInfo_Dal();
            DataTable dt = userInfoDal.GetOrganizeList();
            DataTable dtorgid = null;
            if (dt != null)
            {
                GARMEREL.Busines.IDAO.RM_System_IDAO sDal = new GARMEREL.Busines.DAL.RM_System_Dal();
                // string.Concat turns a DBNull id into "" so the comparison never throws.
                var rows = from p in dt.Select()
                           where
                        string.Concat(p["Organization_ID"]) == orgid
                           select p;
                try
                {
                    // CopyToDataTable throws when no rows matched; the catch turns that into null,
                    // meaning the organization does not exist yet.
                    dtorgid = rows.CopyToDataTable();
                }
                catch (Exception)
                {
                    dtorgid = null;
                }
                if (dtorgid != null)
                {
                    uidal.AddBase_UserRoleByUserID(model.Rows[0]["Per_Id"].ToString(), dtorgid.Rows[0]["Organization_ID"].ToString());
                }
                else
                {
                    AddUserOrgRight(model, orgname, orgid, pranid);
                }
            }
        }
        /// <summary>
        /// Links the student to each college whose name matches self_c2 or per_job, with parent
        /// "0". Under each college it links every major whose remark equals that college's name and
        /// whose name matches self_c1 or per_phone.
        /// </summary>
        private void OrgList(DataTable model)
        {
            #region 学员科目
            string m_wherenew = " and typecode='XY'";//学院
            DataTable dtnew = adoT1.GetTypeManagerAll(m_wherenew);
            // Either type list being empty ends the response with 0 before any binding, and the
            // success code 3 is not sent.
            if (dtnew == null || dtnew.Rows.Count == 0)
            {
                Response.Write(0);
                Response.End();
            }
            string m_whe = " and typecode='ZY'";//专业
            DataTable dtz = adoT1.GetTypeManagerAll(m_whe);
            if (dtz == null || dtz.Rows.Count == 0)
            {
                Response.Write(0);
                Response.End();
            }
            #endregion
            //绑定科目
            #region 科目和分类
            try
            {
                DataTable dtxueyuan, dtzhuanye;
                // Quotes are doubled for the DataTable.Select expression. When Select matches
                // nothing, CopyToDataTable throws, and the catch rethrows, so the exception leaves
                // Page_Load.
                dtxueyuan = dtnew.Select("typename='" + (model.Rows[0]["self_c2"] + "").Replace("'", "''") + "' or typename='" + (model.Rows[0]["per_job"] + "").Replace("'", "''") + "'").CopyToDataTable();
                dtzhuanye = dtz.Select("typename='" + (model.Rows[0]["self_c1"] + "").Replace("'", "''") + "' or typename='" + (model.Rows[0]["per_phone"] + "").Replace("'", "''") + "'").CopyToDataTable();
                if (dtxueyuan != null && dtxueyuan.Rows.Count > 0)
                {
                    foreach (DataRow drXy in dtxueyuan.Rows)
                    {
                        AddStuOrg(model, Convert.ToString(drXy["typename"]), Convert.ToString(drXy["T_id"]), "0");
                        if (dtzhuanye != null && dtzhuanye.Rows.Count > 0)
                        {
                            foreach (DataRow drZy in dtzhuanye.Rows)
                            {
                                if (Convert.ToString(drZy["remark"]) == Convert.ToString(drXy["typename"]))
                                {
                                    // The major's organization is created with the college's T_id
                                    // as its parent.
                                    AddStuOrg(model, Convert.ToString(drZy["typename"]), Convert.ToString(drZy["T_id"]), Convert.ToString(drXy["T_id"]));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Inserts the organization with DeleteMark 1 and the current time, passing an empty key
        /// value as the user insert does. It binds the student only when the insert reports
        /// success.
        /// </summary>
        private void AddUserOrgRight(DataTable model, string orgname, string orgid, string Pranid)
        {
            Hashtable hashT = new Hashtable();
            hashT["Organization_ID"] = orgid;
            hashT["Organization_Name"] = orgname;
            hashT["ParentId"] = Pranid;
            hashT["DeleteMark"] = 1;
            hashT["CreateDate"] = DateTime.Now;
            if (GARMEREL.Busines.DataFactory.SqlDataBase().Submit_AddOrEdit("Base_Organization", "Organization_ID", "", hashT))
            {
                uidal.AddBase_UserRoleByUserID(model.Rows[0]["Per_Id"].ToString(), Convert.ToString(hashT["Organization_ID"]));
            }
        }
        #endregion
    }
}
