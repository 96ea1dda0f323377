/*
 * Code-behind for a chapter frame page whose Page_Load is empty, so all output comes from the page
 * markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace GARMEREL.Web.Training.Chapter
{
    public partial class Chapter_frame : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
