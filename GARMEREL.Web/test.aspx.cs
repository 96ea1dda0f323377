/*
 * Page whose click handler starts a fixed executable path with Process; the program runs on the
 * web server machine under the site's account, not in the visitor's browser.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Diagnostics;

namespace GARMEREL.Web
{
    public partial class test : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void click(object sender, EventArgs e)
        {
            Process p = new Process();
       
            //设置要启动的应用程序
            p.StartInfo.FileName = "H:\\winform\\WindowsFormsApplication1.exe";
            //启动
            p.Start();
        }
    }
}
