/*
 * Code-behind page whose load handler is empty, so the page renders only its markup with no
 * server-side data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Training.ExamImportWord
{
    public class ExamImportWord_Form : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
