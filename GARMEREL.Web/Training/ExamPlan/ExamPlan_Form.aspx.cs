/*
 * Creates or edits an exam plan: its papers, the user groups that sit it, optional chapters and
 * live sessions, and the plan row itself. Page_Load fills the state list, and any posted form runs
 * GetAllForm before anything else. On a first visit, InitData loads an existing plan into controls
 * and builds JavaScript calls in getuserlist that the markup runs to rebuild its selection lists.
 * GetTreeTable renders the courseware type tree. GetAllForm replaces the plan's link rows, counts
 * users, writes the plan row and clears a cached plan list. AddT3ExamPlan sends plan data to a
 * SOAP service when a setting enables it.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using RM.Common.DotNetBean;
using GARMEREL.Busines;

using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Web.App_Code;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetEncrypt;
using GARMEREL.Web.T3Sever;
using System.Collections.Generic;
namespace GARMEREL.Web.Training.ExamPlan
{
    public partial class ExamPlan_Form : PageBase
    {
        #region testing
        /// <summary>
        /// Plan id from the request; an empty value means a new plan, for which GetAllForm
        /// generates a GUID.
        /// </summary>
        public string _key;
        public StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// JavaScript text built by InitData. Each call re-adds one stored user group, paper or
        /// chapter to the page's lists, and the script also shows the list panels.
        /// </summary>
        public string getuserlist = "";
        ADOTKS_CoursewareType bll = new ADOTKS_CoursewareType();
        /// <summary>
        /// HTML table rows for the courseware type tree, filled by GetTreeTable.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        ADOTKS_ExamPlanUsers UserDal = new ADOTKS_ExamPlanUsers();
        ADOTKS_ExaminationPaper ExamDal = new ADOTKS_ExaminationPaper();
        OpenUser_Dal openUser = new OpenUser_Dal();
        ADOTKS_ExamPlan adoEp = new ADOTKS_ExamPlan();
        ADOTKS_ExamPlanType adoexamplantype = new ADOTKS_ExamPlanType();
        /// <summary>
        /// Warning markup set only when an existing plan is loaded.
        /// </summary>
        public string prompt = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            ExamPlan_State.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("enable"), "1"));
            ExamPlan_State.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("disable"), "0"));
            _key = Request["key"];
            // Any posted form data triggers the save path, whether or not the request is a
            // postback, and it runs before the first-visit loading below.
            if (Request.Form.Count > 0)
            {
                GetAllForm();
            }

            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
                GetTreeTable();
            }
        }
        private void InitData()
        {
            // Courseware type table used below to turn each paper's type id into its type name.
            DataTable dt = bll.GetAllTable();
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_ExamPlan", "ExamPlan_Id", _key);
            string kemu = "";
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);

                if (!string.IsNullOrEmpty(ht["EXAMPLAN_KEMU"] + ""))
                {
                    kemu = ht["EXAMPLAN_KEMU"] + "";
                }
            }

            // Each stored user link becomes Getusers2Input('classId|userClass','className'), which
            // matches the id|class|name shape that GetAllForm splits on save.
            IList users = UserDal.GetAll(" AND ExamPlanUsers_PlanId='" + _key.Replace("'", "''") + "'");
            foreach (PRINOVIO_ExamPlanUsers us in users)
            {
                getuserlist += "Getusers2Input('" + HttpUtility.JavaScriptStringEncode(us.ExamPlanUsers_ClassId + "|" + us.ExamPlanUsers_UserClass) + "','" + HttpUtility.JavaScriptStringEncode(us.ExamPlanUsers_ClassName) + "');";
            }
            //获取考试信息做编辑
            if (ht["EXAMPLAN_EXAMID"] != null)
            {
                // Builds a quoted list for the SQL IN clause: ids a,b give 'a','b', with embedded
                // single quotes doubled.
                string[] examids = ht["EXAMPLAN_EXAMID"].ToString().Split(',');
                String sqlids = "";
                for (int i = 0; i < examids.Length; i++)
                {
                    if (i + 1 == examids.Length)
                    {
                        sqlids = sqlids + "'" + examids[i].Replace("'", "''") + "'";
                    }
                    else
                    {
                        sqlids = sqlids + "'" + examids[i].Replace("'", "''") + "',";
                    }
                }
                IList<PRINOVIO_ExaminationPaper> exams = (IList<PRINOVIO_ExaminationPaper>)new ADOTKS_ExaminationPaper().GetAll(" and Examination_EpId in (" + sqlids + ")");
                if (exams != null)
                {
                    foreach (PRINOVIO_ExaminationPaper item in exams)
                    {
                        string str = "";
                        if (!string.IsNullOrEmpty(item.Examination_ExamType))
                        {
                            // Finds the type name by id; if no type matches, the paper is listed
                            // with an empty type name.
                            if (dt.Select("CoursewareType_CtId='" + item.Examination_ExamType + "'").Count() > 0)
                            {
                                str = dt.Select("CoursewareType_CtId='" + item.Examination_ExamType + "'")[0]["CoursewareType_CtName"].ToString();
                            }
                        }
                        getuserlist += "addNew('" + item.Examination_EpId + "', '" + HttpUtility.JavaScriptStringEncode(item.Examination_Name) + "', '" + HttpUtility.JavaScriptStringEncode(str) + "');";
                    }
                    // Runs whenever the query returned a list, even an empty one.
                    getuserlist = getuserlist + "$(\"#cslist\").show();";
                }
            }

            //章节列表
            IList etype = adoexamplantype.GetAll(" and ExamPlan_Id='" + _key.Replace("'", "''") + "'");
            // The chapter panel is shown only when at least one chapter link exists.
            if (etype != null && etype.Count > 0)
            {
                getuserlist += "$(\"#chapshowlist\").show();";
            }
            foreach (PRINOVIO_ExamPlanType et in etype)
            {
                getuserlist += "addChapList('" + HttpUtility.JavaScriptStringEncode(et.ExamTypeID) + "','" + HttpUtility.JavaScriptStringEncode(et.ExamTypeName) + "');";
            }
            prompt = "<i style=\"color: Red;\">" + LanguageHelper.GetKey("ExamPlan_delksjh") + "</i>";

        }
        private void GetTreeTable()
        {
            // Top-level rows are those with parent id '0'. Their row ids are node-0, node-1 and so
            // on, and each row is followed directly by all of its descendants.
            DataTable dt = bll.GetAllTable();
            DataView dv = new DataView(dt);
            dv.RowFilter = " CoursewareType_ParentId = '0'";
            int i = 0;

            foreach (DataRowView drv in dv)
            {
                //循环一级节点 添加父ID至tr
                string trID = "node-" + i.ToString();
                TableTree_CoursewareType.Append("<tr  ondblclick='OnChapSelect(this)' id='" + trID + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + drv["CoursewareType_CtName"].ToString() + "</span></td>");
                TableTree_CoursewareType.Append("<td style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</td>");
                TableTree_CoursewareType.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", drv["CoursewareType_CtName"].ToString());
                TableTree_CoursewareType.Append("</tr>");

                TableTree_CoursewareType.Append(GetTableTreeNode(drv["CoursewareType_CtId"].ToString(), dt, trID));
                i++;
            }
        }
        //添加数据子节点
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            // Recursively emits rows for the children of parentID, depth first. A child's row id
            // extends its parent's with -n, counting from 1: the children of node-0 are node-0-1,
            // node-0-2, and so on. The child-of-parent class links each row to its parent for the
            // tree script. Parent ids that form a loop would make the recursion never end.
            StringBuilder sbResult = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            int i = 1;
            foreach (DataRowView drv in dv)
            {
                string trID = parentTRID + "-" + i.ToString();
                sbResult.Append("<tr id='" + trID + "' ondblclick='OnChapSelect(this)'  class='child-of-" + parentTRID + "'>");
                sbResult.Append("<td style='padding-left:20px;'><span class=\"folder\">" + drv["CoursewareType_CtName"].ToString() + "</span></td>");
                sbResult.Append("<td style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</td>");
                sbResult.AppendFormat("<td  style=\"padding-left:20px;\">{0}</td>", drv["CoursewareType_CtName"].ToString());
                sbResult.Append("</tr>");

                sbResult.Append(GetTableTreeNode(drv["CoursewareType_CtId"].ToString(), dtMenu, trID));
                i++;
            }
            return sbResult.ToString();
        }

        /// <summary>
        /// Saves the posted plan using _key as its id, or a new GUID when _key is empty. It
        /// requires a non-empty users field and at least one paper. It rebuilds the user, chapter
        /// and live link rows, then writes the plan row, clears the cache and redirects to the list
        /// page. Each failure shows a localized error.
        /// </summary>
        protected void GetAllForm()
        {
            string ePId = "";
            if (string.IsNullOrEmpty(_key))
            {
                ePId = CommonHelper.GetGuid;
            }
            else
            {
                ePId = _key;
            }
            ADOTKS_ExamPlanLive adoexamplanlive = new ADOTKS_ExamPlanLive();
            // The users field is a comma-separated list of classId|userClass|className entries, so
            // each entry needs at least three parts for the indexing below.
            string usersinfo = Request.Form["users"].ToString();
            if (usersinfo.Length > 0)
            {//设置考试计划考试用户
                int sumuser = 0;

                string[] users = Request.Form["users"].ToString().Split(',');
                // The plan's existing user links are deleted first and rebuilt from the posted
                // list, so the posted list replaces them entirely.
                UserDal.Delete(ePId);
                string[] strList = new string[users.Length];
                for (int w = 0; w < users.Length; w++)
                {
                    PRINOVIO_ExamPlanUsers eu = new PRINOVIO_ExamPlanUsers();
                    eu.ExamPlanUsers_PlanId = ePId;
                    eu.ExamPlanUsers_Id = CommonHelper.GetGuid;
                    eu.ExamPlanUsers_UserClass = users[w].Split('|')[1];
                    eu.ExamPlanUsers_ClassId = users[w].Split('|')[0];
                    eu.ExamPlanUsers_ClassName = users[w].Split('|')[2];
                    eu.ExamPlanUsers_ExamState = 0;
                    eu.DeleteMark = 1;
                    UserDal.Add(eu);
                    // Quoted, quote-doubled class ids are collected for the two count queries
                    // below.
                    strList[w] = string.Format("'{0}'", eu.ExamPlanUsers_ClassId.Replace("'", "''"));
                }
                string userClassIdColleciton = string.Join(",", strList);//获取所有组人员id
                //学员
                sumuser = adoEp.GetExamPlanUserCountByUserGroup(userClassIdColleciton);//列出组下所有人员数量
                sumuser = sumuser + openUser.GetUserCountByZu(userClassIdColleciton);//列直播人员数量
                //考试
                string examid = "";
                string examname = "";
                int cscount = 0;
                // checkbox_cs entries look like key|paperId, and each paper's name is posted as
                // checkbox_name_key. For the entries 1|A,2|B, examid becomes A,B, examname joins
                // the two names with a comma, and cscount is 2.
                if ((Request.Form["checkbox_cs"] ?? "").Length > 0)
                {
                    string[] aacc = Request.Form["checkbox_cs"].ToString().Split(',');
                    cscount = aacc.Length;//获取考试数量
                    for (int i = 0; i < aacc.Length; i++)
                    {
                        string[] bid = aacc[i].Split('|');

                        string[] cid = Request.Form["checkbox_name_" + bid[0]].ToString().Split(',');
                        if (i + 1 == aacc.Length)
                        {
                            examid += aacc[i].Split('|')[1];
                            examname += Request.Form["checkbox_name_" + bid[0]];
                        }
                        else
                        {
                            examid += aacc[i].Split('|')[1] + ",";
                            examname += Request.Form["checkbox_name_" + bid[0]] + ",";
                        }

                    }
                }
                // A plan must reference at least one paper, or nothing further is saved.
                if (string.IsNullOrEmpty(examid))
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamPlan_sjerror"));
                    return;
                }
                // Chapter links are cleared on every save that reaches this point, even when no
                // chapters are posted.
                adoexamplantype.Delete(ePId);
                //章节
                if ((Request.Form["checkbox_chap"] ?? "").Length > 0)
                {
                    string[] chap = Request.Form["checkbox_chap"].ToString().Split(',');
                    for (int i = 0; i < chap.Length; i++)
                    {
                        string[] bid = chap[i].Split('|');

                        string[] cid = Request.Form["checkbox_name_chap_" + bid[0]].ToString().Split(',');
                        PRINOVIO_ExamPlanType rl = new PRINOVIO_ExamPlanType();
                        rl.ExamTypeID = chap[i].Split('|')[1];
                        rl.ExamTypeName = Request.Form["checkbox_name_chap_" + bid[0]];
                        rl.EPTID = CommonHelper.GetGuid;
                        rl.ExamPlan_Id = ePId;
                        adoexamplantype.Add(rl);
                    }
                }
                //直播考试列表
                try
                {
                    // Split always returns at least one element, so this is true whenever
                    // checkbox_live is posted. A missing field raises inside the try and is
                    // ignored, which leaves the existing live links in place.
                    if (Request.Form["checkbox_live"].ToString().Split(',').Length > 0)
                    {
                        string[] chap = Request.Form["checkbox_live"].ToString().Split(',');
                        adoexamplanlive.DeleteByEPL_PlanID(ePId);
                        for (int i = 0; i < chap.Length; i++)
                        {
                            PRINOVIO_ExamPlanLive rl = new PRINOVIO_ExamPlanLive();
                            rl.EPL_ID = CommonHelper.GetGuid;
                            // Entries look like key|liveId, and the name is read from
                            // checkbox_live_name_key.
                            rl.EPL_LiveID = chap[i].Split('|')[1];
                            rl.EPL_Name = Request.Form["checkbox_live_name_" + chap[i].Split('|')[0]];
                            rl.EPL_PlanID = ePId;
                            rl.Deletemark = 1;
                            adoexamplanlive.Add(rl);
                        }
                    }
                }
                catch
                {

                }

                Hashtable ht = new Hashtable();
                ht = ControlBindHelper.GetWebControls(this.Page);
                string endtime = "";
                //新建考试计划id
                if (string.IsNullOrEmpty(_key))
                {
                    // Only a new plan gets its id set here; an edited plan keeps the id already
                    // present in its row.
                    ht["ExamPlan_Id"] = ePId;
                }
                // Empty start or end dates are stored as database nulls instead of empty text.
                if (String.IsNullOrEmpty(ExamPlan_PlanStart.Value))
                {
                    ht["ExamPlan_PlanStart"] = DBNull.Value;
                }
                if (String.IsNullOrEmpty(ExamPlan_PlanEnd.Value))
                {
                    ht["ExamPlan_PlanEnd"] = DBNull.Value;
                    endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    endtime = ht["ExamPlan_PlanEnd"].ToString();
                }

                // Expected number of sittings is users times papers; for example, 30 users and 2
                // papers give 60.
                ht["ExamPlan_SumUserCount"] = sumuser * cscount;
                // The finished count is reset to 0 on every save, including edits.
                ht["ExamPlan_EndUserCount"] = 0;// 考试过的人数
                ht["ExamPlan_ExamId"] = examid;
                ht["ExamPlan_PlanDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ht["ExamPlan_State"] = ExamPlan_State.Value;
                ht["ExamPlan_UserId"] = RequestSession.GetSessionUser().UserId.ToString();
                ht["ExamPlan_Username"] = RequestSession.GetSessionUser().UserName.ToString();
                ht["DeleteMark"] = 1;
                ht["Exam_Plan_ExamName"] = examname;
                // _key, which is empty for a new plan, is passed as the row identifier, while the
                // hashtable carries the generated id.
                bool issuccess = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExamPlan", "ExamPlan_Id", _key, ht);

                if (issuccess)
                {
                    HashOperator redis = new HashOperator();
                    // Clears the cached plan list so readers fetch fresh data.
                    redis.Delekey("ADOTKS_ExamPlanGetMyExamPlan");
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                    Response.Redirect("/Training/ExamPlan/ExamPlan_List.aspx");
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
                }
            }
            else
            {
                // Shown when the posted users field is empty.
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Plan_yonghuNum"));
            }
        }

        /// <summary>
        /// Acts only when the app setting T3SeverOpen is exactly "True". The last argument is 0 for
        /// a new plan (empty _key) and 1 otherwise. The other arguments come from ht, which must
        /// contain ExamPlan_Id, ExamPlan_Name, ExamPlan_UserId and ExamPlan_Username, or the
        /// ToString calls throw. The returned int is not checked.
        /// </summary>
        private void AddT3ExamPlan(string epid, string epname, Hashtable ht, string endtime)
        {
            if (ConfigHelper.GetAppSettings("T3SeverOpen") == "True")
            {
                CONS_InterfaceSoapClient client = new CONS_InterfaceSoapClient();
                if (string.IsNullOrEmpty(_key))
                {
                    int result = client.AddExaPlan(ht["ExamPlan_Id"].ToString(), ht["ExamPlan_Name"].ToString(),
                    epid, epname, DateTime.Now.ToString(), endtime, ht["ExamPlan_Description"] + "",
                    ht["ExamPlan_UserId"].ToString(), ht["ExamPlan_Username"].ToString(), 0);
                }

                else
                {
                    int result = client.AddExaPlan(ht["ExamPlan_Id"].ToString(), ht["ExamPlan_Name"].ToString(),
                    epid, epname, DateTime.Now.ToString(), endtime, ht["ExamPlan_Description"] + "",
                    ht["ExamPlan_UserId"].ToString(), ht["ExamPlan_Username"].ToString(), 1);
                }
            }
        }
        #endregion
    }
}
