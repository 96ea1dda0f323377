/*
 * Builds the HTML for one exam question and its sub-questions in three modes: exam answering,
 * practice with hidden answers, and a read-only result view. Render is the entry point. It
 * resolves the type code, collects child questions for group types, numbers top-level questions
 * from the shared ref sortIndex, reads the reply from the detail or the exam XML, then writes the
 * prompt, title and answer inputs. After that it either recurses into the children or adds the
 * practice answers or the result verdict. The other methods are helpers for lookup (TypeCode,
 * Children, Node, Reply), grading (YesNo, IsRight) and markup (FillTitle, Answers, SharedOptions).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CalroTra.Models;
using RM.Common.DotNetConfig;

namespace CalroTra.Dal
{
    /// <summary>
    /// 试题HTML的公共部分 (QuesionHtml 成绩页, QuesionHtml2 练习页, QuesionHtml3 考试页 共用)
    /// 题型编号 (与 ADOTKS_ExamDetail.GetQuestionsByExamId 改写的 Questions_QtId 一致):
    /// 1 单选 2 多选 3 问答 4 判断 5 排序 6 填空 7 综合(材料+小题) 8 B型题 9 三项选择
    /// </summary>
    internal static class QuesionHtmlBase
    {
        /// <summary>
        /// Letters label the choice options by position. Its ten entries match the ten option slots
        /// that Option can return.
        /// </summary>
        public static readonly string[] Letters = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
        /// <summary>
        /// Numbers label the options of ordering questions in the same positional way.
        /// </summary>
        public static readonly string[] Numbers = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

        /// <summary>
        /// Maps question-type ID strings to the codes 1–9 that the rest of this class switches on.
        /// </summary>
        private static readonly Dictionary<string, string> TypeIds = new Dictionary<string, string>
        {
            { "ae393b43-9163-4c1a-8ae7-33c8c3b19271", "1" },
            { "9fa3b2b4-c5e5-400a-99a4-2033c00ac776", "2" },
            { "33404960-f317-4fdc-8d4b-ede53436afe3", "3" },
            { "50367a53-a774-40fa-8cfa-d21e9ca43b9e", "4" },
            { "bb393b43-9162-5e6b-8ae7-33c8z3b19221", "5" },
            { "ae393b43-9163-4c1a-8ae7-33c8c3b12", "6" },
            { "bb393b43-9162-5e6b-8ae7-33c8z12", "7" },
            { "czp67a53-a774-40fa-8cfa-d21e9ca43czp", "8" },
            { "67aczp53-a774-40fa-8cfa-d21e9cczpa43", "9" }
        };

        /// <summary>
        /// 题型编号 1~9: 先看题型对象的ID, 再看 Questions_QtId (ID 或已改写的编号)
        /// </summary>
        public static string TypeCode(PRINOVIO_Questions q)
        {
            string code;
            // The attached type object's ID is tried first, then Questions_QtId as an ID.
            if (q.PRINOVIO_QuestionTypes != null && q.PRINOVIO_QuestionTypes.QuestionTypes_QtId != null
                && TypeIds.TryGetValue(q.PRINOVIO_QuestionTypes.QuestionTypes_QtId, out code))
                return code;
            string qt = (q.Questions_QtId ?? "").Trim();
            if (TypeIds.TryGetValue(qt, out code)) return code;
            // The last fallback accepts a one-digit code from 1 to 9 as is. Anything else, such as
            // "", "0", "10" or an unknown ID, is treated as single choice ("1").
            return (qt.Length == 1 && qt[0] >= '1' && qt[0] <= '9') ? qt : "1";
        }

        /// <summary>
        /// 题型名称
        /// </summary>
        public static string TypeName(PRINOVIO_Questions q)
        {
            // A stored type name wins over the built-in labels. The default case also covers code
            // "1".
            if (q.PRINOVIO_QuestionTypes != null && !string.IsNullOrEmpty(q.PRINOVIO_QuestionTypes.QuestionTypes_Name))
                return q.PRINOVIO_QuestionTypes.QuestionTypes_Name;
            switch (TypeCode(q))
            {
                case "2": return "多选题";
                case "3": return "问答题";
                case "4": return "判断题";
                case "5": return "排序题";
                case "6": return "填空题";
                case "7": return "综合题";
                case "8": return "B型题";
                case "9": return "三项选择题";
                default: return "单选题";
            }
        }

        /// <summary>
        /// 是否带小题的大题 (综合题, B型题)
        /// </summary>
        public static bool IsGroup(string code)
        {
            return code == "7" || code == "8";
        }

        /// <summary>
        /// 顶层题目 (没有父题)
        /// </summary>
        public static bool IsTop(PRINOVIO_Questions q)
        {
            // An empty parent ID, "0" or the literal "&nbsp;" all mean the question has no parent.
            return string.IsNullOrEmpty(q.Questions_FID) || q.Questions_FID == "0" || q.Questions_FID == "&nbsp;";
        }

        /// <summary>
        /// 大题的小题 (Questions_FID 为大题ID), 按列表顺序
        /// </summary>
        public static List<PRINOVIO_ExamDetail> Children(IList<PRINOVIO_ExamDetail> list, PRINOVIO_Questions parent)
        {
            if (list == null) return new List<PRINOVIO_ExamDetail>();
            // A child is any detail whose parent ID equals this question's ID, kept in list order.
            // A question that names itself as its parent is excluded, so Render cannot recurse
            // into itself forever.
            return list.Where(p => p != null && p.PRINOVIO_Questions != null
                && p.PRINOVIO_Questions.Questions_FID == parent.Questions_Id
                && p.PRINOVIO_Questions.Questions_Id != parent.Questions_Id).ToList();
        }

        /// <summary>
        /// 第 i 个选项 (1~10)
        /// </summary>
        public static string Option(PRINOVIO_Questions q, int i)
        {
            // Positions outside 1–10 give null. Callers skip null and empty options alike.
            switch (i)
            {
                case 1: return q.Questions_OptionOne;
                case 2: return q.Questions_OptionTwo;
                case 3: return q.Questions_OptionThree;
                case 4: return q.Questions_OptionFour;
                case 5: return q.Questions_OptionFive;
                case 6: return q.Questions_OptionSix;
                case 7: return q.Questions_OptionSeven;
                case 8: return q.Questions_OptionEight;
                case 9: return q.Questions_OptionNine;
                case 10: return q.Questions_OptionTen;
                default: return null;
            }
        }

        /// <summary>
        /// 考试XML中该题的节点 /Exam/Quesion[@queKey]
        /// </summary>
        public static XmlNode Node(XmlNode root, string questionId)
        {
            if (root == null || string.IsNullOrEmpty(questionId)) return null;
            // Apostrophes are removed so the ID cannot break the quoted XPath literal. The path
            // starts with "/", so it searches from the document root whichever node is passed in.
            return root.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", questionId.Replace("'", "")));
        }

        /// <summary>
        /// 作答: 明细上的 Reply, 没有时取考试XML节点的内容
        /// </summary>
        public static string Reply(PRINOVIO_ExamDetail d, XmlNode root)
        {
            // A reply on the detail wins. The XML is read only when that is empty. A null root
            // makes Node return null, which gives "".
            if (!string.IsNullOrEmpty(d.Reply)) return d.Reply;
            XmlNode node = Node(root, d.PRINOVIO_Questions.Questions_Id);
            return node != null ? node.InnerText : "";
        }

        /// <summary>
        /// 本题分值: 试卷明细的分值, 没有时取试题默认分
        /// </summary>
        public static int Score(PRINOVIO_ExamDetail d)
        {
            // The first positive value wins: the detail's score, then the question's score, then
            // the default score. So a detail score of 0 with a question score of 5 gives 5.
            if (d.ExamDetail_Fen > 0) return d.ExamDetail_Fen;
            if (d.PRINOVIO_Questions.ExamDetail_Fen > 0) return d.PRINOVIO_Questions.ExamDetail_Fen;
            return Convert.ToInt32(d.PRINOVIO_Questions.Questions_DefaultScore);
        }

        /// <summary>
        /// 题号标题: 第 n 题 [题型] (m分)
        /// </summary>
        public static string Prompt(string number, string typeName, int score)
        {
            StringBuilder sb = new StringBuilder();
            // When the language keys resolve to the default texts, Prompt("3", "单选题", 2) gives
            // "第&nbsp;3&nbsp;题&nbsp;[单选题]&nbsp;（2分）".
            sb.Append(LanguageHelper.GetKey("ChapterList_di", "第")).Append("&nbsp;").Append(number).Append("&nbsp;");
            sb.Append(LanguageHelper.GetKey("ChapterList_ti", "题"));
            if (!string.IsNullOrEmpty(typeName)) sb.Append("&nbsp;[").Append(typeName).Append("]");
            // A score of zero or less leaves the points part out.
            if (score > 0) sb.Append("&nbsp;（").Append(score).Append(LanguageHelper.GetKey("ChapterList_fen", "分")).Append("）");
            return sb.ToString();
        }

        /// <summary>
        /// 判断题的作答/答案统一成 Y / N
        /// </summary>
        public static string YesNo(string value)
        {
            string v = (value ?? "").Trim();
            // Several spellings map to Y or N, for example "对" gives Y and "0" gives N. Any other
            // text comes back trimmed but otherwise unchanged and is compared as is.
            if (v == "Y" || v == "y" || v == "对" || v == "√" || v == "正确" || v == "1") return "Y";
            if (v == "N" || v == "n" || v == "错" || v == "×" || v == "错误" || v == "0") return "N";
            return v;
        }

        /// <summary>
        /// 作答是否正确 (客观题): 判断题按 Y/N, 多选/排序不计分隔符和顺序 (排序计顺序), 其余不分大小写
        /// </summary>
        public static bool IsRight(PRINOVIO_Questions q, string reply)
        {
            // An empty reply or an empty stored answer always counts as wrong, so unanswered
            // questions never pass.
            if (string.IsNullOrEmpty(reply) || string.IsNullOrEmpty(q.Questions_Answer)) return false;
            string code = TypeCode(q);
            if (code == "4") return YesNo(reply) == YesNo(q.Questions_Answer);
            // Whitespace, commas, 、 and | are removed and the text is uppercased. An answer of "A,
            // C" becomes "AC". For ordering questions, order still matters: "2,1,3" equals "213",
            // but not "123".
            string a = Regex.Replace(q.Questions_Answer, @"[\s,，、|]", "").ToUpper();
            string r = Regex.Replace(reply, @"[\s,，、|]", "").ToUpper();
            if (code == "2")
            {
                // Only multiple choice ignores order. Sorting both strings makes reply "c|a" and
                // answer "A,C" both "AC".
                a = new string(a.ToCharArray().OrderBy(c => c).ToArray());
                r = new string(r.ToCharArray().OrderBy(c => c).ToArray());
            }
            return a == r;
        }

        /// <summary>
        /// 填空题: 题干中的 (　) 换成输入框 tk_{题ID}_{序号}, 作答按 "、" 分开依次填入
        /// </summary>
        public static string FillTitle(PRINOVIO_Questions q, string reply, bool disabled)
        {
            string title = q.Questions_Title ?? "";
            // Replies are split on 、, so "北京、上海" fills the first two blanks.
            string[] replies = string.IsNullOrEmpty(reply) ? new string[0] : reply.Split('、');
            int i = 0;
            // Each pair of half- or full-width brackets with at least one character inside becomes
            // an input, taken in order. Empty "()" is left as text.
            return Regex.Replace(title, @"[\(（](.| )+?[\)）]", m =>
            {
                // The counter i is captured by the lambda, so blanks are numbered 0, 1, 2 in title
                // order. Extra blanks get empty values and extra replies are dropped.
                string value = i < replies.Length ? replies[i] : "";
                string input = string.Format("<input type=\"text\" class=\"exam_result_input_text\" name=\"{0}\" value=\"{1}\" id=\"tk_{0}_{2}\" data=\"\"{3} />",
                    q.Questions_Id, System.Web.HttpUtility.HtmlAttributeEncode(value), i, disabled ? " disabled=\"true\"" : "");
                i++;
                return input;
            });
        }

        /// <summary>
        /// 作答区的 li: 单选/多选/三项选择/判断/排序/问答 (填空在题干里, 大题没有)
        /// </summary>
        /// <param name="q">试题</param>
        /// <param name="reply">作答</param>
        /// <param name="disabled">不可再改 (成绩页, 或已答且一次作答模式)</param>
        /// <param name="options">没有自己的选项时用的选项 (B型题的小题用大题的选项)</param>
        public static string Answers(PRINOVIO_Questions q, string reply, bool disabled, PRINOVIO_Questions options)
        {
            StringBuilder sb = new StringBuilder();
            string id = q.Questions_Id;
            string dis = disabled ? " disabled=\"true\"" : "";
            reply = reply ?? "";
            string code = TypeCode(q);
            switch (code)
            {
                case "1":
                case "2":
                case "9":
                    // A B-type sub-question without its own first option takes its options from
                    // the shared parent question.
                    PRINOVIO_Questions src = (options != null && string.IsNullOrEmpty(q.Questions_OptionOne)) ? options : q;
                    string inputType = code == "2" ? "checkbox" : "radio";
                    for (int i = 0; i < Letters.Length; i++)
                    {
                        string text = Option(src, i + 1);
                        // Empty options are skipped, but letters stay tied to position. If option
                        // 3 is empty, option 4 is still labeled D.
                        if (string.IsNullOrEmpty(text)) continue;
                        string ico = Letters[i];
                        // For multiple choice, a box is checked when its letter appears anywhere
                        // in the reply, so "AC" checks A and C. Single choice needs the whole
                        // trimmed reply to equal the letter.
                        bool isChecked = code == "2" ? reply.ToUpper().Contains(ico) : reply.Trim().ToUpper() == ico;
                        sb.AppendFormat("<li{0}><input type=\"{1}\" name=\"{2}\" id=\"{2}_{3}\" data=\"{3}\"{4}{5} /><label for=\"{2}_{3}\">{3}{6}</label></li>",
                            isChecked ? " class=\"checkedInput\"" : "", inputType, id, ico, isChecked ? " checked=\"checked\"" : "", dis,
                            code == "9" ? "" : "、" + text);
                    }
                    break;
                case "4":
                    // Any of the accepted spellings checks the matching Y or N radio button.
                    string yn = YesNo(reply);
                    sb.AppendFormat("<li{0}><input type=\"radio\" name=\"{1}\" id=\"{1}_Y\" data=\"Y\"{2}{3} /><label for=\"{1}_Y\">Y、{4}</label></li>",
                        yn == "Y" ? " class=\"checkedInput\"" : "", id, yn == "Y" ? " checked=\"checked\"" : "", dis, LanguageHelper.GetKey("Train_dui", "对"));
                    sb.AppendFormat("<li{0}><input type=\"radio\" name=\"{1}\" id=\"{1}_N\" data=\"N\"{2}{3} /><label for=\"{1}_N\">N、{4}</label></li>",
                        yn == "N" ? " class=\"checkedInput\"" : "", id, yn == "N" ? " checked=\"checked\"" : "", dis, LanguageHelper.GetKey("Chapter_cuo", "错"));
                    break;
                case "5":
                    for (int i = 0; i < Numbers.Length; i++)
                    {
                        string text = Option(q, i + 1);
                        if (!string.IsNullOrEmpty(text)) sb.AppendFormat("<li>{0}、{1}</li>", Numbers[i], text);
                    }
                    // Ordering questions list their numbered items read-only. The order itself is
                    // typed into one textarea.
                    sb.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\" style=\"width:100px;height:18px;\"{1}>{2}</textarea>({3})</li>",
                        id, dis, System.Web.HttpUtility.HtmlEncode(reply), LanguageHelper.GetKey("ChapterList_bzqsrzqdsx", "请输入正确的顺序"));
                    break;
                case "3":
                    // Codes 6, 7 and 8 add nothing here. Fill-in inputs are in the title, and
                    // group questions answer through their children.
                    sb.AppendFormat("<li><textarea name=\"{0}\" id=\"wd_{0}\"{1}>{2}</textarea></li>", id, dis, System.Web.HttpUtility.HtmlEncode(reply));
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// B型题大题的公用选项 (只列出, 由小题作答)
        /// </summary>
        public static string SharedOptions(PRINOVIO_Questions q)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Letters.Length; i++)
            {
                string text = Option(q, i + 1);
                // The shared B-type options are plain li items with no inputs; the sub-questions
                // carry the answer controls.
                if (!string.IsNullOrEmpty(text)) sb.AppendFormat("<li class=\"exam_option\">{0}、{1}</li>", Letters[i], text);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 显示方式: 考试作答, 练习 (带隐藏的答案和解析), 成绩 (只读, 带作答、答案和对错)
        /// </summary>
        public enum Mode { Exam, Practise, Result }

        /// <summary>
        /// 一道题的HTML. 顶层题 (sub 为 false) 用 sortIndex 作题号并加一;
        /// 综合题/B型题显示 "n.1~n.k", 小题依次为 n.1, n.2 ...
        /// </summary>
        /// <param name="item">试卷明细 (含试题)</param>
        /// <param name="number">小题的题号; 顶层题为 null</param>
        /// <param name="list">整张试卷的明细 (用来找小题)</param>
        /// <param name="root">考试XML根节点 (小题的作答、得分); 可为 null</param>
        /// <param name="sortIndex">下一个大题题号</param>
        /// <param name="mode">显示方式</param>
        /// <param name="lockAnswered">已作答的题不可再改 (一次作答的计分模式)</param>
        /// <param name="isRight">成绩页: 本题是否答对 (null 时自行判断)</param>
        /// <param name="score">成绩页: 本题得分 (-1 时未赋分)</param>
        /// <param name="shared">B型题小题用的大题选项</param>
        public static string Render(PRINOVIO_ExamDetail item, string number, IList<PRINOVIO_ExamDetail> list, XmlNode root, ref int sortIndex,
            Mode mode, bool lockAnswered, bool? isRight, int score, PRINOVIO_Questions shared)
        {
            // A missing detail or question gives an error block and does not advance sortIndex.
            if (item == null || item.PRINOVIO_Questions == null)
                return "<div>" + LanguageHelper.GetKey("ChapterList_dqtmfsyc", "当前题目发生异常") + "</div>";
            PRINOVIO_Questions q = item.PRINOVIO_Questions;
            string code = TypeCode(q);
            bool sub = number != null;
            List<PRINOVIO_ExamDetail> children = IsGroup(code) ? Children(list, q) : new List<PRINOVIO_ExamDetail>();
            int top = sortIndex;
            if (!sub)
            {
                // With sortIndex 4, a group with three children is numbered "4.1~4.3", and any
                // other question "4". Only top-level calls then raise sortIndex to 5.
                number = children.Count > 0 ? top + ".1~" + top + "." + children.Count : top.ToString();
                sortIndex++;
            }
            string reply = Reply(item, root);
            // The result mode always disables inputs. lockAnswered disables only questions that
            // already have a reply.
            bool disabled = mode == Mode.Result || (lockAnswered && !string.IsNullOrEmpty(reply));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<div class=\"{0}\" data-key=\"{1}\" data-type=\"{2}\">", sub ? "ques_Context2" : "ques_Context", q.Questions_Id, code);
            sb.AppendFormat("<div class=\"exam_Prompt\">{0}</div>", Prompt(number, TypeName(q), Score(item)));
            // Only fill-in titles are rewritten. Other titles are written as stored, so their HTML
            // markup takes effect.
            sb.AppendFormat("<div class=\"exam_Title\">{0}</div>", code == "6" ? FillTitle(q, reply, disabled) : q.Questions_Title);
            sb.Append("<ul class=\"exam_result\">");
            if (code == "8") sb.Append(SharedOptions(q));
            if (!IsGroup(code)) sb.Append(Answers(q, reply, disabled, shared));
            sb.Append("</ul>");
            if (IsGroup(code))
            {
                // Top-level groups number their children from the plain number, not the "4.1~4.3"
                // range. The children get a non-null number, so the recursion leaves sortIndex
                // unchanged.
                string prefix = sub ? number : top.ToString();
                for (int k = 0; k < children.Count; k++)
                {
                    // Children always work out their own verdict and score. They get the parent
                    // question as shared options only for B-type groups.
                    sb.Append(Render(children[k], prefix + "." + (k + 1), list, root, ref sortIndex, mode, lockAnswered, null, -1, code == "8" ? q : null));
                }
            }
            else if (mode == Mode.Practise)
            {
                // Number "4.2" becomes "4_2", giving element IDs a_4_2, a1_4_2 and a2_4_2 for the
                // page script.
                string idx = number.Replace(".", "_").Replace("~", "_");
                string daan = LanguageHelper.GetKey("ChapterList_zqda", "正确答案") + "：" + q.Questions_Answer + "<br />";
                if (!string.IsNullOrEmpty(q.Questions_Discription))
                    daan += LanguageHelper.GetKey("ChapterList_zssm", "知识说明") + "：" + q.Questions_Discription;
                sb.AppendFormat("<span class=\"answer\" id=\"a_{0}\" style=\"display:none;\">{1}</span>", idx, q.Questions_Answer);
                sb.AppendFormat("<div class=\"answer1\" id=\"a1_{0}\" style=\"display:none;\">{1}<div class=\"clear\"></div></div>", idx, daan);
                sb.AppendFormat("<div class=\"answer2\" id=\"a2_{0}\" style=\"display:none;\">{1}<div class=\"clear\"></div></div>", idx, daan);
            }
            else if (mode == Mode.Result)
            {
                // With no score passed in, the XML score attribute is used. A present but
                // non-numeric value leaves score at 0, because TryParse writes 0 when it fails.
                if (score < 0)
                {
                    XmlNode node = Node(root, q.Questions_Id);
                    if (node != null && node.Attributes["score"] != null && !string.IsNullOrEmpty(node.Attributes["score"].Value))
                        int.TryParse(node.Attributes["score"].Value, out score);
                    else
                        score = -1;
                }
                // A passed verdict wins. Otherwise any known score decides, and only a positive
                // score counts as right. Only without a score is the reply compared with the
                // answer.
                bool right = isRight.HasValue ? isRight.Value : (score >= 0 ? score > 0 : IsRight(q, reply));
                sb.Append("<div class=\"exam_answer\">");
                sb.Append(right ? "<abbr style=\"color:Green;\">√</abbr>" : "<abbr style=\"color:#f00;\">×</abbr>");
                // The reply is HTML-encoded; the stored answer is written as is.
                sb.AppendFormat("&nbsp;{0}：{1}&nbsp;&nbsp;{2}：{3}", LanguageHelper.GetKey("Result_ndda", "你的答案"),
                    string.IsNullOrEmpty(reply) ? LanguageHelper.GetKey("Result_wzd", "未作答") : System.Web.HttpUtility.HtmlEncode(reply),
                    LanguageHelper.GetKey("ChapterList_zqda", "正确答案"), q.Questions_Answer);
                // Points appear only when a score is known, including 0.
                if (score >= 0) sb.AppendFormat("&nbsp;&nbsp;{0}：{1}", LanguageHelper.GetKey("Result_df", "得分"), score);
                if (!string.IsNullOrEmpty(q.Questions_Discription))
                    sb.AppendFormat("<br />{0}：{1}", LanguageHelper.GetKey("ChapterList_zssm", "知识说明"), q.Questions_Discription);
                sb.Append("</div>");
            }
            sb.Append("</div>");
            return sb.ToString();
        }
    }
}
