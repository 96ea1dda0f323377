/*
 * Either saves a signed-in user's evaluation together with a reminder, or returns a filtered,
 * paged list of evaluations as JSON, depending on the "status" request field. For status "1" a
 * settings record fetched by a fixed key decides the stored Deletemark, and the reply is "3", "1"
 * or "0". For status "2" the filter text is checked before the paged query runs. Any other status
 * writes nothing before the response ends.
 */
using System;
using System.Collections.Generic;
using System.Web;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Web.Script.Serialization;
using System.Collections;
using RM.Common.DotNetBean;
using System.Web.SessionState;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// Evaluation 的摘要说明
    /// </summary>
    public class Evaluation : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            PRINOVIO_Evaluation model = new PRINOVIO_Evaluation();
            ADOTKS_Evaluation dal = new ADOTKS_Evaluation();
            string status = context.Request["status"];
            string content = context.Request["Evaluation_Content"];
            string star = context.Request["Evaluation_Star"];
            string id = context.Request["Evaluation_TCID"];
            string name = context.Request["Evaluation_TCName"];
            int TotalCount = 0;
            string sqlwhere = context.Request["sqlwhere"];
            // Convert.ToInt32 turns a missing value into 0 but throws FormatException on
            // non-numeric text, which happens for every request, including status "1".
            int page = Convert.ToInt32(context.Request["PageIndex"]);
            int pagesize = Convert.ToInt32(context.Request["PageSize"]);
            string field = context.Request["orderfile"];
            string order = context.Request["ordertype"];
            // Stays 1 unless the settings record exists and reports Set_IsOpen as 0, in which case
            // the evaluation is stored with 2; a missing record leaves it at 1.
            int de = 1;
            DateTime date = System.DateTime.Now;
            if (status == "1")
            {
                PRINOVIO_LearnToSet learnToSet = new PRINOVIO_LearnToSet();
                ADOTKS_LearnToSet learnToSetDal = new ADOTKS_LearnToSet();
                learnToSet = learnToSetDal.GetByKey("8208995D-D079-CF9E-C1D7-A5E5C3165240");
                if (learnToSet != null)
                {
                    if (learnToSet.Set_IsOpen == 0)
                    {
                        de = 2;
                    }
                }
                model = new PRINOVIO_Evaluation
                {
                    Deletemark = de,
                    Evaluation_Content = content,
                    Evaluation_Date = date,
                    Evaluation_ID = CommonHelper.GetGuid,
                    Evaluation_Star = Convert.ToInt32(star),
                    Evaluation_TCID = id,
                    Evaluation_TCName = name,
                    Evaluation_UserID = RequestSession.GetSessionUser().UserId.ToString(),
                    Evaluation_UserName = RequestSession.GetSessionUser().UserName.ToString()
                };

                // The reminder is added before the evaluation and its result is not checked, so it
                // stays stored even when adding the evaluation fails and "0" is returned.
                ADOTKS_Remind remindDal = new ADOTKS_Remind();
                PRINOVIO_Remind remind = new PRINOVIO_Remind
                {
                    Deletemark = 1,
                    Rem_Context = RequestSession.GetSessionUser().UserName.ToString() + LanguageHelper.GetKey("Evaluation_dnylxpjqnck", ""),
                    Rem_Date = System.DateTime.Now,
                    Rem_GetUserID = id,
                    Rem_ID = CommonHelper.GetGuid,
                    Rem_Status = 0,
                    Rem_ToMemberID = RequestSession.GetSessionUser().UserId.ToString(),
                    Rem_Type = 2
                };
                remindDal.Add(remind);

                // A positive count means the row was stored; "3" tells the caller it was saved
                // with mark 2, "1" that it was saved with mark 1.
                if (dal.Add(model) > 0)
                {
                    if (de == 2)
                    {
                        context.Response.Write("3");
                    }
                    else
                    {
                        context.Response.Write("1");
                    }

                }
                else
                {
                    context.Response.Write("0");
                }
            }
            else if (status == "2")
            {
                // A filter that fails the check gets status 400 and an empty body, and the early
                // return skips Response.End.
                if (!RM.Common.DotNetData.StringStatic.IsPlainWhere(sqlwhere))
                {
                    context.Response.StatusCode = 400;
                    return;
                }
                IList<PRINOVIO_Evaluation> evaluation = dal.GetAll(sqlwhere, field, order, page, pagesize, ref TotalCount);
                if (evaluation != null)
                {
                    JavaScriptSerializer js = new JavaScriptSerializer();
                    // The list is serialized to a string first and then wrapped, so the outer JSON
                    // carries the evaluations as a quoted string next to the total count.
                    RecordToJson<int, string> recordJson = new RecordToJson<int, string>(TotalCount, js.Serialize(evaluation));
                    context.Response.Write(js.Serialize(recordJson));
                }
                else
                {
                    context.Response.Write("0");
                }
            }
            context.Response.End();
        }

        /// <summary>
        /// Returning false makes ASP.NET create a fresh handler instance for each request.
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
