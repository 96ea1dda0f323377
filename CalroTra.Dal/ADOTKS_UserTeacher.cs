/*
 * Looks up and updates Base_UserInfo rows with parameterized SQL, replacing any null argument with
 * an empty string before binding.
 */
using System.Text;
using System.Data;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
    public class ADOTKS_UserTeacher
    {
        private IDbHelper idb = new SqlServerHelper("");
        /// <summary>
        /// Returns up to ten users with User_RoleType '2' whose name contains Uname, in no set
        /// order; a null or empty Uname matches every such user whose name is not NULL.
        /// </summary>
        public DataTable GetUserInfo(string Uname)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 10 User_ID,User_Name,User_Remark,User_Photo from Base_UserInfo where User_RoleType='2' and User_Name like '%'+@Uname+'%'");
            SqlParam[] parameters = { new SqlParam("@Uname", Uname ?? "") };
            return idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
        }
        /// <summary>
        /// Returns 1 when at least one row has both this exact account and this exact email,
        /// otherwise 0; a match on only one of the two gives 0.
        /// </summary>
        public int GetUnameAndEmail(string name, string email)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from Base_UserInfo where User_Account=@name and Email=@email");
            SqlParam[] parameters = {
                    new SqlParam("@name", name ?? ""),
                    new SqlParam("@email", email ?? "")
            };
            DataTable list = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            if (list.Rows.Count > 0)
            {
                return 1;
            }
            else return 0;
        }
        /// <summary>
        /// Writes pwd as given to every row matching both account and email and returns the int
        /// from ExecuteBySql; it does not call GetUnameAndEmail, so a caller wanting that check
        /// makes it first.
        /// </summary>
        public int UpdatUserInfoByPwd(string name, string email, string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Base_UserInfo set User_Pwd=@pwd  where User_Account=@name and Email=@email");
            SqlParam[] parameters = {
                    new SqlParam("@pwd", pwd ?? ""),
                    new SqlParam("@name", name ?? ""),
                    new SqlParam("@email", email ?? "")
            };
            return idb.ExecuteBySql(strSql, parameters);
        }
    }
}
