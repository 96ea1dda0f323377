/*
 * Page class with an empty load handler, so unlike ClassResult it adds no server-side behaviour
 * and derives directly from System.Web.UI.Page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using System.Data.SqlClient;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Tool
{
    public class QueryResult : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
