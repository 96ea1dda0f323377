/*
 * Renders the template whose name matches this page (.aspx becomes .htm under the configured
 * template folder) through TemplateOver, with no data added, writes it and ends the response.
 */
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Mall
{
    public class Mall_AppDownload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
            Templates html = new Templates();//模板处理类
            string model = ConfigHelper.GetAppSettings("Template");
            #region   //头部以及底部链接
            StringBuilder temp = new StringBuilder();
            // Replace swaps every "aspx" in the segment, not only the extension.
            temp.Append(html.HtmlCommon(Server.MapPath("/Template/" + model + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            //替换公共模板控制器
            #endregion 
            Response.Write(html.TemplateOver(temp.ToString()));
            // Ending here stops the rest of the page lifecycle, so only the template HTML is sent.
            Response.End();
        }
    }
}
