/*
 * Builds a per-student score report for one exam plan: Page_Load runs Init, which works out whose
 * results to show and returns a cached page body if one exists for that plan and user. Otherwise
 * it loads the plan, its exams and their results. For each exam it adds a row to a localized
 * DataTable and appends an entry to comma-separated strings of exam names, total scores and the
 * student's, average, highest and lowest scores. The table is rendered to HTML in TableHtml, and
 * the strings are wrapped in brackets and left in public fields of the page.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using GARMEREL.Busines;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class ExamPlan_PersonalData : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, because there is no IsPostBack check.
            Init();
        }
        /// <summary>
        /// Data access objects for papers, plans and results, created once per page instance and
        /// used only by Init.
        /// </summary>
        CalroTra.Dal.ADOTKS_ExaminationPaper adoexam = new ADOTKS_ExaminationPaper();
        CalroTra.Dal.ADOTKS_ExamPlan adoep = new ADOTKS_ExamPlan();
        CalroTra.Dal.ADOTKS_Result adoresult = new ADOTKS_Result();
        /// <summary>
        /// ExamName, MyScore, MaxScore, AvgScore, MinScore and ExamScore start empty and are built
        /// by Init as bracketed comma-separated lists, with one entry per exam in the order the
        /// exams are returned; ExamPlanName holds only the plan's name.
        /// </summary>
        public string ExamName = string.Empty;
        public string MyScore = string.Empty;
        public string MaxScore = string.Empty;
        public string AvgScore = string.Empty;
        public string MinScore = string.Empty;
        public string ExamPlanName = string.Empty;
        public string ExamScore = string.Empty;

        /// <summary>
        /// StudentName first comes from the session user and is replaced when a user record is
        /// found; TableHtml stays empty unless at least one exam row is built; userid is the id
        /// whose scores are shown.
        /// </summary>
        public string StudentName = string.Empty;
        public string TableHtml = string.Empty;
        public string userid = string.Empty;
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void Init()
        {
            WinForms wfobj = new WinForms();

            string epkey = Request["EPkey"];

            // A supplied UserId takes effect only for managers; anyone else, or a request without
            // an id, falls back to the signed-in user.
            userid = Request["UserId"];
            //非管理员只看自己的成绩
            if(string.IsNullOrEmpty(userid) || !RequestSession.IsManager())
            {
                userid = RequestSession.GetSessionUser().UserId + "";
                StudentName = RequestSession.GetSessionUser().UserName + "";
            }
            // The cache key uses the resolved userid, so different students get different keys; on
            // a cache hit the response ends here and nothing below runs.
            ResponseHtml("ExamPlan_Personal" + epkey + userid);

            ADOBase_UserInfo adouser = new ADOBase_UserInfo();
            // If no user record matches, StudentName keeps the session user's name, or stays empty
            // when a manager supplied the id.
            Base_UserInfo user = adouser.GetByKey(userid);
            if (user != null)
            {
                StudentName = user.User_Name;
            }

            // Column headers are localized text from LanguageHelper, and cells below are addressed
            // by the same keys, so any key change must be made in both places.
            DataTable valuetable = new DataTable();
            valuetable.Columns.Add(LanguageHelper.GetKey("exam_name"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("DataList_zFen"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("MyExamPlan-jgfs"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("ExamStatisticsList_avg"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("ExamPlan_PersonalData_MaxScore"), typeof(string));
            valuetable.Columns.Add(LanguageHelper.GetKey("ExamPlan_PersonalData_MinScore"), typeof(string));

            if (!string.IsNullOrEmpty(epkey))
            {
                var olddata = adoep.GetByKey(epkey);
                if (olddata != null)
                {
                    this.ExamPlanName = olddata.ExamPlan_Name;
                    string strexamId = "";
                    int index = 0;
                    // Turns the plan's comma-separated exam ids into a quoted list for the IN
                    // clause, e.g. a,b becomes 'a','b'; the last item gets no trailing comma.
                    foreach (string str in olddata.ExamPlan_ExamId.Split(','))
                    {
                        if ((index + 1) == olddata.ExamPlan_ExamId.Split(',').Count())
                        {
                            strexamId += "'" + str + "'";
                        }
                        else
                        {
                            strexamId += "'" + str + "',";
                        }
                        index++;
                    }
                    var exams = adoexam.GetExamPlan(epkey);
                    // Results for every exam in the plan are loaded in one call and then filtered
                    // per exam in memory.
                    var list_result = adoresult.GetAll(" and Result_ExamId in(" + strexamId + ")");
                    if (exams != null)
                    {
                        int index1 = 0;
                        foreach (var item in exams)
                        {
                            DataRow dr = valuetable.NewRow();
                            dr[LanguageHelper.GetKey("exam_name")] = item.Examination_Name;
                            dr[LanguageHelper.GetKey("DataList_zFen")] = item.Examination_SumScore;
                            dr[LanguageHelper.GetKey("MyExamPlan-jgfs")] = item.Examination_PassScore;
                            // The last exam is found by position so that its entries get no
                            // trailing comma, e.g. exams X and Y give 'X','Y' and their total
                            // scores give 100,50.
                            if ((index1 + 1) == exams.Count())
                            {
                                this.ExamName += "'" + item.Examination_Name + "'";
                                ExamScore += item.Examination_SumScore;
                            }
                            else
                            {
                                this.ExamName += "'" + item.Examination_Name + "',";
                                ExamScore += item.Examination_SumScore + ",";
                            }


                            // Results are matched by comparing Result_ExamId with the exam's
                            // Examination_EpId.
                            var ResultList = (from p in list_result where p.Result_ExamId == item.Examination_EpId select p).ToList();
                            // Sorting by score, highest first, puts the maximum at the front and
                            // the minimum at the end, e.g. 70, 90, 80 becomes 90, 80, 70, giving
                            // max 90 and min 70.
                            var ResultList_dj = (from p in ResultList orderby p.Result_SumScore descending select p).ToList();//对学生成绩进行排序
                            if (ResultList_dj != null && ResultList_dj.Count > 0)
                            {
                                // Selects this student's results; if there are several, the
                                // highest is used because the list is already sorted.
                                var ResultList_me = (from p in ResultList_dj where p.Result_ResultToMember == userid select p).ToList();//获取登录学生的实体类
                                // Both branches compute the same values and differ only in whether
                                // a trailing comma is appended to each list.
                                if ((index1 + 1) == exams.Count())
                                {

                                    //获取个人成绩
                                    if (ResultList_me != null && ResultList_me.Count > 0)
                                    {
                                        // A student with no result for this exam is shown 0 in
                                        // both the list and the table row.
                                        this.MyScore += ResultList_me[0].Result_SumScore;
                                        dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore")] = ResultList_me[0].Result_SumScore;
                                    }
                                    else
                                    {
                                        this.MyScore += "0";
                                        dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore")] = "0";
                                    }
                                    //计算本次考试平均分
                                    float avg = ResultList_dj.Sum(p => p.Result_SumScore) / ResultList_dj.Count;
                                    // The average above is the sum divided by the result count,
                                    // e.g. 90+80+70 over 3 gives 80; Count is nonzero inside this
                                    // branch.
                                    MaxScore += ResultList_dj[0].Result_SumScore;
                                    MinScore += ResultList_dj.Last().Result_SumScore;
                                    AvgScore += avg;
                                    dr[LanguageHelper.GetKey("ExamStatisticsList_avg")] = avg;
                                    dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MaxScore")] = ResultList_dj[0].Result_SumScore;
                                    dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MinScore")] = ResultList_dj.Last().Result_SumScore;
                                }
                                else
                                {
                                    //获取个人成绩
                                    if (ResultList_me != null && ResultList_me.Count > 0)
                                    {
                                        this.MyScore += ResultList_me[0].Result_SumScore + ",";
                                        dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore")] = ResultList_me[0].Result_SumScore;
                                    }
                                    else
                                    {
                                        this.MyScore += "0,";
                                        dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore")] = "0";
                                    }
                                    //计算本次考试平均分
                                    float avg = ResultList_dj.Sum(p => p.Result_SumScore) / ResultList_dj.Count;
                                    MaxScore += ResultList_dj[0].Result_SumScore + ",";
                                    MinScore += ResultList_dj.Last().Result_SumScore + ",";
                                    AvgScore += avg + ",";
                                    dr[LanguageHelper.GetKey("ExamStatisticsList_avg")] = avg;
                                    dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MaxScore")] = ResultList_dj[0].Result_SumScore;
                                    dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MinScore")] = ResultList_dj.Last().Result_SumScore;
                                }

                            }
                            else
                            {
                                // An exam with no results still adds a row and a 0 entry to every
                                // score list, so the lists stay aligned with ExamName.
                                if ((index1 + 1) == exams.Count())
                                {
                                    this.MaxScore += "0";
                                    this.MinScore += "0";
                                    this.MyScore += "0";
                                    this.AvgScore += "0";
                                }
                                else
                                {
                                    this.MaxScore += "0,";
                                    this.MinScore += "0,";
                                    this.MyScore += "0,";
                                    this.AvgScore += "0,";
                                }
                                dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MyScore")] = "0";
                                dr[LanguageHelper.GetKey("ExamStatisticsList_avg")] = "0";
                                dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MaxScore")] = "0";
                                dr[LanguageHelper.GetKey("ExamPlan_PersonalData_MinScore")] = "0";
                            }
                            valuetable.Rows.Add(dr);
                            index1++;
                        }
                        // Brackets turn the lists into array-literal text such as ['X','Y'] and
                        // [90,0]; with no exams the result is [].
                        this.ExamName = "[" + this.ExamName + "]";
                        this.MaxScore = "[" + this.MaxScore + "]";
                        this.MinScore = "[" + this.MinScore + "]";
                        this.AvgScore = "[" + this.AvgScore + "]";
                        this.MyScore = "[" + this.MyScore + "]";
                        this.ExamScore = "[" + this.ExamScore + "]";
                        // With zero rows TableHtml keeps its empty default.
                        if (valuetable != null && valuetable.Rows.Count > 0)
                         {
                            TableHtml = wfobj.DataTableToHTML(valuetable, null, null, false, "");
                         }
                    }
                }
                else
                {
                    // Shown when no plan matches the key; the same message is shown when EPkey is
                    // missing.
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Null"));
                }
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Null"));
            }
        }



        /// <summary>
        /// Writes the cached string for CacheName and ends the response; a missing or empty entry
        /// lets the page continue normally.
        /// </summary>
        public void ResponseHtml(string CacheName)
        {
            string str = "";
            if (Cache.Get(CacheName) != null)
            {
                str = (string)Cache.Get(CacheName);
                if (!string.IsNullOrEmpty(str))
                {
                    Response.Write(str);
                    // Response.End stops page processing, so the rest of Init and normal page
                    // rendering are skipped.
                    Response.End();
                }
            }
        }

    }
}
