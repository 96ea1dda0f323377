/*
 * A page whose load handler is empty, so it runs no code of its own on load.
 */
using System;
using System.Web.UI;

namespace GARMEREL.Web.Training.Credit
{
    public partial class Credit_Manager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
