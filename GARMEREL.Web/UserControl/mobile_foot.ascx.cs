/*
 * Highlights the footer tab that matches the current page by giving it the cor3 font class. For
 * the first three tabs it also swaps the _h image for the _l one.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARMEREL.Web.UserControl
{
    public partial class mobile_foot : System.Web.UI.UserControl
    {
       public  string  img_url1 = "/Themes/Images/mobile/kecheng_h.png";
       public  string  img_url2 = "/Themes/Images/mobile/renwu_h.png";
       public  string  img_url3 = "/Themes/Images/mobile/tiku_h.png";
       public  string  img_url4 = "/Themes/Images/mobile/geren_h.png";

       public string fontClass1 = "";
       public string fontClass2 = "";
       public string fontClass3 = "";
       public string fontClass4 = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The URL is lowercased so page names match in any case. The whole URL, including the
            // query string, is searched, and the first matching branch wins.
            string url = HttpContext.Current.Request.Url.ToString().ToLower();

            if (url.Contains("learn_listmoblie.aspx"))
            {
                fontClass1 = "cor3";
                img_url1 = "/Themes/Images/mobile/kecheng_l.png";
            }
            else if (url.Contains("course_center.aspx") || url.Contains("exam_task.aspx") || url.Contains("learnmobile.aspx") || url.Contains("learnmoblie.aspx"))
            {
                fontClass2 = "cor3";
                img_url2 = "/Themes/Images/mobile/renwu_l.png";
            }
            else if (url.Contains("frame.aspx") || url.Contains("resultexam_mobile.aspx"))
            {
                fontClass3 = "cor3";
                img_url3 = "/Themes/Images/mobile/tiku_l.png";
            }
            else if (url.Contains("stuinfo_mobile.aspx"))
            {
                fontClass4 = "cor3";
                // The fourth tab's image stays the same _h file, so only its font class changes.
                img_url4 = "/Themes/Images/mobile/geren_h.png";
            } 
           
            
        }
    }
}
