/*
 * Page code-behind whose Page_Load handler is empty, so loading the page runs no server-side logic
 * of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.TrainingTest
{
    public partial class Question_Manager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
