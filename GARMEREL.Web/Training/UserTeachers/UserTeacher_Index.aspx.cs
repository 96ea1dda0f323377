/*
 * Code-behind for the teacher index page. Page_Load is empty, so the page renders only its markup
 * with no server-side data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using RM.Common.DotNetJson;

namespace GARMEREL.Web.Training.UserTeachers
{
    public partial class UserTeacher_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
