/*
 * Shows a student's graded exam. Page_Load checks the session and passes the HashKey from the
 * request to DataPageBind. DataPageBind loads the result record, reads that attempt's XML file
 * under Resources/ExamXml and loads the paper. It takes the questions from the XML for random
 * papers, or from the stored exam details otherwise. For each top-level question it normalizes the
 * reply, decides whether it is correct, and appends the question HTML and a numbered status link
 * to the public builders. Finally it fills the summary fields from the stored result.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using System.Collections.Generic;
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ResultExam : System.Web.UI.Page
    {
        /// <summary>
        /// Set to the count of all exam detail rows, child questions included, not just the
        /// numbered top-level ones.
        /// </summary>
        public int SumCount = 0;
        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        public System.Text.StringBuilder LinkStateHtml = new System.Text.StringBuilder();//输出题目答题状态链接
        public System.Text.StringBuilder QuestionHtml = new System.Text.StringBuilder();//输出题目HTML
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
            }
            else
            {
                // The name field shows the "nothing" text unless a successful bind later
                // overwrites it with the student's name.
                txtStuName.InnerHtml = LanguageHelper.GetKey("nothing", "");
                DataPageBind(Request["HashKey"]);
            }
        }
        protected void DataPageBind(string hashKey)
        {
            // Without a HashKey, a client-side tip is registered and nothing else is bound.
            if (string.IsNullOrEmpty(hashKey))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "") + "', 4000, 5);", true);
                return;
            }
            // Result_FilePath on this record names the attempt's XML file. The same path is built
            // twice below.
            PRINOVIO_Result result = adoResult.GetByKey(hashKey);
            //读试卷正确ＸＭＬ
            var xmlOut = XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", result.Result_FilePath)));
            // The text fetched above serves only as a check that the XML exists. The document
            // itself is parsed again by ReadXml from the same path.
            if (string.IsNullOrEmpty(xmlOut))
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("CorrectExam_hgcksxgdsjybsc", "") + "', 4000, 5);", true);
                return;
            }
            XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", result.Result_FilePath)));//读取考试XML信息
            XmlNode xmlnode = xmlDoc.DocumentElement;
            PRINOVIO_ExaminationPaper model = new ADOTKS_ExaminationPaper().GetByKey(result.Result_ExamId);
            IList<PRINOVIO_ExamDetail> ExamDetailList = null;
            // On a random paper, the questions are those listed as children of /Exam, each with a
            // queKey attribute. The keys are quoted and comma-joined, so keys k1 and k2 give
            // 'k1','k2' for GetQuestionListByKeyList.
            if (model.Examination_IsRandom == 1)
            {
                ExamDetailList = new List<PRINOVIO_ExamDetail>();
                var xmlNodeList = xmlnode.SelectNodes("/Exam/*");
                var questionIdArray = new string[xmlNodeList.Count];
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    questionIdArray[i] = string.Format("'{0}'", xmlNodeList[i].Attributes["queKey"].Value);
                }
                var QuestionList = CalroTra.Dal.ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", questionIdArray), "");
                // Sort codes run 1, 2, 3… in the order QuestionList returns the questions.
                int estg = 0;
                foreach (PRINOVIO_Questions question in QuestionList)
                {
                    estg++;
                    // The element name Quesion is matched as spelled. The node's inner text is the
                    // student's reply.
                    XmlNode xn = xmlnode.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", question.Questions_Id));
                    ExamDetailList.Add(new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = question,
                        ExamDetail_SortCode = estg,
                        ExamDetail_QuestionsId = question.Questions_Id,
                        Reply = xn.InnerText
                    });

                }
            }
            else
            {
                // A fixed paper takes its question list from the stored exam details for this exam
                // id.
                ExamDetailList = adoDetail.GetQuestionsByExamId(result.Result_ExamId);
            }
            if (ExamDetailList != null && ExamDetailList.Count > 0)
            {
                SumCount = ExamDetailList.Count;
                string limitTime = model.Examination_QuestionDate.ToString() + ":00";
                ExaminationPaperTitle.InnerText = string.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle", "") + "：{0}", model.Examination_Name);
                // Only questions whose parent id is "0", empty or null are numbered and linked
                // here. The full ExamDetailList is still passed to the rendering helpers.
                var list = ExamDetailList.Where(p => p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "" || p.PRINOVIO_Questions.Questions_FID == null).ToList();
                // Passed by ref, so any change GetQuesionHtml makes carries over to the next
                // question.
                int pageIndex = 1;//分页页码,总试题数/每页面列出5个试题
                for (int i = 0; i < list.Count; i++)
                {
                    // If no node matches, score stays -1 and Reply keeps whatever the detail row
                    // already had.
                    XmlNode xn = xmlnode.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", list[i].ExamDetail_QuestionsId));
                    int score = -1;
                    if (xn != null)
                    {
                        if (model.Examination_IsRandom == 1)
                        {
                            // Random papers take each question's score from the node's randomScore
                            // attribute, replacing the default score.
                            list[i].PRINOVIO_Questions.Questions_DefaultScore = float.Parse(xn.Attributes["randomScore"].Value);
                        }
                        list[i].Reply = xn.InnerText;//试题回复结果
                        // A non-empty score attribute is a forced score. Otherwise -1 means
                        // correctness is judged by comparing the answer.
                        if (xn.Attributes["score"] != null && !string.IsNullOrEmpty(xn.Attributes["score"].Value))
                            score = Convert.ToInt32(xn.Attributes["score"].Value);
                    }
                    bool isJudge = list[i].PRINOVIO_Questions.Questions_QtId == "4" || list[i].PRINOVIO_Questions.Questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e";//判断题的作答也可能是 A/B
                    // For true/false questions, Y or A shows as 对 and N or B as 错. For other types
                    // only Y and N are mapped.
                    if (list[i].Reply == "Y" || (isJudge && list[i].Reply == "A"))
                    {
                        list[i].Reply = "对";
                    }
                    if (list[i].Reply == "N" || (isJudge && list[i].Reply == "B"))
                    {
                        list[i].Reply = "错";
                    }
                    // A forced score decides alone: 0 is wrong and anything above 0 is right. With
                    // -1, both texts must be non-empty and equal ignoring case, so reply "ab"
                    // against answer "AB" counts as correct.
                    bool correct = (score >= 0) ? ((score > 0) ? true : false) : (!string.IsNullOrEmpty(list[i].Reply) && !string.IsNullOrEmpty(list[i].PRINOVIO_Questions.Questions_Answer) && list[i].Reply.ToLower() == list[i].PRINOVIO_Questions.Questions_Answer.ToLower());
                    QuestionHtml.Append(QuesionHtml.GetQuesionHtml(list[i], (i + 1).ToString(), correct, score, ExamDetailList, xmlnode, "", ref pageIndex));
                    // Zero tells GetLinkStateHtml to judge by score and answer. For exam types 7,
                    // 8 and the two listed ids, GetQuesionRtght supplies the flag instead.
                    int flag = 0;
                    if (list[i].ExamDetail_ExamType == "7" || list[i].ExamDetail_ExamType == "8" || list[i].ExamDetail_ExamType == "bb393b43-9162-5e6b-8ae7-33c8z12" || list[i].ExamDetail_ExamType == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                    {
                        flag = QuesionHtml.GetQuesionRtght(list[i], ExamDetailList, xmlnode, model);
                    }
                    LinkStateHtml.Append(GetLinkStateHtml(score, list[i].Reply, list[i].PRINOVIO_Questions.Questions_Answer, i + 1, list.Count, flag));//正确,没做,错误
                }
                // The summary shows the stored name, accuracy, total score and pass state as saved
                // on the result record. They are not recomputed from the questions above.
                txtStuName.InnerText = result.Result_ToUserName;
                txtAccuracy.InnerText = result.Result_Accuracy + "%";
                txtScore.InnerText = result.Result_SumScore + "";
                // Result_IsThrough 0 shows the F text and any other value shows the S text.
                txtIsThrough.InnerText = (result.Result_IsThrough == 0) ? LanguageHelper.GetKey("F", "") : LanguageHelper.GetKey("S", "");
            }
            else
            {
                // An empty or null question list only shows a tip. The summary fields are not
                // filled.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("Examination_xgssyjbsc", "") + "', 4000, 5);", true);
            }
        }

        /// <summary>
        /// 输出考生答题状态超链接
        /// </summary>
        /// <param name="score">赋分 -1 取答题结果 >=0 强制赋分</param>
        /// <param name="reply">学生的答案</param>
        /// <param name="answer">标准答案</param>
        /// <param name="index">题号</param>
        /// <param name="sumCount">总题数</param>
        /// <param name="flag">题目状态标记，0 时按赋分和答案判断</param>
        /// <returns></returns>
        private string GetLinkStateHtml(int score, string reply, string answer, int index, int sumCount, int flag)
        {
            string color = "";
            // With flag 0, the style depends on score and reply. A negative score with an empty
            // reply gets no style. A reply equal to the answer gets #FBD8D8, and any other reply
            // gets #008000. A positive score gets #FBD8D8 only when the reply equals the answer. A
            // score of 0 gets no style.
            if (flag == 0)
            {
                if (score < 0)
                {
                    if (reply == null || reply == "")
                    {
                        color = "";
                    }
                    else if (reply == answer)
                    {
                        color = "style=\"background-color: #FBD8D8; color: White;\"";
                    }
                    else
                    {
                        color = "style=\"background-color: #008000; color: White;\"";
                    }
                }
                else if (score > 0)
                {
                    // This comparison is exact and case-sensitive, unlike the case-insensitive
                    // check that sets correct in DataPageBind.
                    if (reply == answer)
                    {
                        color = "style=\"background-color: #FBD8D8; color: White;\"";
                    }
                }
            }
            else
            {
                // A non-zero flag fixes the style: 1 gives #FBD8D8, 3 gives #008000, and 2 or any
                // other value gives none.
                if (flag == 1)
                {
                    color = "style=\"background-color: #FBD8D8; color: White;\"";
                }
                else if (flag == 2)
                {
                    color = "";
                }
                else if (flag == 3)
                {
                    color = "style=\"background-color: #008000; color: White;\"";
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Every fifth number and the last one get the activeQueNum class. With 12 questions
            // those are 5, 10 and 12.
            if (index == sumCount || index % 5 == 0) sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", index, color);
            else sb.AppendFormat("<a href=\"javascript:void(0)\" {1}>{0}</a>", index, color);
            return sb.ToString();
        }
    }
}
