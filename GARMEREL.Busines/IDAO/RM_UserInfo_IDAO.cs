using System.Data;

namespace GARMEREL.Busines.IDAO
{
    /// <summary>
    /// 用户信息 (Base_UserInfo) 及其部门、工作组、角色, 登录与登录日志
    /// </summary>
    public interface RM_UserInfo_IDAO
    {
        /// <summary>
        /// 用户登录: 按账号和密码 (明文, 库里存 MD5 32 位) 取用户行, 不论 DeleteMark (调用方据 DeleteMark 判断是否可用); 没有时为空表
        /// </summary>
        DataTable UserLogin(string account, string pwd);

        /// <summary>
        /// 链接/APP 带账号密码的登录: 密码可以是明文或库里存的 MD5 值 (APP 保存的 User_Pwd), 只取 DeleteMark=1 的用户
        /// </summary>
        DataTable UserLogin2(string account, string pwd);

        /// <summary>
        /// 写一条登录日志 (Base_SysLoginlog). status: 1 登录成功, 2 账号未启用, 0 登录失败
        /// </summary>
        int SysLoginLog(string account, string status, string ownerAddress);

        /// <summary>账号是否可用 (还没有用户用这个账号)</summary>
        bool UserNameYan(string account);

        /// <summary>按用户主键取姓名, 没有时为 ""</summary>
        string GetUserName(string userId);

        /// <summary>保存用户的人脸 ID 和照片地址</summary>
        bool UpdateUserFace(string faceid, string faceImg, string userId);

        /// <summary>全部部门 (Base_Organization, 含 ParentId)</summary>
        DataTable GetOrganizeList();

        /// <summary>全部工作组 (Base_UserGroup, 含 ParentId)</summary>
        DataTable InitUserGroupList();

        /// <summary>用户所属部门: Organization_ID, Organization_Name</summary>
        DataTable InitStaffOrganize(string userId);

        /// <summary>用户所属 (仍存在的) 部门的名称: Organization_Name</summary>
        DataTable InitStaffOrganizeName(string userId);

        /// <summary>用户所属工作组: UserGroup_ID, UserGroup_Name</summary>
        DataTable InitUserInfoUserGroup(string userId);

        /// <summary>用户所属角色: Roles_ID, Roles_Name</summary>
        DataTable InitUserRole(string userId);

        /// <summary>用户 (按账号) 已购课程分类的科目: Kemu_Name</summary>
        DataTable InitUserKemu(string account);
    }

    /// <summary>
    /// 同 RM_UserInfo_IDAO (部分页面用的名字)
    /// </summary>
    public interface IRM_UserInfo_IDAO : RM_UserInfo_IDAO
    {
    }
}
