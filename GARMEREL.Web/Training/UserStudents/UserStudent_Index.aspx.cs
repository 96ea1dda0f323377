/*
 * Page code-behind with an empty load handler, so requests get only the default page processing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GARMEREL.Web.Training.UserStudents
{
    public partial class UserStudent_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
