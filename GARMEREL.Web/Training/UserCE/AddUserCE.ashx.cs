/*
 * For manager sessions only, deletes a user's CE entries for one status, then adds one entry per
 * comma-separated key and writes "1", or "-1" if an add fails.
 */
using System;
using System.Web;

using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;

using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common;
using RM.Common.DotNetEncrypt;
namespace GARMEREL.Web.Training.UserCE
{
    /// <summary>
    /// AddUserCE 的摘要说明
    /// </summary>
    public class AddUserCE : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            // Non-managers get a 401 with no body, and nothing is changed.
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            CalroTra.Dal.ADOTKS_UserRightCE UserRightBLL = new CalroTra.Dal.ADOTKS_UserRightCE();
            string id = context.Request["key"];
            string userkey = context.Request["userkey"];

            string status = context.Request["status"];

            // If userkey or key is missing or empty, nothing changes and the response body stays
            // empty.
            if (userkey != null && userkey != "" && id!=null && id!="")
            {

                

                // Delete runs before the adds, with the same user and status the new rows get; a
                // null status converts to 0, and a non-numeric one throws.
                UserRightBLL.Delete(userkey, Convert.ToInt32(status));
                
                string[] dataId = id.Split(',');
                //增加
                for(int i=0;i<dataId.Length;i++)
                {
                    CalroTra.Models.PRINOVIO_UserRightCE model = new CalroTra.Models.PRINOVIO_UserRightCE();
                    model.URC_ID = CommonHelper.GetGuid;
                    model.Deletemark = 1;
                    model.User_ID = userkey;
                    model.CEId = dataId[i];
                    model.Status = Convert.ToInt32(status);

                    if (UserRightBLL.Add(model) < 0)
                    {
                        context.Response.Write("-1");
                        // Response.End stops the request here, so later keys are not added, and
                        // rows already added stay.
                        context.Response.End();


                    }

                }
                context.Response.Write("1");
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
