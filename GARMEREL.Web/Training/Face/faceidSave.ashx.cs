/*
 * Takes an image file name from the request, resolves it inside the site's Resources/Face folder
 * and asks the FaceService client to detect faces in it. From the first detected face it creates a
 * person, starts verification training for that person and writes the new person id. It writes "0"
 * when no face is found and "-1" when the path leaves the folder or any step throws. It writes
 * nothing when filename is absent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using FaceppSDK;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.Face
{
    public class faceidSave : IHttpHandler
    {
        /// <summary>
        /// Built from the FACE_Key and FACE_Secret app settings. Because IsReusable is false, each
        /// request gets a new handler and so a new client.
        /// </summary>
        public FaceService fs = new FaceService(ConfigHelper.GetAppSettings("FACE_Key"), ConfigHelper.GetAppSettings("FACE_Secret"));
        public void ProcessRequest(HttpContext context)
        {
            if (context.Request["filename"] != null)
            {
                try
                {
                    string facefiles = context.Server.MapPath("~/Resources/Face/");
                    string filename = context.Request["filename"];
                    // GetFullPath collapses ".." segments, so a name such as "../x.jpg" resolves
                    // outside the folder and then fails the prefix test below.
                    string FilePath = System.IO.Path.GetFullPath(facefiles + filename);
                    if (!FilePath.StartsWith(facefiles, StringComparison.OrdinalIgnoreCase))
                    {
                        context.Response.Write("-1");
                        return;
                    }
                    DetectResult dr = fs.Detection_DetectImg(FilePath, "", "", "");
                    if (dr.face.Count > 0)
                    {
                        // Only the first detected face is used, even when the image holds several.
                        PersonBasicInfo pbf = fs.Person_Create("", dr.face[0].face_id, "", "", "");
                        fs.Train_VerifyById(pbf.person_id);
                        context.Response.Write(pbf.person_id);
                    }
                    else
                    {
                        context.Response.Write("0");
                    }
                }
                catch (Exception)
                {
                    context.Response.Write("-1");
                }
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
