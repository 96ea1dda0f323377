/*
 * Handles two kinds of request under session state. With action "sh", it updates a review upload
 * record. Otherwise, it saves a posted file into the site's /Resources/Review/ folder and replies
 * with the file's web path. The stored name is the upload's name passed through PinyinHelper with
 * spaces removed.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.IO;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;  //调用语言方法

namespace GARMEREL.Web.Training.Review
{
    public class StuReview_Add : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string action = context.Request["action"];
            // Only a manager session may use the "sh" action. Others get status 401 and an empty
            // body. For a manager, the DAL's result for the "key" value is written as the
            // response.
            if (action == "sh")
            {
                if (!RM.Common.DotNetBean.RequestSession.IsManager())
                {
                    context.Response.StatusCode = 401;
                    return;
                }
                string rukid = context.Request["key"];
                ADOTKS_Review_Upload dal = new ADOTKS_Review_Upload();
                context.Response.Write(dal.UpdateDeletemark(rukid));
                // Response.End stops the request here, so the upload branch below never runs after
                // "sh".
                context.Response.End();
            }
            // The file is looked up under "file" first, then under "Filedata". If neither is
            // present, nothing is written.
            HttpPostedFile file = System.Web.HttpContext.Current.Request.Files["file"];
            if (file == null) { file = context.Request.Files["Filedata"]; }
            if (file != null)
            {
                string oldname = file.FileName;
                string extension = Path.GetExtension(oldname).ToLower();
                string path = System.Web.HttpContext.Current.Server.MapPath("/Resources/Review/");
                if (!System.IO.Directory.Exists(path))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(path);  //创建文件夹的方法 
                    }
                    catch (Exception)
                    {
                        // "3" tells the caller the folder could not be created, and End stops the
                        // request before the save.
                        context.Response.Write("3");
                        context.Response.End();
                    }
                }
                RM.Common.DotNetCode.PinyinHelper py = new RM.Common.DotNetCode.PinyinHelper();
                string pyname = py.Pinyin(oldname).Replace(" ", "");
                // On a name clash, a timestamp name is used and only the extension is kept, such
                // as yyyyMMddHHmmss_ffff.pdf for a ".pdf" upload.
                if (System.IO.File.Exists(path + pyname))
                {
                    oldname = DateTime.Now.ToString("yyyyMMddHHmmss_ffff") + extension;
                }
                else
                {
                    oldname = pyname;
                }
                path = path + oldname;
                file.SaveAs(path);

                // The reply is the site-relative path, not the physical one.
                context.Response.Write("/Resources/Review/" + oldname);
                context.Response.End();

            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
