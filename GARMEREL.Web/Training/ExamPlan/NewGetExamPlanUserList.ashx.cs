/*
 * Answers exam-plan user queries chosen by the status request value and keeps per-exam lists of
 * user ids in application state shared by all sessions. Requests without a session user get 401.
 * Statuses 0 to 2 load user lists and reach the JSON write at the end. Statuses 3 and 4 add or
 * remove userid in the Application entry keyed by key plus examid. Status 5 returns that list, 6
 * returns one user's results, and 7 writes 1 or 2 by whether the session user is in the list.
 * Response.End stops the request in the branches that call it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.Training.ExamPlan
{
    /// <summary>
    /// NewGetExamPlanUserList 的摘要说明
    /// </summary>
    public class NewGetExamPlanUserList : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOTKS_ExamPlan adoxm = new ADOTKS_ExamPlan();
            ADOBase_UserInfo adouser = new ADOBase_UserInfo();
            ADOTKS_Result adouserex = new ADOTKS_Result();
            JavaScriptSerializer js = new JavaScriptSerializer();
            IList sessulist = new ArrayList();
            if (RequestSession.GetSessionUser() == null)
            {
                context.Response.StatusCode = 401;
                return;
            }
            string status = context.Request["status"];
            string epid = context.Request["key"];
            string examid = context.Request["examid"];
            string userid = context.Request["userid"];
            // Starts as an empty list, not null. Requests that don't end early (an unknown status,
            // or 5 or 7 with no stored list) reach the final block and write [].
            IList<Base_UserInfo> adolist = new List<Base_UserInfo>();
            //进行考试的全部用户
            if (status == "0")
            {
                // If the DAL returns null here, the final block is skipped and the response body
                // stays empty.
                adolist = (IList<Base_UserInfo>)adouser.GetExamPlanUserList(epid);
            }
            //进行考试的一次做完的的用户
            else if (status == "1")
            {
                adolist = (IList<Base_UserInfo>)adouser.GetResultPlanUserList(examid, epid, "1");
            }//进行考试的一次未做完的用户
            else if (status == "2")
            {
                adolist = (IList<Base_UserInfo>)adouser.GetResultPlanUserList(examid, epid, "0");
            }//进行考试的监管用户集合
            else if (status == "3")
            {
                // The entry key is epid followed directly by examid, so key P1 with examid E2 uses
                // the entry P1E2.
                if (context.Application[epid + examid] != null)
                {
                    sessulist = (IList)context.Application[epid + examid];
                    // Add doesn't check for an existing value, so sending status 3 twice for one
                    // user stores the id twice; a single status 4 then removes only the first
                    // copy.
                    sessulist.Add(userid);
                    context.Application[epid + examid] = sessulist;

                }
                else
                {
                    // sessulist is still the fresh ArrayList made at the top, so the first user
                    // starts a new list for this key.
                    sessulist.Add(userid);
                    context.Application[epid + examid] = sessulist;
                }
                context.Response.Write(1);
                context.Response.End();
            }//进行考试的监管用户集合清除
            else if (status == "4")
            {
                if (context.Application[epid + examid] != null)
                {
                    sessulist = (IList)context.Application[epid + examid];
                    // Remove does nothing when userid isn't in the list, and the response is still
                    // 1.
                    sessulist.Remove(userid);
                    context.Application[epid + examid] = sessulist;
                }
                context.Response.Write(1);
                context.Response.End();
            }//进行考试的监管基本列表的填充
            else if (status == "5")
            {
                if (context.Application[epid + examid] != null)
                {
                    sessulist = (IList)context.Application[epid + examid];
                    context.Response.Write(js.Serialize(sessulist));
                    context.Response.End();
                }
            }//进行单个考试的考试列表
            else if (status == "6")
            {
                IList<PRINOVIO_Result> listre = (IList<PRINOVIO_Result>)adouserex.GetResultByUserId(examid, epid, userid);
                context.Response.Write(js.Serialize(listre));
                context.Response.End();
            }//进行考试的监管的验证
            else if (status == "7")
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    if (context.Application[epid + examid] != null)
                    {
                        sessulist = (IList)context.Application[epid + examid];
                        // ArrayList.Contains uses Equals, so a match needs the stored value, which
                        // is the raw userid string from status 3, to equal UserId.
                        if (sessulist.Contains(RequestSession.GetSessionUser().UserId))
                        {
                            context.Response.Write(1);
                        }
                        else
                        {
                            context.Response.Write(2);
                        }
                        context.Response.End();
                    }
                }
            }

            // Serializes whichever list statuses 0 to 2 loaded, or the initial empty list.
            if (adolist != null)
            {
                context.Response.Write(js.Serialize(adolist));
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
