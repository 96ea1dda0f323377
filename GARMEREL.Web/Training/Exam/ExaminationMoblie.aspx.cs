/*
 * Rebuilds an exam-taking page from a saved exam record, which the HashKey request value names,
 * and restores answers and remaining time from that record's XML file. When no session user is
 * present, Page_Load first empties the XML's Exam root. PageDataBind then loads the result and
 * paper, sets the scoring mode and, if the XML is found, hands off to ContinuedExam. ContinuedExam
 * calls Examine to lay out the paper afresh when the XML holds no question nodes. Otherwise it
 * rebuilds each top-level question with its saved reply, in paper order for fixed papers or from
 * the XML's question keys for random ones, filling QuestionHtml, LinkStateHtml, SumCount and the
 * title, time and answered-count controls.
 */
namespace GARMEREL.Web.Training.Exam
{
    using GARMEREL.Busines.DAL;
    using RM.Common.DotNetBean;
    using RM.Common.DotNetCode;
    using RM.Common.DotNetData;
    using RM.Common.DotNetEncrypt;
    using RM.Common.DotNetJson;
    using RM.Common.DotNetUI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using CalroTra.Dal;
    using CalroTra.Models;
    using System.Xml;
    using RM.Common.DotNetFile;


    public class ExaminationMoblie : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl ExaminationPaperTitle;
        /// <summary>
        /// Shows the remaining time: a formatted paper duration on a fresh start, or the saved
        /// overplusDate value when an exam is resumed.
        /// </summary>
        protected HtmlGenericControl surplusDate;
        /// <summary>
        /// Shows how many top-level questions already have a saved reply.
        /// </summary>
        protected HtmlGenericControl currQueCount;
        /// <summary>
        /// 计分题目总数
        /// </summary>
        public int SumCount;
        //考试记录
        CalroTra.Dal.ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        CalroTra.Dal.ADOTKS_Result adoResult = new ADOTKS_Result();
        Templates temp = new Templates();
        /// <summary>
        /// Never assigned in the shown code, so every call that forwards NewExam passes an empty
        /// string.
        /// </summary>
        string NewExam = "";
        /// <summary>
        /// 导航html
        /// </summary>
        public StringBuilder LinkStateHtml = new StringBuilder();
        /// <summary>
        /// 考题html
        /// </summary>
        public StringBuilder QuestionHtml = new StringBuilder();
        /// <summary>
        /// 考核过程标识
        /// </summary>
        public string resultKey = "";
        //计分模式。0为单选题计分，1为多选题计分。
        public string iscensor = "0";
        /// <summary>
        /// 试题编号索引
        /// </summary>
        private int indexStr = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //清空推出没用交卷的试卷xml
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                // With no session user, every child node is removed from the XML root of the
                // record named by HashKey and the file is saved, so the next load finds no saved
                // answers; PageDataBind still runs afterwards.
                string hashKey = Request["HashKey"];
                PRINOVIO_Result clearObj = string.IsNullOrEmpty(hashKey) ? null : adoResult.GetByKey(hashKey);
                string xmlPath = clearObj == null ? null : Server.MapPath(string.Format("~/Resources/ExamXml/{0}", clearObj.Result_FilePath));
                XmlDocument xmlDoc = new XmlDocument();
                if (xmlPath != null && DirFileHelper.IsExistFile(xmlPath))
                {
                    xmlDoc.Load(xmlPath);
                    XmlNode root = xmlDoc.SelectSingleNode("Exam");
                    XmlNodeList list = root.ChildNodes;
                    // The child nodes are copied to a separate list first, because removing nodes
                    // changes the live ChildNodes collection that the loop would otherwise be
                    // walking.
                    foreach (XmlNode xn in list.Cast<XmlNode>().ToList())//遍历 
                    {
                        root.RemoveChild(xn);
                    }
                    xmlDoc.Save(xmlPath);
                }
            }
            PageDataBind(Request["HashKey"]);
        }

        //绑定数据
        protected void PageDataBind(string hashKey)
        {

            // A missing HashKey or an unknown record only registers a client tip message and
            // returns, which leaves the question and link HTML empty.
            if (string.IsNullOrEmpty(hashKey))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('页面信息不正确，请刷新页面或重新登录再次尝试!', 4000, 5);", true);
                return;
            }
            resultKey = hashKey;
            PRINOVIO_Result resultObj = adoResult.GetByKey(hashKey);
            if (resultObj == null)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('页面信息不正确，请刷新页面或重新登录再次尝试.', 4000, 5);", true);
                return;
            }
            PRINOVIO_ExaminationPaper exam = new ADOTKS_ExaminationPaper().GetByKey(resultObj.Result_ExamId);
            //计分模式。0为单选题计分，1为多选题计分。
            iscensor = !string.IsNullOrEmpty(exam.iscensor) ? exam.iscensor : "0";
            // The exam is shown only when GetXmlByRedis returns non-empty XML for the record's
            // file path; otherwise a tip is registered and the result row is deleted through
            // DeleteData_Base.
            if (!String.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath)))))
            {
                ContinuedExam(resultObj, exam, NewExam);
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "fileError", "showTipsMsg('相关数据已经被删除，请联系管理员.', 4000, 5);", true);
                new RM_System_Dal().DeleteData_Base("PRINOVIO_Result", "Result_Id",new string[]{resultObj.Result_Id});
                return;
            }

        }

        /// <summary>
        /// 获取测试标签html
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private string GetLinkStateHtml(int count)
        {
            // Builds one link per top-level question for a fresh paper, and marks the last link
            // and every multiple of five with activeQueNum; for count 7 the links run from 1 to 7,
            // with 5 and 7 marked.
            if (count < 1)
                return "<strong>加载错误</strong>";
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= count; i++)
            {
                if (i == count)
                {
                    sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                    break;
                }
                    
                if (i % 5 == 0)
                {
                    sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\">{0}</a>", i);
                }
                else
                    sb.AppendFormat("<a href=\"javascript:void(0)\">{0}</a>", i);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取测试标签html
        /// </summary>
        /// <param name="isReply"></param>
        /// <param name="currIndex"></param>
        /// <param name="sumCount"></param>
        /// <returns></returns>
        private string GetLinkStateHtml(bool isReply, int currIndex, int sumCount)
        {
            StringBuilder sb = new StringBuilder();
            // Builds a single link for question currIndex, with a green inline style when it is
            // answered and activeQueNum when it is the last index or a multiple of five; for
            // currIndex 10 of 12, unanswered, this gives a marked link with no style.
            if (currIndex == sumCount)
            {
                sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
            }
            else if (currIndex % 5 == 0)
            {
                sb.AppendFormat("<a href=\"javascript:void(0)\" class=\"activeQueNum\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
            }
            else
                sb.AppendFormat("<a href=\"javascript:void(0)\" {1}>{0}</a>", currIndex, isReply ? "style=\"background-color:#a0ff76; color: black;\"" : string.Empty);
            return sb.ToString();
        }

        //初始化考核数据
        private void Examine(string examKey, string NewExam)
        {
            // Lays out a paper with no saved answers: the link bar counts only questions whose
            // Questions_FID is null, "0" or empty, while SumCount counts every detail except those
            // with the four listed exam types.
            IList<PRINOVIO_ExamDetail> list = new ADOTKS_ExamDetail().GetQuestionsByExamId(examKey);
            if (list != null && list.Count > 0)
            {
                LinkStateHtml.Append(GetLinkStateHtml(list.Where(p => p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "").ToList().Count));
                SumCount = list.Where(p => p.ExamDetail_ExamType != "7" && p.ExamDetail_ExamType != "8" && p.ExamDetail_ExamType != "bb393b43-9162-5e6b-8ae7-33c8z12" && p.ExamDetail_ExamType != "czp67a53-a774-40fa-8cfa-d21e9ca43czp").ToList().Count;
                // The paper duration is shown as minutes and seconds, so a value giving "5:00" has
                // four characters and is padded to "05:00", while "90:00" is kept as it is.
                string str = list[0].PRINOVIO_ExaminationPaper.Examination_QuestionDate.ToString() + ":00";
                surplusDate.InnerText = str.Length == 4 ? "0" + str : str;
                ExaminationPaperTitle.InnerText = string.Format("试卷标题：{0}", list[0].PRINOVIO_ExaminationPaper.Examination_Name);
                IList<PRINOVIO_ExamDetail> examBaseList = list.Where(p => p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "").ToList();
                // sortNum starts at 1 and is passed by ref, so any change GetQuesionHtml makes to
                // it carries into the next question's call.
                int sortNum = 1;
                for (int i = 0; i < examBaseList.Count; i++)
                {
                    QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(examBaseList[i], (i + 1).ToString(), list,null,null,ref sortNum, iscensor, NewExam));
                }
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('相关数据不正确，请联系管理员或刷新页面再次尝试', 4000, 5);", true);
                return;
            }
        }

        /// <summary>
        /// 继续考试
        /// </summary>
        /// <param name="resultObj"></param>
        /// <param name="exam"></param>
        /// <param name="NewExam"></param>
        private void ContinuedExam(PRINOVIO_Result resultObj, PRINOVIO_ExaminationPaper exam, string NewExam)
        {
            //读取考题xml
            XmlDocument xmlDoc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", resultObj.Result_FilePath)));
            // The document element's children are the saved question nodes, and the last child's
            // overplusDate attribute holds the remaining time that is shown.
            XmlNode root = xmlDoc.DocumentElement;
            //如果考题已经做完，子节点为空，从新加载考题
            if (!root.HasChildNodes)
            {
                Examine(resultObj.Result_ExamId, NewExam);
                return;
            }
            //初始化页面数据
            {
                ExaminationPaperTitle.InnerText = string.Format("试卷标题：{0}", exam.Examination_Name);
                // For papers whose Examination_IsRandom isn't 1, the question set comes from the
                // paper's detail rows, and each top-level question's saved reply is looked up by
                // its question id in the queKey attribute of a Quesion node.
                if (exam.Examination_IsRandom != 1)//非随机
                {
                    IList<PRINOVIO_ExamDetail> list = new ADOTKS_ExamDetail().GetQuestionsByExamId(resultObj.Result_ExamId);
                    if (list != null && list.Count > 0)
                    {
                        SumCount = list.Where(p => p.ExamDetail_ExamType != "7" && p.ExamDetail_ExamType != "8" && p.ExamDetail_ExamType != "bb393b43-9162-5e6b-8ae7-33c8z12" && p.ExamDetail_ExamType != "czp67a53-a774-40fa-8cfa-d21e9ca43czp").ToList().Count; 
                        surplusDate.InnerText = root.LastChild.Attributes["overplusDate"].Value;
                        int currCount = 0;
                        IList<PRINOVIO_ExamDetail> examBaseList = list.Where(p => p.PRINOVIO_Questions.Questions_FID == null || p.PRINOVIO_Questions.Questions_FID == "0" || p.PRINOVIO_Questions.Questions_FID == "").ToList();
                        int sortNum = 1;
                        //这里能确保list和 examBaseList的顺序是一样的目的是关联嵌套题
                        for (int i = 0; i < examBaseList.Count; i++)
                        {
                            // The XPath is absolute, so it matches only when the document element
                            // is named Exam.
                            XmlNode node = root.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", examBaseList[i].PRINOVIO_Questions.Questions_Id));
                            if (node != null && !string.IsNullOrEmpty(node.InnerText))
                            {
                                examBaseList[i].Reply = node.InnerText;
                            }
                            QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(examBaseList[i], (i + 1).ToString(), list, root, null, ref sortNum, iscensor, NewExam));
                            // Each top-level question adds one link to the bar, and the answered
                            // counter rises for each one whose reply is non-empty.
                            LinkStateHtml.Append(GetLinkStateHtml(string.IsNullOrEmpty(list[i].Reply) ? false : true, i + 1, list.Count));
                            if (!string.IsNullOrEmpty(examBaseList[i].Reply))
                                currCount++;
                        }
                        currQueCount.InnerText = currCount.ToString();
                    }
                }
                else//随机
                {
                    // For random papers the question set is whatever the XML lists: each child's
                    // queKey is quoted and the keys are joined, so keys a, b and c become
                    // 'a','b','c' for GetQuestionListByKeyList.
                    XmlNodeList rootChildNodes = root.SelectNodes("/Exam/*");
                    string[] ids = new string[rootChildNodes.Count];
                    for (int i = 0; i < rootChildNodes.Count; i++)
                        ids[i] = string.Format("'{0}'", rootChildNodes[i].Attributes["queKey"].Value);
                    IList<PRINOVIO_Questions> queList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", ids), "");
                    surplusDate.InnerText = root.LastChild.Attributes["overplusDate"].Value;
                    int currCount = 0;
                    SumCount = queList.Count;
                    if (queList == null || queList.Count < 1)
                    {
                        ShowMsgHelper.Alert_Error("随机试卷数据异常，或许是题库中和随机试卷要求的数据不一致造成，请联系管理员。");
                        return;
                    }
                    // list holds a detail for every fetched question, nested ones included,
                    // numbered in fetch order, and it is passed to GetQuesionHtml alongside each
                    // top-level detail.
                    List<PRINOVIO_ExamDetail> list = new List<PRINOVIO_ExamDetail>();
                    for (int i = 0; i < queList.Count; i++)
                    {
                        PRINOVIO_ExamDetail detail = new PRINOVIO_ExamDetail() { PRINOVIO_Questions = queList[i], ExamDetail_ExaminationId = exam.Examination_EpId, 
                        ExamDetail_SortCode = i + 1, ExamDetail_QuestionsId = queList[i].Questions_Id };
                        list.Add(detail);
                    }
                    // Only top-level questions are rendered, and "$nbsp;" also counts as top-level
                    // here; they are ordered by Questions_QtId, which sets their display numbers.
                    queList = queList.Where(p => p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID == null || p.Questions_FID == "$nbsp;").OrderBy(p => p.Questions_QtId).ToList();
                    int sortNum = 1;
                    for (int i = 0; i < queList.Count; i++)
                    {
                        PRINOVIO_ExamDetail dr = new PRINOVIO_ExamDetail() { PRINOVIO_Questions = queList[i], ExamDetail_ExaminationId = exam.Examination_EpId, ExamDetail_SortCode = i + 1, ExamDetail_QuestionsId = queList[i].Questions_Id };
                        XmlNode node = root.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", queList[i].Questions_Id));
                        if (node != null)
                        {
                            if (!string.IsNullOrEmpty(node.InnerText))
                                dr.Reply = node.InnerText;
                            // A question found in the XML takes its score from the node's
                            // randomScore attribute, which replaces Questions_DefaultScore on the
                            // fetched question object; that attribute must be present and must
                            // parse as a float.
                            dr.PRINOVIO_Questions.Questions_DefaultScore = float.Parse(node.Attributes["randomScore"].Value);
                        }
                        QuestionHtml.Append(QuesionHtml3.GetQuesionHtml(dr, (i + 1).ToString(), list, root, null, ref sortNum, iscensor, NewExam));
                        LinkStateHtml.Append(GetLinkStateHtml(string.IsNullOrEmpty(dr.Reply) ? false : true, i + 1, queList.Count));
                        if (!string.IsNullOrEmpty(dr.Reply))
                            currCount++;
                    }
                    // Ends as the number of rendered questions that have a saved reply.
                    currQueCount.InnerText = currCount.ToString();
                }
            }
        }
    }
}
