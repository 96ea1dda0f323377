/*
 * Handles face-related AJAX requests, choosing the work by the "action" request value and
 * answering with a short plain-text body. "saveface" stores the face id and image path on the
 * session user and in the user record. "savefacelog" appends a row to the face log table.
 * "getfaceimg" returns image tags for a user's logged faces. Every branch reads the current user
 * from the session, which IRequiresSessionState makes available.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Text;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.Face
{
    public class SaveUserFace : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // A missing action gets "-1", but an unrecognised action falls through all branches
            // and writes an empty response.
            if (context.Request["action"] != null)
            {
                if (context.Request["action"] == "saveface")
                {
                    var faceid = context.Request["f2"].ToString();
                    var faceurl = context.Request["purl"].ToString();
                    var user = RequestSession.GetSessionUser();
                    user.faceid = faceid;
                    user.faceImg = faceurl;
                    // The session copy is updated before, and regardless of, the database result,
                    // so later requests see the new face data even when the response is "0".
                    RequestSession.AddSessionUser(user);//设置登录SessioN
                    var userid = RequestSession.GetSessionUser().UserId.ToString();
                    var rows = new RM_UserInfo_Dal().UpdateUserFace(faceid, faceurl, userid);
                    if (rows)
                    {
                        context.Response.Write("1");
                    }
                    else
                    {
                        context.Response.Write("0");
                    }
                }
                else if (context.Request["action"] == "savefacelog")
                {
                    var faceid = context.Request["f2"].ToString();
                    var faceurl = context.Request["purl"].ToString();
                    var userid = RequestSession.GetSessionUser().UserId.ToString();
                    // Single quotes in each value are doubled so the value stays inside its SQL
                    // string literal; the row key is a fresh GUID and the date comes from the
                    // database clock.
                    StringBuilder strBuild = new StringBuilder("insert into Base_FaceLog(Face_ID,User_ID,faceid,ImgSrc,faceDate) values('" + CommonHelper.GetGuid + "','" + userid.Replace("'", "''") + "','" + faceid.Replace("'", "''") + "','" + faceurl.Replace("'", "''") + "',getdate())");
                    var result = DataFactory.SqlDataBase().ExecuteBySql(strBuild);
                    if (result > 0)
                    {
                        context.Response.Write("1");
                    }
                    else
                    {
                        context.Response.Write("0");
                    }
                }
                else if (context.Request["action"] == "getfaceimg")
                {
                    var result = "";
                    var userid = context.Request["userid"];
                    //学员只看自己的人脸记录
                    var list = RequestSession.GetSessionUser() == null || (!RequestSession.GetSessionUser().IsManager && RequestSession.GetSessionUser().UserId != userid) ? null : new CalroTra.Dal.ADOBase_FaceLog().GetAll(5, userid);
                    if (list != null && list.Count > 0)
                    {
                        foreach (CalroTra.Models.Base_FaceLog user in list)
                        {
                            // Each src is made root-relative by the leading slash, and the log
                            // date serves as both tooltip and alt text.
                            result = result + "<img src=\"/" + HttpUtility.HtmlAttributeEncode(user.ImgSrc) + "\" title=\"" + user.FaceDate + "\" alt=\"" + user.FaceDate + "\" />";
                        }
                    }
                    context.Response.Write(result);
                }
            }
            else
            {
                context.Response.Write("-1");
            }
            
        }

        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
