/*
 * Builds the graded report for one exam attempt, identified by the HashKey request value. It loads
 * the stored result, the exam paper and the answer XML saved for that attempt. It then grades
 * every question against the submitted answers and renders the graded rows as an HTML table.
 * Page_Load runs Init only on the first request. Init fills the shared public fields and a list of
 * per-category counters, then calls His for a score histogram of all attempts at the same paper
 * and StrType for per-category accuracy strings. Both must run after the grading loop, because
 * they read UserScroe and the finished category list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Xml;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using CalroTra.Models.Custom;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// Code-behind page whose results are exposed through public fields set during Init.
    /// </summary>
    public class Exam_PersonalData : Page, IRequiresSessionState
    {
        private ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        private ADOTKS_Result adoResult = new ADOTKS_Result();
        private ADOTKS_Questions adoques = new ADOTKS_Questions();
        private Templates temp = new Templates();
        /// <summary>
        /// Holds the HTML produced by DataTableToHTML from the graded rows; it stays empty when no
        /// row was built.
        /// </summary>
        public string TableHtml = string.Empty;
        public string ExamName = string.Empty;
        public string UserName = string.Empty;
        public string UserCode = string.Empty;
        /// <summary>
        /// Result key read from the request; it is also part of the name handed to DataTableToHTML.
        /// </summary>
        public string resultkey;
        /// <summary>
        /// avgstr and scorestr hold ten-slot array strings built by jsonstr for the average score
        /// of all attempts and for this attempt's score.
        /// </summary>
        public string avgstr = string.Empty;
        public string scorestr = string.Empty;
        /// <summary>
        /// Number of exam details before the two excluded exam types are filtered out, so it can
        /// exceed the number of table rows.
        /// </summary>
        public int QueCount = 0;
        /// <summary>
        /// Counted optimistically: one is added per graded question and one is taken away for each
        /// wrong or unanswered one.
        /// </summary>
        public int RightCount = 0;
        public int ExamAllScroe = 0;
        public float UserScroe = 0;
        public float Result_Accuracy = 0f;
        /// <summary>
        /// Ten counters filled by His, one per score band from [0,11) up to [91,101).
        /// </summary>
        public int one = 0;
        public int two = 0;
        public int three = 0;
        public int four = 0;
        public int five = 0;
        public int six = 0;
        public int seven = 0;
        public int eight = 0;
        public int nine = 0;
        public int ten = 0;
        /// <summary>
        /// Comma-separated lists appended by StrType: quoted category names, stored category
        /// accuracy and this attempt's category accuracy, all in the same order.
        /// </summary>
        public string typename;
        public string oldtypeaccout;
        public string newtypecount;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        private ADOTKS_CoursewareType adotct = new ADOTKS_CoursewareType();
        private ADOTKS_ExaminationPaper adotep = new ADOTKS_ExaminationPaper();
        private ADOTKS_ExamDetail adoted = new ADOTKS_ExamDetail();
        /// <summary>
        /// Runs the report only on the first request, so a postback leaves every public field at
        /// its default.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Init();
            }
        }



        private void Init()
        {
            // Request["HashKey"] searches the query string, form, cookies and server variables in
            // turn. When it is empty, nothing loads and the final check shows the error alert.
            resultkey = Request["HashKey"];
            WinForms bll = new WinForms();
            DataTable dtHtml = new DataTable();

            IList<ExamType> ExamTypelist = new List<ExamType>();
            if (!string.IsNullOrEmpty(resultkey))
            {
                // All courseware types are loaded once and used both for the category column and
                // by StrType.
                IList<PRINOVIO_CoursewareType> typelist = adotct.GetAll();
                PRINOVIO_Result r = adoResult.GetByKey(resultkey);
                // UserCode stays empty when no user matches the result's member key.
                var user = new CalroTra.Dal.ADOBase_UserInfo().GetByKey(r.Result_ResultToMember);
                if (user != null)
                {
                    this.UserCode = user.User_Code ?? "";
                }
                UserScroe = r.Result_SumScore;
                Result_Accuracy = r.Result_Accuracy;
                UserName = r.Result_ToUserName;
                // The report continues only when XMLHelper.GetXmlByRedis returns content for the
                // saved path under ~/Resources/ExamXml; otherwise the error alert is shown.
                if (!string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", r.Result_FilePath)))))
                {
                    PRINOVIO_ExaminationPaper ep = new PRINOVIO_ExaminationPaper();
                    ep = adotep.GetByKey(r.Result_ExamId);
                    IList<PRINOVIO_ExamDetail> examDetailList = null;
                    XmlDocument doc = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}", r.Result_FilePath)));
                    XmlNode xn = doc.DocumentElement;
                    // Each child of the root Exam element is one submitted question: its queKey
                    // attribute holds the question id and its InnerText holds the answer.
                    XmlNodeList xns = xn.SelectNodes("/Exam/*");

                    // Non-random papers take their questions from the stored exam details, while
                    // random papers rebuild the details from the question keys in the answer XML.
                    if (ep.Examination_IsRandom != 1)
                    {
                        examDetailList = adoted.GetQuestionsByExamId(r.Result_ExamId);
                    }
                    else
                    {
                        examDetailList = new List<PRINOVIO_ExamDetail>();
                        // Each key is wrapped in single quotes and the keys are joined with
                        // commas, so two keys become 'k1','k2' in one string.
                        string[] keys = new string[xns.Count];
                        for (int i = 0; i < xns.Count; i++)
                        {
                            keys[i] = string.Format("'{0}'", xns[i].Attributes["queKey"].Value);
                        }
                        IList<PRINOVIO_Questions> quesList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", keys));
                        // m counts in the order the question list comes back, so
                        // ExamDetail_SortCode follows that order, not the XML order.
                        int m = 0;
                        foreach (PRINOVIO_Questions item in quesList)
                        {
                            m++;
                            int score = 0;
                            foreach (XmlNode item2 in xns)
                            {
                                if (item2.Attributes["queKey"].Value == item.Questions_Id)
                                {
                                    // randomScore is parsed as float and rounded by
                                    // Convert.ToInt32 to the nearest integer, with ties going to
                                    // even: "2.5" gives 2 and "3.5" gives 4. If several nodes
                                    // match, the last one wins.
                                    score = Convert.ToInt32(float.Parse(item2.Attributes["randomScore"].Value));
                                }
                            }
                            examDetailList.Add(new PRINOVIO_ExamDetail
                            {
                                ExamDetail_Fen = score,
                                PRINOVIO_Questions = item,
                                ExamDetail_SortCode = m,
                                ExamDetail_QuestionsId = item.Questions_Id
                            });
                        }
                    }
                    if (ep != null)
                    {
                        ExamName = ep.Examination_Name;
                        ExamAllScroe = ep.Examination_SumScore;
                    }

                    // Apart from KEY, the headers are localized texts, so each cell below is
                    // addressed through the same LanguageHelper keys.
                    dtHtml.Columns.Add("KEY", typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("question_tm"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("answer"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("ChapterList_dqzql"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("ExamPersonalData_errnumberCount"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("ExamPersonalData_correctnumberCount"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("Practise_Xgzs"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("Exam_level"), typeof(string));
                    dtHtml.Columns.Add(LanguageHelper.GetKey("Ques_fenlei"), typeof(string));

                    if (examDetailList != null && examDetailList.Count > 0)
                    {
                        QueCount = examDetailList.Count;
                        // Details whose exam type equals either of the two fixed ids are dropped
                        // after QueCount is taken.
                        examDetailList =
                              examDetailList.Where(p => p.ExamDetail_ExamType != "bb393b43-9162-5e6b-8ae7-33c8z12" && p.ExamDetail_ExamType != "67aczp53-a774-40fa-8cfa-d21e9cczpa43").ToList();
                        foreach (PRINOVIO_ExamDetail item in examDetailList)
                        {
                            ExamType examtype = new ExamType();
                            int i = 0;
                            bool exist = false;
                            // Linear search for the category entry; on a match, i ends as its
                            // 1-based position in ExamTypelist.
                            foreach (ExamType type in ExamTypelist)
                            {
                                i++;
                                if (type.TypeId == item.PRINOVIO_Questions.Questions_ReferencePoint)
                                {
                                    examtype = type;
                                    exist = true;
                                    break;
                                }
                            }
                            // No match leaves a fresh entry, which takes the question's reference
                            // point as its category id.
                            if (examtype.TypeId == null)
                            {
                                examtype.TypeId = item.PRINOVIO_Questions.Questions_ReferencePoint;
                            }
                            // Every question starts out counted as right in both its category and
                            // the overall total.
                            examtype.SumCount += 1;
                            examtype.RigCount += 1;
                            RightCount++;
                            string allscroe = "-- √";
                            // Questions whose FID is "0" stop here after being counted, so they
                            // add no table row.
                            if (item.PRINOVIO_Questions.Questions_FID == "0")
                            {
                                continue;
                            }
                            DataRow drNew = dtHtml.NewRow();
                            drNew["KEY"] = item.PRINOVIO_Questions.Questions_Id;
                            drNew[LanguageHelper.GetKey("Question_tm")] = item.PRINOVIO_Questions.Questions_Title;
                            drNew[LanguageHelper.GetKey("ExamPersonalData_errnumberCount")] = item.PRINOVIO_Questions.Questions_Wrong;
                            drNew[LanguageHelper.GetKey("ExamPersonalData_correctnumberCount")] = item.PRINOVIO_Questions.Questions_Yes;
                            bool flag = true;
                            bool flag2 = true;
                            // Scans every answer node. flag stays true when no node carries this
                            // question's id, meaning the question was unanswered; flag2 records
                            // right or wrong for the cell colour.
                            for (int m = 0; m < xns.Count; m++)
                            {
                                if (item.PRINOVIO_Questions.Questions_Id == xns[m].Attributes["queKey"].Value)
                                {
                                    flag = false;
                                    // The comparison ignores case, and appending "" turns a null
                                    // into an empty string, so "AB" against "ab" counts as right.
                                    if ((item.PRINOVIO_Questions.Questions_Answer + "").ToLower() != (xns[m].InnerText + "").ToLower())
                                    {
                                        RightCount--;
                                        examtype.RigCount -= 1;
                                        allscroe = "-- × " + item.PRINOVIO_Questions.Questions_Answer;
                                        flag2 = false;
                                    }
                                    // For these two question type ids, the stored answer is mapped
                                    // to a letter. It becomes "y" when it equals the localized
                                    // ChapterList_zq text, "n" when it equals ChapterList_cy, and
                                    // otherwise stays "y". A submitted "a" or that letter, in any
                                    // case, adds one back to both counters and marks the answer
                                    // right.
                                    if (item.PRINOVIO_Questions.Questions_QtId == "4" || item.PRINOVIO_Questions.Questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e")
                                    {
                                        string b = "y";
                                        if (item.PRINOVIO_Questions.Questions_Answer == LanguageHelper.GetKey("ChapterList_zq"))
                                        {
                                            b = "y";
                                        }
                                        else if (item.PRINOVIO_Questions.Questions_Answer == LanguageHelper.GetKey("ChapterList_cy"))
                                        {
                                            b = "n";
                                        }
                                        if (xns[m].InnerText.ToLower() == "a" || xns[m].InnerText.ToLower() == b.ToLower())
                                        {
                                            RightCount++;
                                            examtype.RigCount += 1;
                                            allscroe = "-- √";
                                            flag2 = true;
                                        }
                                    }
                                    // The HTML-encoded submitted answer is shown in green or red,
                                    // followed by "-- √" or by "-- ×" and the correct answer. When
                                    // several nodes match, the last one written is kept.
                                    if (flag2)
                                        drNew[LanguageHelper.GetKey("answer")] = "<span style='color:#008000'>" + HttpUtility.HtmlEncode(xns[m].InnerText) + "</span>" + allscroe;
                                    else
                                        drNew[LanguageHelper.GetKey("answer")] = "<span style='color:#a31515'>" + HttpUtility.HtmlEncode(xns[m].InnerText) + "</span>" + allscroe;
                                }
                            }

                            // An unanswered question counts as wrong and shows the localized
                            // not-answered text in blue, followed by the correct answer.
                            if (flag)
                            {
                                examtype.RigCount -= 1;
                                RightCount--;
                                allscroe = "-- × " + item.PRINOVIO_Questions.Questions_Answer;
                                drNew[LanguageHelper.GetKey("answer")] = "<span style='color:#0000ff'>" + LanguageHelper.GetKey("ExamPersonalData_notthe") + "</span>" + allscroe;
                            }
                            // The stored accuracy fraction is shown as a percentage, so 0.75
                            // becomes "75%".
                            drNew[LanguageHelper.GetKey("ChapterList_dqzql")] = item.PRINOVIO_Questions.Questions_accuracy * 100 + "%";
                            drNew[LanguageHelper.GetKey("Practise_Xgzs")] = item.PRINOVIO_Questions.Questions_Discription;
                            // Levels 1 to 4 map to their own difficulty texts; any other value,
                            // including 0, shows the easy text.
                            switch (item.PRINOVIO_Questions.Questions_Level)
                            {
                                case 1:
                                    drNew[LanguageHelper.GetKey("Exam_level")] = LanguageHelper.GetKey("SmartQuestion_yiban");
                                    break;
                                case 2:
                                    drNew[LanguageHelper.GetKey("Exam_level")] = LanguageHelper.GetKey("SmartQuestion_nan1");
                                    break;
                                case 3:
                                    drNew[LanguageHelper.GetKey("Exam_level")] = LanguageHelper.GetKey("SmartQuestion_kunnan");
                                    break;
                                case 4:
                                    drNew[LanguageHelper.GetKey("Exam_level")] = LanguageHelper.GetKey("SmartQuestion_hennan");
                                    break;
                                default:
                                    drNew[LanguageHelper.GetKey("Exam_level")] = LanguageHelper.GetKey("SmartQuestion_easy");
                                    break;
                            }
                            try
                            {
                                // Uses the first courseware type whose id matches the question's
                                // reference point. With no match, indexing the empty list throws
                                // and the catch writes the localized Null text instead.
                                drNew[LanguageHelper.GetKey("Ques_fenlei")] = typelist.Where(p => p.CoursewareType_CtId == item.PRINOVIO_Questions.Questions_ReferencePoint).ToList()[0].CoursewareType_CtName;
                            }
                            catch (Exception)
                            {
                                drNew[LanguageHelper.GetKey("Ques_fenlei")] = LanguageHelper.GetKey("Null");
                            }

                            dtHtml.Rows.Add(drNew);
                            // When the entry already exists, i - 1 is its index: a match at the
                            // first position gives i = 1 and RemoveAt(0). The updated entry is
                            // re-added at the end, so the list ends ordered by most recent update.
                            if (!exist)
                            {
                                ExamTypelist.Add(examtype);
                            }
                            else
                            {
                                ExamTypelist.RemoveAt(i - 1);
                                ExamTypelist.Add(examtype);
                            }
                        }
                    }

                    // Runs after grading, because His reads UserScroe and StrType needs the
                    // finished category counters.
                    His(ep.Examination_EpId);
                    StrType(typelist, ExamTypelist);

                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Null"));
                }
            }
            if (dtHtml != null && dtHtml.Rows.Count > 0)
            {
                // The name passed to DataTableToHTML combines the page name, the session user id
                // and the result key, so each user and attempt gets its own name.
                string sessionuid = RequestSession.GetSessionUser().UserId.ToString();
                TableHtml = bll.DataTableToHTML(dtHtml, null, null, false, "Exam_PersonalData" + sessionuid + resultkey);
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Null"));
            }
        }

        /// <summary>
        /// 返回Cache突破通信瓶颈
        /// </summary>
        public void ResponseHtml(string CacheName)
        {
            // Writes a cached HTML string straight to the response and ends the request; nothing
            // is written when the entry is missing or empty.
            string strhtml = "";
            if (Cache.Get(CacheName) != null)
            {
                strhtml = (string)Cache.Get(CacheName);
                if (!string.IsNullOrEmpty(strhtml))
                {
                    Response.Write(strhtml);
                    Response.End();
                }
            }
        }

        private void His(string epid)
        {
            #region 统计
            // Zeroed first so the band counts never carry over from an earlier call.
            one = 0;
            two = 0;
            three = 0;
            four = 0;
            five = 0;
            six = 0;
            seven = 0;
            eight = 0;
            nine = 0;
            ten = 0;
            // Single quotes in the paper id are doubled so the id stays inside the SQL string
            // literal.
            IList<PRINOVIO_Result> list = adoResult.GetAll(" and Result_ExamId='" + (epid ?? "").Replace("'", "''") + "'");//与该试卷的所以答卷记录
            if (list != null)
            {
                // A float sum divided by an int count; an empty list gives 0f/0, which is NaN and
                // matches no band, so jsonstr then returns all nulls.
                float avg = list.Sum(p => p.Result_SumScore) / list.Count;
                avgstr = jsonstr(avg);
                scorestr = jsonstr(UserScroe);
                foreach (PRINOVIO_Result item in list)
                {
                    // The bands are half-open, [0,11), [11,21) and so on up to [91,101): 10.5
                    // counts in one, 100.5 in ten, and negative scores or scores of 101 or more
                    // are not counted.
                    if (item.Result_SumScore >= 0 && item.Result_SumScore < 11)
                    {
                        one++;
                    }
                    else if (item.Result_SumScore >= 11 && item.Result_SumScore < 21)
                    {
                        two++;
                    }
                    else if (item.Result_SumScore >= 21 && item.Result_SumScore < 31)
                    {
                        three++;
                    }
                    else if (item.Result_SumScore >= 31 && item.Result_SumScore < 41)
                    {
                        four++;
                    }
                    else if (item.Result_SumScore >= 41 && item.Result_SumScore < 51)
                    {
                        five++;
                    }
                    else if (item.Result_SumScore >= 51 && item.Result_SumScore < 61)
                    {
                        six++;
                    }
                    else if (item.Result_SumScore >= 61 && item.Result_SumScore < 71)
                    {
                        seven++;
                    }
                    else if (item.Result_SumScore >= 71 && item.Result_SumScore < 81)
                    {
                        eight++;
                    }
                    else if (item.Result_SumScore >= 81 && item.Result_SumScore < 91)
                    {
                        nine++;
                    }
                    else if (item.Result_SumScore >= 91 && item.Result_SumScore < 101)
                    {
                        ten++;
                    }
                }

            }
            #endregion
        }
        /// <summary>
        /// Builds a ten-slot array string with the same bands as His. The slot containing the score
        /// gets 2, or the score itself in the last band, and every other slot gets null.
        /// </summary>
        private string jsonstr(float score)
        {
            string jsonstr = "";
            if (score >= 0 && score < 11)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }
            if (score >= 11 && score < 21)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }
            if (score >= 21 && score < 31)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 31 && score < 41)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 41 && score < 51)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 51 && score < 61)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 61 && score < 71)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 71 && score < 81)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }
            if (score >= 81 && score < 91)
            {
                jsonstr += 2 + ",";
            }
            else
            {
                jsonstr += "null" + ",";
            }

            if (score >= 91 && score < 101)
            {
                // Unlike the other slots, the top band carries the score itself rather than 2.
                jsonstr += score + "";
            }
            else
            {
                jsonstr += "null" + "";
            }


            // A score of 45 gives "[null,null,null,null,2,null,null,null,null,null]" and 95 gives
            // "[null,null,null,null,null,null,null,null,null,95]".
            return "[" + jsonstr + "]";
        }







        public void ExamType(IList<PRINOVIO_CoursewareType> typelist, IList<ExamType> quelist)
        {
            List<PRINOVIO_CoursewareType> now = new List<PRINOVIO_CoursewareType>();
            if (quelist != null && quelist.Count > 0)
            {
                int c = 0;
                int d = 0;
                string eiteminfo = "";
                try
                {
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// For each category entry that has a matching courseware type, appends its quoted name,
        /// its stored accuracy and this attempt's accuracy to the three list fields, keeping them
        /// aligned.
        /// </summary>
        public void StrType(IList<PRINOVIO_CoursewareType> typelistto, IList<ExamType> examtypelist)
        {
            int i = 0;
            foreach (var item in examtypelist)
            {
                IList<PRINOVIO_CoursewareType> typelist = null;
                typelist = typelistto.Where(p => p.CoursewareType_CtId == item.TypeId).ToList();
                if (typelist != null && typelist.Count > 0)
                {
                    // A separator comma follows every item except the one at the last position of
                    // examtypelist.
                    if (i + 1 == examtypelist.Count)
                    {
                        typename += "'" + typelist[0].CoursewareType_CtName + "'";
                        // The stored accuracy is scaled to a percentage with two decimals, so 0.8
                        // becomes "80.00".
                        oldtypeaccout += (Convert.ToDouble(typelist[0].CoursewareType_accuracy) * 100).ToString("0.00");
                        // The share of questions answered right in the category: RigCount 3 and
                        // SumCount 4 give "75.00". SumCount is at least 1, because an entry is
                        // added to the list only after its count is raised.
                        newtypecount += (Convert.ToDouble(Convert.ToDouble(item.RigCount) / Convert.ToDouble(item.SumCount)) * 100).ToString("0.00");
                    }
                    else
                    {
                        typename += "'" + typelist[0].CoursewareType_CtName + "',";
                        oldtypeaccout += (Convert.ToDouble(typelist[0].CoursewareType_accuracy) * 100).ToString("0.00") + ",";
                        newtypecount += (Convert.ToDouble(Convert.ToDouble(item.RigCount) / Convert.ToDouble(item.SumCount)) * 100).ToString("0.00") + ",";
                    }
                }
                i++;
            }

        }

      

    }
}
