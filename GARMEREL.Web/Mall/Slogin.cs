using System;
using System.Web;
using RM.Common.DotNetConfig;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 登录页 /Mall/Slogin.aspx (未登录的学员页面转到这里): 按当前模板输出登录页面 Slogin.htm; /Login.aspx 也用它
    /// </summary>
    public class Slogin : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Write(GetHTML(Request.Url.ToString(), "Slogin.htm"));
            Response.End();
        }

        /// <summary>
        /// The file comes from moban, not from the request URL, so the output is the same whichever
        /// page calls this.
        /// </summary>
        public string GetHTML(string url, string moban)
        {
            Templates t1 = new Templates();
            string Moban = ConfigHelper.GetAppSettings("Template");
            string html = t1.HtmlCommon(HttpContext.Current.Server.MapPath("/Template/" + Moban + "/" + moban));
            return t1.TemplateOver(html);
        }
    }
}
