/*
 * Handles AJAX calls chosen by the action parameter and writes a plain-text result. The actions
 * are ending the session, soft or hard deletion of rows by primary key, and existence checks.
 * Before the switch, every campaign-people row whose Campaign_Id matches pkVal is loaded. For
 * Delete or Virtualdelete those rows are hard-deleted first, so the campaign's links are removed
 * before the campaign itself. Session access is required because Cut abandons the session.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
namespace GARMEREL.Web.Ajax
{
    /// <summary>
    /// Ajax 的摘要说明
    /// </summary>
    public class Campaign_Del : System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            // The reply is marked as plain text, already expired and not cacheable, so each AJAX
            // call reaches the server instead of a cached answer.
            context.Response.ContentType = "text/plain";
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";

            string action = context.Request["action"];
            string module_ = context.Request["module"];//模块
            string tableName = context.Request["tableName"];//表名
            string pkName = context.Request["pkName"];//主键名
            string pkVal = context.Request["pkVal"];//主键值

            string clName = context.Request["clName"];
            int ret = -1;
            string count = "";
            ADOTKS_CampaignPeople adoperson = new ADOTKS_CampaignPeople();
            // This lookup runs for every action, including Cut and IsExist; quotes in pkVal are
            // doubled by SqlEscape before being embedded in the filter.
            System.Collections.IList list1 = adoperson.GetAll("and Campaign_Id='" + SqlEscape(pkVal) + "'");
            GARMEREL.Busines.IDAO.RM_System_IDAO idal = new RM_System_Dal();

            //先删除关联关系
            if ((action == "Delete" || action == "Virtualdelete") && list1.Count > 0)
            {
                PRINOVIO_CampaignPeople people = new PRINOVIO_CampaignPeople();
                for (int i = 0; i < list1.Count; i++)
                {
                    people = (PRINOVIO_CampaignPeople)list1[i];
                    // Builds a comma-separated id list that ends in a comma, e.g. ids A and B give
                    // "A,B,".
                    count = count + people.CampaignPeople_Id.Trim() + ",";
                }

                // This ret is overwritten by the main action below, so the reply reports only that
                // action's result.
                ret = idal.DeleteData_Base("PRINOVIO_CampaignPeople", "CampaignPeople_Id", count.Trim().Split(','));
            }

            switch (action)
            {
                //注销登录
                case "Cut":
                    // Abandon ends the session once the request finishes, while Clear empties its
                    // items at once; the client receives 1 and End stops the rest of the response.
                    context.Session.Abandon();
                    context.Session.Clear();
                    context.Response.Write(1);
                    context.Response.End();
                    break;
                //虚拟删除
                case "Virtualdelete":
                    // pkVal may hold several comma-separated keys and is trimmed before splitting;
                    // the module name is passed through to the soft delete.
                    ret = idal.Virtualdelete(module_.Trim(), tableName.Trim(), pkName.Trim(), pkVal.Trim().Split(','));
                    context.Response.Write(ret.ToString());
                    break;
                //真实删除
                case "Delete":                 
                    //直接删除
                    ret = idal.DeleteData_Base(tableName.Trim(), pkName.Trim(), pkVal.Split(','));
                    context.Response.Write(ret.ToString());
                    break;
                //是否存在
                case "IsExist":
                    if (!string.IsNullOrEmpty(clName))//返回具体字段是否存在
                    {
                        // With clName given, the matching column values come back as a list and
                        // each is written followed by a comma, e.g. a and b become "a,b,"; a null
                        // or empty list writes an empty body.
                        System.Collections.Generic.IList<string> list = DataFactory.SqlDataBase().IsExist(tableName.Trim(), pkName.Trim(), pkVal.Trim(), clName);
                        StringBuilder sb = new StringBuilder();
                        if (list != null && list.Count > 0)
                        {
                            foreach (string li in list) sb.AppendFormat(li + ",");
                        }
                        context.Response.Write(sb.ToString());
                        context.Response.End();//从客户端字段是否存在
                    }
                    else //返回是否存在
                    {
                        // Without clName, the integer returned by IsExist is written as text.
                        ret = DataFactory.SqlDataBase().IsExist(tableName.Trim(), pkName.Trim(), pkVal.Trim());
                        context.Response.Write(ret.ToString());
                    }
                    break;

            }



        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so that it's becomes it''s inside a quoted SQL literal;
            // null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
