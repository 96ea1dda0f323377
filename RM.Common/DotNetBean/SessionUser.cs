using System;

namespace RM.Common.DotNetBean
{
    /// <summary>
    /// 登录用户 (保存在 Session 中)
    /// </summary>
    [Serializable]
    public class SessionUser
    {
        /// <summary>用户主键 (Base_UserInfo.User_ID)</summary>
        public string UserId { get; set; }
        /// <summary>登录账号</summary>
        public string UserAccount { get; set; }
        /// <summary>显示名称</summary>
        public string UserName { get; set; }
        /// <summary>登录密码 (库中所存的值)</summary>
        public string UserPwd { get; set; }
        /// <summary>用户编号</summary>
        public string UserCode { get; set; }
        /// <summary>角色类型 (User_RoleType)</summary>
        public string RoleType { get; set; }
        /// <summary>后台管理的角色: 管理员 (1), 教师/部门管理员 (2, 4); 学员等别的角色不是</summary>
        public bool IsManager { get { return IsManagerRole(RoleType); } }
        /// <summary>角色类型是否后台管理的角色 (1, 2, 4)</summary>
        public static bool IsManagerRole(string roleType)
        {
            return roleType == "1" || roleType == "2" || roleType == "4";
        }
        /// <summary>外部单位库标记 (空: 本系统用户)</summary>
        public string Open { get; set; }
        /// <summary>人脸识别编号</summary>
        public string faceid { get; set; }
        /// <summary>人脸照片</summary>
        public string faceImg { get; set; }
    }
}
