/*
 * Renders a read-only mobile view of one submitted exam result, chosen by the HashKey query value.
 * It loads the result record, then the answer XML it points to under ~/Resources/ExamXml/. The
 * question list comes from the paper's stored details, or for random papers it is rebuilt from the
 * queKey attributes in that XML. For each top-level question the reply and score are read from the
 * XML, appended as question HTML to QuestionHtml, and added as a numbered navigation link to
 * LinkStateHtml. Summary fields fill the designer controls. Any failure shows a showTipsMsg tip
 * and stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Text;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ResultExam_mobile : System.Web.UI.Page
    {

        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        public StringBuilder LinkStateHtml = new StringBuilder();
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Number of detail entries, child questions included, so it can exceed the number of
        /// navigation links.
        /// </summary>
        public int SumCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            DataPageBind(Request["HashKey"]);
        }
        protected void DataPageBind(string hashKey)
        {
            if (string.IsNullOrEmpty(hashKey))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "") + "', 4000, 5);", true); return;
            }
            
            PRINOVIO_Result resultModel = adoResult.GetByKey(hashKey);

            // If the lookup for the result's answer XML returns an empty string, a tip is shown
            // and nothing is rendered.
            if (string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultModel.Result_FilePath)))))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("CorrectExam_hgcksxgdsjybsc", "") + "', 4000, 5);", true); return;
            }
            XmlDocument xmlDataXml = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultModel.Result_FilePath)));
            XmlNode examNode = xmlDataXml.DocumentElement;
            //获取试卷
            PRINOVIO_ExaminationPaper examinationPaperModel = new ADOTKS_ExaminationPaper().GetByKey(resultModel.Result_ExamId);
            IList<PRINOVIO_ExamDetail> examDetailList = null;
            // Examination_IsRandom equal to 1 means each sitting drew its own questions, so they
            // are rebuilt from the answer XML instead of the paper.
            if (examinationPaperModel.Examination_IsRandom != 1)
                examDetailList = adoDetail.GetQuestionsByExamId(resultModel.Result_ExamId);
            else
            {
                examDetailList = new List<PRINOVIO_ExamDetail>();
                XmlNodeList nodeList = examNode.SelectNodes("/Exam/*");
                string[] queKeys = new string[nodeList.Count];
                // Builds a quoted key list: keys k1 and k2 become "'k1','k2'" for the question
                // query.
                for (int i = 0; i < nodeList.Count; i++) queKeys[i] = string.Format("'{0}'", nodeList[i].Attributes["queKey"].Value);
                IList<PRINOVIO_Questions> queTmpList = ADOTKS_Questions.GetQuestionListByKeyList2(string.Join(",", queKeys));
                // Sort codes follow the order the query returns, not the element order in the XML.
                int index = 0;
                foreach (var item in queTmpList)
                {
                    index++;
                    XmlNode nodeVal = examNode.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", item.Questions_Id));
                    examDetailList.Add(new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = item,
                        ExamDetail_SortCode = index,
                        ExamDetail_QuestionsId = item.Questions_Id,
                        Reply = nodeVal.InnerText
                    });
                }
            }
            // Passed by ref to every GetQuesionHtml call, so its value carries over from one
            // question to the next.
            int indexD = 1;
            if (examDetailList != null && examDetailList.Count > 0)
            {
                SumCount = examDetailList.Count;
                //考试时间
                string overplus = examinationPaperModel.Examination_QuestionDate.ToString() + ":00";
                ExaminationPaperTitle.InnerText = string.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle","") + "：{0}", examinationPaperModel.Examination_Name);

               

                // Only questions with no parent (FID null, empty or "0") get a number and a link.
                // GetQuesionHtml receives the full list and the XML to handle the rest.
                var qList = examDetailList.Where(p => p.PRINOVIO_Questions.Questions_FID == null 
                    || p.PRINOVIO_Questions.Questions_FID == "" || p.PRINOVIO_Questions.Questions_FID == "0").ToList();
                for (int i = 0; i < qList.Count; i++)
                {
                    XmlNode nodeVal = examNode.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", qList[i].ExamDetail_QuestionsId));
                    // -1 marks that no score attribute was recorded for this question.
                    int score = -1;
                    if (nodeVal != null)
                    {
                        if (examinationPaperModel.Examination_IsRandom == 1)
                            qList[i].PRINOVIO_Questions.Questions_DefaultScore = float.Parse(nodeVal.Attributes["randomScore"].Value);
                        qList[i].Reply = nodeVal.InnerText;
                        if (nodeVal.Attributes["score"]!=null&&!string.IsNullOrEmpty(nodeVal.Attributes["score"].Value))
                            score =Convert.ToInt32( nodeVal.Attributes["score"].Value);
                    }
                    // Either of these two type ids marks a true/false question, where A/B answers
                    // are mapped as well.
                    bool isJudge = qList[i].PRINOVIO_Questions.Questions_QtId == "4" || qList[i].PRINOVIO_Questions.Questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e";//判断题的作答也可能是 A/B
                    // Y (or A on a true/false question) becomes "对", and N (or B) becomes "错".
                    // These are the forms compared with Questions_Answer below.
                    if (qList[i].Reply == "Y" || (isJudge && qList[i].Reply == "A"))
                    {
                        qList[i].Reply = "对";
                    }
                    if (qList[i].Reply == "N" || (isJudge && qList[i].Reply == "B"))
                    {
                        qList[i].Reply = "错";
                    }
                    // A recorded score decides the flag: score 3 gives true, score 0 gives false.
                    // With no score, the flag is exact string equality of reply and answer.
                    bool isErr =score>=0 ? (score <= 0 ? false : true)
                        : qList[i].Reply == qList[i].PRINOVIO_Questions.Questions_Answer;
                    QuestionHtml.Append(QuesionHtml.GetQuesionHtml(qList[i], (i + 1).ToString(), isErr, score, examDetailList, examNode, "", ref indexD));

                    // A link shows as answered when the score is above 0, or when there is no
                    // score and the reply is non-empty. A scored 0 stays unhighlighted.
                    LinkStateHtml.Append(GetLinkStateHtml(
                score >= 0 ? (score <= 0 ? false : true) : qList[i].Reply != "" ? true : false, i + 1, examDetailList.Count
                    ));
                }

                txtStuName.InnerText = resultModel.Result_ToUserName;
                txtAccuracy.InnerText = resultModel.Result_Accuracy + "%";
                txtScore.InnerText = resultModel.Result_SumScore + "";
                // Result_IsThrough 0 shows the "F" text, and any other value shows "S".
                txtIsThrough.InnerText = resultModel.Result_IsThrough == 0 ? LanguageHelper.GetKey("F", "") : LanguageHelper.GetKey("S", "");
                
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("Examination_xgssyjbsc", "") + "', 4000, 5);", true); return;
            }

        }

        /// <summary>
        /// 得到链接状态HTML
        /// </summary>
        /// <param name="isReply"></param>
        /// <param name="currIndex"></param>
        /// <param name="sumCount"></param>
        /// <returns></returns>
        private string GetLinkStateHtml(bool isReply, int currIndex, int sumCount)
        {
            StringBuilder sb = new StringBuilder();
            // The last link and every fifth link get class activeQueNum, and answered links get a
            // green background. With 12 questions, links 5, 10 and 12 get the class.
            if (currIndex == sumCount)
            {
                sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>",
                            currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
            }
            else
                if (currIndex % 5 == 0)
                {
                    sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>",
                             currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
                }
                else
                    sb.AppendFormat("<a href=\"javascript:void(0)\" {1}>{0}</a>",
                            currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
            return sb.ToString();
        }
    }
}
