/*
 * Reads and writes user rows in Base_UserInfo, checks logins, writes the login log, and lists a
 * user's organizations, groups, roles and the subjects of completed orders. Every statement takes
 * its values as SqlParam parameters and runs through DataFactory.SqlDataBase(); the class keeps no
 * state between calls. Both login methods compare User_Pwd with Md5Helper.MD5(pwd, 32), and
 * UserLogin2 also accepts the stored value itself and only live users. Single-value lookups treat
 * a null result and DBNull the same way.
 */
using System;
using System.Data;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;
using GARMEREL.Busines.IDAO;

namespace GARMEREL.Busines.DAL
{
    /// <summary>
    /// 用户信息 (Base_UserInfo) 及其部门、工作组、角色, 登录与登录日志
    /// </summary>
    public class RM_UserInfo_Dal : IRM_UserInfo_IDAO
    {
        #region 登录

        /// <summary>
        /// 用户登录: 按账号和密码 (明文, 库里存 MD5 32 位) 取用户行, 不论 DeleteMark (调用方据 DeleteMark 判断是否可用)
        /// </summary>
        public DataTable UserLogin(string account, string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM Base_UserInfo WHERE User_Account=@User_Account AND User_Pwd=@User_Pwd");
            SqlParam[] parameters = {
                new SqlParam("@User_Account", account),
                new SqlParam("@User_Pwd", Md5Helper.MD5(pwd, 32)) };
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, parameters);
        }

