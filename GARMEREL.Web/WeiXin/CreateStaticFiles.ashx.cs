/*
 * Takes a page Key and downloads that page's HTML from its stored URL. It saves the HTML as a
 * UTF-8 file under ~/WeiXin/WeiXinFile/WeiXinPage/ and records the file's http address back on the
 * record. A failed step writes its negative code and stops, and success writes 1.
 */
using System;
using System.Web;
using System.IO;
using System.Text;
using RM.Common.DotNetFile;
using RM.Common.DotNetUI;
using CalroTra.Models;
using CalroTra.Dal;


namespace GARMEREL.Web.WeiXin
{
    /// <summary>
    /// CreateStaticFiles 的摘要说明
    /// </summary>
    public class CreateStaticFiles : IHttpHandler
    {

        /// <summary>
        /// 错误码：-1：获取网页内容失败
        /// -2：未找到微信页面记录
        /// -3：请求参数Key为空
        /// -4：修改静态页面Url失败
        /// -5：创建静态页面存放目录失败
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            string Key = context.Request["Key"];
            // Missing, empty and whitespace-only keys all give -3.
            if (string.IsNullOrEmpty(Key) || string.IsNullOrEmpty(Key.Trim()))
            {
                WriteResult(context, -3);
                return;
            }
            PRINOVIO_WeiXinPage model = ADOTKS_WeiXinPage.GetByKey(Key);
            if (null == model)
            {
                WriteResult(context, -2);
                return;
            }
            //获取网页内容
            string content = WebHtmlHelper.GetWebHtml(model.WeiXinPage_Url);
            if (string.IsNullOrEmpty(content))
            {
                WriteResult(context, -1);
                return;
            }
            if (string.IsNullOrEmpty(model.WeiXinPage_FileName))
                model.WeiXinPage_FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".html";
            string Dir = context.Server.MapPath("~/WeiXin/WeiXinFile/WeiXinPage/");
            if (!Directory.Exists(Dir))
            {
                try
                {
                    Directory.CreateDirectory(Dir);
                }
                catch (Exception)
                {
                    WriteResult(context, -5);
                    return;
                }

            }
            //文件写入本地
            if (DirFileHelper.CreateTxtFile(content, Dir + model.WeiXinPage_FileName, Encoding.UTF8, false) < 0)
            {
                WriteResult(context, -1);
                return;
            }
            // Authority carries the host and any non-default port, while the scheme is fixed to
            // http.
            model.WeiXinPage_StaticUrl = string.Format("http://{0}/WeiXin/WeiXinFile/WeiXinPage/{1}", context.Request.Url.Authority, model.WeiXinPage_FileName);
            //更新静态页面地址
            if (ADOTKS_WeiXinPage.UpdateStaticUrl(model) < 1)
            {
                WriteResult(context, -4);
                return;
            }
            WriteResult(context, 1);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// End stops the response after the code is written, so no other output follows it.
        /// </summary>
        private void WriteResult(HttpContext context, object result)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(result);
            context.Response.End();
        }

    }
}
