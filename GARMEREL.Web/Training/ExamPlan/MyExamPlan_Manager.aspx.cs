/*
 * Code-behind that only declares the page head and form controls. Page_Load does nothing, so the
 * page does no server-side work of its own.
 */
using System;
using System.Web;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using System.Web.UI;
using System.Web.UI.WebControls;

using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetData;
namespace GARMEREL.Web.Training.ExamPlan
{
    public class MyExamPlan_Manager : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
