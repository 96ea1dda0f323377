/*
 * Checks an account and password and, on success, stores a SessionUser in the login session, then
 * returns a status code string. The main user table is tried first. Only when it returns no row is
 * the open-platform user query tried, and a failed login is logged only after both miss.
 */
using System;
using System.Data;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Frame
{
    /// <summary>
    /// 登录接口 (SSO 进入 MainPet.aspx、T1 学生登录用): 验证账号密码并写入登录会话。
    /// 返回值与 MallLogin.ashx 相同: "3" 登录成功, "2" 账号未启用, "4" 账号或密码错误, "5" 查询失败
    /// </summary>
    public class Frame
    {
        public string GetLogin(string account, string pwd)
        {
            // Null inputs become empty strings and surrounding spaces are dropped, so " abc " logs
            // in as "abc".
            account = (account ?? "").Trim();
            pwd = (pwd ?? "").Trim();
            RM_UserInfo_Dal dal = new RM_UserInfo_Dal();
            DataTable dt = dal.UserLogin(account, pwd);
            // A null table means the query itself failed, which differs from an empty table
            // meaning no match. No login log entry is written in this case.
            if (dt == null) return "5";
            string ip = RequestHelper.GetIP();
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                // A matched row whose DeleteMark is not "1" is a disabled account. It is logged
                // with status 2 and refused without creating a session.
                if (dr["DeleteMark"].ToString() != "1")
                {
                    dal.SysLoginLog(account, "2", ip);
                    return "2";
                }
                dal.SysLoginLog(account, "1", ip);
                SessionUser user = new SessionUser();
                user.UserId = dr["User_ID"].ToString();
                user.UserAccount = dr["User_Account"].ToString();
                user.UserName = dr["User_Name"].ToString() + "(" + dr["User_Account"].ToString() + ")";
                user.UserPwd = dr["User_Pwd"].ToString();
                user.RoleType = dr["User_RoleType"].ToString();
                user.Open = "";
                RequestSession.AddSessionUser(user);
                return "3";
            }
            //开放平台用户
            DataTable opendt = new OpenUser_Dal().OpenUserLogin(account, pwd);
            // An open-platform login writes no login log entry, and its Open field carries the
            // group column instead of "".
            if (opendt != null && opendt.Rows.Count > 0)
            {
                DataRow dr = opendt.Rows[0];
                SessionUser user = new SessionUser();
                user.UserId = dr["人员编号"].ToString();
                user.UserAccount = dr["登录账号"].ToString();
                user.UserName = dr["人员姓名"].ToString() + "(" + dr["登录账号"].ToString() + ")";
                user.UserPwd = dr["登录密码"].ToString();
                user.Open = dr["分组"].ToString();
                RequestSession.AddSessionUser(user);
                return "3";
            }
            dal.SysLoginLog(account, "0", ip);
            return "4";
        }
    }
}
