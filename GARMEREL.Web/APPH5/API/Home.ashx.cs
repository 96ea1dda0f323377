/*
 * Serves the JSON endpoints of a mobile training app: ProcessRequest reads the session user into
 * userid, then dispatches on the "action" request value to one method whose returned string is
 * written to the response. Each method follows the same cache-aside pattern: it looks up a key in
 * the hash store, and on a miss loads rows through the data-access objects, reshapes a few fields,
 * serializes them and stores the JSON with 300 as the expiry argument. Empty results are not
 * stored, so they are queried again on the next call. getprogress turns "done,total" pairs into
 * whole percentages for the course and plan lists, and GetMyExamList pre-fills the per-paper
 * entries that GetExamIntroduce reads.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetJson;
using RM.Common.DotNetRedis;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using CalroTra.Dal;
using CalroTra.Models;


namespace GARMEREL.Web.APPH5.API
{
    /// <summary>
    /// Session access comes from IRequiresSessionState, which RequestSession.GetSessionUser needs;
    /// IsReusable is false, so ASP.NET builds a new instance and fresh fields for each request.
    /// </summary>
    public class Home : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Stays empty when there is no session user, so the per-user cache keys then become the
        /// bare prefixes, such as "MyCourseKey", and the data calls receive an empty id.
        /// </summary>
        string userid = "";
        JavaScriptSerializer jss = new JavaScriptSerializer();
        ADOTKS_Courseware adocs = new ADOTKS_Courseware();
        ADOTKS_TrainingPlan adotp = new ADOTKS_TrainingPlan();
        /// <summary>
        /// Overwritten by GetCourseInfoAttribute on each call.
        /// </summary>
        PRINOVIO_Courseware tkscs = new PRINOVIO_Courseware();
        /// <summary>
        /// Overwritten by GetMyExamList; GetExamIntroduce uses its own local exampaper rather than
        /// the field below.
        /// </summary>
        PRINOVIO_ExamPlan tksexamplan = new PRINOVIO_ExamPlan();
        PRINOVIO_ExaminationPaper exampaper = new PRINOVIO_ExaminationPaper();
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        HashOperator adoredis = new HashOperator();
        ADOTKS_Shares adoshares = new ADOTKS_Shares();
        ADOTKS_Evaluation adoeval = new ADOTKS_Evaluation();
        ADOTKS_ExamPlan adoep = new ADOTKS_ExamPlan();
        ADOTKS_ExaminationPaper adoexamPaper = new ADOTKS_ExaminationPaper();
        ADOTKS_Result adoresult = new ADOTKS_Result();

        /// <summary>
        /// userid must be set before the switch, because every per-user method builds its cache key
        /// and queries from it.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
            }
            // An action that matches no case, or a missing one, writes nothing and leaves the
            // response body empty.
            switch (context.Request["action"])
            {
                case "homelist":
                    context.Response.Write(GetHomeList(context));
                    break;
                case "mycourselist":
                    context.Response.Write(GetMyCourseList(context));
                    break;
                case "mylearnlist":
                    context.Response.Write(GetMyLearnList(context));
                    break;
                case "mylearnmodel":
                    context.Response.Write(GetMyLearnModel(context));
                    break;
                case "CourseInfoAttribute":
                    context.Response.Write(GetCourseInfoAttribute(context));
                    break;
                case "GetCourseInfoChapterMovie":
                    context.Response.Write(GetCourseInfoChapterMovie(context));
                    break;
                case "GetCourseInfoChapterPDF":
                    context.Response.Write(GetCourseInfoChapterPDF(context));
                    break;
                case "GetCourseInfoEvaluation":
                    context.Response.Write(GetCourseInfoEvaluation(context));
                    break;
                case "GetMyExamPlanList":
                    context.Response.Write(GetMyExamPlanList(context));
                    break;
                case "GetMyExamList":
                    context.Response.Write(GetMyExamList(context));
                    break;
                case "GetExamIntroduce":
                    context.Response.Write(GetExamIntroduce(context));
                    break;
            }

        }

        /// <summary>
        /// 获取主页
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetHomeList(HttpContext context)
        {
            IList<PRINOVIO_Courseware> cslist = new List<PRINOVIO_Courseware>();
            string html = "";
            string Page = context.Request["Page"];
            // Page is appended to the key, so each page has its own entry; a missing Page
            // concatenates as empty and uses "AppHomeListJson" alone.
            if (string.IsNullOrEmpty(adoredis.Get("AppHomeListJson" + Page)))
            {
                if (string.IsNullOrEmpty(Page))
                {
                    // With no page, all recommended courseware is loaded; order by newid()
                    // shuffles it, and that order is then served from the cache until the entry
                    // expires.
                    cslist = adocs.GetAll(" and Courseware_recommended!='0' order by newid()");
                }
                else
                {
                    cslist = adocs.GetAllNewId(Convert.ToInt32(Page), " and Courseware_recommended!='0' order by newid()");
                }

                // An empty or null list leaves html as "" and stores nothing.
                if (cslist != null && cslist.Count > 0)
                {
                    html = jss.Serialize(cslist);
                    adoredis.Set("AppHomeListJson" + Page, html, 300);
                }
            }
            else
            {
                html = adoredis.Get("AppHomeListJson" + Page);
            }
            return html;
        }

        /// <summary>
        /// 获取我的课程
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetMyCourseList(HttpContext context)
        {
            DataTable dt = new DataTable();
            string html = "";
            if (string.IsNullOrEmpty(adoredis.Get("MyCourseKey" + userid)))
            {
                dt = adocs.GetUserCsProcessAll("", userid);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Shortens the description through checkStr with a limit of 20 before it
                        // is cached.
                        dr["Courseware_CsDiscription"] = adocs.checkStr(dr["Courseware_CsDiscription"] + "", 20);
                        // A null cell becomes "0" and skips the conversion; otherwise the stored
                        // "done,total" pair is replaced by its percentage, for example "3,8"
                        // becomes "37".
                        if (dr["Schedule_Process"] == null)
                        {
                            dr["Schedule_Process"] = "0";
                            continue;
                        }
                        dr["Schedule_Process"] = getprogress(dr["Schedule_Process"] + "");
                    }
                    html = JsonHelper.DataTableToJson(dt, "MyCourse");
                    adoredis.Set("MyCourseKey" + userid, html, 300);
                }
            }
            else
            {
                html = adoredis.Get("MyCourseKey" + userid);
            }
            return html;
        }

        /// <summary>
        /// 我的学习
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetMyLearnList(HttpContext context)
        {
            string html = "";
            if (string.IsNullOrEmpty(adoredis.Get("MyLearnListKey" + userid)))
            {
                // One row per training plan of the user; each row's Schedule_Process is rebuilt
                // below from the plan's courseware and the user's progress rows.
                DataTable dt = adocs.GetTrainingPlanDataByUser(userid, "");
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataTable jindudt;
                    int zongjiindex;
                    int jinduindex;
                    IList<PRINOVIO_Courseware> cslist;
                    foreach (DataRow dr in dt.Rows)
                    {
                        jindudt = adotp.GetUserJinduByPlan(userid, dr["PlanID"].ToString());
                        zongjiindex = 0;
                        jinduindex = 0;
                        cslist = new List<PRINOVIO_Courseware>();
                        // The plan's courseware list is cached as an object, using the same string
                        // as both the hash key and the field, so users on the same plan share one
                        // entry.
                        if (adoredis.Get<IList<PRINOVIO_Courseware>>("TrainingPlanClassKey" + dr["PlanID"], "TrainingPlanClassKey" + dr["PlanID"]) == null)
                        {
                            // Selects the courseware linked to the plan through
                            // PRINOVIO_TrainingPlanCS.
                            cslist = adocs.GetAll(@" and Courseware_CsID in (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID = '" + dr["PlanID"] + "')");
                            adoredis.Set<IList<PRINOVIO_Courseware>>("TrainingPlanClassKey" + dr["PlanID"], "TrainingPlanClassKey" + dr["PlanID"], cslist, 300);
                        }
                        else
                        {
                            cslist = adoredis.Get<IList<PRINOVIO_Courseware>>("TrainingPlanClassKey" + dr["PlanID"], "TrainingPlanClassKey" + dr["PlanID"]);
                        }

                        // Progress is only summed when the plan has courseware, so a plan without
                        // any shows "0".
                        if (cslist != null && cslist.Count > 0)
                        {
                            foreach (PRINOVIO_Courseware model in cslist)
                            {
                                // The total is the sum of Courseware_SumDate over the plan; for
                                // coursewares of 30 and 70 it is 100.
                                zongjiindex += model.Courseware_SumDate;
                            }
                            foreach (DataRow jindudr in jindudt.Rows)
                            {
                                // Each progress row contributes the first part of its "done,total"
                                // value; rows "40,..." and "25,..." add up to 65, giving "65"
                                // through getprogress against a total of 100.
                                jinduindex += Convert.ToInt32(jindudr["Schedule_Process"].ToString().Split(',')[0]);
                            }
                        }
                        // A null or empty description is stored as "" so the JSON carries a
                        // string.
                        if (string.IsNullOrEmpty(dr["PlanDescribe"] + ""))
                        {
                            dr["PlanDescribe"] = "";
                        }
                        dr["Schedule_Process"] = getprogress(jinduindex + "," + zongjiindex);
                        // Serializes the whole table and stores it inside the loop, so the cached
                        // JSON is the one written after the last row.
                        html = JsonHelper.DataTableToJson(dt, "MyCourse");
                        adoredis.Set("MyLearnListKey" + userid, html, 300);
                    }
                }
            }
            else
            {
                html = adoredis.Get("MyLearnListKey" + userid);
            }
            return html;
        }

        /// <summary>
        /// 获取某课程下的所有课件
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetMyLearnModel(HttpContext context)
        {
            string pid = context.Request["pid"];
            string html = "";
            if (!string.IsNullOrEmpty(pid))
            {
                // Keyed by both user and plan id, as the list holds this user's progress for each
                // courseware of the plan.
                if (string.IsNullOrEmpty(adoredis.Get("GetMyLearnModelUid" + userid + "Pid" + pid)))
                {
                    try
                    {
                        DataTable dt = new DataTable();
                        dt = adocs.GetUserCSListDT(userid, pid);
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Converts each "done,total" pair to a percentage, as in
                            // GetMyCourseList.
                            dr["Schedule_Process"] = getprogress(dr["Schedule_Process"] + "");
                        }
                        html = JsonHelper.DataTableToJson(dt, "MyCourse");
                        adoredis.Set("GetMyLearnModelUid" + userid + "Pid" + pid, html, 300);
                    }
                    catch (Exception)
                    {
                        html = "";
                    }
                }
                else
                {
                    html = adoredis.Get("GetMyLearnModelUid" + userid + "Pid" + pid);
                }
            }

            return html;
        }

        /// <summary>
        /// 获取课程的简目
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetCourseInfoAttribute(HttpContext context)
        {
            string html = "";
            string cid = context.Request["cid"];
            if (!string.IsNullOrEmpty(cid))
            {
                if (string.IsNullOrEmpty(adoredis.Get("CourseInfoAttributeCid" + cid)))
                {
                    // Loads one courseware by its key; the cached JSON is the whole object.
                    tkscs = adocs.GetByKey(cid);
                    //课程介绍
                    if (!string.IsNullOrEmpty(tkscs.Courseware_CsDiscription))
                    {
                        // The description is URL-encoded before serialization, so the client has
                        // to decode it; null or empty descriptions are left as they are.
                        tkscs.Courseware_CsDiscription = context.Server.UrlEncode(tkscs.Courseware_CsDiscription);
                    }
                    html = JsonHelper.ObjectToJson<PRINOVIO_Courseware>(tkscs);
                    adoredis.Set("CourseInfoAttributeCid" + cid, html, 300);
                }
                else html = adoredis.Get("CourseInfoAttributeCid" + cid);
            }
            return html;
        }

        /// <summary>
        /// 课程详情（目录）
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public string GetCourseInfoChapterMovie(HttpContext context)
        {
            string cid = context.Request["cid"];
            string html = "";
            if (!string.IsNullOrEmpty(cid))
            {
                if (string.IsNullOrEmpty(adoredis.Get("CourseInfoChapterMovieCid" + cid)))
                {
                    // The courseware's detail entries, serialized as returned and cached per
                    // course id.
                    IList list = Detaildal.GetCSDetail(cid);
                    if (list != null && list.Count > 0)
                    {
                        html = jss.Serialize(list);
                        adoredis.Set("CourseInfoChapterMovieCid" + cid, html, 300);
                    }
                }
                else
                {
                    html = adoredis.Get("CourseInfoChapterMovieCid" + cid);
                }
            }
            return html;
        }

        /// <summary>
        /// Returns the share records of a course as JSON, cached per course id; an empty list
        /// returns "" and is not cached.
        /// </summary>
        public string GetCourseInfoChapterPDF(HttpContext context)
        {
            string html = "";
            string cid = context.Request["cid"];
            if (!string.IsNullOrEmpty(cid))
            {
                if (string.IsNullOrEmpty(adoredis.Get("GetCourseInfoChapterPDF" + cid)))
                {
                    IList list = adoshares.GetCSshares(cid);
                    if (list != null && list.Count > 0)
                    {
                        html = jss.Serialize(list);
                        adoredis.Set("GetCourseInfoChapterPDF" + cid, html, 300);
                    }
                }
                else
                {
                    html = adoredis.Get("GetCourseInfoChapterPDF" + cid);
                }
            }
            return html;
        }

        /// <summary>
        /// Returns a course's evaluations newest first as JSON, cached per course id.
        /// </summary>
        public string GetCourseInfoEvaluation(HttpContext context)
        {
            string html = "";
            string cid = context.Request["cid"];
            if (!string.IsNullOrEmpty(cid))
            {
                if (string.IsNullOrEmpty(adoredis.Get("GetCourseInfoEvaluation" + cid)))
                {
                    // Single quotes in cid are doubled before it is placed inside the quoted SQL
                    // literal.
                    IList list = adoeval.GetAll("and Evaluation_TCID='" + cid.Replace("'", "''") + "'" + " order by Evaluation_Date desc");
                    if (list != null && list.Count > 0)
                    {
                        html = jss.Serialize(list);
                        adoredis.Set("GetCourseInfoEvaluation" + cid, html, 300);
                    }
                }
                else
                {
                    html = adoredis.Get("GetCourseInfoEvaluation" + cid);
                }
            }
            return html;
        }

        /// <summary>
        /// Returns the user's exam plans as JSON, marking plans the user lacks credit for.
        /// </summary>
        public string GetMyExamPlanList(HttpContext context)
        {
            string html = "";
            if (string.IsNullOrEmpty(adoredis.Get("GetMyExamPlanListUid" + userid)))
            {
                IList list = adoep.GetMyExamPlan(userid, "");
                string creidt;
                // Only plans that require credit (ExamPlan_XueFen above 0) trigger the credit
                // lookup, which is cached per user so later plans in the loop reuse it.
                foreach (PRINOVIO_ExamPlan item in list)
                {
                    if (string.IsNullOrEmpty(item.ExamPlan_Description)) item.ExamPlan_Description = "";
                    if (item.ExamPlan_XueFen > 0)
                    {
                        creidt = "";
                        if (string.IsNullOrEmpty(adoredis.Get("GetUserCreditUid" + userid)))
                        {
                            creidt = new ADOTKS_Credit().GetUserCredit(userid);
                            if (string.IsNullOrEmpty(creidt))
                            {
                                // A missing credit value is treated and cached as "0".
                                creidt = "0";
                            }
                            adoredis.Set("GetUserCreditUid" + userid, creidt, 300);
                        }
                        else
                        {
                            creidt = adoredis.Get("GetUserCreditUid" + userid);
                        }
                        // The stored credit must parse as an integer; with credit 5 and a plan
                        // requiring 8, the plan's state is set to 0, and that modified state is
                        // what gets serialized and cached.
                        if (Convert.ToInt32(creidt) < item.ExamPlan_XueFen)
                        {
                            item.ExamPlan_State = 0;
                        }
                    }
                }
                if (list != null && list.Count > 0)
                {
                    html = jss.Serialize(list);
                    adoredis.Set("GetMyExamPlanListUid" + userid, html, 300);
                }
            }
            else
            {
                html = adoredis.Get("GetMyExamPlanListUid" + userid);
            }
            return html;
        }

        /// <summary>
        /// Returns the papers of one exam plan, cached per plan id.
        /// </summary>
        public string GetMyExamList(HttpContext context)
        {
            string html = "";
            string epid = context.Request["epid"];
            if (!string.IsNullOrEmpty(epid))
            {
                if (string.IsNullOrEmpty(adoredis.Get("GetMyExamListEpid" + epid)))
                {
                    tksexamplan = adoep.GetByKey(epid);
                    if (tksexamplan != null)
                    {
                        string examids = "";
                        int index = 0;
                        // Builds a quoted SQL IN list from the comma-separated exam ids: "a,b"
                        // becomes "'a','b'", with no comma after the last item because index + 1
                        // then equals the part count.
                        foreach (string item in tksexamplan.ExamPlan_ExamId.Split(',').ToArray())
                        {
                            if (tksexamplan.ExamPlan_ExamId.Split(',').Count() == index + 1)
                            {
                                examids += "'" + item + "'";
                            }
                            else
                            {
                                examids += "'" + item + "',";
                            }
                            index++;
                        }
                        IList list = adoexamPaper.GetAll(" and Examination_EpId in (" + examids + ") order by Examination_Name asc");
                        if (list != null && list.Count > 0)
                        {
                            foreach (PRINOVIO_ExaminationPaper item in list)
                            {
                                // Each paper is also cached on its own under "examPaperKey" and
                                // its id, which is the entry GetExamIntroduce reads.
                                adoredis.Set("examPaperKey" + item.Examination_EpId, jss.Serialize(item), 300);
                            }
                            html = jss.Serialize(list);
                            adoredis.Set("GetMyExamListEpid" + epid, html, 300);
                        }
                    }

                }
                else
                {
                    html = adoredis.Get("GetMyExamListEpid" + epid);
                }

            }
            return html;
        }

        /// <summary>
        /// Answers whether the user may still sit a paper: it returns the id of the user's last
        /// result and a flag that is 1 when the attempt limit is reached.
        /// </summary>
        public string GetExamIntroduce(HttpContext context)
        {
            string html = "";

            string epid = context.Request["epid"];
            string eid = context.Request["eid"];

            PRINOVIO_ExaminationPaper exampaper = new PRINOVIO_ExaminationPaper();
            // The cached paper is read under eid, while a freshly loaded one is stored under its
            // Examination_EpId.
            if (string.IsNullOrEmpty(adoredis.Get("examPaperKey" + eid)))
            {
                exampaper = adoexamPaper.GetByKey(eid);
                if (exampaper != null)
                {
                    adoredis.Set("examPaperKey" + exampaper.Examination_EpId, jss.Serialize(exampaper), 300);
                }
            }
            else
            {
                exampaper = jss.Deserialize<PRINOVIO_ExaminationPaper>(adoredis.Get("examPaperKey" + eid));
            }
            object result = adoresult.GetLastResultByExamId(eid, userid);
            string resultid = "";
            int boolIsin = 0;
            try
            {
                if (result != null)
                {
                    // Stays "" when the user has no result for this paper.
                    resultid = (result as PRINOVIO_Result).Result_Id;
                }

                // Counts the user's results for this paper within the given exam plan.
                int count = adoresult.GetResultCountByExamPlan(eid, epid, userid);
                // A limit of 0 never sets the flag; with a limit of 3, a count of 3 or more sets
                // boolIsin to 1.
                if (exampaper != null && count >= exampaper.Examination_Count && exampaper.Examination_Count > 0)
                {
                    boolIsin = 1;
                }
                // The reply pairs the last result id with the flag and is serialized directly; it
                // is not cached.
                API.ResultIdIsIn<string, int> reply = new API.ResultIdIsIn<string, int>(resultid, boolIsin);
                html = jss.Serialize(reply);
            }
            catch (Exception)
            {
                throw;
            }

            return html;
        }

        public string GetExamInfoAttribute(HttpContext context)
        {
            string html = "";



            return html;
        }

        /// <summary>
        /// Turns a "done,total" pair into an integer percentage string: "3,8" gives 300 / 8 = 37, a
        /// total of 0 gives "0", and done above total is capped at "100". A null or empty input
        /// returns "0"; a value with no comma throws IndexOutOfRangeException, and non-numeric
        /// parts throw FormatException.
        /// </summary>
        public string getprogress(string numStr)
        {
            if (!string.IsNullOrEmpty(numStr))
            {
                string[] strray = numStr.Split(',');
                int up = Convert.ToInt32(strray[0]);
                int down = Convert.ToInt32(strray[1]);

                int z = 0;
                if (down > 0)
                    z = (up * 100) / down;
                else
                    z = 0;
                // Applied after the division, so "10,0" also returns "100" rather than "0".
                if (up > down)
                {
                    z = 100;
                }
                return z + "";
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// false makes ASP.NET create a new handler for every request, which keeps the per-request
        /// fields above, such as userid, from being shared.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
