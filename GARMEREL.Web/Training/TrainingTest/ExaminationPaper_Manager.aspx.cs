/*
 * Code-behind for an exam paper page built on PageBase; its load handler is empty, so this class
 * adds no server-side logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.TrainingTest
{
    public class ExaminationPaper_Manager : App_Code.PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
