/*
 * Serves the mobile question bank menu as an HTML fragment. A first request with action customexam
 * gets the tiles from GetCustomExam, any other non-empty action gets an empty response, and
 * without an action the page renders normally. The tiles are three fixed entries calling tikutype
 * 1, 2 and 3, followed by one tile per row of getuserplan calling tikutype 5 with that row's
 * CP_id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common;
using RM.Common.DotNetBean;
using System.Data;
using RM.Common.DotNetCode;
using System.Text;

namespace GARMEREL.Web.Training.tiku
{
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request["action"]))
                {
                    if (Request["action"] == "customexam")
                    {
                        //自定义练习
                        Response.Write(GetCustomExam());
                    }
                    // Ending here keeps the page markup out of the response for every action
                    // value, matched or not.
                    Response.End();
                }                
            }
        }

        private string GetCustomExam()
        {
            StringBuilder result = new StringBuilder();

            ADOTKS_ChapterPlanChap adochap = new ADOTKS_ChapterPlanChap();


            // Prefixed to every plan tile icon, the default one included; the three fixed tiles
            // use site-relative paths.
            string distributedurl = ConfigHelper.GetAppSettings("DistributedUrl");
            result.Append("<a class=\"white\" title=\"" +
                          LanguageHelper.GetKey("ChapterIndex_zjlx") + "\" onclick=\"tikutype(1)\" href=\"#\">" +
                          "<li class=\"background2\">" +
                          "<img src=\"/Themes/Images/mobile/ti_01.png\" height=\"26\" width=\"26\" class=\"mt20\"/><br />" +
                          LanguageHelper.GetKey("ChapterIndex_zjlx") + "</li></a>");
            result.Append("<a class=\"white\" title=\"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_ctlx") + "\" onclick=\"tikutype(2)\" href=\"#\">" +
                          "<li class=\"background2\">" +
                          "<img src=\"/Themes/Images/mobile/ti_02.png\" height=\"26\" width=\"26\" class=\"mt20\"/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_ctlx") + "</li></a>");
            result.Append("<a class=\"white\" title=\"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_znxt") + "\" onclick=\"tikutype(3)\" href=\"#\">" +
                          "<li class=\"background2\">" +
                          "<img src=\"/Themes/Images/mobile/ti_03.png\" height=\"26\" width=\"26\" class=\"mt20\"/><br />" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_znxt") + "</li></a>");

            var list = adochap.getuserplan();
            // With a null table or no rows, only the three fixed tiles are returned.
            if (list != null && list.Rows.Count > 0)
            {
                foreach (DataRow item in list.Rows)
                {
                    string img1 = "/Themes/Images/mobile/ti_04.png";
                    // An empty CP_ico falls back to the default ti_04 icon.
                    if (!string.IsNullOrEmpty(item["CP_ico"].ToString()))
                    {
                        img1 = item["CP_ico"].ToString();
                    }

                    // CP_id sits in a quoted JavaScript string inside an onclick attribute, so it
                    // is first JavaScript-string-encoded and then attribute-encoded. The
                    // description and the name are HTML-encoded for the title attribute and the
                    // label.
                    result.Append("<a class=\"white\" title=\"" + HttpUtility.HtmlEncode(item["CP_Describe"].ToString()) +
                                  "\" onclick=\"tikutype(5,'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(item["CP_id"].ToString())) + "')\" href=\"#\">" +
                                  "<li class=\"background2\">" +
                                  "<img src=\"" + distributedurl + img1 +
                                  "\" height=\"26\" width=\"26\" class=\"mt20\"  /><br /><span>" + HttpUtility.HtmlEncode(item["CP_name"].ToString()) + "</span></li></a>");
                }
            }
            return result.ToString();
        }
    }
}
