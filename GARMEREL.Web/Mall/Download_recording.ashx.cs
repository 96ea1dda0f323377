/*
 * Serves a file download for the signed-in user and lists that user's past downloads. When status
 * is "1", ProcessRequest first stores a download record and then raises the share's download
 * count. Only after both writes report success does it pass the share's stored path to DownFile,
 * which picks a streaming method from the action parameter; a failed write answers "0". Any other
 * status returns the session user's download records as JSON. Compress reads the same action
 * parameter and zips a mapped file beside the original.
 */
using System;
using System.Collections.Generic;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

using RM.Common.DotNetFile;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using System.Web.Script.Serialization;
using System.Collections;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// IRequiresSessionState lets RequestSession read the signed-in user, and both branches of
    /// ProcessRequest dereference that user.
    /// </summary>
    public class Download_recording : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOTKS_Shares ownerBll = new ADOTKS_Shares();
            ADOTKS_Download_recording adownload = new ADOTKS_Download_recording();
            string ids = context.Request["status"];
            string fileID = context.Request["Shares_SaId"];
            string fileName = context.Request["Shares_FileName"];

            if (ids == "1")
            {
                // Each record gets a fresh id from CommonHelper.GetGuid and a count of 1, while
                // the share id and name come straight from the query string.
                PRINOVIO_Download_recording newdown = new PRINOVIO_Download_recording() { Down_ID = CommonHelper.GetGuid, Down_UserId = RequestSession.GetSessionUser().UserId.ToString(), Down_UserName = RequestSession.GetSessionUser().UserName.ToString(), Down_OtherID = fileID, Down_OtherName = fileName, Deletemark = 1, Down_CreatTime = DateTime.Now, Down_UserCount = 1 };
                if (adownload.Add(newdown) > 0)
                {
                    // The counter update runs only after the insert reports at least one row, so a
                    // failed insert leaves the share's count unchanged.
                    PRINOVIO_Shares ty = ownerBll.GetById(fileID);
                    ty.Shares_SaDownloadCount += 1;
                    if (ownerBll.Update(ty) > 0)
                    {
                        DownFile(context,  ty.Shares_FilePath);
                    }
                    else
                    {
                        context.Response.Write("0");
                    }
                }
                else
                {
                    context.Response.Write("0");
                }
            }
            else
            {
                ADOTKS_Download_recording masg = new ADOTKS_Download_recording();
                // Doubling single quotes keeps the user id from closing the string literal in the
                // filter.
                IList<PRINOVIO_Download_recording> getlist = (IList<PRINOVIO_Download_recording>)masg.GetAll(" and Down_UserId='" + RequestSession.GetSessionUser().UserId.ToString().Replace("'", "''") + "'");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                if (getlist != null)
                {

                    context.Response.Write(serializer.Serialize(getlist));
                }
                else
                {
                    // Writes 1 instead of a JSON array when GetAll returns null.
                    context.Response.Write(1);
                }
            }
            // The response is ended in every branch, including after a file has been streamed.
            context.Response.End();
        }


        public int Compress(HttpContext context)
        {
            string action = context.Request["action"];
            string filepath = context.Request["filepath"].ToString();
            filepath = System.Web.HttpContext.Current.Server.MapPath(filepath);
            // The zip path drops everything after the last dot, so "C:\site\a.doc" becomes
            // "C:\site\a.zip".
            string newfile = filepath.Substring(0, filepath.LastIndexOf('.')) + ".zip";

            if (string.IsNullOrEmpty(filepath))
            {
                return 0;
            }

            try
            {
                if (action == "OrdinaryDown")
                {
                    ZipClass.ZipFile(filepath, newfile);
                }
                else
                {
                    // Other actions use the overload with the extra arguments 6 and 1024 * 1024.
                    // An exception from either call makes the method return 0.
                    ZipClass.ZipFile(filepath, newfile, 6, 1024 * 1024);
                }


            }
            catch
            {
                return 0;
            }
            return 1;
        }

        public int DownFile(HttpContext context, string filep)
        {

            string action = context.Request["action"];
            string filepath = filep;
            if (string.IsNullOrEmpty(filepath))
            {
                return 0;
            }
            try
            {
                // An action outside these three cases writes nothing and still returns 1.
                switch (action)
                {
                    case "OrdinaryDown"://普通下载
                        FileDownHelper.DownLoadold(filepath);
                        break;
                    case "BlockDown"://分块下载
                        FileDownHelper.DownLoad(filepath);
                        break;
                    case "IntelDown"://智能下载
                        // The file name is everything after the last '/', taken before the path is
                        // mapped to disk.
                        string filename = filepath.Substring(filepath.LastIndexOf('/') + 1);
                        filepath = System.Web.HttpContext.Current.Server.MapPath(filepath);
                        int downspeed = 1;
                        try
                        {
                            // DownSpeed is read as a number of megabytes, so a value of 3 gives 3
                            // * 1024 * 1024 = 3145728 for the last argument of ResponseFile. A
                            // missing or non-numeric value falls back to 1.
                            downspeed = Convert.ToInt32(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DownSpeed"));
                        }
                        catch
                        {
                            downspeed = 1;
                        }

                        FileDownHelper.ResponseFile(context.Request, context.Response, filename, filepath, 1024 * 1024 * downspeed);
                        break;
                }
            }
            catch
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns false, so ASP.NET creates a new handler for each request.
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
