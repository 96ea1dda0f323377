/*
 * Plain-text endpoint that answers by action. "GetFTP" and "GetERType" return the TOOL_FTP and
 * ErCsType app settings, and "GetUserID" returns the User_ID for a user_Account. Unknown actions
 * and accounts with no match give an empty body.
 */
using System;
using System.Web;

using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Data;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training
{
    /// <summary>
    /// 接口处理类
    /// </summary>
    public class api : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
      
        /// <summary>
        /// 加载方法
        /// </summary>
        /// <param name="context">上下文</param>
        public void ProcessRequest(HttpContext context)
        {
            // The past expiry date and the no-cache headers keep each answer from being served
            // from a cache.
            context.Response.ContentType = "text/plain";
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            string page_Action = context.Request["action"];
            string user_Account = context.Request["user_Account"];
            string userPwd = context.Request["userPwd"];
            switch (page_Action)
            {

                case "GetFTP":
                    {
                        context.Response.Write(ConfigHelper.GetAppSettings("TOOL_FTP"));
                        break;
                    }
                case "GetERType":
                    {
                        context.Response.Write(ConfigHelper.GetAppSettings("ErCsType"));
                        break;
                    }
                case "GetUserID":
                    {
              
                        System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                        // A null account becomes an empty string, and single quotes are doubled,
                        // so o'neil is queried as 'o''neil'.
                        strSql.Append("Select User_ID from Base_UserInfo where User_Account='" + (user_Account ?? "").Replace("'", "''") + "'");
                        DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, "", "",300);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // Only the first column of the first matching row is written.
                            context.Response.Write(dt.Rows[0][0].ToString());
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// 标记 IHttpHandler 实例是否可以再次使用
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
