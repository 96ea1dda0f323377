using System;
using System.Web;
using RM.Common.DotNetConfig;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 登录页: 按当前模板输出登录页面 (/Login.aspx 用 Slogin.htm)
    /// </summary>
    public class Slogin
    {
        public string GetHTML(string url, string moban)
        {
            Templates t1 = new Templates();
            string Moban = ConfigHelper.GetAppSettings("Template");
            string html = t1.HtmlCommon(HttpContext.Current.Server.MapPath("/Template/" + Moban + "/" + moban));
            return t1.TemplateOver(html);
        }
    }
}
