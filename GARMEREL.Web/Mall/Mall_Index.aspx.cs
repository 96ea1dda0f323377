/*
 * Serves a mall page by rendering the template file that shares the requested page's name, with
 * "aspx" in the last URL segment replaced by "htm", from the folder named by the Template app
 * setting. GetHTML registers DistributedUrl and, for a signed-in user, userid with the Templates
 * object before TemplateOver produces the final text, which is also written to /Home.html on every
 * call.
 */
using System;
using System.IO;
using System.Web.UI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.Model;
using RM.Common.DotNetConfig;
using System.Text;
using CalroTra.Dal;

namespace GARMEREL.Web.Mall
{
    public class Mall_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request ending in Mall_Index.aspx reads Mall_Index.htm; Response.End stops any
            // further page output.
            Response.Write(GetHTML(Request.Url.ToString(), Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")));
            Response.End();
        }

        public string GetHTML(string url, string moban)
        {
            
            Templates template = new Templates();
            string tag = ConfigHelper.GetAppSettings("Template");
            StringBuilder html = new StringBuilder();
            html.Append(template.HtmlCommon(Server.MapPath(@"/Template/" + tag + "/" + moban), ""));

            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            template.Add("DistributedUrl", DistributedUrl);
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                template.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());
            }


            string onhtml = template.TemplateOver(html.ToString());

            RM.Common.DotNetFile.DirFileHelper.CreateFile("/Home.html", onhtml);
            return onhtml;
        }

        /// <summary>
        /// 创建HTML
        /// </summary>
        public static string CreateHtml(string myhtml, string Head, string headUrll)
        {
            // Returns the file's path only when /Resources/htm/{Head}/{headUrll}.html already
            // exists; otherwise it creates the folder, writes myhtml there unless it is empty, and
            // returns "", so callers get a path from the second call onward.
            string url = "/Resources/htm/" + Head;
            url = System.Web.HttpContext.Current.Server.MapPath(url);
            if (!RM.Common.DotNetFile.DirFileHelper.IsExistDirectory(url))
            {
                RM.Common.DotNetFile.DirFileHelper.CreateDirectory(url);
            }
            if (!RM.Common.DotNetFile.DirFileHelper.IsExistFile(url + "\\" + headUrll + ".html"))
            {
                if (string.IsNullOrEmpty(myhtml))
                {
                    return "";
                }

                RM.Common.DotNetFile.DirFileHelper.CreateFile("/Resources/htm/" + Head + "/" + headUrll + ".html", myhtml);
                return "";
            }
            return "/Resources/htm/" + Head + "/" + headUrll + ".html";
        }
    }
}
