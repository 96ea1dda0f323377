/*
 * Answers a student-centre access check with a bare 0 or 1 in the response body, for the session
 * user read when the handler instance is created. The AccessToStudent app setting picks the rule:
 * 1 runs AccessApend against the user's appended property rows, 2 runs AccessUserStr against
 * Base_UserInfo columns, 3 needs both to pass, and any other value writes 0. Both checks take
 * their lists from comma-separated app settings and query the database for the current user's ID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Data;
using System.Text;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Mall_AccessToStudentInformAtion 的摘要说明
    /// </summary>
    public class Mall_AccessToStudentInformAtion : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Read once, when the instance is constructed; since IsReusable returns false, each
        /// request gets a fresh instance and so that request's session user.
        /// </summary>
        SessionUser user = RequestSession.GetSessionUser();
        public void ProcessRequest(HttpContext context)
        {//学员中心访问控制
            // With no session user nothing is written, so the caller receives an empty body rather
            // than 0 or 1.
            if (user != null)
            {
                string AccessStudentType = ConfigHelper.GetAppSettings("AccessToStudent");
                switch (AccessStudentType)
                {
                    // A passing check writes 0 and a failing one writes 1; every case below keeps
                    // this convention.
                    case "1":
                        if (AccessApend())//验证附属属性
                            context.Response.Write(0);
                        else
                            context.Response.Write(1);
                        break;
                    case "2"://验证个人信息
                        if (AccessUserStr())
                            context.Response.Write(0);
                        else
                            context.Response.Write(1);
                        break;
                    // Writes 0 only when both checks pass; AccessApend is not queried when
                    // AccessUserStr already fails.
                    case "3":
                        bool flag;
                        if (AccessUserStr())
                            flag = !AccessApend();
                        else
                            flag = true;
                        if (flag)
                            context.Response.Write(1);
                        else
                            context.Response.Write(0);
                        break;
                    // An unknown or missing setting lands here and writes 0, the passing value.
                    default:
                        context.Response.Write(0);
                        break;
                }
            }
            // Ends the response on every path, including the no-user path.
            context.Response.End();
        }

        /// <summary>
        /// Counts every user row whose Property_Control_ID matches any ID listed in AccessAppendStr
        /// and returns true when that total equals the number of listed IDs. With setting "A,B" and
        /// rows for A and B, n is 2 and the result is true; with only a row for A, n is 1 and the
        /// result is false. An empty setting or an empty or missing table returns false.
        /// </summary>
        private bool AccessApend()
        {
            #region
            string userid = user.UserId.ToString();
            string userAppendStr = ConfigHelper.GetAppSettings("AccessAppendStr");
            if (!string.IsNullOrEmpty(userAppendStr))
            {
                string[] tableStr = userAppendStr.Split(',');
                StringBuilder Appendsb = new StringBuilder();
                // The user ID has single quotes doubled before it is spliced into the SQL text.
                Appendsb.Append("select * from Base_AppendPropertyInstance where PropertyInstance_Key='" + userid.Replace("'", "''") + "'");
                DataTable AppendTable = GARMEREL.Busines.DataFactory.SqlDataBase().GetDataTableBySQL(Appendsb, "", "", 300);
                int n = 0;
                if (AppendTable != null && AppendTable.Rows.Count > 0)
                {
                    for (int j = 0; j < tableStr.Count(); j++)
                    {
                        foreach (DataRow row in AppendTable.Rows)
                        {
                            if (row["Property_Control_ID"] + "" == tableStr[j])
                            {
                                n++;
                            }
                        }
                    }
                }
                if (n == tableStr.Count())
                {
                    return true;
                }
            }
            return false;
            #endregion
        }
        /// <summary>
        /// Returns true only when the user's Base_UserInfo row exists and every column named in
        /// AccessUserStr holds a non-empty value; a DBNull joined with an empty string becomes ""
        /// and so counts as empty. The setting text is spliced in as the select list, so each entry
        /// must be a valid column name.
        /// </summary>
        private bool AccessUserStr()
        {
            #region
            string userid = user.UserId.ToString();
            string userStr = ConfigHelper.GetAppSettings("AccessUserStr");
            string[] tableStr = userStr.Split(',');
            if (!string.IsNullOrEmpty(userStr))
            {
                StringBuilder Appendsb = new StringBuilder();
                Appendsb.Append("select " + userStr + " from Base_UserInfo where User_ID='" + userid.Replace("'", "''") + "'");
                DataTable AppendTable = GARMEREL.Busines.DataFactory.SqlDataBase().GetDataTableBySQL(Appendsb, "", "", 300);
                if (AppendTable != null && AppendTable.Rows.Count > 0)
                {
                    for (int j = 0; j < tableStr.Count(); j++)
                    {
                        if (string.IsNullOrEmpty(AppendTable.Rows[0][tableStr[j]] + string.Empty))
                            return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
            #endregion
        }
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
