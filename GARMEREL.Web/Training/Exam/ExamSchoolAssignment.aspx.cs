/*
 * Starts an exam attempt for the paper whose key arrives in the EKey query value, then renders its
 * questions and a numbered navigation strip as HTML. PageDataBind first writes an XML answer file
 * named by hashKey and inserts a result row that points to that file. For papers flagged random it
 * also draws questions and appends one Quesion node per question to that file. ContinuedExam then
 * reads the file back: a root with no child nodes goes to Examine, which renders the paper's fixed
 * question list. Otherwise questions are rendered with any stored reply and, for random papers,
 * the stored score. The HTML goes into the public builders LinkStateHtml and QuestionHtml.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// Code-behind page; each request that passes the session check creates a new XML file and
    /// result row before anything is rendered.
    /// </summary>
    public class ExamSchoolAssignment : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ExaminationPaperTitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl currQueCount;

        /// <summary>
        /// Data-access objects created per page instance: adoDetail supplies a paper's question
        /// list, adoResult inserts and reloads result rows, and adoExam loads the paper itself.
        /// </summary>
        CalroTra.Dal.ADOTKS_ExamDetail adoDetail = new CalroTra.Dal.ADOTKS_ExamDetail();
        CalroTra.Dal.ADOTKS_Result adoResult = new CalroTra.Dal.ADOTKS_Result();
        CalroTra.Dal.ADOTKS_ExaminationPaper adoExam = new CalroTra.Dal.ADOTKS_ExaminationPaper();
        /// <summary>
        /// Accumulates the numbered links for the whole paper; GetLinkStateHtml output is appended
        /// here once per render or once per question, so a render path must not run twice in one
        /// request.
        /// </summary>
        public StringBuilder LinkStateHtml = new StringBuilder();
        /// <summary>
        /// Accumulates the HTML of every question produced by GetQuesionHtml, in the order the
        /// questions are rendered.
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Number of questions on the paper; assigned in Examine and in the non-random branch of
        /// ContinuedExam, and left at zero by the random branch.
        /// </summary>
        public int SumCount;

        /// <summary>
        /// Key produced by CommonHelper.GetGuid in PageDataBind; it is both the XML file name (key
        /// plus ".xml") and the Result_Id of the inserted row, which is how the row is reloaded and
        /// the file found.
        /// </summary>
        public string hashKey;
       

       

        /// <summary>
        /// Without a session user the session is abandoned and cleared and the browser is sent to
        /// /Index.htm, with the current script URL in the url parameter; only signed-in users reach
        /// PageDataBind.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            else
            {
                PageDataBind();
            }
        }

        /// <summary>
        /// Order matters here: the XML file must exist before the result row points at it, and the
        /// row must be readable again before its file path is trusted. Any failure shows a
        /// localized message and stops, so no HTML is rendered.
        /// </summary>
        protected void PageDataBind()
        {
            // EKey is passed straight to GetByKey; a missing or unknown key leaves exam null and
            // ends the request with an error message.
            string examKey = Request["EKey"];
            var exam = adoExam.GetByKey(examKey);
            if (exam==null)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq"));
                return;
            }

            //写入XML文档
            Hashtable htXml = new Hashtable();
            // Header values for the file's root element; UserId is read from the session user that
            // Page_Load has already checked for null.
            htXml.Add("owner", RequestSession.GetSessionUser().UserId);
            htXml.Add("createDate", DateTime.Now.ToString());
            htXml.Add("startDate", DateTime.Now);
            htXml.Add("endDate","");
            // overplusDate begins as the paper's Examination_QuestionDate, the same value that
            // each question node later gets with ":00" appended.
            htXml.Add("overplusDate", exam.Examination_QuestionDate);
            htXml.Add("examKey", exam.Examination_EpId);
            htXml.Add("sumCount", exam.Examination_QuestionCount);
            // A fresh key is taken on every request, so each page load starts a separate attempt
            // with its own file and result row.
            hashKey = CommonHelper.GetGuid;
            // The path is built by formatting the key into the already mapped path; CreateExamlXml
            // returning false stops the page before any result row exists.
            if (!XMLHelper.CreateExamlXml(String.Format(Server.MapPath("~/Resources/ExamXml/{0}.xml"), hashKey), "Exam", htXml))
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq"));
                return;
            }

            //生成Result
            CalroTra.Models.PRINOVIO_Result model = new CalroTra.Models.PRINOVIO_Result()
            {
                Result_ExamPlanId = string.IsNullOrEmpty(Request["EPKey"]) ? null : Request["EPKey"] ,
                DeleteMark=1,
                Result_State = 1,
                Result_CreateDate = DateTime.Now,
                Result_Id = hashKey,
                Result_ExamId =examKey,
                Result_SumScore =(float)exam.Examination_SumScore,
                Result_FilePath =String.Format("{0}.xml", hashKey),
                Result_ResultToMember = RequestSession.GetSessionUser().UserId.ToString(),
                Result_ToUserName = RequestSession.GetSessionUser().UserName.ToString()
            };
            // A return value below 1 from Add is treated as failure, and the page stops before any
            // questions are added to the XML file.
            if (adoResult.Add(model)<1)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_ymxxbzq"));
                return;
            }

            // Checked after the key has already been used for the file name and the row id; an
            // empty key ends here with a client-side tip instead of an alert.
            if (string.IsNullOrEmpty(hashKey))
            {
                ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);
                return;
            }

            // The result row is read back by hashKey, and its Result_FilePath rather than the
            // local key locates the file from here on.
            var resultObj = adoResult.GetByKey(hashKey);
            if (resultObj == null)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);
                return;
            }
            // Result_FilePath was written as "{hashKey}.xml", so this checks the file created
            // above; if it has gone, the else branch deletes the new result row so no row points
            // at a missing file.
            if (DirFileHelper.IsExistFile(Server.MapPath(String.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath))))
            {
                // 判断是否是随机生成题目,如果是随机的话就添加题目到xml文件下
                if (exam.Examination_IsRandom == 1)
                {
                    // Each random rule gives a type id, a question count and a proportion;
                    // questions from all rules are concatenated in rule order.
                    IList examRandomList = CalroTra.Dal.ADOTKS_ExamRandom.GetListByExam(exam.Examination_EpId);
                    IEnumerable<CalroTra.Models.PRINOVIO_Questions> questionList = new List<CalroTra.Models.PRINOVIO_Questions>();
                    // Remainder of Proportion divided by QueCount for the current rule; it is
                    // reset to zero after being applied, so it never carries into the next rule.
                    int diffCount = 0;
                    foreach (CalroTra.Models.PRINOVIO_ExamRandom item in examRandomList)
                    {
                        // Worked example: Proportion 10 and QueCount 3 give queSum 3 and a
                        // remainder of 1, and that 1 is later added to the last drawn question's
                        // Questions_DefaultScore. A QueCount of zero throws DivideByZeroException
                        // here.
                        if (item.ExamRandom_Proportion % item.ExamRandom_QueCount != 0) diffCount += (item.ExamRandom_Proportion % item.ExamRandom_QueCount);
                        int queSum = item.ExamRandom_Proportion / item.ExamRandom_QueCount;
                        string whereStr = "";
                        // The where string is always empty here, so the draw is limited only by
                        // type id, count and queSum.
                        IList randomList = CalroTra.Dal.ADOTKS_Questions.GetQuestionsByRandom(item.ExamRandom_TypeId, item.ExamRandom_QueCount, queSum, whereStr);
                        // Any rule that yields no questions aborts the whole draw; nodes are
                        // written only after every rule has succeeded, so the XML file gets no
                        // Quesion nodes in that case.
                        if (randomList == null || randomList.Count < 1)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Examination_sjsjsjychxst"));
                            return;
                        }
                        // Only the last question returned for this rule absorbs the remainder, so
                        // the rule's scores sum to Proportion; e.g. three questions at 3 each
                        // become 3, 3 and 4.
                        if (diffCount != 0)
                        {
                            var temp = randomList[randomList.Count - 1] as CalroTra.Models.PRINOVIO_Questions;
                            temp.Questions_DefaultScore += diffCount;
                            randomList[randomList.Count - 1] = temp;
                            diffCount = 0;
                        }
                        // The cast assumes the data layer returns a List of PRINOVIO_Questions;
                        // Concat is lazy, so the combined sequence is enumerated in the loop
                        // below.
                        questionList = questionList.Concat(randomList as List<CalroTra.Models.PRINOVIO_Questions>);
                    }

                    // Running position from 1, stored on each node as resultDataqueNum;
                    // ContinuedExam numbers questions by the order of the reloaded list instead.
                    int questionSort = 0;
                    foreach (CalroTra.Models.PRINOVIO_Questions item in questionList)
                    {
                        questionSort++;
                        Hashtable htQuestionXml = new Hashtable();
                        htQuestionXml.Add("queKey", item.Questions_Id);
                        // A question date of, say, 30 is stored as "30:00".
                        htQuestionXml.Add("overplusDate", string.Format("{0}:00", exam.Examination_QuestionDate));
                        htQuestionXml.Add("answerData", string.Empty);
                        // Each node keeps the score possibly raised by the remainder, because
                        // ContinuedExam reads randomScore back over the question's default score.
                        htQuestionXml.Add("randomScore", item.Questions_DefaultScore);
                        htQuestionXml.Add("resultData", item.Questions_Answer);
                        htQuestionXml.Add("resultDataqueNum", questionSort);
                        // The XPath must use the same node name "Quesion" and queKey attribute as
                        // the lookups in ContinuedExam, or stored replies and scores would not be
                        // found; the string returned by SetXmlNode is not used.
                        XMLHelper.SetXmlNode(Server.MapPath(String.Format("~/Resources/ExamXml/{0}.xml", hashKey)), "Quesion", htQuestionXml, string.Empty, String.Format("/Exam/Quesion[@queKey='{0}']", item.Questions_Id), null).ToString();
                    }
                }
                // Renders from the file in every case: a paper with no random nodes leaves the
                // root without children, which sends ContinuedExam to Examine.
                ContinuedExam(resultObj, exam);
            }
            else
            {
                // The tip is registered before the row is deleted, so the message still reaches
                // the browser even though no questions are rendered.
                ClientScript.RegisterStartupScript(this.GetType(), "fileError", "showTipsMsg('" + LanguageHelper.GetKey("Examination_xgssyjbsc") + "', 4000, 5);", true);
                // Removes the result row inserted above by its Result_Id in table PRINOVIO_Result.
                new RM_System_Dal().DeleteData_Base("PRINOVIO_Result", "Result_Id", new string[] { resultObj.Result_Id });
                return;
            }
        }

        /// <summary>
        /// Builds one question block: a header with the 1-based index, the question type name, the
        /// default score and the title, then a list of inputs chosen by the question type id. Reply
        /// preselects inputs, and a type id outside the four cases gets only the header.
        /// </summary>
        protected string GetQuesionHtml(CalroTra.Models.PRINOVIO_ExamDetail item, int index)
        {
            // A null detail gives a short localized notice instead of throwing, so a single bad
            // entry does not stop the loop that calls this.
            if (item == null) return "<div>"+LanguageHelper.GetKey("ChapterList_dqtmfsyc")+"</div>";
            StringBuilder sb = new StringBuilder();
            // Score and title come from the nested PRINOVIO_Questions object, which must be loaded
            // together with its PRINOVIO_QuestionTypes; a null there throws here.
            sb.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">"+LanguageHelper.GetKey("ChapterList_di")+"&nbsp;<label class=\"exam_Num\">{0}</label>&nbsp;"+LanguageHelper.GetKey("ChapterList_ti")+"&nbsp;[{1}]&nbsp;[{2}"+LanguageHelper.GetKey("ChapterList_fen")+"]&nbsp;：</div><div class=\"exam_Title\">{3}</div><ul class=\"exam_result\">", index, item.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.PRINOVIO_Questions.Questions_DefaultScore, item.PRINOVIO_Questions.Questions_Title);
            // A null reply becomes an empty string so the matching and HtmlEncode calls below can
            // run without null checks.
            string tempInput = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;
            switch (item.PRINOVIO_Questions.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
            {
                //单选
                case "ae393b43-9163-4c1a-8ae7-33c8c3b19271"://单选
                    // Options one to ten map to letters A to J; empty options are skipped without
                    // renumbering, and each radio uses the question id as its name so only one
                    // letter is chosen.
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                    {
                        // The stored reply must equal the letter exactly; a reply like "AB" checks
                        // nothing in this radio group.
                        if (tempInput == "A") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_A\" data=\"A\" /><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_A\" data=\"A\" /><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                    {
                        if (tempInput == "B") sb.AppendFormat("<li  class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_B\" data=\"B\" /><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_B\" data=\"B\" /><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionThree))
                    {
                        if (tempInput == "C") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_C\" data=\"C\" /><label for=\"{0}_C\">C、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionThree);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_C\" data=\"C\" /><label for=\"{0}_C\">C、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionThree);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFour))
                    {
                        if (tempInput == "D") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_D\" data=\"D\" /><label for=\"{0}_D\">D、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFour);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_D\" data=\"D\" /><label for=\"{0}_D\">D、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFour);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFive))
                    {
                        if (tempInput == "E") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_E\" data=\"E\" /><label for=\"{0}_E\">E、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFive);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_E\" data=\"E\" /><label for=\"{0}_E\">E、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFive);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSix))
                    {
                        if (tempInput == "F") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_F\" data=\"F\" /><label for=\"{0}_F\">F、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSix);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_F\" data=\"F\" /><label for=\"{0}_F\">F、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSix);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSeven))
                    {
                        if (tempInput == "G") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_G\" data=\"G\" /><label for=\"{0}_G\">G、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSeven);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_G\" data=\"G\" /><label for=\"{0}_G\">G、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSeven);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionEight))
                    {
                        if (tempInput == "H") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_H\" data=\"H\" /><label for=\"{0}_H\">H、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionEight);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_H\" data=\"H\" /><label for=\"{0}_H\">H、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionEight);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionNine))
                    {
                        if (tempInput == "I") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_I\" data=\"I\" /><label for=\"{0}_I\">I、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionNine);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_I\" data=\"I\" /><label for=\"{0}_I\">I、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionNine);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTen))
                    {
                        if (tempInput == "J") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_J\" data=\"J\" /><label for=\"{0}_J\">J、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTen);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_J\" data=\"J\" /><label for=\"{0}_J\">J、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTen);
                    }
                    break;
                //多选
                case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776"://多选
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                    {
                        // Matching here uses IndexOf, so a reply "ACD" checks A, C and D; every
                        // checkbox shares the question id as its name and carries its letter in
                        // the data attribute.
                        if (tempInput.IndexOf("A") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_A\" data=\"A\" /><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_A\" data=\"A\" /><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                    {
                        if (tempInput.IndexOf("B") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_B\" data=\"B\" /><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_B\" data=\"B\" /><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionThree))
                    {
                        if (tempInput.IndexOf("C") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_C\" data=\"C\" /><label for=\"{0}_C\">C、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionThree);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_C\" data=\"C\" /><label for=\"{0}_C\">C、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionThree);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFour))
                    {
                        if (tempInput.IndexOf("D") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_D\" data=\"D\" /><label for=\"{0}_D\">D、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFour);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_D\" data=\"D\" /><label for=\"{0}_D\">D、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFour);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionFive))
                    {
                        if (tempInput.IndexOf("E") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_E\" data=\"E\" /><label for=\"{0}_E\">E、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFive);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_E\" data=\"E\" /><label for=\"{0}_E\">E、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionFive);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSix))
                    {
                        if (tempInput.IndexOf("F") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\"  checked=\"checked\" name=\"{0}\" id=\"{0}_F\" data=\"F\" /><label for=\"{0}_F\">F、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSix);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_F\" data=\"F\" /><label for=\"{0}_F\">F、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSix);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionSeven))
                    {
                        if (tempInput.IndexOf("G") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_G\" data=\"G\" /><label for=\"{0}_G\">G、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSeven);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_G\" data=\"G\" /><label for=\"{0}_G\">G、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionSeven);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionEight))
                    {
                        if (tempInput.IndexOf("H") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_H\" data=\"H\" /><label for=\"{0}_H\">H、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionEight);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_H\" data=\"H\" /><label for=\"{0}_H\">H、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionEight);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionNine))
                    {
                        if (tempInput.IndexOf("I") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_I\" data=\"I\" /><label for=\"{0}_I\">I、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionNine);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_I\" data=\"I\" /><label for=\"{0}_I\">I、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionNine);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTen))
                    {
                        if (tempInput.IndexOf("J") >= 0) sb.AppendFormat("<li class=\"checkedInput\"><input type=\"checkbox\" checked=\"checked\" name=\"{0}\" id=\"{0}_J\" data=\"J\" /><label for=\"{0}_J\">J、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTen);
                        else sb.AppendFormat("<li><input type=\"checkbox\" name=\"{0}\" id=\"{0}_J\" data=\"J\" /><label for=\"{0}_J\">J、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTen);
                    }
                    break;
                //问答
                case "33404960-f317-4fdc-8d4b-ede53436afe3"://问答
                    // The reply is HTML-encoded into the textarea, whose id is the question id
                    // with a "wd_" prefix; the link passes the bare question id to the page's
                    // mathshow script.
                    sb.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\">{1}</textarea><br /><a href=\"javascript:mathshow('{0}')\">"+LanguageHelper.GetKey("ChapterList_crgs")+"</a></li>", item.PRINOVIO_Questions.Questions_Id, HttpUtility.HtmlEncode(tempInput));
                    break;
                //判断
                case "50367a53-a774-40fa-8cfa-d21e9ca43b9e"://判断
                    // This type offers only options one and two as radios A and B, matched exactly
                    // like the radio case above.
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionOne))
                    {
                        if (tempInput == "A") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_A\" data=\"A\"/><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_A\" data=\"A\"/><label for=\"{0}_A\">A、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionOne);
                    }
                    if (!string.IsNullOrEmpty(item.PRINOVIO_Questions.Questions_OptionTwo))
                    {
                        if (tempInput == "B") sb.AppendFormat("<li class=\"checkedInput\"><input type=\"radio\" checked=\"checked\" name=\"{0}\" id=\"{0}_B\" data=\"B\"/><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                        else sb.AppendFormat("<li><input type=\"radio\" name=\"{0}\" id=\"{0}_B\" data=\"B\"/><label for=\"{0}_B\">B、{1}</label></li>", item.PRINOVIO_Questions.Questions_Id, item.PRINOVIO_Questions.Questions_OptionTwo);
                    }
                    break;
            }

            // Closes the outer ques_Context element after the option list.
            sb.Append("</div>");
            return sb.ToString();
        }

        #region 获取EXAMLXML文档显示状态 2015年8月29日
        /// <summary>
        /// 获取EXAMLXML文档显示状态 2015年8月29日
        /// </summary>
        /// <returns></returns>
        private string GetLinkStateHtml(int count)
        {
            // A count below 1 gives a notice instead of links.
            if (count < 1) return "<strong>"+LanguageHelper.GetKey("ChapterList_dqtmfsyc")+"</strong>";
            StringBuilder sb = new StringBuilder();
            // Example with count 7: links 1 to 4 plain, 5 marked activeQueNum, 6 plain, and 7
            // marked as the last link; the final index gets the class even when it is not a
            // multiple of 5.
            for (int i = 1; i <= count; i++)
            {
                // The last index is handled first and the loop breaks, so it is never written
                // twice when it is also a multiple of 5.
                if (i == count)
                {
                    sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                    break;
                }
                // Every fifth number gets the activeQueNum class, which splits the strip into
                // groups of five.
                if (i % 5 == 0)
                {
                    sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                    continue;
                }
                sb.AppendFormat("<a href=\"javascript:void(0)\">{0}</a>", i);
            }
            return sb.ToString(); ;
        }

        /// <summary>
        /// Returns one link for position currIndex using the same rule as the overload above (the
        /// last position and every fifth get activeQueNum); a replied question also gets an inline
        /// grey background and black text.
        /// </summary>
        private string GetLinkStateHtml(bool isReply, int currIndex, int sumCount)
        {
            StringBuilder sb = new StringBuilder();
            // Callers pass 1-based indexes with sumCount equal to the list length, so only the
            // final question takes this branch.
            if (currIndex == sumCount)
            {
                sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#F3F3F3; color: black;\"" : string.Empty);
            }
            else if (currIndex % 5 == 0)
            {
                sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#F3F3F3; color: black;\"" : string.Empty);
            }
            else sb.AppendFormat("<a href=\"javascript:void(0)\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#F3F3F3; color: black;\"" : string.Empty);
            return sb.ToString();
        }
        #endregion


        #region 考试
        /// <summary>
        /// 考试
        /// </summary>
        /// <param name="examKey">试卷ID</param>
        private void Examine(string examKey)
        {

            // Renders a paper from its detail list with no stored replies; the links come from the
            // count overload, so none are marked as replied.
            IList<CalroTra.Models.PRINOVIO_ExamDetail> dt = adoDetail.GetQuestionsByExamId(examKey);

            // A null or empty list renders nothing and registers a client tip; SumCount and the
            // title keep their previous values.
            if (dt != null && dt.Count > 0)
            {
                LinkStateHtml.Append(GetLinkStateHtml(dt.Count));

                SumCount = dt.Count;
                // The title is taken from the first detail's paper, so every detail in the list is
                // expected to belong to the same paper.
                ExaminationPaperTitle.InnerText = String.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle") + "：{0}", dt[0].PRINOVIO_ExaminationPaper.Examination_Name);
                for (int i = 0; i < dt.Count; i++)
                {
                    // The index passed is i + 1, so numbering is 1-based and follows the order
                    // returned by GetQuestionsByExamId.
                    QuestionHtml.Append(GetQuesionHtml(dt[i], i + 1));
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);
            }


        }
        #endregion


        #region 继续考试

        /// <summary>
        /// Rebuilds the page from the attempt's XML file: each question node carries the stored
        /// reply as inner text and, for random papers, the score as randomScore. It renders
        /// question HTML and per-question links and counts how many questions already have a reply.
        /// </summary>
        private void ContinuedExam(CalroTra.Models.PRINOVIO_Result resultObj, CalroTra.Models.PRINOVIO_ExaminationPaper exam)
        {
            // The file is found through the result row's path, the same check PageDataBind passed
            // before calling here.
            XmlDocument doc = XMLHelper.ReadXml(Server.MapPath(String.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath)));
            XmlNode nodeRoot = doc.DocumentElement;
            // A root without child nodes means nothing was written for this attempt, so the fixed
            // question list is rendered through Examine and this method ends.
            if (nodeRoot.HasChildNodes == false)
            {
                Examine(resultObj.Result_ExamId);
                return;
            }


            // Unlike Examine, the title here comes from the paper passed in, not from the detail
            // rows.
            ExaminationPaperTitle.InnerText = String.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle") + "：{0}", exam.Examination_Name);
            // Non-random papers keep their question order and scores in the detail table; the XML
            // supplies only replies, matched on ExamDetail_QuestionsId.
            if (exam.Examination_IsRandom != 1)//非随机试卷从试卷关联表查询
            {
                IList<CalroTra.Models.PRINOVIO_ExamDetail> dt = adoDetail.GetQuestionsByExamId(resultObj.Result_ExamId);
                if (dt != null && dt.Count > 0)
                {
                    SumCount = dt.Count;
                    int currQueCount = 0;
                    for (int i = 0; i < dt.Count; i++)
                    {
                        // The lookup must use the same Quesion node name and queKey attribute that
                        // PageDataBind writes.
                        XmlNode tempNode = nodeRoot.SelectSingleNode(String.Format("/Exam/Quesion[@queKey='{0}']", dt[i].ExamDetail_QuestionsId));
                        // A node with empty inner text counts as unanswered, and the detail's
                        // Reply is left unchanged.
                        if (tempNode != null && !string.IsNullOrEmpty(tempNode.InnerText)) { dt[i].Reply = tempNode.InnerText; }
                        QuestionHtml.Append(GetQuesionHtml(dt[i], i + 1));
                        // Links are appended one per question here, unlike Examine which builds
                        // the whole strip at once; a non-empty reply turns that link grey.
                        LinkStateHtml.Append(GetLinkStateHtml(string.IsNullOrEmpty(dt[i].Reply) ? false : true, i + 1, dt.Count));
                        if (!string.IsNullOrEmpty(dt[i].Reply)) currQueCount++;

                    }
                    // The local counter shadows the page control of the same name, so the control
                    // is reached through this; for example, 3 replied questions out of 10 show
                    // "3".
                    this.currQueCount.InnerText = currQueCount.ToString();
                }

            }
            else//随机试卷从xml节点查询
            {
                // Every child of the root is treated as a question node; each must carry a queKey
                // attribute, or reading its Value throws.
                XmlNodeList queList = nodeRoot.SelectNodes("/Exam/*");
                string[] queArray = new string[queList.Count];
                // Keys are wrapped in single quotes and later joined with commas, e.g. two keys
                // give 'k1','k2', which is the form GetQuestionListByKeyList receives.
                for (int i = 0; i < queList.Count; i++) queArray[i] = String.Format("'{0}'", queList[i].Attributes["queKey"].Value);



                // Numbering and link order below follow the order of the returned list, not the
                // order of the nodes in the file.
                IList<CalroTra.Models.PRINOVIO_Questions> queChildList = CalroTra.Dal.ADOTKS_Questions.GetQuestionListByKeyList(String.Join(",", queArray), "");

                // If no stored key matches a question, an alert is shown and neither question HTML
                // nor links are produced.
                if (queChildList == null || queChildList.Count < 1)
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Examination_sjsjsjychxst"));
                    return;
                }

                int currQueCount = 0;
                for (int i = 0; i < queChildList.Count; i++)
                {
                    // A detail object is built in memory so random questions can go through the
                    // same GetQuesionHtml path as fixed papers; SortCode is the position in the
                    // returned list.
                    CalroTra.Models.PRINOVIO_ExamDetail item = new CalroTra.Models.PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = queChildList[i],
                        ExamDetail_ExaminationId = exam.Examination_EpId,
                        ExamDetail_SortCode = i + 1,
                        ExamDetail_QuestionsId = queChildList[i].Questions_Id
                    };

                    // Each question's node is found again by its key so its stored reply and score
                    // can be applied.
                    XmlNode tempNode = nodeRoot.SelectSingleNode(String.Format("/Exam/Quesion[@queKey='{0}']", queChildList[i].Questions_Id));
                    if (tempNode != null)
                    {
                        if (!string.IsNullOrEmpty(tempNode.InnerText)) item.Reply = tempNode.InnerText;
                        // The stored randomScore replaces the question's default score, so any
                        // remainder added during the draw shows in the header; the attribute must
                        // parse as a Single in the current culture, or Single.Parse throws.
                        item.PRINOVIO_Questions.Questions_DefaultScore = Single.Parse(tempNode.Attributes["randomScore"].Value);
                    }
                    // Rendering after applying the node's values makes the header show the drawn
                    // score and preselects any stored reply.
                    QuestionHtml.Append(GetQuesionHtml(item, i + 1));
                    LinkStateHtml.Append(GetLinkStateHtml(string.IsNullOrEmpty(item.Reply) ? false : true, i + 1, queChildList.Count));
                    if (!string.IsNullOrEmpty(item.Reply)) currQueCount++;

                }

                // Shows how many of the reloaded questions have a non-empty stored reply.
                this.currQueCount.InnerText = currQueCount.ToString();
            }

        }
        #endregion

    }
}
