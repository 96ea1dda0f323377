/*
 * A page class with only a form field and an empty Page_Load, so all of its output comes from its
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;


namespace GARMEREL.Web.Training.UserStudents
{
    /// <summary>
    /// 生源管理
    /// </summary>
    public class Send_Form : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
