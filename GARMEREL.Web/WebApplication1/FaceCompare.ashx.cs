/*
 * Compares two faces through the face service configured by the FACE_Key and FACE_Secret app
 * settings. It answers in plain text with a status code and the confidence.
 */
using System.Web;
using System.Web.SessionState;

using GARMEREL.Busines.DAL;
using FaceppSDK;
using RM.Common.DotNetConfig;
namespace WebApplication1
{
    /// <summary>
    /// FaceCompare 的摘要说明
    /// </summary>
    public class FaceCompare : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// The client is created per handler instance; since IsReusable is false, that means one
        /// client per request.
        /// </summary>
        public FaceService fs = new FaceService(ConfigHelper.GetAppSettings("FACE_Key"), ConfigHelper.GetAppSettings("FACE_Secret"));
        public void ProcessRequest(HttpContext context)
        {
            // Unless both f1 and f2 are present, nothing is written.
            if (context.Request.QueryString["f1"] != null && context.Request.QueryString["f2"] != null)
            {
                string face1 = context.Request.QueryString["f1"].ToString();
                
                string mark =context.Request.QueryString["f2"].ToString();
              
                context.Response.ContentType = "text/plain";
		      
             
                // f2 is passed as the first argument and f1 as the second.
                VerifyResult result = fs.Recognition_VerifyById(mark, face1);
             
                // Replies 1 plus the confidence for the same person and 2 plus the confidence
                // otherwise. When no result comes back, it replies 3 with an error text.
                if (result != null)
                {
                
                    if (result.is_same_person)
                    {
                        context.Response.Write("1,"+result.confidence);
                    }
                    else
                    {                      
                            context.Response.Write("2,"+result.confidence);                    
                    }
                }
                else
                {
                    context.Response.Write("3," + "系统错误！");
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
