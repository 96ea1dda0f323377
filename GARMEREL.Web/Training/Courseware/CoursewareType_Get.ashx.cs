/*
 * Returns the whole courseware type table as XML in a plain-text response. No request input is
 * read, so every call yields the full table.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Training.Courseware
{
    public class CoursewareType_Get : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            ADOTKS_CoursewareType dal = new ADOTKS_CoursewareType();
            DataTable dt = dal.GetAllTable();
            string result = DataTableHelper.DataTableToXML(dt);
            context.Response.Write(result.ToString());
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request
                // instead of reusing one.
                return false;
            }
        }
    }
}
