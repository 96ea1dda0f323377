/*
 * Renders an exam-taking page for the result record named by the HashKey request value, either as
 * a fresh paper or resumed from the answer XML file tied to that record. Page_Load reads the
 * session user and the NewExam flag, then PageDataBind checks the key, loads the result and paper,
 * and confirms the XML has content before calling ContinuedExam. ContinuedExam falls back to
 * Examine when the XML root has no children; otherwise it restores saved answers along either a
 * fixed-order or a random-paper path. Every path appends each question's markup to QuestionHtml
 * and its navigation link to LinkStateHtml, and writes the title, remaining time and answered
 * count into the server controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;
using RM.Common.DotNetData;
using System.Xml;
using RM.Common.DotNetCode;
using System.Web.UI;
using System.Web.Script.Serialization;
using RM.Common.DotNetBean;
using RM.Common.DotNetRedis;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Training.Exam
{

    public partial class Examination : System.Web.UI.Page
    {
        /// <summary>
        /// Stays empty when no session user exists, because the session user is only read when it
        /// is non-null.
        /// </summary>
        public string userid =  "";
        public string faceImg = "";
        /// <summary>
        /// Total number of exam detail rows for the paper, including rows whose question has a
        /// parent (FID) value, so it can exceed the number of rendered top-level questions.
        /// </summary>
        public int SumCount;
        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        HashOperator adoredis = new HashOperator();
        public StringBuilder LinkStateHtml = new StringBuilder();
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// Compared against "1" in GetOpHTML to disable inputs that already have an answer, and
        /// passed through to every GetQuesionHtml call.
        /// </summary>
        public string iscensor = "0";
        /// <summary>
        /// Holds the HashKey value once PageDataBind finds it non-empty; it is never reset on the
        /// error paths that follow.
        /// </summary>
        public string resultKey;
        public PRINOVIO_ExaminationPaper exam = null;//考卷
        Templates temp = new Templates();
        string NewExam = "";
        /// <summary>
        /// Caches, for 300 seconds per paper id, the JSON of the paper's top-level questions used
        /// by the non-random branch of ContinuedExam.
        /// </summary>
        HashOperator redis = new HashOperator();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId + "";
                faceImg = RM.Common.DotNetBean.RequestSession.GetSessionUser().faceImg + "";
            }
            // Not validated; it is only passed through to Examine, ContinuedExam and
            // GetQuesionHtml.
            NewExam = Request["NewExam"];
            PageDataBind(Request["HashKey"]);
        }

        /// <summary>
        /// 页面数据绑定
        /// </summary>
        /// <param name="hashKey"></param>
        protected void PageDataBind(string hashKey)
        {
            // A missing key and an unknown key both end in the same startup tip script, and
            // nothing else is rendered.
            if (string.IsNullOrEmpty(hashKey))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "") + "', 4000, 5);", true);
                return;
            }
            resultKey = hashKey;
            PRINOVIO_Result resultObj = adoResult.GetByKey(hashKey);
            if (resultObj == null)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "") + "', 4000, 5);", true);
                return;
            }

            exam = new ADOTKS_ExaminationPaper().GetByKey(resultObj.Result_ExamId);
            // Content is read only to check it is non-empty; ContinuedExam reopens the same path
            // with XMLHelper.ReadXml to parse it.
            string content = XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath)));
            if (string.IsNullOrEmpty(content))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "fileError", "showTipsMsg('" + LanguageHelper.GetKey("Examination_xgssyjbsc", "") + "', 4000, 5);", true);
                // An empty answer file also deletes the result row itself, so the same HashKey
                // fails the GetByKey check on the next request.
                new RM_System_Dal().DeleteData_Base("PRINOVIO_Result", "Result_Id", new string[] { resultObj.Result_Id });
                return;
            }
            ContinuedExam(resultObj, exam, NewExam);
        }

        /// <summary>
        /// 获取题目的选项HTML
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public StringBuilder GetOpHTML(PRINOVIO_ExamDetail item, string[] ico, int itemtype)
        {
            StringBuilder html = new StringBuilder();
            // Null becomes "", so the Contains test below is safe and an unanswered question
            // matches no letter.
            string thisReply = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;
            string name = item.PRINOVIO_Questions.Questions_Id;
            string valVector = null;
            string inputHtml = "";
            // 1-based position in ico that selects which of the ten option fields supplies the
            // text, e.g. the third label picks Questions_OptionThree.
            int htmlid = 1;
            foreach (var itemico in ico)
            {
                if (htmlid == 1)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionOne;
                }
                else if (htmlid == 2)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionTwo;
                }
                else if (htmlid == 3)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionThree;
                }
                else if (htmlid == 4)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionFour;
                }
                else if (htmlid == 5)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionFive;
                }
                else if (htmlid == 6)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionSix;
                }
                else if (htmlid == 7)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionSeven;
                }
                else if (htmlid == 8)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionEight;
                }
                else if (htmlid == 9)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionNine;
                }
                else if (htmlid == 10)
                {
                    valVector = item.PRINOVIO_Questions.Questions_OptionTen;
                }
                // Options with empty text are skipped, but htmlid still advances, so labels stay
                // bound to their own option fields.
                if (!string.IsNullOrEmpty(valVector))
                {
                    string iconHtml = "";
                    string checkedC = "";
                    // Substring test on the saved reply: a multiple-choice reply such as "AC"
                    // checks both A and C.
                    if (thisReply.Contains(itemico))
                    {
                        iconHtml = "checked=\"checked\"";
                        checkedC = " class=\"checkedInput\"";
                    }
                    if (!string.IsNullOrEmpty(thisReply))
                    {
                        if (iscensor == "1")
                        {
                            iconHtml += " disabled=\"true\" ";
                        }
                    }
                    // Types 1 and 3 get radio buttons sharing the question id as name, so only one
                    // can be picked; type 2 gets checkboxes.
                    if (itemtype == 1)
                    {
                        // The literal {0} is left in the markup so the AppendFormat below replaces
                        // it with the question id, giving ids like "<id>_A".
                        inputHtml = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + itemico + "\" " + iconHtml + " data=\"" + itemico + "\" />";
                    }
                    else if (itemtype == 2)
                    {
                        inputHtml = "<input type=\"checkbox\" name=\"{0}\" id=\"{0}_" + itemico + "\" " + iconHtml + " data=\"" + itemico + "\" />";
                    }
                    else if (itemtype == 3)
                    {
                        inputHtml = "<input type=\"radio\" name=\"{0}\" id=\"{0}_" + itemico + "\" " + iconHtml + " data=\"" + itemico + "\" />";
                    }
                    if (itemtype == 1 || itemtype == 2)
                    {
                        html.AppendFormat("<li " + checkedC + ">" + inputHtml + "<label for=\"{0}_" + itemico + "\">" + itemico + "、{1}</label></li>", name, valVector);
                    }
                    else if (itemtype == 3)
                    {
                        // Type 3 shows only the letter, not the option text, and always uses the
                        // checkedInput2 class, even when unchecked.
                        checkedC = " class=\"checkedInput2\"";
                        html.AppendFormat("<li " + checkedC + ">" + inputHtml + "<label for=\"{0}_" + itemico + "\">" + itemico + "</label></li>", name);
                    }
                    else
                    {
                        html.AppendFormat("<li " + checkedC + ">" + inputHtml + "<label for=\"{0}_" + itemico + "\">" + itemico + "、{1}</label></li>", name, valVector);
                    }
                }
                htmlid += 1;
            }
            return html;
        }

        /// <summary>
        /// 获取快捷导航的状态
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        string GetLinkStateHtml(int count)
        {
            // Zero or a negative count yields a single message instead of links.
            if (count < 1)
                return "<strong>" + LanguageHelper.GetKey("ChapterList_dqtmfsyc","") + "</strong>";
            StringBuilder str = new StringBuilder();
            for (int i = 1; i <= count; i++)
            {
                // Every fifth link and the last one get the activeQueNum class; for count 7 that
                // marks 5 and 7, and the break ends the loop at the last number.
                if (i == count)
                {
                    str.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                    break;
                }
                else if (i % 5 == 0)
                {
                    str.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                }
                else
                    str.AppendFormat("<a href=\"javascript:void(0)\">{0}</a>", i);
            }
            return str.ToString();
        }

        /// <summary>
        /// 获取快捷导航的状态
        /// </summary>
        /// <param name="isReply">当前是否作答</param>
        /// <param name="currIndex">当前序号</param>
        /// <param name="sumCount">总共个数</param>
        /// <returns></returns>
        private string GetLinkStateHtml(bool isReply, int currIndex, int sumCount)
        {
            StringBuilder str = new StringBuilder();
            // Same class rule as the count-based overload, applied to a single link, with an
            // inline green background added when the question has a reply.
            if (currIndex == sumCount)
            {
                str.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, (isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty));
            }
            else if (currIndex % 5 == 0)
            {
                str.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, (isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty));
            }
            else
                str.AppendFormat("<a href=\"javascript:void(0)\" {1}>{0}</a>", currIndex, (isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty));
            return str.ToString();
        }

        /// <summary>
        /// 直接做题
        /// </summary>
        /// <param name="examKey"></param>
        void Examine(string examKey, string NewExam)
        {
            int normalQuestionIndex = 1;
            // Fresh-attempt path: the paper's detail rows are rendered with every reply cleared,
            // so no option starts checked.
            List<PRINOVIO_ExamDetail> detailList = adoDetail.GetQuestionsByExamId(examKey);
            if (detailList != null && detailList.Count > 0)
            {
                List<PRINOVIO_ExamDetail> ListFid = detailList;

                // A row counts as top-level when its question exists and its FID is null, "0", "",
                // or "&nbsp;"; only those rows get a navigation link.
                LinkStateHtml.Append(GetLinkStateHtml(ListFid.Where(p => p.PRINOVIO_Questions != null && (p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "" || p.PRINOVIO_Questions.Questions_FID == "&nbsp;")).ToList().Count));
                SumCount = ListFid.Count;
                //多少分钟
                string date = detailList[0].PRINOVIO_ExaminationPaper.Examination_QuestionDate + ":00";

                ExaminationPaperTitle.InnerText = string.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle", "") + "：{0}", detailList[0].PRINOVIO_ExaminationPaper.Examination_Name);
                // Same top-level filter as above; the full detailList is still passed to
                // GetQuesionHtml with each top-level row.
                IList<PRINOVIO_ExamDetail> ListdetailList = detailList.Where(p => p.PRINOVIO_Questions != null && (p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "" || p.PRINOVIO_Questions.Questions_FID == "&nbsp;")).ToList();

                for (int i = 0; i < ListdetailList.Count; i++)
                {
                    ListdetailList[i].Reply = null;
                    // normalQuestionIndex is passed by ref, so GetQuesionHtml can advance one
                    // counter shared across all questions on the page.
                    QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(ListdetailList[i], (i + 1) + "",
                           detailList, null, null, ref normalQuestionIndex, iscensor, NewExam));
                }
                // A four-character value such as "5:00" is padded to "05:00"; other lengths are
                // shown unchanged.
                surplusDate.InnerText = date.Length == 4 ? "0" + date : date;
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "") + "', 4000, 5);", true);
            }
        }
        /// <summary>
        /// 打乱List<T>泛型中的顺序
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ListT"></param>
        /// <returns></returns>
        public static List<PRINOVIO_ExamDetail> RandomSortList(IList<PRINOVIO_ExamDetail> ListT)
        {
            // Each item is inserted at a random position from 0 to the current count, which yields
            // a random permutation; an empty input gives an empty list.
            Random random = new Random();
            List<PRINOVIO_ExamDetail> newList = new List<PRINOVIO_ExamDetail>();
            foreach (PRINOVIO_ExamDetail item in ListT)
            {
                newList.Insert(random.Next(newList.Count + 1), item);
            }
            return newList;
        }
        /// <summary>
        /// 接着答题
        /// </summary>
        /// <param name="resultObj"></param>
        /// <param name="exam"></param>
        private void ContinuedExam(PRINOVIO_Result resultObj, PRINOVIO_ExaminationPaper exam, string NewExam)
        {
            XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath)));//创建XmlDocument对象，并打开Result_FilePath

            //获取 PRINOVIO_Result 表的  Result_FilePath (储存 阅读器中的  路径地址)
            XmlNode nodeRoot = xmlDoc.DocumentElement;
            // An answer file whose root has no child nodes means nothing has been saved yet, so
            // the paper starts fresh.
            if (!nodeRoot.HasChildNodes)
            {
                Examine(resultObj.Result_ExamId, NewExam);
                return;
            }
            ExaminationPaperTitle.InnerText = string.Format(LanguageHelper.GetKey("CorrectExam_ExamTitle", "") + "：{0}", exam.Examination_Name);
            //PRINOVIO_Result resultObj,先根据 PRINOVIO_Result resultObj 去找 用户已经选中的选项
            if (exam.Examination_IsRandom != 1)//非随机 先将问题存储起来
            {
                List<PRINOVIO_ExamDetail> detailList = adoDetail.GetQuestionsByExamId(resultObj.Result_ExamId);
                int normalQuestionIndex = 1;
                if (detailList != null && detailList.Count > 0)
                {
                    SumCount = detailList.Count;
                    // Remaining time is read from the overplusDate attribute of the root's last
                    // child; a missing attribute throws here.
                    surplusDate.InnerText = nodeRoot.LastChild.Attributes["overplusDate"].Value;

                    int completeCount = 0;


                    List<PRINOVIO_ExamDetail> newQuestion = new List<PRINOVIO_ExamDetail>();
                    newQuestion = detailList;

                    if (newQuestion != null && newQuestion.Count > 0)
                    {
                        for (int i = 0; i < newQuestion.Count; i++)
                        {
                            // Reply is cleared on every row before answers are copied back, so
                            // only answers found in the XML show as checked.
                            newQuestion[i].Reply = null;
                        }
                    }

                    XmlNode questionNode;

                    var timeCache_Alt2 = redis.Get("ADOTKS_ExamDetailGetQuestionsByExamIdToList" + resultObj.Result_ExamId);
                    List<PRINOVIO_ExamDetail> dataListtimeCache_Alt2 = new List<PRINOVIO_ExamDetail>();
                    JavaScriptSerializer jss_Alt2 = new JavaScriptSerializer();
                    // On a cache miss, or when the cached value is an empty JSON array, the
                    // top-level list is rebuilt from the database rows and stored again for 300
                    // seconds.
                    if (string.IsNullOrEmpty(timeCache_Alt2) || timeCache_Alt2 == "[]")
                    {
                        dataListtimeCache_Alt2 = newQuestion.Where(p => p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "" || p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "&nbsp;").ToList();
                        ///序列化成JSON格式字符串
                        timeCache_Alt2 = jss_Alt2.Serialize(dataListtimeCache_Alt2);
                        ///添加到Redis，300表示5分钟
                        redis.Set("ADOTKS_ExamDetailGetQuestionsByExamIdToList" + resultObj.Result_ExamId, timeCache_Alt2, 300);
                    }
                    else
                    {
                        //反序列化成List
                        dataListtimeCache_Alt2 = jss_Alt2.Deserialize<List<PRINOVIO_ExamDetail>>(timeCache_Alt2);
                    }

                    for (int i = 0; i < dataListtimeCache_Alt2.Count; i++)
                    {
                        // Saved answers are located by the Quesion element whose queKey equals the
                        // question id; the element text is the reply.
                        questionNode = nodeRoot.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", dataListtimeCache_Alt2[i].PRINOVIO_Questions.Questions_Id));

                        if (questionNode != null && !string.IsNullOrEmpty(questionNode.InnerText))
                        {
                            dataListtimeCache_Alt2[i].Reply = questionNode.InnerText;
                            // The reply is also copied onto the matching rows of newQuestion,
                            // which is the list passed alongside each question to GetQuesionHtml.
                            foreach (var q in newQuestion.Where(p => p.PRINOVIO_Questions != null && p.PRINOVIO_Questions.Questions_Id == dataListtimeCache_Alt2[i].PRINOVIO_Questions.Questions_Id)) q.Reply = questionNode.InnerText;
                        }

                        QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(dataListtimeCache_Alt2[i], (i + 1) + "",
                            newQuestion, nodeRoot, null, ref normalQuestionIndex, iscensor, NewExam));
                        // Link numbers follow the cached list order, but the last-link class is
                        // tested against newQuestion.Count, which includes child rows.
                        LinkStateHtml.Append(GetLinkStateHtml((string.IsNullOrEmpty(dataListtimeCache_Alt2[i].Reply) ? 0 : 1) == 1, i + 1, newQuestion.Count));

                        if (!string.IsNullOrEmpty(dataListtimeCache_Alt2[i].Reply))
                            completeCount++;
                    }
                    // Shows how many top-level questions have a non-empty saved reply.
                    currQueCount.InnerText = completeCount + "";
                }
            }
            else
            {
                int normalQuestionIndex = 1;
                // In the random-paper branch, the XML itself defines which questions belong to
                // this attempt, one queKey attribute per child element.
                XmlNodeList nodeList = nodeRoot.SelectNodes("/Exam/*");
                string[] queKeyArr = new string[nodeList.Count];
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // Each key is wrapped in single quotes with embedded quotes doubled, so the
                    // joined string reads like 'a','b' for the query list.
                    queKeyArr[i] = string.Format("'{0}'", nodeList[i].Attributes["queKey"].Value.Replace("'", "''"));
                }
                IList<PRINOVIO_Questions> dataList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", queKeyArr), "");
                //XML核心内容解析完毕
                surplusDate.InnerText = nodeRoot.LastChild.Attributes["overplusDate"].Value;
                int completeCount = 0;
                SumCount = dataList.Count;

                if (dataList == null || dataList.Count < 1)
                {
                    RM.Common.DotNetUI.ShowMsgHelper.Alert_Error(RM.Common.DotNetConfig.LanguageHelper.GetKey("Examination_sjsjsjychxst","") + "");
                    return;
                }
                var detailList = new List<PRINOVIO_ExamDetail>();

                // A detail row is built for every fetched question, including child questions, and
                // passed as the full list with each top-level question rendered below.
                for (int i = 0; i < dataList.Count; i++)
                {
                    var detailObj = new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = dataList[i],
                        ExamDetail_ExaminationId = exam.Examination_EpId,
                        ExamDetail_SortCode = i + 1,
                        ExamDetail_Fen = Convert.ToInt32(dataList[i].Questions_DefaultScore),
                        ExamDetail_QuestionsId = dataList[i].Questions_Id
                    };
                    detailList.Add(detailObj);
                }

                // Only top-level questions are rendered, ordered by their question type's sort
                // code, so the display order can differ from the XML order.
                dataList = dataList.Where(p => (p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID == null || p.Questions_FID == "&nbsp;")).OrderBy(p => p.PRINOVIO_QuestionTypes.QuestionTypes_SortCode).ToList();

                for (int i = 0; i < dataList.Count; i++)
                {
                    var detailObj = new PRINOVIO_ExamDetail()
                    {
                        PRINOVIO_Questions = dataList[i],
                        ExamDetail_ExaminationId = exam.Examination_EpId,
                        ExamDetail_SortCode = i + 1,
                        ExamDetail_Fen = Convert.ToInt32(dataList[i].Questions_DefaultScore),
                        ExamDetail_QuestionsId = dataList[i].Questions_Id
                    };

                    // A question missing from the XML keeps its default score and renders with no
                    // reply.
                    XmlNode questionNode = nodeRoot.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", dataList[i].Questions_Id));
                    //有些添加的 这次没有进入

                    if (questionNode != null)
                    {
                        //问卷表里有 通过 Quesion 节点遍历
                        if (!string.IsNullOrEmpty(questionNode.InnerText))
                            detailObj.Reply = questionNode.InnerText;
                        // randomScore overrides the default score on the shared question object,
                        // so the matching row in detailList sees the new score too.
                        detailObj.PRINOVIO_Questions.Questions_DefaultScore = float.Parse(questionNode.Attributes["randomScore"].Value);
                        // Convert.ToInt32 rounds a float to the nearest integer with ties to even,
                        // so 2.5 gives 2 and 3.5 gives 4.
                        detailObj.ExamDetail_Fen = Convert.ToInt32(detailObj.PRINOVIO_Questions.Questions_DefaultScore);
                    }
                    QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(detailObj, (i + 1) + "",
                        detailList, nodeRoot, null, ref normalQuestionIndex, iscensor, NewExam));
                    // Here the last-link class is tested against the count of top-level questions,
                    // so it falls on the final rendered link.
                    LinkStateHtml.Append(GetLinkStateHtml((string.IsNullOrEmpty(detailObj.Reply) ? 0 : 1) == 1, i + 1, dataList.Count));

                    if (!string.IsNullOrEmpty(detailObj.Reply))
                        completeCount++;
                }
                currQueCount.InnerText = completeCount + "";
            }
        }
    }
}
