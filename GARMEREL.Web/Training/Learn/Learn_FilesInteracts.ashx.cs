/*
 * Posts and reads comments on a courseware item named by "key", returning JSON with a numeric code
 * and, on success, an HTML fragment. Action "0" stores a comment from "ct" for the session user,
 * hides it with DeleteMark 2 when a fixed settings record has Set_IsOpen 0, and raises the item's
 * interaction count. Any other action returns all stored comments as paragraphs. Codes are 0
 * success, 1 missing key, 2 no comments, 3 no session user, 4 blank comment and 5 failed insert;
 * WriteResult ends the response, so each path stops where it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;

using RM.Common.DotNetConfig;

/// <summary>
/// 课件内容趣次互动
/// </summary>
namespace GARMEREL.Web.Training.Learn
{
    public class Learn_FilesInteracts : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Set at the start of each request so WriteResult can write to it; IsReusable returns
        /// false, so one instance never serves two requests.
        /// </summary>
        HttpContext context;

        public void ProcessRequest(HttpContext context)
        {
            this.context = context;
            string key = context.Request["key"];
            string action = context.Request["action"];//0提交，1读取

            if (string.IsNullOrEmpty(key))
            {
                WriteResult(1);
            }
            else
            {
                ADOTKS_Interacts ado = new ADOTKS_Interacts();

                // Only "0" has a case; every other action, including a missing one, falls through
                // to the read path below.
                switch (action)
                {
                    case "0":
                        string ct = context.Request["ct"];
                        // A comment made only of spaces is rejected like an empty one.
                        if (string.IsNullOrEmpty(ct) || string.IsNullOrEmpty(ct.Trim()))
                        {
                            WriteResult(4);
                            return;
                        }
                        PRINOVIO_Interacts interact = new PRINOVIO_Interacts();
                        if (RequestSession.GetSessionUser() != null)
                        {
                            interact.Shares_AnswerContext = ct;
                            interact.Interacts_AnswerId = RequestSession.GetSessionUser().UserId.ToString();
                            interact.Interacts_AnswerName = RequestSession.GetSessionUser().UserName.ToString();
                        }
                        else
                        {
                            WriteResult(3);
                            return;
                        }

                        interact.Interacts_CsId = key;
                        interact.Interacts_Datetime = DateTime.Now;
                        interact.Interacts_IsRead = 1;
                        interact.DeleteMark = 1;
                        interact.Interacts_ItId = CommonHelper.GetGuid;

                        //------------------------------------------------------------增加判断当前参数表中需不需要显示评论2016/8/22
                        ADOTKS_LearnToSet addLTS = new ADOTKS_LearnToSet();
                        PRINOVIO_LearnToSet getLTS = new PRINOVIO_LearnToSet();
                        // When this settings row exists and has Set_IsOpen 0, the new comment is
                        // stored with DeleteMark 2 instead of 1; a missing row leaves it at 1.
                        getLTS = addLTS.GetByKey("2D3A59D3-DA7C-65F2-2AFA-59E020238CC5");
                        if (getLTS != null)
                        {
                            if (getLTS.Set_IsOpen == 0)
                            {
                                interact.DeleteMark = 2;                
                            }
                        }                     

                        int result = ado.Add(interact);
                        if (result > 0)
                        {
                            // The interaction count is raised only after the insert reports at
                            // least one row.
                            new ADOTKS_Courseware().UpSeeNumber(key, "Courseware_CsInteractCount");
                            // The returned fragment uses the same format as a plain comment on the
                            // read path, with name and text HTML-encoded.
                            WriteResult(0, string.Format("<p class='schart'>{0}：{1}</p>", HttpUtility.HtmlEncode(RequestSession.GetSessionUser().UserName), HttpUtility.HtmlEncode(ct)));
                        }
                        else
                        {
                            WriteResult(5);
                        }
                        return;
                }

                //否则为1的读取情况处理
                IList list = ado.GetInteractsList(key);
                if (list == null || list.Count < 1)
                {
                    WriteResult(2);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (object obj in list)
                    {
                        PRINOVIO_Interacts interacts = (PRINOVIO_Interacts)obj;
                        // Comments without a reply target use class schart; replies use class
                        // tchart and show the target's name between two localized words.
                        if (string.IsNullOrEmpty(interacts.Interacts_ToAnswerId))
                            sb.AppendFormat("<p class='schart'>{0}：{1}</p>", HttpUtility.HtmlEncode(interacts.Interacts_AnswerName), HttpUtility.HtmlEncode(interacts.Shares_AnswerContext));
                        else
                            sb.AppendFormat("<p class='tchart'>{0}<font color='blue'>["+LanguageHelper.GetKey("Train_dui","")+"{1}"+LanguageHelper.GetKey("Learn_shuo","")+"]</font>：{2}</p>", HttpUtility.HtmlEncode(interacts.Interacts_AnswerName), HttpUtility.HtmlEncode(interacts.Interacts_ToAnswerName), HttpUtility.HtmlEncode(interacts.Shares_AnswerContext));
                    }
                    WriteResult(0, sb.ToString());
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

        /// <summary>
        /// Writes {code} alone when data is null or empty, or {code, data} otherwise, as
        /// application/json. It then calls Response.End, so nothing after the call runs.
        /// </summary>
        public void WriteResult(int code = 0, string data = null)
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            context.Response.ContentType = "application/json";

            if (string.IsNullOrEmpty(data))
                context.Response.Write(js.Serialize(new { code = code }));
            else
                context.Response.Write(js.Serialize(new { code = code, data = data }));

            context.Response.End();
        }
    }

}
