/*
 * Copies the key request value (query string, form, cookie or server variable) into the public key
 * field on every load; the field is null when the value is absent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.Mall.Eval
{
    public class EvalUation_Form : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTextArea Evaluation_Content;

        public string key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
        }
    }
}
