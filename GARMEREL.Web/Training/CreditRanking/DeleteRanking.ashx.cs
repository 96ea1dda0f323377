/*
 * HTTP handler that deletes an ADOTKS_Param record by the "key" request value for a logged-in
 * user. It writes "1" when Delete reports a positive count and "2" otherwise. A request without a
 * session user gets status 401 and no body.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace GARMEREL.Web.Training.CreditRanking
{
public class DeleteRanking: System.Web.IHttpHandler, System.Web.SessionState.IRequiresSessionState
{

    public void ProcessRequest(HttpContext context)
    {
        if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
        {
            context.Response.StatusCode = 401;
            return;
        }
        string sKey = context.Request["key"];
        CalroTra.Dal.ADOTKS_Param s_bll = new CalroTra.Dal.ADOTKS_Param();

        if (s_bll.Delete(sKey) > 0)
            context.Response.Write("1");
        else
            context.Response.Write("2");
    }
    public bool IsReusable
    {
        get
        {
            // Returning false makes ASP.NET use a new handler instance for each request.
            return false;
        }
    }




}
}
