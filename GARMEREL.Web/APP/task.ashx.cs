/*
 * Serves a mobile app's learning and exam data as JSON. ProcessRequest picks a branch from the
 * action value, reads paging and filter values from the request, and queries the courseware, exam
 * paper and exam plan data classes. It copies each model into the flat classes declared below
 * (TrainingPlan, Courseware2, ExamPlan, ExamPlan2) before serializing them. When a userid is sent
 * it must equal the session user's ID, or the request ends with 401. Replies have the shape
 * {result, err}: err is 1 with data, or with result "" when nothing is found, and 0 with "-1" for
 * an unknown action or "error" after a logged exception.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Web;
using System.Web.UI;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// Implements IRequiresSessionState so that RequestSession.GetSessionUser can read the session
    /// during the userid check.
    /// </summary>
    public class task : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// 获取一个值，该值指示其他请求是否可以使用 IHttpHandler 实例。
        /// </summary>
        /// <returns>始终为 false。</returns>
        public bool IsReusable
        {
            // false makes ASP.NET create a new handler instance for each request rather than
            // reusing one across requests.
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // The body is JSON produced by JavaScriptSerializer, even though the content type is
            // declared as plain text.
            context.Response.ContentType = "text/plain";
            //带 userid 的请求: 只取、只写 APP 登录 (userlogin.ashx) 的用户自己的数据
            if (!string.IsNullOrEmpty(context.Request["userid"]) && (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null || RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId != context.Request["userid"]))
            {
                // Reached when a userid is sent but there is no session user, or the session
                // user's ID differs. The handler returns with no body and skips Response.End. A
                // request without userid passes this check, but every branch except learn then
                // calls ToString on the null userid, which throws and ends in the catch's error
                // reply.
                context.Response.StatusCode = 401;
                return;
            }
            // One serializer formats every reply of the request, including the error reply written
            // in the catch.
            System.Web.Script.Serialization.JavaScriptSerializer objSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();


            // These two data-class instances serve whichever branch runs; examplan2 and learn
            // create the other data classes they need themselves.
            CalroTra.Dal.ADOTKS_Courseware cwdal = new CalroTra.Dal.ADOTKS_Courseware();
            CalroTra.Dal.ADOTKS_ExaminationPaper epdal = new CalroTra.Dal.ADOTKS_ExaminationPaper();
            // Exceptions from any branch are written to this log in the catch block before the
            // error reply.
            LogHelper _log = new LogHelper("APP");
            try
            {
                // Pages the user's training plans. A missing openzu or userid makes ToString
                // throw, and the catch answers error. A missing pagesize becomes 0, because
                // Convert.ToInt32 turns a null string into 0, and a missing pagenum defaults to
                // page 1.
                if (context.Request["action"] == "learnplan")
                {
                    string zu = context.Request["openzu"].ToString();
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    // pagenum is only tested for null; a non-numeric value makes Convert.ToInt32
                    // throw, and the request answers error.
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int countnum = 0;
                    //分页获取自己的学习计划 
                    var MyCourseWare = cwdal.GetTrainingPlanListByPage(userid, zu, curpage, ref countnum, pagesize);
                    if (MyCourseWare != null && MyCourseWare.Count > 0)
                    {
                        System.Collections.Generic.List<TrainingPlan> list = new System.Collections.Generic.List<TrainingPlan>();

                        foreach (CalroTra.Models.PRINOVIO_TrainingPlan item in MyCourseWare)
                        {

                            TrainingPlan tml = new TrainingPlan();
                            tml.PlanID = item.PlanID;
                            tml.PlanName = item.PlanName;
                            // DateTime.MinValue marks a plan with no start date and is sent as 不限.
                            // Other dates become yyyy-MM-dd text, so the client never receives a
                            // DateTime for plan dates.
                            tml.PlanStarData = item.PlanStarData == DateTime.MinValue ? "不限" : item.PlanStarData.ToString("yyyy-MM-dd");

                            tml.PlanEndData = item.PlanEndData == DateTime.MinValue ? "不限" : item.PlanEndData.ToString("yyyy-MM-dd");
                            tml.User_ID = item.User_ID;
                            tml.User_Name = item.User_Name;
                            list.Add(tml);


                        }

                        // CourseCount carries the count GetTrainingPlanListByPage wrote into
                        // countnum, which the client needs alongside the single page held in List.
                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        // An empty page still reports err = 1, but with result as an empty string
                        // instead of an object, so clients must treat a string result as no data.
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                //任务(课程)列表
                else if (context.Request["action"] == "learntask")
                {
                    // Pages the user's courses; key is passed in the same argument position that
                    // learnplan2 fills with a plan ID.
                    string key = context.Request["key"].ToString();
                    string zu = context.Request["openzu"].ToString();
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int countnum = 0;
                    //分页获取自己的课程
                    var MyCourseWare = cwdal.GetUserCSListByPage(userid, key, curpage, ref countnum, pagesize);
                    if (MyCourseWare != null && MyCourseWare.Count > 0)
                    {
                        System.Collections.Generic.List<Courseware2> list = new System.Collections.Generic.List<Courseware2>();

                        foreach (CalroTra.Models.PRINOVIO_Courseware item in MyCourseWare)
                        {

                            Courseware2 tml = new Courseware2();


                            tml.Courseware_CsID = item.Courseware_CsID;
                            tml.Courseware_CsName = item.Courseware_CsName;
                            tml.CoursewareType_CtName = item.CoursewareType_CtName;
                            tml.Courseware_CsTeacher = item.Courseware_CsTeacher;
                            tml.Courseware_CsTeacherId = item.Courseware_CsTeacherId;
                            tml.Courseware_SumDate = item.Courseware_SumDate;
                            tml.Courseware_Price = item.Courseware_Price;
                            tml.Courseware_Unit = item.Courseware_Unit;
                            tml.Courseware_Pattern = item.Courseware_Pattern;
                            tml.Schedule_Process = item.Schedule_Process;
                            tml.Schedule_LastDate = item.Schedule_LastDate;
                            tml.PCScredit = Convert.ToDouble(item.PCScredit);
                            tml.PCSperiod = item.PCSperiod;
                            tml.PCStype = item.PCStype;
                            tml.Exacount = item.Exacount;
                            list.Add(tml);


                        }

                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                //培训考试计划
                else if (context.Request["action"] == "examplan")
                {
                    // Lists the user's exam plans from GetUserExamPlanList with zu as the filter;
                    // that call takes no page number.
                    string zu = context.Request["openzu"].ToString();
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int countnum = 0;
                    //获取自己的计划 
                    var MyCourseWare = epdal.GetUserExamPlanList(userid, zu, 0);
                    if (MyCourseWare != null && MyCourseWare.Count > 0)
                    {
                        System.Collections.Generic.List<ExamPlan> list = new System.Collections.Generic.List<ExamPlan>();
                        foreach (CalroTra.Models.PRINOVIO_ExamPlan item in MyCourseWare)
                        {
                            CalroTra.Models.PRINOVIO_ExamPlan tem = item;
                            if (list.Exists(p => p.ExamPlan_Id == tem.ExamPlan_Id)) continue; //多份试卷的计划每份试卷一行, 计划只列一次
                            // Only the name and ID are copied, and the first row seen for a plan
                            // supplies them. List.Exists scans the whole list on each row, so the
                            // loop grows quadratically with the number of rows.
                            ExamPlan tml = new ExamPlan();
                            tml.ExamPlan_Name = tem.ExamPlan_Name;
                            tml.ExamPlan_Id = tem.ExamPlan_Id;

                            list.Add(tml);
                        }

                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                //培训考试列表
                else if (context.Request["action"] == "examtask")
                {
                    // Lists one row per exam paper from the same GetUserExamPlanList call, with
                    // key as its filter. Unlike examplan, rows of one plan are not merged, so an
                    // ExamPlan_Id can repeat.
                    string key = context.Request["key"].ToString();
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int countnum = 0;
                    //获取自己的考试
                    var MyBatch = epdal.GetUserExamPlanList(userid,key,0);
                    if (MyBatch != null && MyBatch.Count > 0)
                    {
                        System.Collections.Generic.List< ExamPlan2> list = new System.Collections.Generic.List<ExamPlan2>();
                        foreach (CalroTra.Models.PRINOVIO_ExamPlan item in MyBatch)
                        {
                            CalroTra.Models.PRINOVIO_ExamPlan tem = item;
                            ExamPlan2 tml = new ExamPlan2();
                            // Paper fields come from the PRINOVIO_ExaminationPaper object attached
                            // to each row; a row without one throws here, and the whole request
                            // answers error.
                            tml.Examination_EpId = tem.PRINOVIO_ExaminationPaper.Examination_EpId;
                            tml.ExamPlan_Id = tem.ExamPlan_Id;
                            tml.Examination_Name = tem.PRINOVIO_ExaminationPaper.Examination_Name;
                            tml.Examination_TypeName = tem.PRINOVIO_ExaminationPaper.Examination_TypeName;
                            tml.Examination_QuestionDate = tem.PRINOVIO_ExaminationPaper.Examination_QuestionDate;
                            tml.Examination_SumScore = tem.PRINOVIO_ExaminationPaper.Examination_SumScore;
                            tml.Examination_PassScore = tem.PRINOVIO_ExaminationPaper.Examination_PassScore;
                            tml.ExamPlan_PlanStart = tem.ExamPlan_PlanStart;
                            tml.ExamPlan_PlanEnd = tem.ExamPlan_PlanEnd;

                            list.Add(tml);
                        }

                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                //新版的学习计划，课程一并返回
                else if (context.Request["action"] == "learnplan2")
                {
                    // Returns plans with their courses nested. pagenum pages the plans and
                    // pagenum2 pages the courses inside every plan, both using the same pagesize.
                    // For example, pagesize 10, pagenum 2 and pagenum2 1 give plans 11 to 20, each
                    // with its first 10 courses. zu is fixed to empty here.
                    string zu = "";
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int curpage2 = context.Request["pagenum2"] == null ? 1 : Convert.ToInt32(context.Request["pagenum2"]);
                    int countnum = 0;
                    //分页获取自己的学习计划 
                    var MyCourseWare = cwdal.GetTrainingPlanListByPage(userid, zu, curpage, ref countnum, pagesize);
                    if (MyCourseWare != null && MyCourseWare.Count > 0)
                    {
                        System.Collections.Generic.List<TrainingPlan> list = new System.Collections.Generic.List<TrainingPlan>();

                        foreach (CalroTra.Models.PRINOVIO_TrainingPlan item in MyCourseWare)
                        {

                            TrainingPlan tml = new TrainingPlan();
                            tml.PlanID = item.PlanID;
                            tml.PlanName = item.PlanName;
                            tml.PlanStarData = item.PlanStarData == DateTime.MinValue ? "不限" : item.PlanStarData.ToString("yyyy-MM-dd");

                            tml.PlanEndData = item.PlanEndData == DateTime.MinValue ? "不限" : item.PlanEndData.ToString("yyyy-MM-dd");
                            tml.User_ID = item.User_ID;
                            tml.User_Name = item.User_Name;
                            int countnum2 = 0;
                            // One course query runs per plan on the page, with the plan's ID as
                            // the key, so a page of 10 plans makes 11 queries in all.
                            var MyCourseWare2 = cwdal.GetUserCSListByPage(userid, tml.PlanID, curpage2, ref countnum2, pagesize);
                            if (MyCourseWare2 != null && MyCourseWare2.Count > 0)
                            {
                                System.Collections.Generic.List<Courseware2> list2 = new System.Collections.Generic.List<Courseware2>();

                                foreach (CalroTra.Models.PRINOVIO_Courseware item2 in MyCourseWare2)
                                {

                                    Courseware2 tml2 = new Courseware2();

                                    tml2.Courseware_CsID = item2.Courseware_CsID;
                                    tml2.Courseware_CsName = item2.Courseware_CsName;
                                    tml2.CoursewareType_CtName = item2.CoursewareType_CtName;
                                    tml2.Courseware_CsTeacher = item2.Courseware_CsTeacher;
                                    tml2.Courseware_CsTeacherId = item2.Courseware_CsTeacherId;
                                    tml2.Courseware_SumDate = item2.Courseware_SumDate;
                                    tml2.Courseware_Price = item2.Courseware_Price;
                                    tml2.Courseware_Unit = item2.Courseware_Unit;
                                    tml2.Courseware_Pattern = item2.Courseware_Pattern;
                                    tml2.Schedule_Process = item2.Schedule_Process;
                                    tml2.Schedule_LastDate = item2.Schedule_LastDate;
                                    tml2.PCScredit = item2.PCScredit;
                                    tml2.PCSperiod = item2.PCSperiod;
                                    tml2.PCStype = item2.PCStype;
                                    tml2.Exacount = item2.Exacount;
                                    list2.Add(tml2);


                                }

                                // Courseware stays null for a plan with no courses on the
                                // requested course page, and it is serialized as null.
                                tml.Courseware = list2;
                            }

                            list.Add(tml);


                        }

                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                //新版的考试计划，考试一并返回
                else if (context.Request["action"] == "examplan2")
                {
                    // Returns exam plans with their papers nested, paged by GetMyExamPlan2 with an
                    // empty zu.
                    string zu = "";
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    string userid = context.Request["userid"].ToString();
                    int curpage = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    int countnum = 0;
                    //分页获取自己的计划 
                    var dal = new CalroTra.Dal.ADOTKS_ExamPlan();

                    var MyExamPlan = dal.GetMyExamPlan2(userid, zu, curpage, pagesize, ref countnum);
                    if (MyExamPlan != null && MyExamPlan.Count > 0)
                    {
                        System.Collections.Generic.List<ExamPlan> list = new System.Collections.Generic.List<ExamPlan>();
                        foreach (CalroTra.Models.PRINOVIO_ExamPlan item in MyExamPlan)
                        {
                            CalroTra.Models.PRINOVIO_ExamPlan tem = item;
                            ExamPlan tml = new ExamPlan();
                            tml.ExamPlan_Name = tem.ExamPlan_Name;
                            tml.ExamPlan_Id = tem.ExamPlan_Id;
                            tml.ExamPlan_ExamId = tem.ExamPlan_ExamId;
                            // ExamPlan_ExamId holds paper IDs separated by commas; a null value
                            // makes Split throw, and the request answers error.
                            string[] strid=tml.ExamPlan_ExamId.Split(',');
                            string str1 = "";
                            // Builds a quoted SQL list with each ID's single quotes doubled,
                            // adding a comma after every item except the last. For example, IDs a
                            // and b'c become 'a','b''c'.
                            for (int i = 0; i < strid.Length; i++)
                            {
                                if (i + 1 == strid.Length)
                                {
                                    str1 = str1 + "'" + strid[i].Replace("'", "''") + "'";

                                }
                                else
                                {
                                    str1 = str1 + "'" + strid[i].Replace("'", "''") + "',";
                                }
                            
                            }
                            // The list goes into epdal.GetAll's condition, which also orders the
                            // papers by name; ExamPlan2 is left null when no paper matches.
                            var dt = epdal.GetAll(" and Examination_EpId in (" + str1 + ") order by Examination_Name asc");
                            if (dt != null && dt.Count > 0)
                            {
                                tml.ExamPlan2 = dt;
                            }


                            list.Add(tml);
                        }

                        // CourseCount is the plan count written back by GetMyExamPlan2, not the
                        // number of papers.
                        var ago = new { result = new { List = list, CourseCount = countnum }, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                else if (context.Request["action"] == "learn")
                {
                    // Returns the detail rows of the course named by key; this branch does not
                    // read userid.
                    string key = context.Request["key"].ToString();

                    var dal = new CalroTra.Dal.ADOTKS_CoursewareDetail();

                    var dt = dal.GetCSDetail(key);
                    if (dt != null && dt.Count > 0)
                    {
                        foreach (CalroTra.Models.PRINOVIO_CoursewareDetail item in dt)
                        {
                            if (item.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                            {
                                item.CoursewareDetail_FileResource = "http://" + context.Request.Url.Authority + new PinyinHelper().Pinyin(item.CoursewareDetail_FileResource);
                            }
                        }
                        // The model list itself is serialized, so the reply carries every public
                        // property of PRINOVIO_CoursewareDetail.
                        var ago = new { result = dt, err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                    else
                    {
                        var ago = new { result = "", err = 1 };
                        context.Response.Write(objSerializer.Serialize(ago));
                    }
                }
                else
                {

                    // Any action not matched above, including a request with no action, answers
                    // err = 0 with result -1.
                    var ago = new { result = "-1", err = 0 };
                    context.Response.Write(objSerializer.Serialize(ago));
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the APP log, while the client gets only result error
                // with err = 0; the HTTP status stays 200.
                _log.WriteLog("-----------查询用户任务相关数据异常-----------\r\n" + ex.ToString() + "\r\n");
                var ago = new { result = "error", err = 0 };
                context.Response.Write(objSerializer.Serialize(ago));
            }

            // Response.End stops the response after the JSON is written. It sits outside the try,
            // so the ThreadAbortException it raises in ASP.NET is not caught and logged by the
            // catch above.
            context.Response.End();
        }
    }
    /// <summary>
    /// app 学习计划
    /// </summary>
    public class TrainingPlan
    {
        #region Model
        /// <summary>
        /// Backing fields of the plan shape sent to the app. Dates are kept as preformatted text,
        /// either yyyy-MM-dd or 不限, rather than DateTime.
        /// </summary>
        private string planID;
        private string planName;
        private string planStarData;
        private string planEndData;
        private string user_ID;
        private string user_Name;
        /// <summary>
        /// 课程列表
        /// </summary>
        private System.Collections.Generic.List<Courseware2> courseware;
        /// <summary>
        ///计划ID
        /// </summary>
        public string PlanID
        {
            set { planID = value; }
            get { return planID; }
        }
        /// <summary>
        ///计划名称
        /// </summary>
        public string PlanName
        {
            set { planName = value; }
            get { return planName; }
        }
        /// <summary>
        ///计划开始时间
        /// </summary>
        public string PlanStarData
        {
            set { planStarData = value; }
            get { return planStarData; }
        }
        /// <summary>
        ///计划结束时间
        /// </summary>
        public string PlanEndData
        {
            set { planEndData = value; }
            get { return planEndData; }
        }
        /// <summary>
        ///创建人ID
        /// </summary>
        public string User_ID
        {
            set { user_ID = value; }
            get { return user_ID; }
        }
        /// <summary>
        ///创建人名称
        /// </summary>
        public string User_Name
        {
            set { user_Name = value; }
            get { return user_Name; }
        }
        /// <summary>
        /// 课程列表
        /// </summary>
        public System.Collections.Generic.List<Courseware2> Courseware
        {
            // Set only by learnplan2, and only when the plan has courses on the requested course
            // page; otherwise it is null.
            set { courseware = value; }
            get { return courseware; }
        }

        #endregion Model
    }
    /// <summary>
    /// App课程
    /// </summary>
    public class Courseware2
    {
        #region Model
        /// <summary>
        /// Backing fields of the course shape sent to the app; each property below reads and writes
        /// its own field with no conversion.
        /// </summary>
        private string courseware_CsID;
        private string courseware_CsName;
        /// <summary>
        /// 课程类型
        /// </summary>
        private string coursewareType_CtName;
        /// <summary>
        ///讲师名称
        /// </summary>
        private string courseware_CsTeacher;
        /// <summary>
        ///讲师ID
        /// </summary>
        private string courseware_CsTeacherId;
        /// <summary>
        ///课时数
        /// </summary>
        private int courseware_SumDate;
        /// <summary>
        ///课程价格
        /// </summary>
        private int courseware_Price;
        /// <summary>
        ///学分单位
        /// </summary>
        private string courseware_Unit;
        /// <summary>
        ///课程性质
        /// </summary>
        private string courseware_Pattern;
        /// <summary>
        ///课程简介
        /// </summary>
        private string courseware_CsDiscription;
        /// <summary>
        ///更新时间
        /// </summary>
        private string courseware_CsLastUpdateDate;
        /// <summary>
        ///学习进度
        /// </summary>
        private string schedule_Process;
        /// <summary>
        /// JavaScriptSerializer writes DateTime values in its \/Date(milliseconds)\/ form, not as
        /// formatted text like the plan dates.
        /// </summary>
        private DateTime schedule_LastDate;
        private double pCScredit;
        private int pCSperiod;
        private int pCStype;
        private int exacount;

        public string Courseware_CsID
        {
            get { return courseware_CsID; }
            set { courseware_CsID = value; }
        }
        /// <summary>
        ///课程名称
        /// </summary>
        public string Courseware_CsName
        {
            get { return courseware_CsName; }
            set { courseware_CsName = value; }
        }
        /// <summary>
        ///课程类型
        /// </summary>
        public string CoursewareType_CtName
        {
            get { return coursewareType_CtName; }
            set { coursewareType_CtName = value; }
        }
        /// <summary>
        ///讲师名称
        /// </summary>
        public string Courseware_CsTeacher
        {
            get { return courseware_CsTeacher; }
            set { courseware_CsTeacher = value; }
        }
        /// <summary>
        ///讲师ID
        /// </summary>
        public string Courseware_CsTeacherId
        {
            get { return courseware_CsTeacherId; }
            set { courseware_CsTeacherId = value; }
        }
        /// <summary>
        ///课时数
        /// </summary>
        public int Courseware_SumDate
        {
            get { return courseware_SumDate; }
            set { courseware_SumDate = value; }
        }
        /// <summary>
        ///课程价格
        /// </summary>
        public int Courseware_Price
        {
            get { return courseware_Price; }
            set { courseware_Price = value; }
        }
        /// <summary>
        ///学分单位
        /// </summary>
        public string Courseware_Unit
        {
            get { return courseware_Unit; }
            set { courseware_Unit = value; }
        }
        /// <summary>
        ///课程性质
        /// </summary>
        public string Courseware_Pattern
        {
            get { return courseware_Pattern; }
            set { courseware_Pattern = value; }
        }
        /// <summary>
        ///课程简介
        /// </summary>
        public string Courseware_CsDiscription
        {
            get { return courseware_CsDiscription; }
            set { courseware_CsDiscription = value; }
        }
        /// <summary>
        ///更新时间
        /// </summary>
        public string Courseware_CsLastUpdateDate
        {
            get { return courseware_CsLastUpdateDate; }
            set { courseware_CsLastUpdateDate = value; }
        }
        /// <summary>
        ///学习进度
        /// </summary>
        public string Schedule_Process
        {
            get { return schedule_Process; }
            set { schedule_Process = value; }
        }

        public DateTime Schedule_LastDate
        {
            get { return schedule_LastDate; }
            set { schedule_LastDate = value; }
        }

        /// <summary>
        /// 学分
        /// </summary>
        public double PCScredit
        {
            get { return pCScredit; }
            set { pCScredit = value; }
        }

        /// <summary>
        /// 学时
        /// </summary>
        public int PCSperiod
        {
            get { return pCSperiod; }
            set { pCSperiod = value; }
        }

        /// <summary>
        /// 来源
        /// </summary>
        public int PCStype
        {
            get { return pCStype; }
            set { pCStype = value; }
        }

        /// <summary>
        /// 习题数
        /// </summary>
        public int Exacount
        {
            get { return exacount; }
            set { exacount = value; }
        }

        #endregion Model
    }
    /// <summary>
    /// 考试计划
    /// </summary>
    public class ExamPlan
    {
        #region Model
        /// <summary>
        /// Fields of the exam plan shape. The examplan action fills only the name and ID, while
        /// examplan2 also fills the paper-ID string and the list of papers.
        /// </summary>
        private string examPlan_Name;
        private string examPlan_Id;
        /// <summary>
        /// Comma-separated paper IDs that examplan2 splits to look up the papers for ExamPlan2.
        /// </summary>
        private string examPlan_ExamId;
        private System.Collections.Generic.IList<CalroTra.Models.PRINOVIO_ExaminationPaper> examPlan2;

        public string ExamPlan_Name
        {
            get { return examPlan_Name; }
            set { examPlan_Name = value; }
        }
        public string ExamPlan_Id
        {
            get { return examPlan_Id; }
            set { examPlan_Id = value; }
        }
        public string ExamPlan_ExamId
        {
            get { return examPlan_ExamId; }
            set { examPlan_ExamId = value; }
        }
        public System.Collections.Generic.IList<CalroTra.Models.PRINOVIO_ExaminationPaper> ExamPlan2
        {
            get { return examPlan2; }
            set { examPlan2 = value; }
        }

        #endregion Model
    }
    /// <summary>
    /// 考试
    /// </summary>
    public class ExamPlan2
    {
        #region Model
        //试卷ID
        private string examination_EpId;
        //计划ID
        private string examPlan_Id;
        //考试名称
        private string examination_Name;
        //考试类型
        private string examination_TypeName;
        //时长
        private int examination_QuestionDate;
        //总分
        private int examination_SumScore;
        //及格分
        private int examination_PassScore;
        //开始时间
        private DateTime examPlan_PlanStart;
        //结束时间
        private DateTime examPlan_PlanEnd;

        /// <summary>
        /// The examtask action fills one object per paper, so several objects can share an
        /// ExamPlan_Id when a plan has more than one paper.
        /// </summary>
        public string Examination_EpId
        {
            get { return examination_EpId; }
            set { examination_EpId = value; }
        }
        public string ExamPlan_Id
        {
            get { return examPlan_Id; }
            set { examPlan_Id = value; }
        }
        public string Examination_Name
        {
            get { return examination_Name; }
            set { examination_Name = value; }
        }
        public string Examination_TypeName
        {
            get { return examination_TypeName; }
            set { examination_TypeName = value; }
        }
        public int Examination_QuestionDate
        {
            get { return examination_QuestionDate; }
            set { examination_QuestionDate = value; }
        }
        public int Examination_SumScore
        {
            get { return examination_SumScore; }
            set { examination_SumScore = value; }
        }
        public int Examination_PassScore
        {
            get { return examination_PassScore; }
            set { examination_PassScore = value; }
        }
        /// <summary>
        /// Start and end go out as DateTime, so they reach the client in JavaScriptSerializer's
        /// date form.
        /// </summary>
        public DateTime ExamPlan_PlanStart
        {
            get { return examPlan_PlanStart; }
            set { examPlan_PlanStart = value; }
        }

        public DateTime ExamPlan_PlanEnd
        {
            get { return examPlan_PlanEnd; }
            set { examPlan_PlanEnd = value; }
        }

        #endregion Model
    }
}
