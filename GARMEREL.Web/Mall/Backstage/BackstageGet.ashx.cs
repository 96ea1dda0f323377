/*
 * Returns the signed-in user's record as JSON for action "Guser", and redirects to the site root
 * when that record can't be produced. Any other action writes nothing.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Script.Serialization;
using RM.Common.DotNetCode;

using GARMEREL.Busines;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.Mall.Backstage
{
    /// <summary>
    ///BackstageGet 的摘要说明
    /// </summary>
    public class BackstageGet : IHttpHandler, IRequiresSessionState
    {
        JavaScriptSerializer jss = new JavaScriptSerializer();
        public void ProcessRequest(HttpContext context)
        {
            string action = context.Request["action"];
            switch (action)
            {
                case "Guser":
                    string getUser = this.GetUser();
                    if (getUser != "")
                    {
                        context.Response.Write(getUser);
                    }
                    else
                    {
                        context.Response.Redirect("/");
                    }
                    break;
                  
            };
        }
       
       
        /// <summary>
        /// Loads the user by the session user's id and serializes it. Any exception while doing so
        /// yields an empty string, which ProcessRequest treats as the signal to redirect.
        /// </summary>
        public string GetUser()
        {
            ADOBase_UserInfo adoUserinfo = new ADOBase_UserInfo();
            try
            {

               Base_UserInfo  userinfo = adoUserinfo.GetByKey(RequestSession.GetSessionUser().UserId.ToString());
               return jss.Serialize(userinfo);
            }
            catch (System.Exception)
            {
                return "";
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
