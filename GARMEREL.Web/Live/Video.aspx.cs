/*
 * Reads the rid query value into a public field and the bookname value, URL-encoded, for the page
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;

namespace GARMEREL.Web.Live
{
    public partial class Video : System.Web.UI.Page
    {
        public string rid = "";
        public string bookname = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            rid = Request["rid"];
            bookname = HttpUtility.UrlEncode(Request["bookname"]);

        }
    }
}
