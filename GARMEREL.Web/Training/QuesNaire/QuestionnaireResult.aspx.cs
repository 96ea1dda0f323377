/*
 * Code-behind for the questionnaire result page; loading it runs no server-side logic.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class QuestionnaireResult : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
