/*
 * Accepts posts from the logged-in member through one of two actions. "msg" saves a new message,
 * and "pl" saves a comment on the message given in mid, addressed to the user id and name sent in
 * muid and muname. Both record the session user as sender, set Deletemark to 1 and the status to
 * 0, and write "100" when the insert reports at least one row and "102" otherwise. A request
 * without an action gets "103", and an unrecognised action gets an empty body.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Member
{
    /// <summary>
    /// iMessage 的摘要说明
    /// </summary>
    public class iMessage : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// 发布信息管理接口
        /// </summary>
        private readonly ADOTKS_Messige adoMessige = new ADOTKS_Messige();

        /// <summary>
        /// 评论信息管理接口
        /// </summary>
        private readonly ADOTKS_Messige_Send adomsgSend = new ADOTKS_Messige_Send();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string ret = "";
            // Each branch builds a full record and inserts it through its own data-access field.
            // Those readonly fields belong to one handler instance, and IsReusable returning false
            // keeps that instance to a single request.
            if (context.Request["action"] != null)
            {
                if (context.Request["action"] == "msg")
                {
                    // Every new message gets a fresh Guid as its id, type 1, zero collect and good
                    // counts, and a read time equal to its creation time.
                    PRINOVIO_Messige msg = new PRINOVIO_Messige();
                    msg.Messige_ID = Guid.NewGuid().ToString();
                    msg.Messige_Content = context.Request["imsg"];
                    msg.Messige_Type = 1;
                    msg.Messige_Date = System.DateTime.Now;
                    msg.Messige_UserID = RequestSession.GetSessionUser().UserId.ToString();
                    msg.Messige_UserName = RequestSession.GetSessionUser().UserName.ToString();
                    msg.Deletemark = 1;
                    msg.Messige_Status = 0;
                    msg.Messige_CollectCount = 0;
                    msg.Messige_GoodCount = 0;
                    msg.Messige_FileName = "";
                    msg.Messige_FilePoth = "";
                    msg.Messige_Readtime = System.DateTime.Now;
                    if (context.Request["imgstr"] != null)
                    {
                        string imgstr = context.Request["imgstr"];
                        // imgstr carries the file path before the first comma and the file name
                        // after it. For "a/b.jpg,b.jpg" the path becomes "a/b.jpg" and the name
                        // becomes "b.jpg". Anything after a second comma is ignored, and a value
                        // with no comma leaves both fields empty.
                        if (imgstr.Contains(","))
                        {
                            string[] imgs = imgstr.Split(',');
                            msg.Messige_FileName = imgs[1];
                            msg.Messige_FilePoth = imgs[0];
                        }
                    }
                    if (adoMessige.Add(msg) > 0)
                    {
                        ret = "100";
                    }
                    else
                    {
                        ret = "102";
                    }
                }
                else if (context.Request["action"] == "pl")
                {
                    // Comments use their own record type and are stored through adomsgSend, not
                    // through the message data-access object.
                    PRINOVIO_Messige_Send msgs = new PRINOVIO_Messige_Send();
                    msgs.Send_ID = Guid.NewGuid().ToString();
                    // Send_FID links the comment to the message whose id arrives in mid.
                    msgs.Send_FID = context.Request["mid"];
                    msgs.Send_Content = context.Request["pltext"];
                    msgs.Send_Date = System.DateTime.Now;
                    msgs.Send_UserID = RequestSession.GetSessionUser().UserId.ToString();
                    msgs.Send_UserName = RequestSession.GetSessionUser().UserName.ToString();
                    msgs.Send_GetUserID = context.Request["muid"];
                    msgs.Send_GetUserName = context.Request["muname"];
                    msgs.Deletemark = 1;
                    msgs.Send_Status = 0;

                    if (adomsgSend.Add(msgs) > 0)
                    {
                        ret = "100";
                    }
                    else
                    {
                        ret = "102";
                    }
                }

            }
            else
            {
                ret = "103";
            }
            context.Response.Write(ret);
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
