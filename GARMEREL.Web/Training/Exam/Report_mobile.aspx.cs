/*
 * Scores a finished exam attempt whose answers are stored in an XML file under Resources/ExamXml,
 * named by the key request value. It compares each stored answer with the question's answer,
 * stamps the file with an end date and fills the report labels. When key is present it also saves
 * the result, may award credit on a first pass, recomputes the exam plan's completion count, and
 * may post a reminder and a message for the plan owner. If a learn setting has Set_IsOpen 0, each
 * judged answer also updates per-question counts and the courseware-type tree counters. Page_Load
 * binds first, then clears the user's cached result history.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using GARMEREL.Web.UserControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public partial class Report_mobile : System.Web.UI.Page
    {
        ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        /// <summary>
        /// Hash-store access used only by cler.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        ADOTKS_Result adoResult = new ADOTKS_Result();
        ADOTKS_CoursewareType adoctype = new ADOTKS_CoursewareType();
        Templates temp = new Templates();
        /// <summary>
        /// Reads the session user on every access; it can be null, so each use below checks or
        /// substitutes "".
        /// </summary>
        SessionUser user { get { return RequestSession.GetSessionUser(); } }
        /// <summary>
        /// True only when the setting looked up in Page_Load exists with Set_IsOpen 0. It gates
        /// every statistics update during scoring.
        /// </summary>
        bool tongjiSum = false;
        /// <summary>
        /// Loads all courseware types, adds one to the yes or wrong counter and to the count of the
        /// row whose id equals pid, saves it, then walks up through its ancestors. Empty counters
        /// count as 0. Example: Yes "", Wrong 2, Count 5 with flag true saves 1, 2, 6.
        /// </summary>
        public void UpdateInitInfo(bool flag, string pid)
        {
            IList<PRINOVIO_CoursewareType> list = new ADOTKS_CoursewareType().GetAll();
            DataTable dtNode = new Report().ConvertToDataTable(list);
            if (DataTableHelper.IsExistRows(dtNode))
            {
                DataView dv = new DataView(dtNode);
                dv.RowFilter = "CoursewareType_CtId = '" + pid + "'";
                foreach (DataRowView dr in dv)
                {
                    int c_yes = string.IsNullOrEmpty(dr["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Yes"]);
                    int c_wrong = string.IsNullOrEmpty(dr["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Wrong"]);
                    int c_count = string.IsNullOrEmpty(dr["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Count"]);
                    string parentID = dr["CoursewareType_ParentId"].ToString();
                    if (flag) c_yes++; else c_wrong++;
                    c_count++;
                    new ADOTKS_CoursewareType().UpdateNum(c_yes, c_wrong, c_count, pid);
                    UpdateGetTreeNode2(flag, pid, parentID, dtNode, ref c_yes, ref c_wrong, ref c_count);
                }
            }
        }


        /// <summary>
        /// Updates the row whose id equals parentID the same way, then recurses with that row's own
        /// parent id. It stops when no row matches. For a chain C→B→A, a call for C updates B, then
        /// A, then finds nothing. The ref counters and pid pass through unchanged. Values come from
        /// the table loaded in UpdateInitInfo.
        /// </summary>
        public void UpdateGetTreeNode2(bool flag, string pid, string parentID, DataTable dtNode,ref int c_yes, ref int c_wrong, ref int c_count)
        {
            ADOTKS_CoursewareType apg = new ADOTKS_CoursewareType();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_CtId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView dr in dv)
                {
                    int count_yes = string.IsNullOrEmpty(dr["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Yes"]);
                    int count_wrong = string.IsNullOrEmpty(dr["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Wrong"]);
                    int count_count = string.IsNullOrEmpty(dr["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(dr["CoursewareType_Count"]);
                    string CoursewareType_CtId = dr["CoursewareType_CtId"].ToString();
                    string CoursewareType_ParentId = dr["CoursewareType_ParentId"].ToString();
                    if (flag)
                        count_yes++;
                    else
                        count_wrong++;
                    count_count++;
                    apg.UpdateNum(count_yes, count_wrong, count_count, CoursewareType_CtId);
                    UpdateGetTreeNode2(flag, pid, CoursewareType_ParentId, dtNode, ref c_yes, ref c_wrong, ref c_count);
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
           // The lookup must come before DataBindPage because tongjiSum is read while answers are
           // scored.
           PRINOVIO_LearnToSet set= new ADOTKS_LearnToSet().GetByKey("czpff5577-b7a4-e2cb-e06e-fb49779e2czp");
           if (set != null)
           {
               if (set.Set_IsOpen == 0)
               {
                   tongjiSum = true;
               }
           }
            DataBindPage(Request["key"],Request["EPKey"]);
            // Runs after binding, even when DataBindPage returned early.
            cler();

        }

        private void DataBindPage(string resultKey,string epkey)
        {
            // Does nothing, leaving the labels empty, when key is missing or the attempt's XML
            // read through the hash store is empty.
            if (string.IsNullOrEmpty(resultKey) || string.IsNullOrEmpty(XMLHelper.GetXmlByRedis(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)))))
                return;
            PRINOVIO_Result Result = adoResult.GetByKey(resultKey);
            PRINOVIO_ExaminationPaper Exam = new ADOTKS_ExaminationPaper().GetByKey(Result.Result_ExamId);
            XmlDocument xml = XMLHelper.ReadXml(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)));
            Hashtable pars = new Hashtable();
            pars["endDate"] = DateTime.Now.ToString();
            // Writes the current time as endDate on the /Exam node of the attempt file.
            XMLHelper.UpdateXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)), "/Exam", pars);
            XmlNode xmlNode = xml.DocumentElement;
            IList<PRINOVIO_ExamDetail> list = null;
            // Fixed papers use the stored details. Random papers rebuild the list from the XML:
            // every child of /Exam must carry a queKey. The keys are quoted and comma-joined (a, b
            // → "'a','b'") and numbered from 1 in the order the lookup returns them.
            if (Exam.Examination_IsRandom != 1)
                list = new ADOTKS_ExamDetail().GetQuestionsByExamId(Result.Result_ExamId);
            else
            {
                list = new List<PRINOVIO_ExamDetail>();
                XmlNodeList nodelist = xmlNode.SelectNodes("/Exam/*");
                string[] keys = new string[nodelist.Count];
                for (int i = 0; i < nodelist.Count; i++)
                    keys[i] = string.Format("'{0}'", nodelist[i].Attributes["queKey"].Value);
                IList<PRINOVIO_Questions> listQues = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", keys), "");
                int index = 0;
                foreach (PRINOVIO_Questions ques in listQues)
                {
                    index++;
                    list.Add(new PRINOVIO_ExamDetail() { PRINOVIO_Questions = ques, ExamDetail_SortCode = index, ExamDetail_QuestionsId = ques.Questions_Id });
                }
            }
            if (list == null || list.Count < 1)
                return;
            // sbx lists wrong question numbers, sbe right ones and sbkd unanswered ones; each
            // entry is a sort code followed by 、.
            StringBuilder sbx = new StringBuilder(), sbe = new StringBuilder(), sbkd = new StringBuilder();

            // fs counts correct answers, gs sums the score, zql holds the accuracy percent, and
            // isCorrect becomes 1 once any manually scored answer is found.
            int fs = 0;
            float gs = 0;
            double zql = 0;
            int isCorrect = 0;
            foreach (PRINOVIO_ExamDetail detail in list)
            {
                XmlNode xn = xmlNode.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", detail.ExamDetail_QuestionsId));
                // A missing node or empty text puts the question in both the unanswered and wrong
                // lists, with no score and no statistics.
                if (xn == null || string.IsNullOrEmpty(xn.InnerText) || xn.InnerText == "")
                {//若未答题，记入错题
                    sbkd.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    sbx.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    continue;
                }
                else if (xn.Attributes["score"] != null && !string.IsNullOrEmpty(xn.Attributes["score"].Value))
                {//存在scor属性值，说明为人工批改，分数
                    int fenshu = Convert.ToInt32(xn.Attributes["score"].Value);
                    isCorrect = 1;
                    if (fenshu > 0)
                    {//判定正确
                        sbe.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                        gs += fenshu;
                        fs++;
                    }
                    else
                    {//判定错误
                        sbkd.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                        sbx.AppendFormat("{0}[手动批改]、", detail.ExamDetail_SortCode);
                        continue;
                    }
                    continue;
                }

                string conS = detail.PRINOVIO_Questions.Questions_QtId;
                string que = xn.InnerText.ToLower();
                // For this type the lowercased answer "a" or "y" becomes 对 and anything else 错
                // before comparing.
                if (conS == "4" || conS == "50367a53-a774-40fa-8cfa-d21e9ca43b9e")//对错题型
                {
                    if (que == "a" || que == "y")
                        que = "对";
                    else
                        que = "错";
                }
                // For this type a wrong answer is still listed but never counted in the
                // statistics.
                bool isTijiao = true;
                if (conS == "33404960-f317-4fdc-8d4b-ede53436afe3" || conS == "3")//判断题型
                    isTijiao = false;
                // Both sides are lowercased, so "B" matches "b".
                if (que == detail.PRINOVIO_Questions.Questions_Answer.ToLower())
                {
                    sbe.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    // Random-path details carry no ExamDetail_Fen, so their score comes from the
                    // node's randomScore attribute, parsed as a float.
                    if (Exam.Examination_IsRandom != 1)
                        gs += detail.ExamDetail_Fen;
                    else
                        gs += float.Parse(xn.Attributes["randomScore"].Value);
                    fs++;
                    if (tongjiSum)
                    {
                        //更新每道题的对错人数和对错比
                        new ADOTKS_Questions().UpdateNum(true, detail.ExamDetail_QuestionsId);
                        //更新章节知识点的节点信息
                        UpdateInitInfo(true, detail.PRINOVIO_Questions.Questions_ReferencePoint);
                        //判断是否有错题记录，有则更新错题记录的用户做对次数
                        if (user != null)
                        {
                            bool flagx = new ADOTKS_QuestionsErr().AddUpdateCount(detail.ExamDetail_QuestionsId, user.UserId.ToString(), true, detail.PRINOVIO_Questions.Questions_ReferencePoint);
                        }
                        
                    }
                }
                else
                {
                    sbx.AppendFormat("{0}、", detail.ExamDetail_SortCode);
                    if (isTijiao)
                    {
                        if (tongjiSum)
                        {
                            new ADOTKS_Questions().UpdateNum(false, detail.ExamDetail_QuestionsId);
                            UpdateInitInfo(false, detail.PRINOVIO_Questions.Questions_ReferencePoint);
                            if (user != null)
                            {
                                bool flagx = new ADOTKS_QuestionsErr().AddUpdateCount(detail.ExamDetail_QuestionsId, user.UserId.ToString(), false, detail.PRINOVIO_Questions.Questions_ReferencePoint);
                            }
                        }
                    }

                }
            }
            // Accuracy divides by the paper's configured question count, not the list size,
            // rounded to two places. Example: 7 of 9 gives 77.78.
            zql = Math.Round((float)fs / (float)Exam.Examination_QuestionCount * 100, 2);
            if (gs >= Exam.Examination_PassScore)
            {
                isThrough.InnerText = LanguageHelper.GetKey("Mylearn-ytg", "");
            }
            else
            {
                isThrough.InnerText = LanguageHelper.GetKey("Mylearn-wtg", "");
            }

            // Strips the trailing 、, so "1、3、" becomes "1、3".
            if (sbkd.Length > 1 && sbkd.ToString().LastIndexOf('、') == sbkd.Length - 1)
                sbkd.Remove(sbkd.Length - 1, 1);
            if (sbx.Length > 1 && sbx.ToString().LastIndexOf('、') == sbx.Length - 1)
                sbx.Remove(sbx.Length - 1, 1);
            if (sbe.Length > 1 && sbe.ToString().LastIndexOf('、') == sbe.Length - 1)
                sbe.Remove(sbe.Length - 1, 1);
            if (Request["key"] != null && !string.IsNullOrEmpty(Request["key"]))
            {
                XmlNode xnExam = xmlNode.SelectSingleNode("/Exam");
                // Elapsed time since the startDate attribute, with hours, minutes and seconds each
                // padded to two digits. Example: 1h 5m 9s gives "01:05:09". TimeSpan.Hours
                // excludes whole days.
                TimeSpan timeSpan = DateTime.Now - Convert.ToDateTime(xnExam.Attributes["startDate"].Value);
                string firstText = timeSpan.Hours.ToString().Length == 1 ? "0" + timeSpan.Hours.ToString() : timeSpan.Hours.ToString();
                string secondText = timeSpan.Minutes.ToString().Length == 1 ? "0" + timeSpan.Minutes.ToString() : timeSpan.Minutes.ToString();
                string thirdText = timeSpan.Seconds.ToString().Length == 1 ? "0" + timeSpan.Seconds.ToString() : timeSpan.Seconds.ToString();
                string answerTime = firstText + ":" + secondText + ":" + thirdText;
                ADOTKS_Result apt = adoResult;
                // A failed update shows a tip script and returns before credit, plan and label
                // steps, so the report labels stay empty.
                if (apt.UpdateResult(new PRINOVIO_Result()
                {
                    Result_AnswerTime = answerTime,  
                    DeleteMark = 1,                  
                    Result_Id = resultKey,           
                    Result_IsCorrect = isCorrect,    
                    Result_Accuracy = (float)zql,    
                    Result_State = 0,
                    Result_IsThrough = gs >= Exam.Examination_PassScore ? 1 : 0,
                    Result_WrongQuestion = sbx.ToString().Replace("[手动批改]", ""), 
                    Result_RightQuestion = sbe.ToString().Replace("[手动批改]", ""), 
                    Result_NotQuestion = sbkd.ToString().Replace("[手动批改]", ""),
                    Result_SumScore = gs
                }) < 1)
                {
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateError", "showTipsMsg('" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterList_ymxxbzq-sjm", "") + "', 3000, 5);", true);
                    return;
                }
                #region 添加学分
                ADOTKS_Credit credit = new ADOTKS_Credit();
                // Credit is considered only when this user has no credit record for this paper;
                // with no session user the id is "".
                int count = credit.GetAllByUser(user == null ? "" : user.UserId.ToString(), Exam.Examination_EpId);
                if (count <= 0)
                {
                    if (gs >= Exam.Examination_PassScore)//是否通过考试
                    {
                        string Credit_AddType = new ADOTKS_Param().GetByKey("Credit_AddType").ParamValue;
                        // Credit is added only when the Credit_AddType parameter contains "2" and
                        // the attempt passed. A failed add alerts and returns, skipping the
                        // remaining steps and labels.
                        if (Credit_AddType.Contains("2"))//考试
                        {
                            PRINOVIO_Credit addcredit = new PRINOVIO_Credit();
                            addcredit.Credit_ID = CommonHelper.GetGuid;
                            addcredit.OperUserName = LanguageHelper.GetKey("ExamStatisticsList_xtmr", "");
                            addcredit.Credit = (double)(Exam.Examination_XueFen);
                            addcredit.User_ID = user == null ? "" : user.UserId.ToString();
                            addcredit.User_Name = user == null ? "" : user.UserName.ToString();
                            addcredit.CreditExplain = LanguageHelper.GetKey("Report_SucessExamGO", "") + "，[" + Exam.Examination_Name + "]" + LanguageHelper.GetKey("Report_sjksqbtg", "") + LanguageHelper.GetKey("Report_sjbb", "") + ":" + Exam.Examination_EpId;
                            addcredit.Credit_date = DateTime.Now;
                            if (credit.Add(addcredit) < 1)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ChapterList_sjtjyc", ""));
                                return;
                            }
                        }
                    }
                }
                #endregion

                #region 根据考试计划id获取计划完成人数

                // Builds one COUNT query per exam id in the plan's comma-separated list. Each
                // counts the distinct members with a state-0 result for that plan and exam. The
                // counts are summed across result tables, so a member who finished two exams
                // counts twice. Example: 3 and 2 give 5.
                if (!String.IsNullOrEmpty(Result.Result_ExamPlanId))
                {
                    ADOTKS_ExamPlan epadao = new ADOTKS_ExamPlan();
                    PRINOVIO_ExamPlan model = epadao.GetByKey(Result.Result_ExamPlanId);
                    string[] strexam = model.ExamPlan_ExamId.Split(',');
                    string uid = "";
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < strexam.Length; i++)
                    {
                        sb.Append("SELECT COUNT(1) as count FROM ( SELECT Result_ResultToMember FROM PRINOVIO_RESULT WHERE Result_ExamPlanId= '" + Result.Result_ExamPlanId.Replace("'", "''") + "' AND Result_State=0 and Result_ExamId='" + strexam[i].Replace("'", "''") + "' GROUP BY Result_ResultToMember ) AS TEMP;");
                    }
                    DataSet set = adoResult.GetUserByOrgPm(sb);
                    int wancheng = 0;
                    foreach (DataTable dt in set.Tables)
                    {
                        wancheng += Convert.ToInt32(dt.Rows[0]["count"]);
                    }
                    new ADOTKS_ExamPlan().UpdateExamPlanSchedule(Result.Result_ExamPlanId, wancheng);
                }
                #endregion

                #region 考试提醒
                //动态是否开启
                ADOTKS_LearnToSet apl = new ADOTKS_LearnToSet();
                PRINOVIO_LearnToSet sl = apl.GetByKey("kaoshidongtai");
                int isset = 1;
                // A missing setting leaves isset at 1, so reminders are off; as with tongjiSum, 0
                // means switched on.
                if (sl != null) { isset = sl.Set_IsOpen; }
                if (isset == 0)//开启
                {
                    // A reminder for the plan owner (ExamPlan_UserId) and a message from the
                    // current user are added only when EPKey names an existing plan and a session
                    // user exists.
                    if (!string.IsNullOrEmpty(epkey))
                    {
                        PRINOVIO_ExamPlan ep = new ADOTKS_ExamPlan().GetByKey(epkey);
                        if (ep != null && user != null)
                        {
                            ADOTKS_Remind remdao = new ADOTKS_Remind();
                            PRINOVIO_Remind medo = new PRINOVIO_Remind();
                            medo.Deletemark = 1;
                            medo.Rem_Context = ((user.UserName)).ToString() + LanguageHelper.GetKey("WanCheng", "") + "[" + Exam.Examination_Name + "]" + LanguageHelper.GetKey("Report_Shijuan", "") + LanguageHelper.GetKey("Report_qnck", "");
                            medo.Rem_Date = DateTime.Now;
                            medo.Rem_GetUserID = ep.ExamPlan_UserId;
                            medo.Rem_ID = CommonHelper.GetGuid;
                            medo.Rem_Status = 0;
                            medo.Rem_ToMemberID = ((user.UserId)).ToString();
                            medo.Rem_Type = 1;
                            remdao.Add(medo);
                            ADOTKS_Messige messdao = new ADOTKS_Messige();
                            PRINOVIO_Messige mm = new PRINOVIO_Messige();
                            mm.Deletemark = 1;
                            mm.Messige_CollectCount = 0;
                            mm.Messige_Content = LanguageHelper.GetKey("Report_wgwcl", "") + "[" + ep.ExamPlan_Name + "]" + LanguageHelper.GetKey("DataList_ExamPlan", "") + "," + LanguageHelper.GetKey("Report_nyklb", "");
                            mm.Messige_Date = DateTime.Now;
                            mm.Messige_GetUserID = "";
                            mm.Messige_FilePoth = "";
                            mm.Messige_FileName = "";
                            mm.Messige_GetUserName = "";
                            mm.Messige_GoodCount = 0;
                            mm.Messige_ID = CommonHelper.GetGuid;
                            mm.Messige_Readtime = DateTime.Now;
                            mm.Messige_Status = 0;
                            mm.Messige_Title = "";
                            mm.Messige_Type = 1;
                            mm.Messige_Url = "";
                            mm.Messige_UserID = ((user.UserId)).ToString();
                            mm.Messige_UserName = ((user.UserName)).ToString();
                            messdao.Add(mm);
                        }
                    }

                }
                #endregion

            }
            accuracy.InnerText = zql + "%";
            examName.InnerText = LanguageHelper.GetKey("MyExamPlan-sjm", "") + "：" + Exam.Examination_Name;
            passScore.InnerText = Exam.Examination_PassScore + "";
            sumCount.InnerText = Exam.Examination_SumScore + "";
            userName.InnerText = user == null ? "" : user.UserName.ToString();
            quesCount.InnerText = Exam.Examination_QuestionCount.ToString();
            // Values below 10 get a leading zero, then ":00" is appended: 5 gives "05:00" and 12
            // gives "12:00".
            examDate.InnerText = Exam.Examination_QuestionDate < 10 ? string.Format("0{0}:00", Exam.Examination_QuestionDate) : string.Format("{0}:00", Exam.Examination_QuestionDate);
            score.InnerText = gs.ToString();
            errorNums.InnerText = sbx.ToString();
            notNums.InnerText = sbkd.ToString();
            rightNums.InnerText = sbe.ToString();
        }
        /// <summary>
        /// Removes the hash-store entry named ADOTKS_ResultGetUserHistory plus the user id; with no
        /// session user nothing is removed.
        /// </summary>
        public void cler()
        {
                if (user == null) return;
                string userid = user.UserId.ToString();
                adoredis.Remove("ADOTKS_ResultGetUserHistory" + userid);
        }
    }
}
