/*
 * Handles answer submissions for two modes and replies with plain-text status codes, and it keeps
 * each user's practice record in an XML file under ~/Resources/ExamXml named after the user id. In
 * practice mode it loads the question, normalises true/false replies and compares them with the
 * stored answer. It then updates the question's correct/wrong counters and writes error and
 * chapter nodes into that file, creating the file first through CreateExamXml when it does not yet
 * exist. In exam mode it stores the reply as a Quesion node in the XML file named by the paper key
 * and echoes the client's index back. Several XMLHelper results can be written in turn to one
 * response with no separator between them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using CalroTra.Models;
using CalroTra.Dal;
using System.Xml;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// ReplyQuesion 的摘要说明
    /// </summary>
    public class ReplyQuesion : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Requests with action "chapte" take the practice branch, and every other request takes
        /// the exam branch; the response text depends on which branch runs and which nodes already
        /// exist.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // In practice mode the session user's id names the record file, so each user has one
            // practice record shared by all chapters.
            SessionUser sessionInfo = RequestSession.GetSessionUser();

            #region 练习题
            if (context.Request["action"] == "chapte")
            {
                //答案
                string replay = context.Request["replay"];
                //题目标识
                string queKey = context.Request["queKey"];
                //章节
                string chapteid = context.Request["chapteid"];
                // The client sends a zero-based count and the stored AnsNum is one higher, so "4"
                // becomes "5"; a missing value converts to 0 and gives "1", and non-numeric text
                // throws.
                string ansNum = (Convert.ToInt32(context.Request["ansNum"]) + 1).ToString();

                string QuesionID = sessionInfo.UserId + "";
                // The key is wrapped in single quotes with embedded quotes doubled, which forms a
                // one-item quoted key list for the lookup.
                IList<PRINOVIO_Questions> tkslist = ADOTKS_Questions.GetQuestionListByKeyList("'" + (queKey ?? "").Replace("'", "''") + "'", "");
                // At least one matching question is expected; an empty list throws here, outside
                // any try block.
                PRINOVIO_Questions tk = tkslist[0];
                // For the two true/false type ids, "Y" in any case becomes 对 and any other reply
                // becomes 错, so the reply can be compared with the stored answer text.
                if (tk.Questions_QtId == "4" || tk.Questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e") replay = replay.Trim().ToUpper() == "Y" ? "对" : "错";//判断题: Y 对, N 错
                // Both sides are trimmed and lower-cased, so "a " matches "A"; a null reply throws
                // here.
                if (tk.Questions_Answer.Trim().ToLower() != replay.Trim().ToLower())
                {
                    string Questions_QtId = tk.Questions_QtId;
                    bool istjrig = true;
                    // Short-answer types, by either id, skip the counter updates, but they are
                    // still logged in the XML record as wrong answers.
                    if (Questions_QtId == "33404960-f317-4fdc-8d4b-ede53436afe3" || Questions_QtId == "3")
                    {
                        //简答题
                        istjrig = false;
                    }
                    //修改OK率
                    if (istjrig)
                    {
                        ADOTKS_Questions adoPrinovioQuestions = new ADOTKS_Questions();
                        // false marks this as a wrong answer for the question's counters; the
                        // correct branch passes true.
                        adoPrinovioQuestions.UpdateNum(false, queKey);
                        ADOTKS_QuestionsErr adocc = new ADOTKS_QuestionsErr();
                        // The per-user error record is keyed by question key and user id, together
                        // with the question's reference point.
                        bool cc = adocc.AddUpdateCount(queKey, sessionInfo.UserId + "", false, tk.Questions_ReferencePoint);
                    }
                    //判断答案不一样增加积分抵扣专用
                    try
                    {
                        //判断错题xml是否存在
                        if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)))))
                        {
                            XmlDocument examErrDocumentInfo = XMLHelper.ReadXml(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)));
                            XmlNode examErrInfo = examErrDocumentInfo.DocumentElement;
                            if (!examErrInfo.HasChildNodes)//如果没有子节点就退出
                            {
                                // A record with no child nodes ends the request here, with no
                                // response text written and without reaching Response.End.
                                return;
                            }
                            XmlNode examListErrInfoNode = examErrInfo.SelectSingleNode(string.Format("/Exam/ErrQuesion[@queKey='{0}']", tk.Questions_Id));

                            #region ErrQuesion
                            // The error count defaults to "1" for a first miss; an existing node
                            // with inner text "2" gives "3".
                            string queErrNum = "1";
                            //题目标识
                            Hashtable examErrAttChTable = new Hashtable();
                            examErrAttChTable.Add("queKey", tk.Questions_Id);
                            if (examListErrInfoNode != null && !string.IsNullOrEmpty(examListErrInfoNode.InnerText))
                            {
                                queErrNum = (Convert.ToInt32(examListErrInfoNode.InnerText) + 1).ToString();
                                //修改
                                examErrAttChTable.Add("answerData", DateTime.Now.ToString());
                                // The node is located by its question id, and SetXmlNode's numeric
                                // result is written as the first part of the response.
                                context.Response.Write(
                                XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                             "ErrQuesion", examErrAttChTable, queErrNum
                                , string.Format("/Exam/ErrQuesion[@queKey='{0}']", tk.Questions_Id), "/Exam/ErrQuesion[@answerData!='']")
                            .ToString());
                            }
                            else
                            {

                                examErrAttChTable.Add("answerData", DateTime.Now.ToString());
                                context.Response.Write(
                                 XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                              "ErrQuesion", examErrAttChTable, queErrNum
                                 , string.Format("/Exam/ErrQuesion[@queKey='{0}']", tk.Questions_Id), null)
                             .ToString());

                            }
                            #endregion
                            //修改章节状态
                            #region 记录练习记录
                            XmlDocument examErrChUpdateDocumentInfo = XMLHelper.ReadXml(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)));
                            XmlNode examErrChUpdateInfo = examErrChUpdateDocumentInfo.DocumentElement;
                            if (!examErrChUpdateInfo.HasChildNodes)//如果没有子节点就退出
                            {
                                return;
                            }
                            // Chapter progress is a Chapte node keyed by the chapter id and holds
                            // errNum, corNum and AnsNum attributes.
                            XmlNode examErrStateChUpdateInfo = examErrChUpdateInfo.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", chapteid));
                            if (examErrStateChUpdateInfo != null)
                            {
                                Hashtable updatechatt = new Hashtable();
                                updatechatt.Add("queKey", chapteid);
                                updatechatt.Add("answerData", System.DateTime.Now.ToString());
                                // A missing errNum attribute converts from null to 0, so the count
                                // becomes 1; "3" becomes 4.
                                updatechatt.Add("errNum", Convert.ToInt32(examErrStateChUpdateInfo.Attributes["errNum"] != null ? examErrStateChUpdateInfo.Attributes["errNum"].Value : null) + 1);
                                examErrAttChTable.Add("corNum", 0);
                                updatechatt.Add("AnsNum", ansNum);
                                // This second SetXmlNode result is appended straight after the
                                // first, so the client receives two numbers run together.
                                context.Response.Write(
                            XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                             "Chapte", updatechatt, ""
                                , string.Format("/Exam/Chapte[@queKey='{0}']", chapteid), null)
                            .ToString());

                            }
                            else
                            {
                                Hashtable updatechatt = new Hashtable();
                                updatechatt.Add("queKey", chapteid);
                                examErrAttChTable.Add("corNum", 0);
                                updatechatt.Add("answerData", System.DateTime.Now.ToString());
                                updatechatt.Add("errNum", "0");
                                updatechatt.Add("AnsNum", ansNum);
                                context.Response.Write(
                            XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                             "Chapte", updatechatt, ""
                                , string.Format("/Exam/Chapte[@queKey='{0}']", chapteid), null)
                            .ToString());

                            }
                            #endregion

                        }
                        else
                        {
                            // On a first wrong answer the file is created and only an ErrQuesion
                            // node is written, holding the default score and the correct answer;
                            // no Chapte node is written on this path.
                            CreateExamXml(context, QuesionID);
                            Hashtable examErrAttChTable = new Hashtable();
                            examErrAttChTable.Add("queKey", tk.Questions_Id);
                            examErrAttChTable.Add("answerData", string.Empty);
                            examErrAttChTable.Add("randomScore", tk.Questions_DefaultScore);
                            examErrAttChTable.Add("resultData", tk.Questions_Answer);
                            examErrAttChTable.Add("resultDataqueNum", 0);
                            context.Response.Write(
                                XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                             "ErrQuesion", examErrAttChTable, string.Empty
                                , string.Format("/Exam/ErrQuesion[@queKey='{0}']", tk.Questions_Id), null)
                            .ToString());

                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while handling the XML record yields "-1", but the database
                        // counters updated above stay changed.
                        context.Response.Write("-1");
                    }


                }
                else
                {
                    //修改ok率
                    ADOTKS_Questions adoPrinovioQuestions = new ADOTKS_Questions();
                    // This branch has no try block, so XML or database errors propagate to the
                    // caller.
                    adoPrinovioQuestions.UpdateNum(true, queKey);
                    ADOTKS_QuestionsErr adocc = new ADOTKS_QuestionsErr();
                    bool cc = adocc.AddUpdateCount(queKey, sessionInfo.UserId + "", true, tk.Questions_ReferencePoint);
                    //修改章节状态
                    if (string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)))))
                        CreateExamXml(context, QuesionID);
                    XmlDocument examErrChUpdateDocumentInfo = XMLHelper.ReadXml(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)));
                    XmlNode examErrChUpdateInfo = examErrChUpdateDocumentInfo.DocumentElement;
                    XmlNode examErrStateChUpdateInfo = examErrChUpdateInfo.SelectSingleNode(string.Format("/Exam/Chapte[@queKey='{0}']", chapteid));
                    if (examErrStateChUpdateInfo != null)
                    {
                        Hashtable updatechatt = new Hashtable();
                        updatechatt.Add("queKey", chapteid);
                        updatechatt.Add("answerData", DateTime.Now.ToString());
                        // A missing corNum attribute counts as 0, so a first correct answer stores
                        // 1.
                        updatechatt.Add("corNum", Convert.ToInt32(examErrStateChUpdateInfo.Attributes["corNum"] != null ? examErrStateChUpdateInfo.Attributes["corNum"].Value : null) + 1);
                        updatechatt.Add("AnsNum", ansNum);
                        // This result is not written, so an existing chapter answers only "100",
                        // while a new chapter answers the SetXmlNode result followed by "100".
                        int iio = XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                             "Chapte", updatechatt, ""
                                , string.Format("/Exam/Chapte[@queKey='{0}']", chapteid), null);
                    }
                    else
                    {
                        Hashtable updatechatt = new Hashtable();
                        updatechatt.Add("queKey", chapteid);
                        updatechatt.Add("answerData", System.DateTime.Now.ToString());
                        updatechatt.Add("errNum", "0");
                        updatechatt.Add("corNum", 0);
                        updatechatt.Add("AnsNum", ansNum);
                        context.Response.Write(
                                  XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", QuesionID)),
                                   "Chapte", updatechatt, ""
                                      , string.Format("/Exam/Chapte[@queKey='{0}']", chapteid), null)
                                  .ToString());

                    }
                    // "100" is the success marker for a correct practice answer.
                    context.Response.Write("100");
                }
            }
            #endregion
            #region 考试
            else
            {

                //答案
                string replay = context.Request["replay"];
                //题目标识
                string queKey = context.Request["queKey"];
                //试卷标识
                string resultKey = context.Request["resultKey"];
                // The index is echoed back after a comma, so a SetXmlNode result of 1 with index 7
                // gives "1,7".
                var index = context.Request["index"];

                Hashtable att = new Hashtable();
                att.Add("queKey", queKey);
                // The client-supplied remaining time is stored unchanged as the overplusDate
                // attribute.
                att.Add("overplusDate", context.Request["overplus"]);
                att.Add("answerData", System.DateTime.Now.ToString());

                context.Response.Write(
                    XMLHelper.SetXmlNode(context.Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", System.IO.Path.GetFileName(resultKey))),
                "Quesion", att, replay
                , string.Format("/Exam/Quesion[@queKey='{0}']", queKey), "/Exam/Quesion[@answerData!='']")
            .ToString() + "," + index);
            }
            #endregion
            // Response.End ends the response here; the early returns in the practice branch never
            // reach it.
            context.Response.End();
        }

        /// <summary>
        /// 创建用户的答题记录xml
        /// </summary>
        private void CreateExamXml(HttpContext context, string QuesionID)
        {
            // The root attributes carry the user id twice, as owner and as examKey, and leave
            // endDate and overplusDate empty.
            Hashtable examChDocAttTable = new Hashtable();
            examChDocAttTable.Add("owner", QuesionID);
            examChDocAttTable.Add("createDate", System.DateTime.Now.ToString());
            examChDocAttTable.Add("startDate", DateTime.Now);
            examChDocAttTable.Add("endDate", "");
            examChDocAttTable.Add("overplusDate", "");
            examChDocAttTable.Add("examKey", QuesionID);
            // The path is mapped with its placeholder first and then formatted with the id; on
            // failure "-1" is written, but the caller carries on and reads the file anyway.
            if (!XMLHelper.CreateExamlXml(string.Format(context.Server.MapPath("~/Resources/ExamXml/{0}.xml"), QuesionID), "Exam", examChDocAttTable))
            { context.Response.Write("-1"); }
        }

        /// <summary>
        /// false makes ASP.NET create a new handler instance for each request.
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
