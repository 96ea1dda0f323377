/*
 * Renders the QZ page from an HTML template named after the requested page, substitutes the
 * session user's id for the "userid" tag, writes the result and ends the response. For a request
 * to myshare.aspx the last URL segment becomes "myshare.htm", read from /Template/<Template
 * setting>/QZ/. Replace swaps every "aspx" in that segment for "htm".
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall.QZ
{
    public partial class myshare : System.Web.UI.Page
    {
        public string userid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            userid = RequestSession.GetSessionUser().UserId.ToString();
            Templates tempates = new Templates();
            string Template = ConfigHelper.GetAppSettings("Template");       //模版路径;模板标签替换  
            StringBuilder strhtml = new StringBuilder();
            strhtml.Append(tempates.HtmlCommon(Server.MapPath("/Template/" + Template + "/QZ/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));//读取HTML模板代码
            tempates.Add("userid", userid);//模板标签替换
            string str = tempates.TemplateOver(strhtml.ToString());
            Response.Write(str);
            Response.End();
        }
    }
}
