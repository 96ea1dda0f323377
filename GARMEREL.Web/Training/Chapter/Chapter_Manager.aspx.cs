/*
 * Code-behind for a chapter management page. Page_Load is empty, so the page renders only its
 * markup and does no server-side work here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Chapter
{
    public partial class Chapter_Manager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
