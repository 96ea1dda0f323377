/*
 * Builds the score report for one exam attempt. It reads the saved answer XML for the result key
 * and grades each question against the stored answers or manual scores. It writes the totals back
 * to the result record, then may grant credit, update exam plan progress and issue certificates.
 * Finally it works out the user's rank and fills the page's HTML controls. Page_Load sets
 * placeholder text, reads the action, calls DataBindPage and then clears two per-user Redis
 * entries through cler. AOzs and CreatCodeEncoder together create a certificate record and its QR
 * code image, while the counter helpers and ConvertToDataTable are separate utilities.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using System.Collections;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using System.Data;
using CalroTra.Models;
using GARMEREL.Busines;
using System.Text;
using RM.Common.DotNetUI;
using System.Xml;
using System.Linq;
using ThoughtWorks.QRCode.Codec;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// Code-behind for the report page; the public fields Paimingindex, resulttime and ShowContent
    /// are filled during DataBindPage so the markup can render them.
    /// </summary>
    public class Report : System.Web.UI.Page
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int Paimingindex;

        /// <summary>
        /// Server controls declared for the markup; Page_Load gives them placeholder text, and
        /// DataBindPage overwrites it only when it runs through to the end.
        /// </summary>
        protected HtmlForm form1;
        protected HtmlGenericControl examName;
        protected HtmlGenericControl examInfo;
        protected HtmlGenericControl score;
        protected HtmlGenericControl sumCount;
        protected HtmlGenericControl isThrough;
        protected HtmlGenericControl examInfo1;
        protected HtmlGenericControl accuracy;
        protected HtmlGenericControl errorNums;
        protected HtmlGenericControl notNums;
        protected HtmlGenericControl rightNums;
        protected HtmlGenericControl quesCount;
        protected HtmlGenericControl passScore;
        protected HtmlGenericControl examDate;
        protected HtmlGenericControl userName;

        /// <summary>
        /// 当前用户
        /// </summary>
        private SessionUser user { get { return RequestSession.GetSessionUser(); } }

        /// <summary>
        /// Answer time of the current result, copied from the ranking list when the result is found
        /// there.
        /// </summary>
        public string resulttime = "";


        /// <summary>
        /// Custom content taken from the paper named by the exam query value, set only when that
        /// paper's Examination_IsResult is non-empty and not "0".
        /// </summary>
        public string ShowContent = "";

        /// <summary>
        /// Taken from the action query value; "correct" lets someone view a result that belongs to
        /// another member and keeps the stored answer time unchanged.
        /// </summary>
        private string action = "";

        ///// <summary>
        ///// 缓存
        ///// </summary>
        private HashOperator adoredis = new HashOperator();

        ///// <summary>
        ///// 数据库更新模板
        ///// </summary>
        private Templates templates = new Templates();

        /// <summary>
        /// 明细
        /// </summary>
        private CalroTra.Dal.ADOTKS_ExamDetail adoDetail = new CalroTra.Dal.ADOTKS_ExamDetail();

        /// <summary>
        /// 试卷
        /// </summary>
        private CalroTra.Dal.ADOTKS_ExaminationPaper adoExam = new CalroTra.Dal.ADOTKS_ExaminationPaper();

        /// <summary>
        /// 成绩
        /// </summary>
        private CalroTra.Dal.ADOTKS_Result adoResult = new CalroTra.Dal.ADOTKS_Result();

        /// <summary>
        /// 课件类型
        /// </summary>
        private CalroTra.Dal.ADOTKS_CoursewareType adoctype = new CalroTra.Dal.ADOTKS_CoursewareType();
        /// <summary>
        /// 是否统计总数
        /// </summary>
        private bool tongjiSum = false;

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlValue(string value)
        {
            // A null input becomes an empty string, and each single quote is doubled so the value
            // can sit inside a quoted literal in DataView filters and SQL text, e.g. O'Neil
            // becomes O''Neil.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 更新课件类型的对错统计数
        /// </summary>
        /// <param name="pid"></param>
        public void UpdateInitInfo(bool flag, string pid)
        {
            // Loads the whole courseware-type table once and hands it to the recursion, so parent
            // rows are found in memory rather than by further queries.
            DataTable dtNodes = adoctype.GetAllTable();
            if (DataTableHelper.IsExistRows(dtNodes))
            {
                DataView dv = new DataView(dtNodes);
                // Selects the row or rows whose id equals pid; if pid matches nothing, the loop
                // body never runs and nothing is written.
                dv.RowFilter = "CoursewareType_CtId = '" + SqlValue(pid) + "'";

                foreach (DataRowView drv in dv)
                {
                    // Blank columns count as 0; any other non-numeric text would make
                    // Convert.ToInt32 throw.
                    int c_yes = string.IsNullOrEmpty(drv["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Yes"]);
                    int c_wrong = string.IsNullOrEmpty(drv["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Wrong"]);
                    int c_count = string.IsNullOrEmpty(drv["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Count"]);
                    string c_id = drv["CoursewareType_CtId"].ToString();
                    string c_parentId = drv["CoursewareType_ParentId"].ToString();

                    // A true flag adds a right answer and a false flag a wrong one, while the
                    // total always grows by one, e.g. yes 3, wrong 1, count 4 with flag true
                    // becomes 4, 1, 5.
                    if (flag)
                    {
                        c_yes++;
                    }
                    else
                    {
                        c_wrong++;
                    }
                    c_count++;
                    // Walks up the parent chain before this node is saved; the ref counters pass
                    // through unchanged, because each ancestor increments its own stored values.
                    UpdateGetTreeNode2(flag, pid, c_parentId, dtNodes, ref c_yes, ref c_wrong, ref c_count);
                    adoctype.UpdateNum(c_yes, c_wrong, c_count, c_id);
                }
            }
        }

        //递归
        public void UpdateGetTreeNode2(bool flag, string pid, string parentID, DataTable dtNode, ref int c_yes, ref int c_wrong, ref int c_count)
        {
            // A separate DAL instance handles the ancestor writes.
            ADOTKS_CoursewareType adoctype2 = new ADOTKS_CoursewareType();

            DataView dv = new DataView(dtNode);
            // Looks up the parent by id; an empty or unknown parent id gives no rows, and that
            // ends the recursion at the root.
            dv.RowFilter = "CoursewareType_CtId = '" + SqlValue(parentID) + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView drv in dv)
                {
                    int c_yes2 = string.IsNullOrEmpty(drv["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Yes"]);
                    int c_wrong2 = string.IsNullOrEmpty(drv["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Wrong"]);
                    int c_count2 = string.IsNullOrEmpty(drv["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(drv["CoursewareType_Count"]);
                    string c_id = drv["CoursewareType_CtId"].ToString();
                    string c_parentId = drv["CoursewareType_ParentId"].ToString();

                    if (flag)
                    {
                        c_yes2++;
                    }
                    else
                    {
                        c_wrong2++;
                    }
                    c_count2++;

                    // Each ancestor is written before the walk moves on to its own parent, so
                    // updates go from the nearest parent up to the root.
                    adoctype2.UpdateNum(c_yes2, c_wrong2, c_count2, c_id);
                    UpdateGetTreeNode2(flag, pid, c_parentId, dtNode, ref c_yes, ref c_wrong, ref c_count);
                }
            }
        }



        /// <summary>
        /// 前台页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reads a settings record by a fixed key, and tongjiSum becomes true only when the
            // record exists and its Set_IsOpen is 0.
            var obj1 = new CalroTra.Dal.ADOTKS_LearnToSet().GetByKey("czpff5577-b7a4-e2cb-e06e-fb49779e2czp");
            if (obj1 != null)
            {
                if (obj1.Set_IsOpen == 0)
                {
                    tongjiSum = true;
                }
            }
            // Localized placeholder texts; whenever DataBindPage returns early, these remain what
            // the user sees.
            examName.InnerText = LanguageHelper.GetKey("Report_cpmc");
            isThrough.InnerText = LanguageHelper.GetKey("Mylearn-wtg");
            sumCount.InnerText = LanguageHelper.GetKey("nothing");
            accuracy.InnerText = LanguageHelper.GetKey("nothing");
            errorNums.InnerText = LanguageHelper.GetKey("nothing");
            notNums.InnerText = LanguageHelper.GetKey("nothing");
            rightNums.InnerText = LanguageHelper.GetKey("nothing");
            quesCount.InnerText = LanguageHelper.GetKey("nothing");
            passScore.InnerText = LanguageHelper.GetKey("nothing");
            examDate.InnerText = LanguageHelper.GetKey("nothing");
            userName.InnerText = LanguageHelper.GetKey("nothing");

            // action stays empty when the query has no action value.
            if (Request["action"] != null)
            {
                action = Request["action"].ToString();
            }

            // key is the result id, and EPKey is the optional exam plan id that selects plan-based
            // certification later.
            DataBindPage(Request["key"], Request["EPKey"]);

            // Runs even when DataBindPage returned early, so the user's cached history and plan
            // counts are cleared on every load.
            cler();
        }

        /// <summary>
        /// 对试卷报告进行绑定
        /// </summary>
        /// <param name="resultKey">考试结果Key</param>
        private void DataBindPage(string resultKey, string epkey)
        {
            // Stops when the result key is missing or the answer XML for it, read through the
            // Redis-backed helper, is empty.
            if (string.IsNullOrEmpty(resultKey) || string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey))))) return;

            PRINOVIO_Result result = adoResult.GetByKey(resultKey);
            // Only the member the result belongs to may see it, unless action is "correct".
            if (result == null || (result.Result_ResultToMember != user.UserId.ToString() && action != "correct")) return;

            PRINOVIO_ExaminationPaper exam = new ADOTKS_ExaminationPaper().GetByKey(result.Result_ExamId);

            // The document is loaded before endDate is written below, so the in-memory copy does
            // not carry the new attribute.
            XmlDocument exams = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)));

            //记录结束时间
            Hashtable attributes = new Hashtable();
            // Records the time the report was opened as the exam end time on the /Exam root of the
            // answer file.
            attributes["endDate"] = DateTime.Now.ToString();
            XMLHelper.UpdateXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)), "/Exam", attributes);
            XmlNode root = exams.DocumentElement;

            IList<PRINOVIO_ExamDetail> details = null;
            // Fixed papers take their questions and per-question scores from the detail table,
            // while random papers rebuild the detail list from the question keys saved in the XML.
            if (exam.Examination_IsRandom != 1)
                details = new ADOTKS_ExamDetail().GetQuestionsByExamId(result.Result_ExamId);
            else
            {
                details = new List<PRINOVIO_ExamDetail>();
                XmlNodeList nQuestions = root.SelectNodes("/Exam/*");
                string[] nkey = new string[nQuestions.Count];
                for (int i = 0; i < nQuestions.Count; i++)
                    nkey[i] = string.Format("'{0}'", SqlValue(nQuestions[i].Attributes["queKey"].Value));
                IList<PRINOVIO_Questions> orderByForeach = ADOTKS_Questions.GetQuestionListByKeyList(String.Join(",", nkey), "");
                // Sort codes are numbered from 1 in the order the lookup returns the questions;
                // ExamDetail_Fen is not set here, which is why random papers take their scores
                // from the XML instead.
                int numm = 0;
                foreach (PRINOVIO_Questions q in orderByForeach)
                {
                    numm = numm + 1;
                    details.Add(new PRINOVIO_ExamDetail
                    {
                        PRINOVIO_Questions = q,
                        ExamDetail_SortCode = numm,
                        ExamDetail_QuestionsId = q.Questions_Id
                    });
                }
            }
            // With no questions there is nothing to grade, and the placeholders stay.
            if (details == null || details.Count < 1) return;
            StringBuilder sb_WrongSortCodes = new StringBuilder();
            StringBuilder sb_RightSortCodes = new StringBuilder();
            StringBuilder sb_NotSortCodes = new StringBuilder();
            // rightCount and rightSum add up the correct answers and their scores; IsCorrect
            // becomes 1 as soon as any question carries a manual score.
            int rightCount = 0;
            float rightSum = 0.0F;
            double rightRate = 0.0;
            int IsCorrect = 0;


            #region 变量

            foreach (PRINOVIO_ExamDetail detail in details)
            {

                // Finds the saved answer element for this question by its queKey attribute; the
                // element name must match what the exam page writes.
                XmlNode answerNode = root.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", detail.ExamDetail_QuestionsId));
                // An unanswered question is listed both as not answered and as wrong.
                if (answerNode == null || string.IsNullOrEmpty(answerNode.InnerText) || answerNode.InnerText == "")
                {
                    sb_NotSortCodes.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    sb_WrongSortCodes.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                }
                else if (answerNode.Attributes["score"] != null && !string.IsNullOrEmpty(answerNode.Attributes["score"].Value))
                {
                    //主观题
                    int score = Convert.ToInt32(answerNode.Attributes["score"].Value);
                    // A non-empty score attribute marks a manually graded question: a score above
                    // 0 counts as right and adds that score, while 0 or less goes to the
                    // not-answered and wrong lists; a non-integer score would throw.
                    IsCorrect = 1;
                    if (score > 0)
                    {
                        // The manual-grading tag shows only on the page; it is stripped before the
                        // lists are saved to the result.
                        sb_RightSortCodes.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                        rightSum += score;
                        rightCount++;
                    }
                    else
                    {
                        sb_NotSortCodes.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                        sb_WrongSortCodes.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                    }
                }
                else
                {
                    string type = detail.PRINOVIO_Questions.Questions_QtId;
                    string userResult = answerNode.InnerText.ToLower();

                    // For these two type ids the answer letters "a" or "y" become 对 and anything
                    // else becomes 错, so they compare with the stored answer text.
                    if (type == "4" || type == "50367a53-a774-40fa-8cfa-d21e9ca43b9e")
                    {
                        if (userResult == "a" || userResult == "y")
                        {
                            userResult = "对";
                        }
                        else
                        {
                            userResult = "错";
                        }
                    }
                    //多选
                    bool isAddScore = true;
                    // For these two type ids isAddScore stays false, so the match test below never
                    // passes and such questions land in the wrong list.
                    if (type == "33404960-f317-4fdc-8d4b-ede53436afe3" || type == "3")//多选
                    {
                        isAddScore = false;
                    }

                    // Both sides are lowercased before comparing, so "AB" matches "ab"; an empty
                    // stored answer never matches.
                    if (!string.IsNullOrEmpty(detail.PRINOVIO_Questions.Questions_Answer) && userResult == detail.PRINOVIO_Questions.Questions_Answer.ToLower() && isAddScore == true)
                    {
                        //正确
                        sb_RightSortCodes.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                        // Fixed papers score from the detail row, and random papers from the
                        // randomScore attribute on the answer node, parsed with the current
                        // culture.
                        if (exam.Examination_IsRandom != 1)
                            rightSum += detail.ExamDetail_Fen;
                        else
                            rightSum += float.Parse(answerNode.Attributes["randomScore"].Value);
                        rightCount++;
                    }
                    else
                    {
                        //错误
                        sb_WrongSortCodes.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    }
                }
            }

            // The denominator is the paper's declared question count, not the number graded, e.g.
            // 7 right of 9 gives 77.78; a count of 0 gives Infinity, or NaN when nothing is right.
            rightRate = Math.Round((float)rightCount / exam.Examination_QuestionCount * 100, 2);
            //测试结果
            if (rightSum >= exam.Examination_PassScore) isThrough.InnerText = LanguageHelper.GetKey("Mylearn-ytg");


            // Trims the single trailing separator, e.g. "1、3、" becomes "1、3"; the other two lists
            // are trimmed the same way.
            if (sb_WrongSortCodes.Length > 1 && sb_WrongSortCodes.ToString().LastIndexOf('、') == sb_WrongSortCodes.Length - 1) sb_WrongSortCodes.Remove(sb_WrongSortCodes.Length - 1, 1);

            if (sb_NotSortCodes.Length > 1 && sb_NotSortCodes.ToString().LastIndexOf('、') == sb_NotSortCodes.Length - 1) sb_NotSortCodes.Remove(sb_NotSortCodes.Length - 1, 1);

            if (sb_RightSortCodes.Length > 1 && sb_RightSortCodes.ToString().LastIndexOf('、') == sb_RightSortCodes.Length - 1) sb_RightSortCodes.Remove(sb_RightSortCodes.Length - 1, 1);

            #endregion

            #region 更新数据信息

            #region 推标

            // The key was already required to be non-empty at the start, so this block runs on
            // every call that reaches it.
            if (Request["key"] != null && !string.IsNullOrEmpty(Request["key"]))
            {
                // answerTime stays "0" when no remaining-time value can be found.
                string answerTime = "0";

                // The root overplusDate is the time limit as minutes:seconds, or as whole minutes
                // when it has no colon; time used is that limit minus the remaining time.
                string getAnswerTime = exams.DocumentElement.Attributes["overplusDate"].Value;

                string h = "00";
                string m = "00";
                string s = "00";

                // The remaining time comes from the overplus query value when one is given.
                if (!string.IsNullOrEmpty(Request["overplus"]))
                {
                    string userAnswerTime = Request["overplus"];

                    var startTimes = userAnswerTime.Split(':');

                    if (getAnswerTime.Contains(":"))
                    {
                        var endTimes = getAnswerTime.Split(':');


                        // Borrowing a minute when the seconds would go negative, e.g. limit
                        // "30:00" and remaining "12:45" give 29−12 = 17 minutes and 60−45 = 15
                        // seconds, so "00:17:15".
                        if (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1]) < 0)
                        {
                            // Minutes are split into hours and minutes by /60 and %60, each padded
                            // to two digits.
                            h = ((Convert.ToInt32(endTimes[0]) - 1 - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                            m = ((Convert.ToInt32(endTimes[0]) - 1 - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                            s = (Convert.ToInt32(endTimes[1]) + 60 - Convert.ToInt32(startTimes[1])).ToString("00");
                            answerTime = h + ":" + m + ":" + s;
                        }
                        else
                        {
                            h = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                            m = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                            s = (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1])).ToString("00");
                            answerTime = h + ":" + m + ":" + s;
                        }
                    }
                    else
                    {
                        // A whole-minute limit becomes (N−1):60 so the seconds never need a
                        // borrow, e.g. "30" and "12:45" turn into "29:60", which again gives
                        // "00:17:15".
                        getAnswerTime = (Convert.ToInt32(getAnswerTime) - 1).ToString() + ":" + 60;
                        var endTimes = getAnswerTime.Split(':');
                        h = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                        m = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                        s = (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1])).ToString("00");
                        answerTime = h + ":" + m + ":" + s;
                    }
                }
                else
                {
                    // Without the query value, the remaining time is read from the overplusDate of
                    // the root's last child; if that attribute is absent, answerTime stays "0".
                    if (root.LastChild.Attributes["overplusDate"] != null)
                    {
                        var startTimes = root.LastChild.Attributes["overplusDate"].Value.Split(':');

                        if (getAnswerTime.Contains(":"))
                        {
                            var endTimes = getAnswerTime.Split(':');

                            if (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1]) < 0)
                            {
                                h = ((Convert.ToInt32(endTimes[0]) - 1 - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                                m = ((Convert.ToInt32(endTimes[0]) - 1 - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                                s = (Convert.ToInt32(endTimes[1]) + 60 - Convert.ToInt32(startTimes[1])).ToString("00");
                                answerTime = h + ":" + m + ":" + s;
                            }
                            else
                            {
                                h = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                                m = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                                s = (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1])).ToString("00");
                                answerTime = h + ":" + m + ":" + s;
                            }
                        }
                        else
                        {
                            getAnswerTime = (Convert.ToInt32(getAnswerTime) - 1).ToString() + ":" + 60;
                            var endTimes = getAnswerTime.Split(':');
                            h = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) / 60).ToString("00");
                            m = ((Convert.ToInt32(endTimes[0]) - Convert.ToInt32(startTimes[0])) % 60).ToString("00");
                            s = (Convert.ToInt32(endTimes[1]) - Convert.ToInt32(startTimes[1])).ToString("00");
                            answerTime = h + ":" + m + ":" + s;
                        }
                    }
                }


                // Any non-empty action, such as "correct", keeps the answer time already stored on
                // the result.
                if (action == "" || action == null)
                {
                    result.Result_AnswerTime = answerTime;
                }

                // Overwrites the graded totals on the result and sets its state to 0, the state
                // the plan counts below filter on.
                result.DeleteMark = 1;
                result.Result_Id = resultKey;
                result.Result_IsCorrect = IsCorrect;
                result.Result_Accuracy = (float)rightRate;
                result.Result_State = 0;
                result.Result_WrongQuestion = sb_WrongSortCodes.ToString().Replace("[手动批改]", "");
                result.Result_RightQuestion = sb_RightSortCodes.ToString().Replace("[手动批改]", "");
                result.Result_NotQuestion = sb_NotSortCodes.ToString().Replace("[手动批改]", "");
                result.Result_SumScore = rightSum;
                // A result passes when the score sum reaches the pass score, the same rule that
                // set isThrough above.
                result.Result_IsThrough = rightSum >= exam.Examination_PassScore ? 1 : 0;

                // If the update touches no rows, a tip script is shown and the method stops, so
                // credits, plan counts, certificates and ranking are skipped and the placeholders
                // stay.
                if (adoResult.UpdateResult(result) < 1)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "updateError", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq-sjm") + "', 3000, 5);", true);
                    return;
                }

                #region 成绩通过：赠送学分


                ADOTKS_Credit adoc = new ADOTKS_Credit();
                // Credit is granted only if the user has no credit yet for this paper's EpId, the
                // result passed, and the Credit_AddType parameter contains "2".
                int count = adoc.GetAllByUser(user.UserId.ToString(), exam.Examination_EpId);


                if (count <= 0)
                {
                    if (result.Result_IsThrough == 1)
                    {

                        // The parameter record is dereferenced directly, so it must exist for a
                        // passing first attempt.
                        string CreditAddType = new ADOTKS_Param().GetByKey("Credit_AddType").ParamValue;

                        if (CreditAddType.Contains("2"))
                        {

                            CalroTra.Models.PRINOVIO_Credit MD = new CalroTra.Models.PRINOVIO_Credit();
                            MD.Credit_ID = CommonHelper.GetGuid;
                            MD.OperUserName = LanguageHelper.GetKey("ExamStatisticsList_xtmr");
                            MD.Credit = (double)exam.Examination_XueFen;
                            MD.User_ID = user.UserId.ToString();
                            MD.User_Name = user.UserName.ToString();
                            // The explanation text joins localized phrases with the paper name and
                            // its EpId.
                            MD.CreditExplain = LanguageHelper.GetKey("Report_SucessExamGO") + "，[" + exam.Examination_Name + "]" + LanguageHelper.GetKey("Report_sjksqbtg") + LanguageHelper.GetKey("Report_sjbb") + ":" + exam.Examination_EpId;
                            MD.Credit_date = DateTime.Now;

                            // A failed insert shows an error alert and ends the method before plan
                            // counts and certificates.
                            if (adoc.Add(MD) < 1)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_sjtjyc"));
                                return;
                            }
                        }
                    }
                }

                #endregion

                #region 更新统计数


                // Plan progress counts, for each exam in the plan, the distinct members with a
                // state-0 result, and adds those counts together.
                if (!string.IsNullOrEmpty(result.Result_ExamPlanId))
                {
                    CalroTra.Models.PRINOVIO_ExamPlan plan = new CalroTra.Dal.ADOTKS_ExamPlan().GetByKey(result.Result_ExamPlanId);
                    if (plan != null)
                    {

                        string[] exams2 = plan.ExamPlan_ExamId.Split(',');

                        StringBuilder _sb = new StringBuilder();
                        for (int j = 0; j < exams2.Length; j++)
                        {
                            // One COUNT query per exam id, separated by semicolons, so a single
                            // call returns one table per exam; e.g. plan "e1,e2" with 3 and 2
                            // members gives 5.
                            _sb.Append(@"SELECT COUNT(1) as count FROM ( SELECT Result_ResultToMember FROM PRINOVIO_RESULT WHERE Result_ExamPlanId= '" + SqlValue(result.Result_ExamPlanId) + "' AND Result_State=0 and Result_ExamId='" + SqlValue(exams2[j]) + "' GROUP BY Result_ResultToMember ) AS TEMP;");
                        }

                        DataSet db = adoResult.GetUserByOrgPm(_sb);
                        int orgCount = 0;
                        foreach (DataTable item in db.Tables)
                        {
                            // Each table holds one row with the count column.
                            orgCount += Convert.ToInt32(item.Rows[0]["count"]);
                        }

                        new ADOTKS_ExamPlan().UpdateExamPlanSchedule(result.Result_ExamPlanId, orgCount);
                    }
                }

                #endregion
            }

            #endregion


            #region 自动认证


            //删除缓存中的考试计划统计缓存，为了节省服务器内存。
            adoredis.Remove("ADOTKS_ResulGetResultCountByExamPlanEndExamt" + epkey + user.UserId + result.Result_ExamId);

            //未关闭自动认证功能，学习考试成绩合格即认证
            CalroTra.Dal.ADOTKS_LearnToSet tls = new CalroTra.Dal.ADOTKS_LearnToSet();
            //获取设置的值
            CalroTra.Models.PRINOVIO_LearnToSet obj = tls.GetByKey("1");
            //判断当前自动认证是否开启
            if (obj.Set_IsOpen == 0)
            {
                // Reached only when the settings record with key "1" has Set_IsOpen 0; the cache
                // removal above runs either way.
                PRINOVIO_ExamPlan epObj = new PRINOVIO_ExamPlan();
                CalroTra.Dal.ADOAutomatic_certification ADOAc = new CalroTra.Dal.ADOAutomatic_certification();
                //获取登录用户ID
                string userid = user.UserId.ToString();
                string where = "";
                //计划Key 不为空，考试计划考试认证
                if (!string.IsNullOrEmpty(epkey))
                {
                    // With a plan key, certification rules are filtered by the plan id, and the
                    // user qualifies only if every exam in the plan has a passing result.
                    epObj = new ADOTKS_ExamPlan().GetByKey(epkey);
                    where = " and Examination_id = '" + SqlValue(epObj.ExamPlan_Id) + "' ";
                    string[] split = epObj.ExamPlan_ExamId.Split(',');
                    int flags = 0;
                    ADOTKS_Result adoResult1 = new ADOTKS_Result();
                    //获取考试计划中的所有考试
                    IList<PRINOVIO_Result> items = adoResult1.Select(epObj.ExamPlan_Id, userid);
                    IList<CalroTra.Models.Base_Automatic_certification> acList = ADOAc.GetAll(where);
                    //通过计划考试判断用户是否合格
                    foreach (string item in split)
                    {
                        // The break counts each exam once even when it has several passing
                        // results, e.g. plan "e1,e2,e3" with passes on e1 and e3 gives flags 2, so
                        // no certificate.
                        foreach (PRINOVIO_Result item1 in items)
                        {
                            if (item1.Result_IsThrough == 1 && item1.Result_ExamId == item)
                            {
                                flags++;
                                break;
                            }
                        }
                    }
                    if (flags == split.Length)
                    {
                        AOzs(epObj.ExamPlan_Id, userid, acList);
                    }
                }
                else
                {
                    //查询出所有认证计划
                    where = " and Examination_id='" + SqlValue(exam.Examination_EpId) + "' ";
                    // Without a plan key, the rules are filtered by the paper's EpId, and
                    // certificates are issued only when this result passed; AOzs does not read its
                    // planid argument, only the rule list.
                    IList<CalroTra.Models.Base_Automatic_certification> acList = ADOAc.GetAll(where);
                    if (result.Result_IsThrough == 1)
                    {
                        AOzs(result.Result_ExamId, userid, acList);
                    }
                }
            }
            #endregion

            #endregion

            #region 页面显示

            // A paper with a non-empty Examination_IsResult other than "0" hides the normal info
            // block and shows examInfo1 with that paper's custom content instead.
            if (Request["exam"] != null && Request["exam"] != "")
            {
                PRINOVIO_ExaminationPaper exam1 = new ADOTKS_ExaminationPaper().GetByKey(Request["exam"].ToString());
                if (exam1.Examination_IsResult == "0" || exam1.Examination_IsResult == null || exam1.Examination_IsResult == "")
                {
                }
                else
                {
                    examInfo.Attributes["style"] = "display:none;";
                    examInfo1.Attributes["style"] = "dsiplay:block;";
                    ShowContent = exam1.Examination_ShowContent;
                }
            }

            #endregion


            #region 获取排名

            // Ranking loads every result whose exam id equals this paper's EpId.
            IList<PRINOVIO_Result> oioo = new ADOTKS_Result().GetAll(" and Result_ExamId='" + SqlValue(exam.Examination_EpId) + "'");


            // OrderBy is stable, so sorting by answer time first and then by score descending
            // ranks equal scores by answer time as strings; "00:09:30" comes before "00:17:15"
            // because the format is fixed.
            oioo = oioo.OrderBy(p => p.Result_AnswerTime).ToList();
            oioo = oioo.OrderByDescending(p => p.Result_SumScore).ToList();

            // The rank is the 1-based position of this result; if it is not in the list,
            // Paimingindex ends equal to the list length and resulttime stays empty.
            Paimingindex = 0;

            foreach (PRINOVIO_Result item in oioo)
            {
                Paimingindex++;
                if (item.Result_Id == result.Result_Id)
                {
                    resulttime = item.Result_AnswerTime;
                    break;
                }
            }

            #endregion


            accuracy.InnerText = rightRate + "%";
            examName.InnerText = LanguageHelper.GetKey("MyExamPlan-sjm") + "：" + exam.Examination_Name;
            passScore.InnerText = exam.Examination_PassScore + "";
            sumCount.InnerText = exam.Examination_SumScore + "";
            userName.InnerText = user.UserName.ToString();
            quesCount.InnerText = exam.Examination_QuestionCount.ToString();
            // The question duration is shown as hours, padded under 10, e.g. 5 becomes "05:00" and
            // 45 becomes "45:00".
            examDate.InnerText = exam.Examination_QuestionDate < 10 ? string.Format("0{0}:00", exam.Examination_QuestionDate) : string.Format("{0}:00", exam.Examination_QuestionDate);
            score.InnerText = rightSum.ToString();
            // The lists shown here still carry the manual-grading tags, unlike the saved copies.
            errorNums.InnerText = sb_WrongSortCodes.ToString();
            notNums.InnerText = sb_NotSortCodes.ToString();
            rightNums.InnerText = sb_RightSortCodes.ToString();
        }
        /// <summary>
        /// 证书自动认证 生成证书方法
        /// </summary>
        /// <param name="planid">计划ID</param>
        /// <param name="userid">当前登录用户ID</param>
        /// <param name="aacs">认证规则</param>
        /// <param name="context">上下文</param>
        public void AOzs(string planid, string userid, IList<CalroTra.Models.Base_Automatic_certification> aacs, HttpContext context = null)
        {
            // Every exception inside the loop is caught and discarded, so a failure on one rule
            // also skips all the rules after it.
            try
            {
                //获取考试计划绑定的所有认证
                foreach (var item2 in aacs)
                {
                    //获取证书编号Key
                    string certificate_Name = item2.certificate_Name;
                    string Certificate_IdName = item2.certificate_Id;
                    // The certificate is looked up by the rule's certificate id and then
                    // dereferenced directly.
                    CalroTra.Models.PRINOVIO_Certificate certificate = CalroTra.Dal.ADOTKS_Certificate.GetByKey(Certificate_IdName);
                    //判断当前登录的人员是否获取当前证书
                    IList<CalroTra.Models.PRINOVIO_CertificateUsers> certificateUsersList = CalroTra.Dal.ADOTKS_CertificateUsers.GetAll(" and CertificateUsers_UserId='" + SqlValue(userid) + "' and CertificateUsers_CertId='" + SqlValue(certificate.Certificate_Id) + "'");
                    //没有获取
                    if (certificateUsersList == null || certificateUsersList.Count == 0)
                    {
                        // A new Random is created for each certificate issued, with a time-based
                        // seed.
                        Random rd2 = new Random();
                        CalroTra.Models.PRINOVIO_CertificateUsers obj = new CalroTra.Models.PRINOVIO_CertificateUsers();
                        //获取证书ID
                        obj.CertificateUsers_Id = CommonHelper.GetGuid;
                        //获取证书名称
                        obj.CertificateUsers_Name = certificate.Certificate_Name;
                        //获取人员姓名
                        obj.CertificateUsers_UserName = user.UserName.ToString();
                        //获取人都ID
                        obj.CertificateUsers_UserId = userid;
                        //获取用户账户
                        obj.CertificateUsers_AccountName = user.UserAccount.ToString();
                        //根据证书编号规则生成证书编号
                        if (!string.IsNullOrEmpty(certificate_Name))
                        {
                            // A non-empty certificate_Name on the rule is used as the certificate
                            // number as it stands; otherwise a timestamp plus a random two-digit
                            // value from 10 to 99 is used.
                            obj.CertificateUsers_Number = certificate_Name;
                        }
                        else
                        {
                            obj.CertificateUsers_Number = DateTime.Now.ToString("yyyyMMddHHssffff") + string.Format("{0}", rd2.Next(10, 100));
                        }
                        obj.DeleteMark = 1;
                        //获取证书计划
                        obj.CertificateUsers_CertId = certificate.Certificate_Id;
                        obj.CertificateUsers_Date = DateTime.Now;
                        // A certificate with a real end date passes it on and is marked as
                        // expiring; otherwise the user's copy gets DateTime.MaxValue and IsEnd 0.
                        if (certificate.Certificate_EndDate.ToString() != "0001/1/1 0:00:00" && certificate.Certificate_EndDate.ToString() != "" && certificate.Certificate_EndDate != null)
                        {
                            obj.CertificateUsers_EndDate = certificate.Certificate_EndDate;
                            obj.CertificateUsers_IsEnd = 1;
                        }
                        else
                        {
                            obj.CertificateUsers_IsEnd = 0;
                            obj.CertificateUsers_EndDate = DateTime.MaxValue;
                        }
                        obj.CertificateUsers_Remark = "";
                        //调用添加的方法添加
                        CalroTra.Dal.ADOTKS_CertificateUsers.Add(obj);
                        //添加成功后生成二维码
                        string path = "";
                        // The optional context lets callers without this page's Server resolve the
                        // image folder.
                        if (context == null)
                        {
                            path = Server.MapPath("~/Resources/zhengshu") + "/Images/" + obj.CertificateUsers_Id + ".png";
                        }
                        else
                        {
                            path = context.Server.MapPath("~/Resources/zhengshu") + "/Images/" + obj.CertificateUsers_Id + ".png";
                        }
                        // The QR image is written after the insert, and its file name is the new
                        // record id.
                        CreatCodeEncoder(certificate, obj, path);

                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 更新试题的对错状态
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="qid"></param>
        public void UpdateYesOrWrong(bool flag, string qid)
        {
            // Loads the question by id and indexes the first result directly, so an unknown id
            // throws.
            IList<PRINOVIO_Questions> qlist = ADOTKS_Questions.GetQuestionListByKeyList("'" + SqlValue(qid) + "'", "");
            PRINOVIO_Questions tk = qlist[0];
            if (flag)
            {
                tk.Questions_Yes += 1;
            }
            else
            {
                tk.Questions_Wrong += 1;
            }

            // One counter was just incremented, so with non-negative counts the sum is at least 1
            // and the division is defined.
            double sum = Convert.ToDouble(tk.Questions_Yes) + Convert.ToDouble(tk.Questions_Wrong);

            // Accuracy is a percentage, e.g. 3 yes and 1 wrong with flag true gives 4 / 5 × 100 =
            // 80.
            tk.Questions_accuracy = Convert.ToDouble((Convert.ToDouble(tk.Questions_Yes) / sum) * 100);

            ADOTKS_Questions adotq = new ADOTKS_Questions();

            adotq.Update(tk);

        }

        /// <summary>
        /// 输出二维码
        /// </summary>
        /// <param name="certObj"></param>
        /// <param name="CertificateUsers"></param>
        /// <param name="path"></param>
        public void CreatCodeEncoder(PRINOVIO_Certificate certObj, CalroTra.Models.PRINOVIO_CertificateUsers CertificateUsers, string path)
        {
            QRCodeEncoder c = new QRCodeEncoder();
            // The QR code encodes the certificate detail URL built from the current request's host
            // and port, and the image is saved to the given path.
            c.Encode("http://" + Request.Url.Host + ":" + Request.Url.Port + "/Training/Certificate/Detail.aspx?key=" + CertificateUsers.CertificateUsers_Id).Save(path);
        }

        /// <summary>
        /// Lis转为table
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="i_objlist"></param>
        /// <returns></returns>
        public DataTable ConvertToDataTable<T>(IList<T> i_objlist)
        {
            // A null or empty list returns null rather than an empty table.
            if (i_objlist == null || i_objlist.Count <= 0)
            {
                return null;
            }
            DataTable dt = new DataTable(typeof(T).Name);
            DataColumn column;
            DataRow row;
            // Columns come from the public instance properties, created the first time each name
            // is seen; null items are skipped.
            System.Reflection.PropertyInfo[] myPropertyInfo = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (T t in i_objlist)
            {
                if (t == null)
                {
                    continue;
                }
                row = dt.NewRow();
                for (int i = 0, j = myPropertyInfo.Length; i < j; i++)
                {
                    System.Reflection.PropertyInfo pi = myPropertyInfo[i];
                    string name = pi.Name;
                    if (dt.Columns[name] == null)
                    {
                        column = new DataColumn(name, pi.PropertyType);
                        dt.Columns.Add(column);
                    }
                    row[name] = pi.GetValue(t, null);
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
        /// <summary>
        /// 清除redis
        /// </summary>
        public void cler()
        {
            // Removes the user's history entry and plan-count entry; any failure is only logged
            // under "report" and does not stop the page.
            try
            {
                string wp_user = (RequestSession.GetSessionUser().UserId).ToString();
                //清空当前用户的历史记录
                adoredis.Remove("ADOTKS_ResultGetUserHistory" + wp_user);
                //清空当前我的计划统计数
                adoredis.Delekey("ADOTKS_ResultGetResultCountByExamPlan" + wp_user);

            }
            catch (Exception ex)
            {
                LogHelper logHelper = new LogHelper("report");
                logHelper.WriteLog("清除redis失败：" + ex.ToString());
            }
        }
    }
}
