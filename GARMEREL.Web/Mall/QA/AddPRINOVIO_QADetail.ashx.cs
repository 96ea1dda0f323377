/*
 * Saves an answer to a question for the logged-in user and writes a plain-text code. The code is 2
 * without a session user, 0 when the insert fails and 1 on success. It is 4 on success when the
 * setting looked up under "shenheguanli" has Set_IsOpen equal to 0, and in that case the answer is
 * stored with DeleteMark 2 instead of 1.
 */
using System;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetCode;

namespace GARMEREL.Web.Mall.QA
{
    /// <summary>
    /// AddPRINOVIO_QADetail 的摘要说明//回答方法
    /// </summary>
    public class AddPRINOVIO_QADetail : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string qaid = context.Request["qaid"];
            string content = context.Request["content"];
            if (RequestSession.GetSessionUser() != null)
            {
                // If either value is an empty string, no code is written and the client gets an
                // empty body once the response ends.
                if (qaid != "" && content != "")
                {
                    PRINOVIO_QADetail qadeatail = new PRINOVIO_QADetail()
                    {
                        QA_ID = qaid,
                        QADetail_Content = content,
                        QADetail_CrateDate = DateTime.Now,
                        DeleteMark = 1,
                        QADetail_Explain = "",
                        QADetail_UserId = RequestSession.GetSessionUser().UserId.ToString(),
                        QADetail_UserName = RequestSession.GetSessionUser().UserName.ToString(),
                        QADetail_Id = CommonHelper.GetGuid
                    };

                    var adolearntoset = new ADOTKS_LearnToSet();
                    PRINOVIO_LearnToSet learntoset = new PRINOVIO_LearnToSet();
                    learntoset = adolearntoset.GetByKey("shenheguanli");
                    if(learntoset != null)
                    {
                        // A Set_IsOpen of 0 marks the answer with DeleteMark 2 before it is saved;
                        // any other value, or no setting row at all, keeps DeleteMark 1.
                        if (learntoset.Set_IsOpen == 0)
                        {
                            qadeatail.DeleteMark = 2;
                        } 
                    }
                    
                    if (new ADOTKS_QADetail().AddQADetailByQaid(qadeatail) > 0)//添加回答
                    {
                        // The same setting picks the reply: 4 when the answer was saved with
                        // DeleteMark 2, and 1 otherwise.
                        if (learntoset != null)
                        {
                            if (learntoset.Set_IsOpen == 0)
                            {
                                context.Response.Write(4);
                            }
                            else
                            {
                                context.Response.Write(1);
                            }
                        }
                        else
                        {
                            context.Response.Write(1);
                        }
                       
                    }
                    else
                    {
                        context.Response.Write(0);
                    }
                }
            }
            else
            {
                context.Response.Write(2);
            }
            // Ends the response after every branch, so nothing more is appended to the body.
            context.Response.End();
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
