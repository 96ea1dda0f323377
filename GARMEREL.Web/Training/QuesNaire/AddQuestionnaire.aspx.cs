/*
 * Code-behind for the add-questionnaire page; its load handler does nothing.
 */
using System;

namespace GARMEREL.Web.Training.QuesNaire
{
    public partial class AddQuestionnaire : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }


    }
}