        /// <summary>
        /// 链接/APP 带账号密码的登录: 密码可以是明文或库里存的 MD5 值 (APP 登录后保存的 User_Pwd), 只取 DeleteMark=1 的用户
        /// </summary>
        public DataTable UserLogin2(string account, string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM Base_UserInfo WHERE User_Account=@User_Account AND DeleteMark=1");
            // The two checks let either the plain password (hashed here) or the exact stored
            // User_Pwd match. Unlike UserLogin, rows with DeleteMark other than 1 are never
            // returned.
            strSql.Append(" AND (User_Pwd=@User_Pwd OR User_Pwd=@User_PwdSaved)");
            SqlParam[] parameters = {
                new SqlParam("@User_Account", account),
                new SqlParam("@User_Pwd", Md5Helper.MD5(pwd, 32)),
                new SqlParam("@User_PwdSaved", pwd ?? "") };
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, parameters);
        }

        /// <summary>
        /// 写一条登录日志 (Base_SysLoginlog). status: 1 登录成功, 2 账号未启用, 0 登录失败
        /// </summary>
        /// <param name="account">登录账号</param>
        /// <param name="status">登录状态</param>
        /// <param name="ownerAddress">IP 所属地区</param>
        public int SysLoginLog(string account, string status, string ownerAddress)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Base_SysLoginlog (");
            strSql.Append("Sys_LoginLog_ID,User_Account,Owner_address,SYS_LOGINLOG_IP,SYS_LOGINLOG_STATUS,SYS_LOGINLOG_TIME");
            strSql.Append(") VALUES (");
            // The time comes from the database's getdate(), not from the web server clock.
            strSql.Append("@Sys_LoginLog_ID,@User_Account,@Owner_address,@SYS_LOGINLOG_IP,@SYS_LOGINLOG_STATUS,getdate())");
            SqlParam[] parameters = {
                new SqlParam("@Sys_LoginLog_ID", CommonHelper.GetGuid),
                new SqlParam("@User_Account", account),
                new SqlParam("@Owner_address", ownerAddress ?? ""),
                new SqlParam("@SYS_LOGINLOG_IP", RequestHelper.GetIP()),
                new SqlParam("@SYS_LOGINLOG_STATUS", status) };
            return DataFactory.SqlDataBase().ExecuteBySql(strSql, parameters);
        }

        #endregion

        #region 用户

        /// <summary>
        /// 账号是否可用 (还没有用户用这个账号)
        /// </summary>
        public bool UserNameYan(string account)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT COUNT(1) FROM Base_UserInfo WHERE User_Account=@User_Account");
            object count = DataFactory.SqlDataBase().GetObjectValue(strSql, new SqlParam[] { new SqlParam("@User_Account", account) });
            // A null, DBNull or 0 count means the account is free. Because DeleteMark is not
            // checked, a soft-deleted user still holds the account.
            return count == null || count == DBNull.Value || Convert.ToInt32(count) == 0;
        }

        /// <summary>
        /// 按用户主键取姓名, 没有时为 ""
        /// </summary>
        public string GetUserName(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT User_Name FROM Base_UserInfo WHERE User_ID=@User_ID");
            object name = DataFactory.SqlDataBase().GetObjectValue(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
            // An unknown id and a NULL name both return "".
            return name == null || name == DBNull.Value ? "" : name.ToString();
        }

        /// <summary>
        /// 保存用户的人脸 ID 和照片地址
        /// </summary>
        public bool UpdateUserFace(string faceid, string faceImg, string userId)
        {
            StringBuilder strSql = new StringBuilder();
            // ModifyDate is set to database time in the same statement.
            strSql.Append("UPDATE Base_UserInfo SET faceid=@faceid,faceImg=@faceImg,ModifyDate=getdate() WHERE User_ID=@User_ID");
            SqlParam[] parameters = {
                new SqlParam("@faceid", faceid),
                new SqlParam("@faceImg", faceImg),
                new SqlParam("@User_ID", userId) };
            // Returns true only when some row had this User_ID; an unknown id gives false.
            return DataFactory.SqlDataBase().ExecuteBySql(strSql, parameters) > 0;
        }

        /// <summary>
        /// 用户 (按账号) 已购 (订单已完成) 课程分类的科目: Kemu_Name
        /// </summary>
        public DataTable InitUserKemu(string account)
        {
            StringBuilder strSql = new StringBuilder();
            // DISTINCT lists a kemu bought through several orders or order lines only once.
            strSql.Append("SELECT DISTINCT d.kemu AS Kemu_Name FROM Finance_Order a");
            strSql.Append(" INNER JOIN Finance_OrderInfo b ON a.Order_ID=b.Order_ID");
            strSql.Append(" INNER JOIN PRINOVIO_CoursewareType d ON d.CoursewareType_CtId=b.Product_ID");
            strSql.Append(" INNER JOIN Base_UserInfo u ON u.User_ID=a.Order_UserID");
            // Only completed orders (Order_Complete=1) and live order lines count. Each order
            // line's Product_ID is matched against a course type id.
            strSql.Append(" WHERE u.User_Account=@User_Account AND a.Order_Complete=1 AND b.DeleteMark=1");
            // Course types with NULL or empty kemu add no row.
            strSql.Append(" AND d.kemu IS NOT NULL AND d.kemu<>''");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_Account", account) });
        }

        #endregion

        #region 部门、工作组、角色

        /// <summary>
        /// 全部部门 (Base_Organization, 含 ParentId)
        /// </summary>
        public DataTable GetOrganizeList()
        {
            StringBuilder strSql = new StringBuilder();
            // Soft-deleted organizations are excluded, and the rows come back in SortCode order.
            strSql.Append("SELECT * FROM Base_Organization WHERE DeleteMark=1 ORDER BY SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 全部工作组 (Base_UserGroup, 含 ParentId)
        /// </summary>
        public DataTable InitUserGroupList()
        {
            StringBuilder strSql = new StringBuilder();
            // Soft-deleted groups are excluded, and the rows come back in SortCode order.
            strSql.Append("SELECT * FROM Base_UserGroup WHERE DeleteMark=1 ORDER BY SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 用户所属部门: Organization_ID, Organization_Name
        /// </summary>
        public DataTable InitStaffOrganize(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT s.Organization_ID,o.Organization_Name FROM Base_StaffOrganize s");
            // The LEFT JOIN keeps memberships whose organization row is missing, with a NULL name,
            // and does not check DeleteMark. InitStaffOrganizeName uses an INNER JOIN and
            // DeleteMark=1 instead.
            strSql.Append(" LEFT JOIN Base_Organization o ON o.Organization_ID=s.Organization_ID");
            strSql.Append(" WHERE s.User_ID=@User_ID");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
        }

        /// <summary>
        /// 用户所属 (仍存在的) 部门的名称: Organization_Name
        /// </summary>
        public DataTable InitStaffOrganizeName(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT o.Organization_Name FROM Base_StaffOrganize s");
            strSql.Append(" INNER JOIN Base_Organization o ON o.Organization_ID=s.Organization_ID");
            // Memberships of deleted or missing organizations are dropped, and names come back in
            // SortCode order.
            strSql.Append(" WHERE s.User_ID=@User_ID AND o.DeleteMark=1 ORDER BY o.SortCode ASC");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
        }

        /// <summary>
        /// 用户所属工作组: UserGroup_ID, UserGroup_Name
        /// </summary>
        public DataTable InitUserInfoUserGroup(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT u.UserGroup_ID,g.UserGroup_Name FROM Base_UserInfoUserGroup u");
            // The LEFT JOIN keeps memberships whose group row is missing, with a NULL
            // UserGroup_Name, and the group's DeleteMark is not checked.
            strSql.Append(" LEFT JOIN Base_UserGroup g ON g.UserGroup_ID=u.UserGroup_ID");
            strSql.Append(" WHERE u.User_ID=@User_ID");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
        }

        /// <summary>
        /// 用户所属角色: Roles_ID, Roles_Name
        /// </summary>
        public DataTable InitUserRole(string userId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT u.Roles_ID,r.Roles_Name FROM Base_UserRole u");
            // The LEFT JOIN keeps role assignments whose role row is missing, with a NULL
            // Roles_Name, and the role's DeleteMark is not checked.
            strSql.Append(" LEFT JOIN Base_Roles r ON r.Roles_ID=u.Roles_ID");
            strSql.Append(" WHERE u.User_ID=@User_ID");
            return DataFactory.SqlDataBase().GetDataTableBySQL(strSql, new SqlParam[] { new SqlParam("@User_ID", userId) });
        }

        #endregion
    }
}
