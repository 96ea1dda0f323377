/*
 * Renders the "my exam" page: it loads the matching template, then fetches page "page" (default 1)
 * of exam records, 15 per page, for one account id. The table is handed to the template engine
 * before output.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
using System.Data.SqlClient;
using System.Text;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Mall
{
    public class Mall_MyExam : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string czType = "";//操作类型
            Templates t = new Templates();
            string template = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmlBuilder = new StringBuilder();
            htmlBuilder.Append(t.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
            int rows = 0;

            // The account id is a constant, so the query does not depend on who is signed in.
            string userId = "48f3889c-af8d-401f-ada2-c383031af92d";
            ADOTKS_ExaminationPaper adoperson = new ADOTKS_ExaminationPaper();
            DataTable dateTemp = adoperson.GetAccoutByExam(userId, page, 15, ref rows);
            // Registered under the name "data"; the template builder itself is not changed, and
            // TemplateOver produces the output.
            t.Add("data", dateTemp);
         

            Response.Write(t.TemplateOver(htmlBuilder.ToString()));
            Response.End();
        }
    }
}
