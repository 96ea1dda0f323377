/*
 * Builds a printable exam page. After checking for a session user, it resolves a paper key and
 * renders every question of that paper into the QuestionHtml builder, plus a numbered answer list
 * into AnserHtml. The key comes straight from the HashKey query value, or, when a key value is
 * given, from a stored result record. Fixed papers take their questions and type headings from the
 * paper's stored question list, while random papers draw questions per rule from the paper's
 * random settings. GetQuesionHtml renders one question and recurses into the children of composite
 * and B-type parents, GetOpHTML renders option lists, and GetAnswer reads the examinee's stored
 * answers from an XML file to add green or red marks. Whether Request["key"] is present decides
 * throughout whether a blank paper or a marked result is shown, and the instance field indexStr
 * carries the displayed question number across all these calls in one request.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data;
using System.Collections;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamPrint : System.Web.UI.Page
    {
        ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        ADOTKS_Questions adoQues = new ADOTKS_Questions();
        ADOTKS_Result adoResult = new ADOTKS_Result();
        /// <summary>
        /// Overwritten by every GetAnswer call, which reloads the result record for Request["key"]
        /// each time.
        /// </summary>
        public PRINOVIO_Result modelResult = new PRINOVIO_Result();
        /// <summary>
        /// Set only for fixed papers, to the count of all loaded questions, children of composite
        /// and B-type parents included.
        /// </summary>
        public int SumCount;
        /// <summary>
        /// Page-level output: each top-level question's HTML and each type heading is appended
        /// here, while GetQuesionHtml builds its own local builder of the same name and returns a
        /// string.
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Answer key list, one li per non-parent question, appended during rendering in the same
        /// order the questions are drawn.
        /// </summary>
        public StringBuilder AnserHtml = new StringBuilder();
        public string ExaminationPaperTitle = "";

        public int PassScore;
        public int SumScore;
        /// <summary>
        /// Stays empty unless a result key is given, in which case ContinuedExam fills it with the
        /// localized label and the stored total score.
        /// </summary>
        public string StuSocre = "";
        public int QuestionDate;
        public int QuestionCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session user the session is dropped and the request redirected, so nothing
            // below runs.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm");
            }
            else
            {
                // With no key value the HashKey value is taken as the paper key itself; with a key
                // value the paper key is read from the matching result record's exam id.
                string key = "";
                if (string.IsNullOrEmpty(Request["key"]))
                {
                    key = Request["HashKey"];
                }
                else
                {
                    var result = adoResult.GetByKey(Request["key"]);
                    key = result.Result_ExamId;
                }
                // An empty or missing key still reaches PageDataBind, which handles that case.
                PageDataBind(key);
            }

        }
        protected void PageDataBind(string hashKey)
        {
            // An empty key renders nothing and only registers a startup script that shows the
            // localized tip message.
            if (string.IsNullOrEmpty(hashKey))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);
            }
            else
            {
                ADOTKS_ExaminationPaper adoEP = new ADOTKS_ExaminationPaper();
                // The loaded paper is passed on together with the same key, which ContinuedExam
                // also uses to load the fixed paper's questions and type counts.
                var exam = adoEP.GetByKey(hashKey);
                ContinuedExam(hashKey, exam);
            }

        }

        /// <summary>
        /// 继续做试卷
        /// </summary>
        /// <param name="resultObj"></param>
        /// <param name="exam"></param>
        private void ContinuedExam(string resultObj, PRINOVIO_ExaminationPaper exam)
        {
            // Copies the paper's title, pass score, total score, question date and question count
            // into public fields for the page.
            ExaminationPaperTitle = string.Format("{0}", exam.Examination_Name);
            PassScore = exam.Examination_PassScore;
            SumScore = exam.Examination_SumScore;
            QuestionDate = exam.Examination_QuestionDate;
            QuestionCount = exam.Examination_QuestionCount;

            // The score line is added only in result mode, reading the result record a second time
            // for its total score.
            if (!string.IsNullOrEmpty(Request["key"]))
            {
                StuSocre = LanguageHelper.GetKey("Studentscore") + ":" + adoResult.GetByKey(Request["key"]).Result_SumScore + "分";
            }
            //IsRandom=0 是固定试卷(完全）
            //固定试卷
            if (exam.Examination_IsRandom != 1)
            {
                // Any value other than 1 is treated as a fixed paper, so the questions and their
                // per-type counts come from the data stored for this key.
                DataTable questionTypeDt = adoQues.GetQuestionType2(resultObj);
                var questionList = adoQues.GetByKey2(resultObj);
                if (questionList != null && questionList.Count > 0)
                {
                    // SumCount includes child questions, while only top-level questions are
                    // iterated below.
                    SumCount = questionList.Count;
                    // Top-level questions are those whose parent id is "0" or empty; children are
                    // reached later through GetQuesionHtml's recursion.
                    var ParFidisNullOrEmptyList = questionList.Where(p => p.Questions_FID == "0" || p.Questions_FID == "").ToList();
                    // Remembers which type ids already got a heading, so each type heading is
                    // written once, before its first question.
                    var qtIdset = new Hashtable();
                    for (int i = 0; i < ParFidisNullOrEmptyList.Count; i++)
                    {

                        // Takes the first row of the type table for this question's type id; the
                        // row supplies the type id and its QueSum count.
                        var questionTypeDr = questionTypeDt.Select(" QuestionTypes_QtId='" + ParFidisNullOrEmptyList[i].Questions_QtId + "' ")[0];
                        var QuestionTypes_QtId = questionTypeDr["QuestionTypes_QtId"].ToString();
                        if (!qtIdset.ContainsKey(QuestionTypes_QtId))
                        {
                            qtIdset.Add(QuestionTypes_QtId, QuestionTypes_QtId);
                            var partStr = "";

                            // The heading ordinal comes from how many distinct types have been
                            // seen so far, e.g. the third new type gets the localized "three";
                            // past nine types the ordinal stays empty.
                            if (qtIdset.Count == 1) { partStr = LanguageHelper.GetKey("one"); }
                            if (qtIdset.Count == 2) { partStr = LanguageHelper.GetKey("two"); }
                            if (qtIdset.Count == 3) { partStr = LanguageHelper.GetKey("three"); }
                            if (qtIdset.Count == 4) { partStr = LanguageHelper.GetKey("four"); }
                            if (qtIdset.Count == 5) { partStr = LanguageHelper.GetKey("five"); }
                            if (qtIdset.Count == 6) { partStr = LanguageHelper.GetKey("six"); }
                            if (qtIdset.Count == 7) { partStr = LanguageHelper.GetKey("seven"); }
                            if (qtIdset.Count == 8) { partStr = LanguageHelper.GetKey("eight"); }
                            if (qtIdset.Count == 9) { partStr = LanguageHelper.GetKey("nine"); }
                            // Replaces the type id with its localized name by substring match; an
                            // id matching none of these is printed as the raw id.
                            if (QuestionTypes_QtId.Contains("czp67a53-a774-40fa-8cfa-d21e9ca43czp"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("BType_questions"); }
                            else if (QuestionTypes_QtId.Contains("ae393b43-9163-4c1a-8ae7-33c8c3b19271"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_danxuan"); }
                            else if (QuestionTypes_QtId.Contains("9fa3b2b4-c5e5-400a-99a4-2033c00ac776"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_duoxuan"); }
                            else if (QuestionTypes_QtId.Contains("33404960-f317-4fdc-8d4b-ede53436afe3"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_wenda"); }
                            else if (QuestionTypes_QtId.Contains("50367a53-a774-40fa-8cfa-d21e9ca43b9e"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_panduan"); }
                            else if (QuestionTypes_QtId.Contains("bb393b43-9162-5e6b-8ae7-33c8z3b19221"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_paixun"); }
                            else if (QuestionTypes_QtId.Contains("ae393b43-9163-4c1a-8ae7-33c8c3b12"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_tiankong"); }
                            else if (QuestionTypes_QtId.Contains("bb393b43-9162-5e6b-8ae7-33c8z12"))
                            { QuestionTypes_QtId = LanguageHelper.GetKey("SmartQuestion_zonghe"); }
                            // Heading text is ordinal plus type name plus the localized "total N
                            // questions" wording, where N is the QueSum value from the type row.
                            QuestionHtml.Append("<div class=\"tixing\" >" + partStr + QuestionTypes_QtId + "（" + LanguageHelper.GetKey("ChapterList_gy") + questionTypeDr["QueSum"].ToString() + LanguageHelper.GetKey("ChapterList_ti") + "）</div>");
                        }
                        // The index passed is the 1-based position among top-level questions; it
                        // numbers the answer list, while the heading number shown comes from
                        // indexStr.
                        QuestionHtml.Append(GetQuesionHtml(ParFidisNullOrEmptyList[i], (i + 1).ToString(), questionList, null));
                    }
                }

            }
            else if (exam.Examination_IsRandom == 1)//抽题题目
            {
                // A random paper is assembled from its random rules, each rule drawing a number of
                // questions of one type, level and reference point.
                var ExamRandomList = CalroTra.Dal.ADOTKS_ExamRandom.GetListByExam(exam.Examination_EpId);
                var sj = new List<PRINOVIO_Questions>();
                // Running total of score remainders across rules; it is passed cumulatively to
                // each draw, not per rule.
                int sumQuesSumIndex = 0; //记录所得的像书多余的题目数
                foreach (PRINOVIO_ExamRandom item in ExamRandomList)
                {
                    // Remainder of the rule's score share over its question count, e.g. a share of
                    // 10 over 3 questions adds 1 here.
                    if (item.ExamRandom_Proportion % item.ExamRandom_QueCount != 0)
                        sumQuesSumIndex += item.ExamRandom_Proportion % item.ExamRandom_QueCount;
                    // Integer per-question score: a share of 10 over 3 questions gives 3.
                    int Fen = item.ExamRandom_Proportion / item.ExamRandom_QueCount;
                    var ex = " and questions_referencepoint='" + item.ExamRandom_TypeId + "'";
                    // A level of 4 drops the level filter so questions of any level qualify; every
                    // rule keeps only top-level questions.
                    if (item.ExamRandom_Lv != 4)
                    {
                        ex += "and (Questions_FID=''or Questions_FID='0' or Questions_FID is null) and Questions_Level=" + item.ExamRandom_Lv;
                    }
                    else
                    {
                        ex += "and (Questions_FID=''or Questions_FID='0' or Questions_FID is null) ";
                    }
                    // Set for the composite and B-type cases and for unknown type numbers (where
                    // no type filter is added); it is passed to the draw.
                    bool flag = false;
                    switch (item.ExamRandom_QtId)
                    {
                        case 1: ex += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b19271' "; break;
                        case 2: ex += " and Questions_QtId='9fa3b2b4-c5e5-400a-99a4-2033c00ac776'"; break;
                        case 3: ex += " and Questions_QtId='33404960-f317-4fdc-8d4b-ede53436afe3'"; break;
                        case 4: ex += " and Questions_QtId='50367a53-a774-40fa-8cfa-d21e9ca43b9e'"; break;
                        case 5: ex += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z3b19221'"; break;
                        case 6: ex += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b12'"; break;
                        case 7: ex += @" and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z12' "; flag = true; break;
                        case 8: ex += @" and Questions_QtId='czp67a53-a774-40fa-8cfa-d21e9ca43czp' "; flag = true; break;
                        case 9: ex += @" and Questions_QtId='67aczp53-a774-40fa-8cfa-d21e9cczpa43' "; break;
                        default: flag = true; break;
                    }
                    // Draws questions for this rule using the built filter, the count and the
                    // per-question score.
                    var ey = ADOTKS_Questions.GetQuestionsByRandom(item.ExamRandom_TypeId, item.ExamRandom_QueCount, Fen, ex);
                    // One empty draw stops the whole paper: a warning script is registered and the
                    // questions already drawn for earlier rules are discarded without rendering.
                    if (ey == null || ey.Count < 1)
                    {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showWarningMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "');", true);
                        return;
                    }
                    else
                    {
                        // The drawn set is added with the running remainder and the flag, so later
                        // rules see the remainder of all earlier rules.
                        sj.AddRange(suijishiti.Createsjst(flag, ey, Fen, sumQuesSumIndex));
                    }
                }
                var index = 0;

                // Unlike the fixed branch, a null parent id also counts as top-level here,
                // matching the null check in the draw filter.
                var ParFnulloEmpty = sj.ToList().Where(p => p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID == null).ToList();
                foreach (PRINOVIO_Questions item in ParFnulloEmpty)
                {
                    index++;

                    // The full drawn list is passed so composite and B-type parents can find their
                    // children in it.
                    QuestionHtml.Append(GetQuesionHtml(item, index.ToString(), sj, null));
                }
            }



        }

        /// <summary>
        /// 获得问题详细的html
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected string GetQuesionHtml(CalroTra.Models.PRINOVIO_Questions item, string index, IList<CalroTra.Models.PRINOVIO_Questions> list, string zhonghe)
        {
            // Returns the HTML of one question; isquesttspli records whether a composite parent's
            // children all qualify for the stem-style heading, and it decides how those children
            // are numbered further down.
            bool isquesttspli = false; string questtionStr = "";
            // A null question yields a localized error div instead of question markup.
            if (item == null)
            {
                questtionStr = "<div>" + (LanguageHelper.GetKey("ChapterList_dqtmfsyc")) + "</div>";
            }
            else
            {
                string[] opthtm = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
                string[] optNum = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
                StringBuilder QuestionHtml = new StringBuilder();
                // The per-paper score wins; only when it is 0 does the question's default score
                // apply.
                int questionF = item.ExamDetail_Fen;
                if (item.ExamDetail_Fen == 0)
                {
                    questionF = Convert.ToInt32(item.Questions_DefaultScore);
                }
                // A score of 0 hides the score tag; a score of 2 gives "（2分）".
                var tit_fen = questionF == 0 ? "" : "（" + questionF + "分）";

                // The stored reply, if any, pre-fills inputs and text areas when no result key is
                // given.
                string finalDa = string.IsNullOrEmpty(item.Reply) == true ? "" : item.Reply;
                MatchCollection rmachs;
                string[] s;
                string[] s2;
                string[] yuansArry;

                // Fill-in questions carry their blanks in the title as parenthesised segments,
                // which are replaced by input boxes here.
                if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "ae393b43-9163-4c1a-8ae7-33c8c3b12")
                {
                    // Lazily matches each ASCII or full-width parenthesised segment, so a title
                    // with two blanks like "(  ) and (  )" yields two matches.
                    rmachs = Regex.Matches(item.Questions_Title, @"[\(|\（](.| )+?[\）|\)]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    s = new string[] { finalDa };
                    // Multiple blank replies are separated by the full-width enumeration comma; a
                    // reply without it fills only the first blank.
                    if (finalDa.Contains("、")) s = finalDa.Split('、');
                    s2 = new string[] { item.Questions_Answer };
                    yuansArry = new string[] { item.Questions_Answer };

                    // In result mode the correct answers and the examinee's answers are both split
                    // per blank, the latter read from the XML in mode "4".
                    if (!string.IsNullOrEmpty(Request["key"]))
                    {
                        s2 = item.Questions_Answer.Split('、');
                        yuansArry = GetAnswer(item, "", "4").Split('、');
                    }
                    if (rmachs != null && rmachs.Count > 0)
                    {
                        // Blanks are processed left to right, and the i-th match uses the i-th
                        // answer.
                        for (int i = 0; i < rmachs.Count; i++)
                        {
                            string inputString = "";
                            string yuanString = "";
                            if (!string.IsNullOrEmpty(Request["key"]))
                            {
                                // A missing examinee answer for a blank counts as empty, and a
                                // blank is marked correct only when the correct answer at the same
                                // position equals it.
                                string yuanAnswer = i < yuansArry.Length ? yuansArry[i] : "";
                                if (i < s2.Length && s2[i] == yuanAnswer)
                                {
                                    yuanString = "<abbr style='color:Green;'>√</abbr>";
                                }
                                else
                                {
                                    yuanString = "<abbr style='color:#f00;'>×</abbr>";
                                }
                                inputString = string.Format("<input type=\"text\" class=\"exam_result_input_text\" name=\"{0}\" value=\"{1}\" id=\"tk_{0}_" + i + "\" data=\"\" />{2}", item.Questions_Id, yuanAnswer, yuanString);
                            }
                            else
                            {
                                // Without a result key the input shows the i-th stored reply, or
                                // stays empty when there is no reply.
                                inputString = string.Format("<input type=\"text\" class=\"exam_result_input_text\" name=\"{0}\" value=\"{1}\" id=\"tk_{0}_" + i + "\" data=\"\" />", item.Questions_Id, finalDa == "" ? "" : s[i]);
                            }
                            // Replaces the first occurrence of the matched text, so identical
                            // blanks such as repeated empty brackets are filled in order; the
                            // question object's title is changed in place.
                            int blankPos = item.Questions_Title.IndexOf(rmachs[i].Value, StringComparison.Ordinal);
                            if (blankPos >= 0) item.Questions_Title = item.Questions_Title.Remove(blankPos, rmachs[i].Value.Length).Insert(blankPos, inputString);
                        }
                    }
                }
                // The heading depends on how the question is reached: "zhonghe", "Btype" and "A3"
                // are used only by the recursive calls for child questions, and null for top-level
                // ones.
                if (zhonghe == "zhonghe")
                {
                    QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]、{2}&nbsp;" + tit_fen + "</div><ul class=\"exam_result\">", index, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);

                }
                else if (zhonghe == "Btype")
                {
                    // B-type children show the running number without the type name and advance
                    // indexStr, so a parent's range heading matches its children.
                    QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt2\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;、{2}&nbsp;" + tit_fen + "</div><ul class=\"exam_result\">", indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);


                    indexStr++;
                }
                else if (zhonghe == "A3")
                {
                    QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]、{2}&nbsp;" + tit_fen + "</div><ul class=\"exam_result\">", indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);

                    indexStr++;
                }
                else
                {
                    // Children are looked up only for composite and B-type parents, by parent id
                    // within the passed list.
                    IList<PRINOVIO_Questions> l2 = null;
                    if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp" || item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                    {
                        l2 = list.Where(p => item.Questions_Id == p.Questions_FID).ToList();
                    }
                    if (l2 != null && l2.Count > 0)
                    {
                        // Counts single-choice children with a non-blank fifth option; composite
                        // parents use this to choose their heading style.
                        int xuangOK = 0;
                        var th1 = l2.Where(p => "ae393b43-9163-4c1a-8ae7-33c8c3b19271" == p.PRINOVIO_QuestionTypes.QuestionTypes_QtId).ToList();
                        if (th1 != null)
                        {
                            foreach (var item2 in th1)
                            {
                                if (item2.Questions_OptionFive != null && item2.Questions_OptionFive.ToString().Trim() != "")
                                {
                                    xuangOK++;
                                }

                            }
                        }
                        // A B-type parent shows a range like "5~7" for three children starting at
                        // 5 and does not advance indexStr; each child does that itself.
                        if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                        {
                            QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">(" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "" + LanguageHelper.GetKey("Examinaton_gybxda") + ")&nbsp;{2}&nbsp;{3}</div><ul class=\"exam_result\">", indexStr + "~" + (indexStr + l2.Count - 1), item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, tit_fen);
                        }
                        else if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")
                        {
                            // When every child is single-choice with a fifth option, the parent
                            // gets the stem-style range heading and its children are numbered like
                            // top-level questions.
                            if (th1.Count == l2.Count && xuangOK == l2.Count)
                            {
                                isquesttspli = true;
                                QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">(" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "" + LanguageHelper.GetKey("Examinaton_gybxtigan") + ")&nbsp;{2}&nbsp;{3}</div><ul class=\"exam_result\">", indexStr + "~" + (indexStr + l2.Count - 1), item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, tit_fen);
                            }
                            else
                            {
                                // Otherwise the heading shows sub-numbers like "5.1~5.3" and
                                // indexStr advances once, because the children reuse it as a
                                // prefix.
                                QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "、{2}&nbsp;{3}</div><ul class=\"exam_result\">", indexStr + ".1~" + indexStr + "." + l2.Count, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title, tit_fen);
                                indexStr++;
                            }
                        }
                    }
                    else
                    {
                        // Plain questions, and parent types without children, get the standard
                        // heading with the type name, and indexStr advances by one.
                        QuestionHtml.AppendFormat("<div class=\"ques_Context\"><div class=\"exam_Prompt\">" + LanguageHelper.GetKey("ChapterList_di") + "&nbsp;{0}&nbsp;" + LanguageHelper.GetKey("ChapterList_ti") + "&nbsp;[{1}]、{2}&nbsp;" + tit_fen + "</div><ul class=\"exam_result\">", indexStr, item.PRINOVIO_QuestionTypes.QuestionTypes_Name, item.Questions_Title);
                        indexStr++;
                    }
                }
                // Composite and B-type parents add no answer line; their children add one each
                // when rendered recursively.
                if (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12" || item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                {
                }
                else
                {
                    // The closing li tag is part of the answer argument, so the ideographic space
                    // ends up after it.
                    AnserHtml.AppendFormat("<li>{0}、{1}\u3000", index, (item.Questions_Answer + "</li>"));
                }
                // Picks the body markup by type id; the mode number passed to GetOpHTML controls
                // labels and marks there.
                switch (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId)
                {
                    case "67aczp53-a774-40fa-8cfa-d21e9cczpa43"://三项选择
                        StringBuilder strDdxuan = new StringBuilder();
                        strDdxuan = GetOpHTML(item, opthtm, 3);
                        QuestionHtml.Append(strDdxuan);

                        break;
                    case "ae393b43-9163-4c1a-8ae7-33c8c3b19271"://单选
                        StringBuilder strDxuan = new StringBuilder();
                        strDxuan = GetOpHTML(item, opthtm, 1);
                        QuestionHtml.Append(strDxuan);

                        break;
                    case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776"://"多选"
                        StringBuilder strDuoxuan = new StringBuilder(); ;
                        strDuoxuan = GetOpHTML(item, opthtm, 2);
                        QuestionHtml.Append(strDuoxuan);
                        break;
                    case "33404960-f317-4fdc-8d4b-ede53436afe3":

                        // In result mode the essay answer is read in mode "3", which returns the
                        // mark and the examinee's text joined by '|'.
                        if (!string.IsNullOrEmpty(Request["key"]))
                        {
                            string[] s3 = null;
                            try
                            {
                                if (!string.IsNullOrEmpty(GetAnswer(item, "", "3")))
                                {
                                    // The text part is HTML-encoded and shown before the mark;
                                    // GetAnswer is called twice here and reloads the XML each
                                    // time.
                                    s3 = GetAnswer(item, "", "3").Split('|');
                                    QuestionHtml.AppendFormat("<li><div style=\"width:500px; height:auto;\" name=\"{0}\" id=\"wd_{0}\">{1}{2}</div></li>", item.Questions_Id.Trim(), HttpUtility.HtmlEncode(s3[1]), s3[0]);
                                }
                                else
                                {
                                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("notexamjuan"));
                                }

                            }
                            catch (Exception)
                            {
                                // Any exception falls back to showing the stored reply, encoded,
                                // as in the non-result view.
                                QuestionHtml.AppendFormat("<li><div class=\"textarea\" name=\"{0}\" id=\"wd_{0}\">{1}</div></li>", item.Questions_Id, HttpUtility.HtmlEncode(finalDa));
                            }

                        }
                        else
                        {
                            QuestionHtml.AppendFormat("<li><div class=\"textarea\" name=\"{0}\" id=\"wd_{0}\">{1}</div></li>", item.Questions_Id, HttpUtility.HtmlEncode(finalDa));
                        }
                        break;
                    case "50367a53-a774-40fa-8cfa-d21e9ca43b9e"://"判断":
                        // Each line gets its own mark in result mode: GetAnswer returns a mark
                        // only for the side the examinee chose.
                        string da = "";
                        if (!string.IsNullOrEmpty(Request["key"]))
                        {
                            da = GetAnswer(item, "", "Y");
                        }
                        // Only the question id and the mark are placed in the format; the option
                        // text argument is not used by it.
                        QuestionHtml.AppendFormat("<li><label for=\"{0}_Y\">Y、" + LanguageHelper.GetKey("ChapterList_zq") + "{2}</label></li>", item.Questions_Id, item.Questions_OptionOne, da);
                        if (!string.IsNullOrEmpty(Request["key"]))
                        {
                            da = GetAnswer(item, "", "N");
                        }
                        QuestionHtml.AppendFormat("<li><label for=\"{0}_N\">N、" + LanguageHelper.GetKey("ChapterList_cy") + "{2}</label></li>", item.Questions_Id, item.Questions_OptionTwo, da);
                        break;
                    // Sort questions list their items numbered 1 to 10 instead of lettered, then
                    // show the stored reply twice around the localized hint.
                    case "bb393b43-9162-5e6b-8ae7-33c8z3b19221"://"排序":
                        QuestionHtml.Append(GetOpHTML(item, optNum, 4));
                        QuestionHtml.AppendFormat("<li><div name=\"{0}\" class=\"textarea\" id=\"wd_{0}\" >{1}</div>(" + LanguageHelper.GetKey("ChapterList_bzqsrzqdsx") + "){1}</li>", item.Questions_Id, finalDa);
                        break;
                    // Fill-in blanks were already put into the title above, so no body is added.
                    case "ae393b43-9163-4c1a-8ae7-33c8c3b12"://"填空":
                        break;
                    case "bb393b43-9162-5e6b-8ae7-33c8z12"://"综合"
                        // Children are the questions of the passed list whose parent id is this
                        // question's id; a child equal to the parent itself is skipped.
                        if (list != null)
                        {
                            var indCh = 1;
                            foreach (var item2 in list.Where(p => item.Questions_Id == p.Questions_FID).ToList())
                            {
                                if (item.Questions_Id != item2.Questions_Id)
                                {
                                    // The switch is on a constant, so every child goes through the
                                    // A3 case.
                                    switch ("A3")
                                    {
                                        case "A3":
                                            var l3 = list.Where(p => item.Questions_Id == p.Questions_FID).ToList();
                                            // In stem style each child gets its own number from
                                            // indexStr; otherwise it is numbered as prefix "."
                                            // position, e.g. "5.1", where the prefix is indexStr
                                            // minus one because the parent already advanced it.
                                            if (isquesttspli)
                                            {//如果是题干
                                                QuestionHtml.Append(GetQuesionHtml(
                                                 item2, indexStr.ToString(), list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "A3"));
                                            }
                                            else
                                            {
                                                QuestionHtml.Append(GetQuesionHtml(
                                                    item2, (indexStr - 1) + "." + indCh, list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "zhonghe"
                                                    ));
                                            }
                                            indCh++;
                                            break;

                                    }

                                }
                            }
                        }
                        break;
                    case "czp67a53-a774-40fa-8cfa-d21e9ca43czp"://b型题
                        // Every child of a B-type parent is rendered in "Btype" mode with the
                        // current indexStr, and each child advances it.
                        if (list != null)
                        {
                            int bxin = 1;
                            foreach (var item2 in list.Where(p => item.Questions_Id == p.Questions_FID).ToList())
                            {
                                if (item.Questions_Id != item2.Questions_Id)
                                {
                                    var l3 = list.Where(p => item.Questions_Id == p.Questions_FID).ToList();

                                    QuestionHtml.Append(GetQuesionHtml(
                                      item2, indexStr.ToString(), list.Where(p => item.Questions_Id == p.Questions_FID).ToList(), "Btype"
                                      ));
                                    bxin++;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Closes the ul and div opened by whichever heading branch ran.
                QuestionHtml.Append("</ul></div>");
                questtionStr = QuestionHtml.ToString();
            }

            return questtionStr;
        }
        /// <summary>
        /// Returns marks or stored text for one question from the examinee's answer XML; LI is the
        /// option label to check and a selects the comparison mode.
        /// </summary>
        private string GetAnswer(PRINOVIO_Questions item, string LI, string a)
        {
            string answer = "";
            // Outside result mode it shows an error alert and returns an empty string.
            if (!string.IsNullOrEmpty(Request["key"]))
            {
                try
                {
                    // The result record is read on every call, and its file path names the XML
                    // under ~/Resources/ExamXml.
                    modelResult = adoResult.GetByKey(Request["key"]);
                    // An empty XML content check leads to an error alert and an empty string
                    // instead of parsing.
                    if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", modelResult.Result_FilePath)))))
                    {
                        XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", modelResult.Result_FilePath)));
                        XmlNode rooteNode = xmlDoc.DocumentElement;
                        // Each child of the Exam root holds one answer: its queKey attribute is
                        // the question id and its inner text is the examinee's answer.
                        XmlNodeList td_list = rooteNode.SelectNodes("/Exam/*");

                        string[] queKey = new string[td_list.Count];//题目id
                        string[] tex = new string[td_list.Count];//题目内容内容
                        for (int i = 0; i < td_list.Count; i++)
                        {
                            queKey[i] = string.Format("{0}", td_list[i].Attributes["queKey"].Value);
                            tex[i] = td_list[i].InnerText;
                        }
                        // Every node whose key matches is evaluated, so with duplicate keys the
                        // last match decides the result.
                        for (int i = 0; i < td_list.Count; i++)
                        {

                            if (queKey[i] == item.Questions_Id)//查询节点的值匹配
                            {
                                switch (a)
                                {
                                    // Marks only the option the examinee picked, green when that
                                    // label equals the correct answer; other options get no mark.
                                    case "1"://单选
                                        if (tex[i].Trim() == LI)
                                        {
                                            if (tex[i].Trim() == item.Questions_Answer.Trim())
                                            {
                                                answer = "<abbr style='color:Green;'>--√</abbr>";
                                            }
                                            else
                                            {
                                                answer = "<abbr style='color:#f00;'>--×</abbr>";
                                            }
                                        }
                                        break;
                                    // The whole stored text is compared with the whole correct
                                    // answer, so a multi-choice answer is right only when all
                                    // letters match exactly.
                                    case "2"://多选

                                        if (tex[i].Trim() == item.Questions_Answer.Trim())
                                        {
                                            answer = "<abbr style='color:Green;'>-------------------√</abbr>";
                                        }
                                        else
                                        {
                                            answer = "<abbr style='color:#f00;'>--------------------×</abbr>";
                                        }
                                        break;
                                    // A stored "Y" is correct when the correct answer is the
                                    // literal "对"; the "N" case below checks "错" the same way.
                                    case "Y"://判断 y
                                        if (tex[i].Trim() == "Y")
                                        {
                                            if ("对" == item.Questions_Answer.Trim())
                                            {
                                                answer = "<abbr style='color:Green;'>--√</abbr>";
                                            }
                                            else
                                            {
                                                answer = "<abbr style='color:#f00;'>--×</abbr>";
                                            }
                                        }
                                        break;
                                    case "N":
                                        if (tex[i].Trim() == "N")//判断 n
                                        {
                                            if ("错" == item.Questions_Answer.Trim())
                                            {
                                                answer = "<abbr style='color:Green;'>--√</abbr>";
                                            }
                                            else
                                            {
                                                answer = "<abbr style='color:#f00;'>--×</abbr>";
                                            }
                                        }
                                        break;
                                    // Exact text comparison; the mark and the examinee's text are
                                    // joined by '|' for the caller to split.
                                    case "3"://问答题
                                        if (tex[i].Trim() == item.Questions_Answer.Trim())
                                        {
                                            answer = "<abbr style='color:Green;'>--√</abbr>" + "|" + tex[i];

                                        }
                                        else
                                        {
                                            answer = "<abbr style='color:#f00;'>--×</abbr>" + "|" + tex[i];
                                        }
                                        break;
                                    //填空题
                                    case "4":
                                        // Returns the raw stored text, which the caller splits per
                                        // blank.
                                        answer = tex[i];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty answer file returns an empty string, so callers show no marks.
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("notexamjuan"));

                        return "";
                    }
                    return answer;
                }
                catch (Exception)
                {
                    // A missing queKey attribute or an unreadable file lands here and also yields
                    // an empty string.
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("notexamjuan"));
                    return "";
                }
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("notexamjuan"));
                return "";
            }
        }
        /// <summary>
        /// Renders one list item per label in ico, taking the option text from the matching option
        /// field by position.
        /// </summary>
        public StringBuilder GetOpHTML(PRINOVIO_Questions item, string[] ico, int itemtype)
        {
            StringBuilder strb = new StringBuilder();
            string finalDa = string.IsNullOrEmpty(item.Reply) == true ? "" : item.Reply;

            string queID = item.Questions_Id;
            // ind runs 1 to 10 with the label array, so the first label pairs with option one, the
            // second with option two, and so on.
            string optText = null; int ind = 1; string ans;
            foreach (string item2 in ico)
            {
                ans = "";
                switch (ind)
                {
                    case 1:
                        optText = item.Questions_OptionOne;
                        break;
                    case 2:
                        optText = item.Questions_OptionTwo;
                        break;
                    case 3:
                        optText = item.Questions_OptionThree;
                        break;
                    case 4:
                        optText = item.Questions_OptionFour;
                        break;
                    case 5:
                        optText = item.Questions_OptionFive;
                        break;
                    case 6:
                        optText = item.Questions_OptionSix;
                        break;
                    case 7:
                        optText = item.Questions_OptionSeven;
                        break;
                    case 8:
                        optText = item.Questions_OptionEight;
                        break;
                    case 9:
                        optText = item.Questions_OptionNine;
                        break;
                    case 10:
                        optText = item.Questions_OptionTen;
                        break;
                    default:
                        break;
                }
                // Options with empty text are skipped; for modes 2 and 4 the first empty option
                // also ends the list.
                if (!string.IsNullOrEmpty(optText))
                {

                    // Mode 1 adds the per-option mark from GetAnswer in result mode, so only the
                    // chosen option shows one.
                    if (itemtype == 1)
                    {
                        ans = string.IsNullOrEmpty(Request["key"]) ? "" : GetAnswer(item, item2, "1");
                        strb.AppendFormat("<li><label for=\"{0}_" + item2 + "\">" + item2 + "、{1}{2}</label></li>", queID, optText, ans);

                    }
                    else if (itemtype == 2)
                    {
                        strb.AppendFormat("<li><label for=\"{0}_" + item2 + "\">" + item2 + "、{1}</label></li>", queID, optText);

                    }
                    else if (itemtype == 3)
                    {
                        // Mode 3 shows the label and its mark but not the option text.
                        ans = string.IsNullOrEmpty(Request["key"]) ? "" : GetAnswer(item, item2, "1");
                        strb.AppendFormat("<li class=\"checkedInput2\"><label for=\"{0}_" + item2 + "\">" + item2 + "{1}</label></li>", queID, ans);

                    }
                    else
                    {
                        strb.AppendFormat("<li  class=\"checkedInput\"><label for=\"{0}_" + item2 + "\">" + item2 + "、{1}</label></li>", queID, optText);

                    }
                }
                else if (itemtype == 2 || itemtype == 4)
                {
                    // The whole-answer mark from GetAnswer mode "2" is appended once and the list
                    // returns; with four options filled, A to D are listed, then the mark.
                    ans = string.IsNullOrEmpty(Request["key"]) ? "" : GetAnswer(item, item2, "2");
                    strb.Append(ans);
                    return strb;
                }
                ind++;
            }
            return strb;
        }
        /// <summary>
        /// Running displayed question number, starting at 1 for each page instance and shared by
        /// all GetQuesionHtml calls, including recursive ones.
        /// </summary>
        private int indexStr = 1;
    }
}
