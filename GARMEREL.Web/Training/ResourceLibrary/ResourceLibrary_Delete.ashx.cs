/*
 * Deletes resource library entries for a manager: it reads a comma-separated list of keys, removes
 * each entry's stored file from disk, then deletes all the matching records in one call and writes
 * that call's result to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System.Linq;

namespace GARMEREL.Web.Training.ResourceLibrary
{
    /// <summary>
    /// ResourceLibrary_Delete 的摘要说明
    /// </summary>
    public class ResourceLibrary_Delete : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // Callers who are not managers get a bare 401, and nothing is deleted.
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            string key = context.Request["key"];
            if (!string.IsNullOrEmpty(key))
            {
                // Each item is "id`label". For example, "a`x.pdf,b`y.doc" builds the id list
                // "'a','b'".
                string[] d = key.Split(',');
                string id = "";
                for (int i = 0; i < d.Count(); i++)
                {
                    if (i + 1 == d.Count())
                    {
                        // Doubling single quotes turns O'x into 'O''x'. The last item gets no
                        // trailing comma.
                        id += "'" + d[i].Split('`')[0].Replace("'", "''") + "'";
                    }
                    else
                    {
                        id += "'" + d[i].Split('`')[0].Replace("'", "''") + "',";
                    }
                    // The file path comes from the stored record for this id, not from the
                    // request.
                    try
                    {
                        //删除库里记下的该资源文件 (不按客户端传来的地址)
                        File.Delete(context.Request.MapPath(new CalroTra.Dal.ADOTKS_ResourceLibrary().GetByKey(d[i].Split('`')[0]).Resource_Url));
                    }
                    catch (Exception)
                    {
                        // The text after the backtick names the item in the log.
                        Logger.WriteLog(d[i].Split('`')[1] + "外部文件或格式不对！");
                    }

                }
                CalroTra.Dal.ADOTKS_ResourceLibrary bll = new CalroTra.Dal.ADOTKS_ResourceLibrary();
                // The records are deleted after every file attempt, whether those attempts failed
                // or not.
                context.Response.Write(bll.DeleteAllByID(id));
            }
        }

        public LogHelper Logger = new LogHelper("fileziyuanku");


        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
