/*
 * Builds, as an HTML string in cstable, the list of exam papers the current user may take, grouped
 * by exam plan. Without a key in the query it picks plans either by matching the plan's
 * department, work-group and role assignments against the user's own, or through GetMyExamPlan,
 * depending on a settings record. With a key it shows only that plan, and the plan's name becomes
 * the page heading. Each plan's comma-separated paper ids are turned into a quoted SQL list to
 * fetch its papers; each paper gets one row, with the plan having the latest PlanDate marked new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class MyExamPlan_List : System.Web.UI.Page
    {
        /// <summary>
        /// Data access objects created per page instance and reused for every plan and paper in the
        /// loop.
        /// </summary>
        ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        ADOTKS_Result adoResult = new ADOTKS_Result();
        ADOTKS_ExamPlan adoExamPlan = new ADOTKS_ExamPlan();
        /// <summary>
        /// Table markup built in Page_Load; public so the page can emit it.
        /// </summary>
        public StringBuilder cstable = new StringBuilder();
        /// <summary>
        /// Heading text; defaults to a language label and is replaced by the plan name when a key
        /// selects a single plan.
        /// </summary>
        public string ExamPlan_Name = LanguageHelper.GetKey("ExamPlan_myksrw");
        /// <summary>
        /// Reads the session on every access, so each use sees the current session user.
        /// </summary>
        RM.Common.DotNetBean.SessionUser user { get { return RequestSession.GetSessionUser(); } }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a session user nothing is built; the user is sent to the index page with the
            // current URL to return to.
            if (user == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
                return;
            }
            string uid = user.UserId.ToString();
            string open = user.Open.ToString();
            IList<PRINOVIO_ExamPlan> list = null;
            ADOTKS_LearnToSet adoset = new ADOTKS_LearnToSet();
            // Settings record under a fixed key that decides how plans are selected when no key is
            // given.
            PRINOVIO_LearnToSet prinovio = adoset.GetByKey("guanxixuanze");
            if (string.IsNullOrEmpty(Request["key"]))
            {
                //如果“部门关系”设置开关已经打开，则执行如下方法
                if (prinovio != null)
                {
                    // Filtering by department, group and role happens only when the record exists
                    // and Set_IsOpen is 0; any other value or a missing record uses GetMyExamPlan.
                    if (prinovio.Set_IsOpen == 0)
                    {
                        //获取用户所属部门
                        DataTable depts = new RM_UserInfo_Dal().InitStaffOrganize(uid);
                        //获取用户所属工作组
                        DataTable groups = new RM_UserInfo_Dal().InitUserInfoUserGroup(uid);
                        //获取用户所属角色
                        DataTable roles = new RM_UserInfo_Dal().InitUserRole(uid);
                        // Each id string is a pipe-terminated list, e.g. departments D1 and D2
                        // give "D1|D2|"; an empty table leaves it "".
                        string deptid = "";
                        string groupid = "";
                        string roleid = "";
                        //拼接部门string
                        if (depts != null)
                        {
                            if (depts.Rows.Count > 0)
                            {
                                foreach (DataRow dr in depts.Rows)
                                {
                                    deptid += dr["Organization_ID"].ToString() + "|";
                                }
                            }

                        }
                        //拼接工作组string
                        if (groups != null)
                        {
                            if (groups.Rows.Count > 0)
                            {
                                foreach (DataRow dr in groups.Rows)
                                {
                                    groupid += dr["UserGroup_ID"].ToString() + "|";
                                }
                            }

                        }
                        //拼接角色string
                        if (roles != null)
                        {
                            if (roles.Rows.Count > 0)
                            {
                                foreach (DataRow dr in roles.Rows)
                                {
                                    roleid += dr["Roles_ID"].ToString() + "|";
                                }
                            }

                        }
                        //获取所有考试计划
                        list = adoExamPlan.GetAll();
                        bool isbool;
                        if (list != null && list.Count > 0)
                        {
                            //在循环每个考试计划
                            foreach (PRINOVIO_ExamPlan model in list.ToList())
                            {
                                // Apostrophes in the plan id are doubled before it is placed
                                // inside the quoted filter.
                                IList<PRINOVIO_ExamPlanUsers> usersList = new ADOTKS_ExamPlanUsers().GetAll("  and ExamPlanUsers_PlanId='" + model.ExamPlan_Id.Replace("'", "''") + "'");
                                //判断考试计划是否有设置用户，如果有
                                if (usersList != null && usersList.Count > 0)
                                {
                                    // Reset for each plan; any single department, group or role
                                    // match makes the plan visible.
                                    isbool = false;
                                    //设置部门，角色，工作组初始为空包含关系
                                    string moredept = "";
                                    string moregroup = "";
                                    string morerole = "";
                                    //循环每一条考试计划用户信息
                                    foreach (PRINOVIO_ExamPlanUsers users in usersList)
                                    {
                                        //如果是部门，将部门拼接到部门包含字符串上
                                        if (users.ExamPlanUsers_UserClass == "所属部门")
                                        {
                                            // Entries are sorted by their class label into
                                            // department, work-group and role lists; entries with
                                            // any other label are ignored.
                                            moredept += users.ExamPlanUsers_ClassId + "|";
                                            //如果是工作组，将工作组拼接到工作组包含字符串上
                                        }
                                        else if (users.ExamPlanUsers_UserClass == "用户工作组")
                                        {
                                            moregroup += users.ExamPlanUsers_ClassId + "|";
                                            //如果是角色，将角色拼接到角色包含字符串上
                                        }
                                        else if (users.ExamPlanUsers_UserClass == "所属角色")
                                        {
                                            morerole += users.ExamPlanUsers_ClassId + "|";
                                        }
                                    }
                                    //拿登陆用户的部门拆字符串部门id，在判断是否在部门包含字符串范围内，如果在，开启包含关系
                                    foreach (string deptstring in deptid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        // This is a substring test on the joined list, e.g. user
                                        // department "D1" against "D1|D7|" is true.
                                        if (moredept.Contains(deptstring))
                                        {
                                            isbool = true;
                                            break;
                                        }

                                    }
                                    //拿登陆用户的工作组的拆字符串工作组id，在判断是否在工作组包含字符串范围内，如果在，开启包含关系
                                    foreach (string groupstring in groupid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        if (moregroup.Contains(groupstring))
                                        {
                                            isbool = true;
                                            break;
                                        }

                                    }
                                    //拿登陆用户的角色拆字符串角色id，在判断是否在角色包含字符串范围内，如果在，开启包含关系
                                    foreach (string rolestring in roleid.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        if (morerole.Contains(rolestring))
                                        {
                                            isbool = true;
                                            break;
                                        }
                                    }
                                    //如果这条考试计划设置用户权限在 部门，工作组，角色包含字符串范围内，则查询为能查看的考试计划，反之， 则不显能查看回来的记录
                                    if (!isbool)
                                    {
                                        // Plans with assignments but no match for the user are
                                        // dropped.
                                        list.Remove(model);
                                    }
                                }
                                else
                                {
                                    // In this mode a plan with no assigned users is never shown.
                                    list.Remove(model);
                                    continue;
                                }

                            }
                        }

                    }
                    else//查询所有考试计划，不限制查看关系
                    {
                        // Here plan selection is left to GetMyExamPlan, using the user id and the
                        // session's Open value.
                        list = adoExamPlan.GetMyExamPlan(uid, open);

                    }
                }
                else
                {
                    list = adoExamPlan.GetMyExamPlan(uid, open);
                }
            }
            else
            {
                // An unknown key leaves list null, which falls through to the empty-table message.
                PRINOVIO_ExamPlan tkep = adoExamPlan.GetByKey(Request["key"]);
                if (tkep != null)
                {
                    ExamPlan_Name = tkep.ExamPlan_Name;
                    list = new List<PRINOVIO_ExamPlan>() { tkep };
                }
            }
            if (list != null && list.Count > 0)
            {
                // Holds the id, not a time, of the plan with the latest PlanDate; on equal dates
                // the earliest plan in list order wins.
                string MaxTime = list.OrderByDescending(p => p.ExamPlan_PlanDate).ToList()[0].ExamPlan_Id;//排序

                cstable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                cstable.Append("<td></td><td>" + LanguageHelper.GetKey("MyExamPlan-ssjh")
                     + "</td><td>" + LanguageHelper.GetKey("exam_name")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-km")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-sjlx")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-kssj")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-sjzf")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-jgfs")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-yxq")
                     + "</td><td>" + LanguageHelper.GetKey("MyExamPlan-sfyk")
                     + "</td><td>" + LanguageHelper.GetKey("Cz")
                     + "</td>");
                cstable.Append("</tr></thead><tbody>");
                foreach (PRINOVIO_ExamPlan plan in list)
                {
                    // Builds a quoted IN list with apostrophes doubled, e.g. "p1,p2" gives
                    // "'p1','p2'"; an empty ExamId gives "''".
                    string[] ids = plan.ExamPlan_ExamId.Split(',');
                    string idstring = "";
                    for (int i = 0; i < ids.Length; i++)
                    {
                        if (i + 1 == ids.Length)
                        {
                            idstring = idstring + "'" + ids[i].Replace("'", "''") + "'";
                        }
                        else
                        {
                            idstring = idstring + "'" + ids[i].Replace("'", "''") + "',";
                        }
                    }
                    // Papers come back ordered by name; a plan whose ids match no paper adds no
                    // rows.
                    IList<PRINOVIO_ExaminationPaper> pidList = adoExam.GetAll(" and Examination_EpId in (" + idstring + ") order by Examination_Name asc");//获得考试名称
                    // The name is encoded first so that the red New span added next stays as
                    // markup.
                    string planName = HttpUtility.HtmlEncode(plan.ExamPlan_Name);
                    if (plan.ExamPlan_Id == MaxTime)
                    {
                        planName = "<span style='color:red;'>*New - </span>" + planName;
                    }
                    foreach (PRINOVIO_ExaminationPaper exam in pidList)
                    {
                        // Any recorded result for this plan, user and paper shows the S label;
                        // otherwise F.
                        string exp = adoResult.GetResultCountByExamPlanEndExam(plan.ExamPlan_Id, user.UserId.ToString(), exam.Examination_EpId) > 0 ? LanguageHelper.GetKey("S") : LanguageHelper.GetKey("F");
                        string ss = "";
                        // Practice papers, matched by type name or a fixed type id, open through
                        // Golianxi with the paper id alone; others use getExamList with the plan
                        // id as well.
                        if (exam.Examination_TypeName == "练习" || exam.Examination_ExamTypeId == "bafd1a75-5143-4210-acb5-2072002820e2")
                        {
                             ss = "<a href='javascript:void(0);' onclick=\"Golianxi('" + exam.Examination_EpId + "')\">" + LanguageHelper.GetKey("Mylearn-ks") + "</a>";
                        }
                        else
                        {
                            ss = "<a href='javascript:void(0);' onclick=\"getExamList('" + exam.Examination_EpId + "','" + plan.ExamPlan_Id + "')\">" + LanguageHelper.GetKey("Mylearn-ks") + "</a>";
                        }
                        // The checkbox carries the plan id, so every paper row of one plan has the
                        // same value; QuestionDate is shown with ":00" appended, e.g. 90 gives
                        // "90:00".
                        cstable.Append("<tr><td><input type=\"checkbox\" name=\"checkbox\" value='" + plan.ExamPlan_Id + "'>"
                            + "</td><td>" + planName
                            + "</td><td>" + HttpUtility.HtmlEncode(exam.Examination_Name)
                            + "</td><td>" + exam.Kemu
                            + "</td><td>" + exam.Examination_TypeName
                            + "</td><td>" + exam.Examination_QuestionDate + ":00"
                            + "</td><td>" + exam.Examination_SumScore
                            + "</td><td>" + exam.Examination_PassScore
                            + "</td><td>" + string.Format("{0} - {1}", plan.ExamPlan_PlanStart == DateTime.MinValue ? LanguageHelper.GetKey("RandomQue_bx") : plan.ExamPlan_PlanStart.ToString("yyyy-MM-dd"), plan.ExamPlan_PlanEnd == DateTime.MinValue ? LanguageHelper.GetKey("RandomQue_bx") : plan.ExamPlan_PlanEnd.ToString("yyyy-MM-dd"))
                            + "</td><td>" + exp
                            + "</td><td>" + ss
                            + "</td></tr>");
                    }
                }
            }
            else
            {
                // With no plans, a standalone table shows the Null message across six columns.
                cstable.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='6' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></table>");
            }
        }
    }
}
