/*
 * Saves an uploaded video and replies with its public path. The file comes from the "file" form
 * field, or from "Filedata" if that one is absent. Some extensions are rejected with "4". The file
 * is stored under /Resources/movie/ using the name returned by PinyinHelper with spaces removed,
 * or a timestamp name when that one is taken. Replies are "4" for a missing or rejected file, "3"
 * when the folder cannot be created, and otherwise the URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.SessionState;
using RM.Common.DotNetCode;
namespace GARMEREL.Web.Training.Courseware
{
    public class Courseware_movieAdd : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            HttpPostedFile file2 = System.Web.HttpContext.Current.Request.Files["file"];
            if (file2 == null)
            {
                file2 = context.Request.Files["Filedata"];
            }
           

            if (file2 != null)
            {
                
                // TrimEnd strips trailing dots and spaces, so "clip.mp4. " becomes "clip.mp4"; the
                // extension below is read from this cleaned name.
                string fileName = System.IO.Path.GetFileName(file2.FileName).TrimEnd('.', ' ');
                string post_file_name = System.IO.Path.GetExtension(fileName).ToLower();
                // IndexOf("asp") > 0 matches only when "asp" appears after the first character, so
                // ".aspx" (index 1) is rejected as well as anything IsBlockedExtension flags.
                if (post_file_name.IndexOf("asp") > 0 || GARMEREL.Web.Live.FileHandler.IsBlockedExtension(post_file_name))
                {
                    context.Response.Write("4");
                    context.Response.End();
                }
                string pathToHap = System.Web.HttpContext.Current.Server.MapPath("/Resources/movie/");
                if (!System.IO.Directory.Exists(pathToHap))
                {
                    try { System.IO.Directory.CreateDirectory(pathToHap); }
                    catch (Exception) { context.Response.Write("3"); context.Response.End(); }
                }
                // The converted name becomes the stored file name, so the existence check and the
                // saved file use the same string.
                string pyname = new PinyinHelper().Pinyin(fileName).Replace(" ", "");
                if (System.IO.File.Exists(pathToHap + pyname))
                {
                    // On a collision the name becomes 14 date-time digits, an underscore, four
                    // fraction-of-second digits and the lowercased extension, e.g. ".mp4".
                    fileName = System.DateTime.Now.ToString("yyyyMMddHHmmss_ffff") + post_file_name;
                }
                else
                {
                    fileName = pyname;
                }

                pathToHap = pathToHap + fileName;

                file2.SaveAs(pathToHap);
                // Replies with a site-relative URL, not the physical path that SaveAs used.
                context.Response.Write("/Resources/movie/" + fileName + "");
                context.Response.End();
            }
            else
            {
                context.Response.Write("4");
                context.Response.End();
            }
        }

        /// <summary>
        /// false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
