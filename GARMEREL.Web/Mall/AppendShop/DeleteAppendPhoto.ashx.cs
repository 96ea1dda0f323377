/*
 * Deletes an appended photo named by the Key request value: non-managers get status 401; otherwise
 * the body is "1" when the delete returns a positive number, and "2" when the key is missing or
 * empty or the delete returns zero or less.
 */
using System.Web;
using CalroTra.Dal;


namespace GARMEREL.Web.Mall.AppendShop
{
    /// <summary>
    /// The session-state marker interface gives this handler access to the session.
    /// </summary>
    public class DeleteAppendPhoto : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            string key = context.Request["Key"];

            if (key != null && key != "")
            {
                if (new ADOBase_AppendPhoto().Delete(key) > 0)
                {
                    context.Response.Write("1");
                }
                else
                {
                    context.Response.Write("2");
                }
            }
            else
            {
                context.Response.Write("2");
            }
            // Ends the response so nothing more is written after the result code.
            context.Response.End();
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
