/*
 * Creates or edits a training plan: its name, dates, assessment mode, participants, courses and
 * course types. On the first request with a key, InitData loads the stored plan and writes
 * client-side calls into getuserlist that rebuild the chosen users, courses and chapter types in
 * the browser, while GetTreeTable renders the courseware-type tree used to pick chapters. A
 * request carrying form fields goes through GetAllForm, which replaces the child rows first and
 * then writes the PRINOVIO_TrainingPlan row, dropping related Redis cache entries along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetEamil;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.plan
{
    public partial class Plan_Form : PageBase
    {
        /// <summary>
        /// Plan ID from the key query value; empty when a new plan is being created.
        /// </summary>
        private string _key;
        /// <summary>
        /// JavaScript text collected by InitData so the client can re-create its lists; it starts
        /// empty on every request.
        /// </summary>
        public string getuserlist = "";
        /// <summary>
        /// Used here only to drop cache entries after a save, so later reads go back to the
        /// database.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        #region Event
        ADOTKS_CoursewareType bll = new ADOTKS_CoursewareType();
        ADOTKS_TrainingPlanUser userdal = new ADOTKS_TrainingPlanUser();
        ADOTKS_TrainingPlanCS csdal = new ADOTKS_TrainingPlanCS();
        ADOTKS_ExaminationPaper exam = new ADOTKS_ExaminationPaper();
        ADOTKS_TrainingPlanCSType adocstype = new ADOTKS_TrainingPlanCSType();
        protected void Page_Load(object sender, EventArgs e)
        {
            _key = Request["key"];
            // Posted fields are treated as a save before IsPostBack is checked, so GetAllForm runs
            // on postbacks and on any form POST.
            if (Request.Form.Count > 0)
            {

                GetAllForm();
            }

            // Loading and tree building happen only on the first request; after a save the tree is
            // not rebuilt and getuserlist stays empty.
            if (!IsPostBack)
            {

                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
                GetTreeTable();
            }

        }


        /// <summary>
        /// 初始化表单数据
        /// </summary>
        private void InitData()
        {

            // Reads the plan row as a Hashtable keyed by column name; SetWebControls copies
            // matching values into the form controls.
            Hashtable ht = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_TrainingPlan", "PlanID", _key);
            if (ht.Count > 0 && ht != null)
            {
                ControlBindHelper.SetWebControls(this.Page, ht);
            }
            string star = "";
            string end = "";
            // The stored date is formatted with the configured Date pattern, parsed back with
            // en-US rules and reformatted, so the field holds text in the same pattern that
            // GetAllForm parses with en-US on save.
            if (ht["PLANSTARDATA"] != null && ht["PLANSTARDATA"].ToString() != "")
            {
                star = Convert.ToDateTime(ht["PLANSTARDATA"]).ToString(LanguageHelper.GetKey("Date"));
                star = DateTime.ParseExact(star, LanguageHelper.GetKey("Date"), CultureInfo.GetCultureInfo("en-US")).ToString(LanguageHelper.GetKey("Date"));
            }
            if (ht["PLANENDDATA"] != null && ht["PLANENDDATA"].ToString() != "")
            {
                end = Convert.ToDateTime(ht["PLANENDDATA"]).ToString(LanguageHelper.GetKey("Date"));
                end = DateTime.ParseExact(end, LanguageHelper.GetKey("Date"), CultureInfo.GetCultureInfo("en-US")).ToString(LanguageHelper.GetKey("Date"));
            }
            PlanStarData.Value = star;
            PlanEndData.Value = end;

            // PLANASSESSMENT holds either a number or an exam ID: a value that parses as int, such
            // as 85, selects the credit option and fills QuesNaire and PlanAssessment; anything
            // else is looked up as an exam.
            if (ht["PLANASSESSMENT"] + "" != "")
            {
                var istru = true;
                try
                {
                    int.Parse(ht["PLANASSESSMENT"] + "");
                }
                catch
                {
                    istru = false;
                }
                if (istru)
                {
                    xuefenplay.Checked = true;
                    QuesNaire.Value = ht["PLANASSESSMENT"] + "";
                    PlanAssessment.Value = ht["PLANASSESSMENT"] + "";
                    getuserlist += "$('#PlanId').show();";
                }
                else
                {
                    // If the exam lookup throws, it does so before the append completes, so
                    // getuserlist keeps its earlier text and the exam option stays checked with no
                    // exam selected on the client.
                    try
                    {
                        kaoshiplay.Checked = true;
                        getuserlist += "SelectedExam('" + ht["PLANASSESSMENT"] + "','" +
                                   exam.GetByKey(ht["PLANASSESSMENT"] + "").Examination_Name;
                        getuserlist += "');$('#PlanId').show();";
                    }
                    catch (Exception e)
                    {
                        getuserlist = getuserlist ?? "";
                    }
                }
            }
            else
            {
                // An empty PLANASSESSMENT means the plan has no assessment.
                noplay.Checked = true;
            }
            // Each participant is replayed as Getusers2Input('classID|class', 'name'), the same
            // classID|class|name order UserFunction splits on save; values are JavaScript-string
            // encoded so quotes cannot end the literals.
            var list = userdal.GetAll(" and PlanID='" + _key.Replace("'", "''") + "'");
            foreach (var item in list)
            {
                getuserlist += "Getusers2Input('" + System.Web.HttpUtility.JavaScriptStringEncode(item.PUserClassID + "|" + item.PUserClass) + "','" +
                               System.Web.HttpUtility.JavaScriptStringEncode(item.PUserClassName) + "');";
            }

            // Courses come back sorted by PCSperiod ascending, and an empty PCLearning is sent as
            // 0 so addNew always gets a number.
            var cslist = csdal.GetAll(" and PlanID='" + _key.Replace("'", "''") + "' order by PCSperiod asc");
            if (cslist != null)
            {
                getuserlist += "$(\"#cslist\").show();";
            }
            foreach (var m in cslist)
            {
                if (string.IsNullOrEmpty(m.PCLearning + ""))
                {
                    m.PCLearning = 0;
                }
                getuserlist += "addNew('" + System.Web.HttpUtility.JavaScriptStringEncode(m.Courseware_CsID) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(m.Courseware_CsName) + "','" +
                               m.PCScredit + "','" + m.PCStype + "','" + m.PCSperiod + "','1','" + m.PCLearning + "');";
            }
            // Chosen course types are replayed through addChapList with their ID and name.
            var cstypelist = adocstype.GetAll(" and PlanID='" + _key.Replace("'", "''") + "'");
            if (cstypelist != null)
            {
                getuserlist += "$(\"#chapshowlist\").show();";
            }
            foreach (var m in cstypelist)
            {
                getuserlist += "addChapList('" + System.Web.HttpUtility.JavaScriptStringEncode(m.CSTypeID) + "','" + System.Web.HttpUtility.JavaScriptStringEncode(m.CSTypeName) + "');";
            }
        }

        /// <summary>
        /// Emits one row per top-level courseware type, those whose CoursewareType_ParentId is '0',
        /// with IDs node-0, node-1 and so on in view order, each followed by its subtree from
        /// GetTableTreeNode. Double-clicking a row calls OnChapSelect; the hidden second cell
        /// carries the type ID.
        /// </summary>
        private void GetTreeTable()
        {
            DataTable dt = bll.GetAllTable();
            DataView dv = new DataView(dt);
            dv.RowFilter = @" CoursewareType_ParentId = '0'";
            int i = 0;
            foreach (DataRowView drv in dv)
            {
                string parentTRID = "node-" + i.ToString();

                TableTree_CoursewareType.Append("<tr  ondblclick='OnChapSelect(this)' id='" + parentTRID + "'>");
                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + drv["CoursewareType_CtName"].ToString() + "</span></td>");
                TableTree_CoursewareType.Append("<td style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</td>");
                TableTree_CoursewareType.Append("</tr>");
                TableTree_CoursewareType.Append(GetTableTreeNode(drv["CoursewareType_CtId"].ToString(), dt, parentTRID));
                i++;

            }

        }

        /// <summary>
        /// 树形表格加载
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <param name="parentTRID"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            // Children of parentID are numbered from 1 and get parentTRID plus -n as ID and a
            // child-of-parentTRID class linking them to their parent; for example the second child
            // of node-0 is node-0-2 and its first child node-0-2-1. Recursion is depth-first, so
            // descendants directly follow their row, and it stops at types with no children.
            StringBuilder strHTML = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            int i = 1;
            foreach (DataRowView drv in dv)
            {
                string strTRID = parentTRID + "-" + i.ToString();

                strHTML.Append("<tr id='" + strTRID + "' ondblclick='OnChapSelect(this)'  class='child-of-" + parentTRID + "'>");
                strHTML.Append("<td style='padding-left:20px;'><span class=\"folder\">" + drv["CoursewareType_CtName"].ToString() + "</span></td>");
                strHTML.Append("<td style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</td>");
                strHTML.Append("</tr>");
                strHTML.Append(GetTableTreeNode(drv["CoursewareType_CtId"].ToString(), dtMenu, strTRID));
                i++;
            }
            return strHTML.ToString();
        }

        /// <summary>
        /// 取表单数据
        /// </summary>
        protected void GetAllForm()
        {
            // A new plan gets a fresh GUID here, so the child rows saved below and the main row
            // share one PlanID.
            string pkv = "";
            if (string.IsNullOrEmpty(_key))
            {
                pkv = CommonHelper.GetGuid;
            }
            else
            {
                pkv = _key;
            }
            // Empty entries are ignored when counting, so "a,," counts as one; with no
            // participants nothing is saved and an error message is shown.
            int uselen = (Request.Form["users"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;

            if (uselen > 0)
            {
                // Child rows are replaced before the main row is written: users, then courses,
                // then course types, each under pkv.
                UserFunction(pkv);
                TPCSFunction(pkv);
                CStypeFunction(pkv);
                Hashtable htnew = new Hashtable();
                htnew = ControlBindHelper.GetWebControls(this.Page);
                // PlanID is added only for a new plan; when editing, _key is passed to
                // Submit_AddOrEdit together with the table and key column names.
                if (string.IsNullOrEmpty(_key))
                {
                    htnew["PlanID"] = pkv;
                }
                // Dates typed in the configured Date pattern are parsed with en-US rules and
                // stored as yyyy-MM-dd; text not in that pattern throws, and an empty field leaves
                // what GetWebControls collected.
                if (PlanStarData.Value != "")
                {
                    htnew["PlanStarData"] = DateTime.ParseExact(PlanStarData.Value, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), CultureInfo.GetCultureInfo("en-US")).ToString("yyyy-MM-dd");
                }
                if (PlanEndData.Value != "")
                {
                    htnew["PlanEndData"] = DateTime.ParseExact(PlanEndData.Value, RM.Common.DotNetConfig.LanguageHelper.GetKey("Date"), CultureInfo.GetCultureInfo("en-US")).ToString("yyyy-MM-dd");
                }
                // QuesNaire is left out of the saved columns; InitData fills it from
                // PLANASSESSMENT alongside the hidden PlanAssessment field.
                htnew.Remove("QuesNaire");
                // The hege choice sets PlanQualified: kaishi and xuefen store a fixed query text,
                // buxian stores an empty one and also clears PlanAssessment, and any other value,
                // including none, stores an empty string while keeping PlanAssessment as posted.
                var att = Request.Form["hege"];
                var attsql = "";
                if (att == "kaishi")
                {
                    attsql = "select userid form kaoshi where chengji >90;";

                }
                else if (att == "xuefen")
                {
                    attsql = "select userid form xuefen where xuefen >10;";
                }
                else if (att == "buxian") 
                {

                    attsql = "";
                    htnew["PlanAssessment"] = "";

                }
                else
                { 
                
                }
                htnew["PlanQualified"] = attsql;
                // Every save sets PlanState to 1 and records the session user as User_ID and
                // User_Name, on edits as well as new plans.
                htnew["PlanState"] = 1;

                htnew["User_ID"] = RequestSession.GetSessionUser().UserId.ToString();
                htnew["User_Name"] = RequestSession.GetSessionUser().UserName.ToString();
                var retisl = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_TrainingPlan", "PlanID", _key, htnew);
                // Cached courseware lists and course counts for this plan are dropped after the
                // write so later reads see the new data.
                adoredis.Delekey("ADOTKS_CoursewareGetCourList" + pkv);
                adoredis.Remove("ADOTKS_TrainingPlanCSGetPlanCScount" + pkv);
              
                // The success message is shown for every save that got past the participant check.
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));

               
            }
            else
            {
                RM.Common.DotNetUI.ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Plan_yonghuNum"));
            }


        }

        /// <summary>
        /// 点击保存 课程类型数据
        /// </summary>
        /// <param name="ID"></param>
        private void CStypeFunction(string ID)
        {
            // Course types are replaced only when checkbox_chap has entries; with none posted, the
            // existing rows stay. An entry has the form suffix|typeId: the suffix selects the
            // checkbox_name_chap_ field holding the name, the part after the pipe becomes
            // CSTypeID, and each row gets a new GUID.
            if ((Request.Form["checkbox_chap"] ?? "").Length > 0)
            {
                adocstype.Delete(ID);
                string str = Request.Form["checkbox_chap"].ToString();
                string[] arr = str.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    string[] strs = arr[i].Split('|');
                    string names = Request.Form["checkbox_name_chap_" + strs[0]].ToString();
                    string[] namearr = names.Split(',');
                    PRINOVIO_TrainingPlanCSType temp = new PRINOVIO_TrainingPlanCSType();
                    temp.CSTypeID = arr[i].Split('|')[1];
                    temp.CSTypeName = Request.Form["checkbox_name_chap_" + strs[0]];
                    temp.PCSTID = CommonHelper.GetGuid;
                    temp.PlanID = ID;
                    adocstype.Add(temp);
                }
            }
            // The cached course-type list is keyed by the PlanID condition text, built from _key.
            adoredis.Remove("ADOTKS_TrainingPlanCSTypeGetAll and PlanID='" + _key + "'");

        }


        /// <summary>
        /// 添加课程
        /// </summary>
        /// <param name="ID"></param>
        private void TPCSFunction(string ID)
        {
            // Existing course rows are deleted even when no course is posted, so an empty
            // checkbox_cs leaves the plan with no courses.
            string[] arr = (Request.Form["checkbox_cs"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            csdal.Delete(ID);
            ADOTKS_Courseware adocs = new ADOTKS_Courseware();
            for (int i = 0; i < arr.Length; i++)
            {
                // An entry has the form suffix|coursewareId; the suffix picks that course's
                // checkbox_name_, checkbox_score_, checkbox_select_, checkbox_date_ and
                // checkbox_Lear_ fields. A missing score, type or period converts to 0, while
                // non-numeric text throws out of the loop after earlier courses were added.
                string[] strs = arr[i].Split('|');
                string names = Request.Form["checkbox_name_" + strs[0]].ToString();
                string[] namearr = names.Split(',');

                PRINOVIO_TrainingPlanCS temp = new PRINOVIO_TrainingPlanCS();
                temp.Courseware_CsID = arr[i].Split('|')[1];
                temp.Courseware_CsName = Request.Form["checkbox_name_" + strs[0]];
                temp.PCScredit = Convert.ToDouble(Request.Form["checkbox_score_" + strs[0]]);
                temp.PCSID = CommonHelper.GetGuid;
                temp.PCStype = Convert.ToInt32(Request.Form["checkbox_select_" + strs[0]]);
                temp.PlanID = ID;
                temp.PCSperiod = Convert.ToInt32(Request.Form["checkbox_date_" + strs[0]]);
                // PCLearning falls back to 0 when its field is empty or not a valid number.
                try
                {
                    if (string.IsNullOrEmpty(Request.Form["checkbox_Lear_" + strs[0]]))
                    {
                        temp.PCLearning = 0;
                    }
                    else
                    {
                        temp.PCLearning = Convert.ToInt32(Request.Form["checkbox_Lear_" + strs[0]]);
                    }
                }
                catch
                {
                    temp.PCLearning = 0;

                }
                // The cached plan-course data for this courseware ID is dropped before the new row
                // is added.
                adoredis.Delekey("ADOTKS_TrainingPlanGetPlanCsGetPlanCs" + arr[i].Split('|')[1].Trim());
                csdal.Add(temp);


            }
            adoredis.Remove("ADOTKS_TrainingPlanCSTypeGetAll and PlanID='" + _key + "'");
        }

        /// <summary>
        /// 参训人员的保存
        /// </summary>
        /// <returns></returns>
        private void UserFunction(string ID)
        {
            // Users arrive as comma-separated classID|class|name triples, for example
            // u1|Dept|Sales gives PUserClassID u1, PUserClass Dept and PUserClassName Sales. All
            // participant rows for the plan are deleted first, and an entry with fewer than three
            // parts throws.
            string str = Request.Form["users"].ToString();
            string[] arr = str.Split(',');
            userdal.Delete(ID);
            for (int i = 0; i < arr.Length; i++)
            {
                PRINOVIO_TrainingPlanUser temp = new PRINOVIO_TrainingPlanUser();
                temp.PlanID = ID;
                temp.PUserID = CommonHelper.GetGuid;
                temp.PUserClass = arr[i].Split('|')[1];
                temp.PUserClassID = arr[i].Split('|')[0];
                temp.PUserClassName = arr[i].Split('|')[2];
                userdal.Add(temp);
            }
            adoredis.Remove("ADOTKS_TrainingPlanUserGetAll and PlanID='" + _key + "'");
        }
        /// <summary>
        /// When IsOk, reads a LearnToSet record by a fixed key and, if it exists with Set_IsOpen 0,
        /// emails each user returned for the plan using the MaillPlan app-setting template, whose
        /// $...$ markers become HTML tags and $name$ the user's name; it then shows the success
        /// message and sends the browser to Plan_List.aspx. Otherwise it shows only the error
        /// message.
        /// </summary>
        private void PostEmail(string ID, bool IsOk)
        {
            if (IsOk)
            {
                CalroTra.Dal.Templates t = new CalroTra.Dal.Templates();
                CalroTra.Dal.ADOTKS_LearnToSet a = new ADOTKS_LearnToSet();
                PRINOVIO_LearnToSet mo = a.GetByKey("1b9a5577-b7a4-e2cb-e06e-fb49779sdfz");
                if (mo != null)
                {
                    if (mo.Set_IsOpen == 0)
                    {

                        IList<Base_UserInfo> list = new ADOTKS_TrainingPlanUser().GetUserEmailByPlanUser(ID);
                        if (list != null && list.Count > 0)
                        {
                            foreach (var item in list)
                            {
                                string temp = ConfigHelper.GetAppSettings("MaillPlan");
                                temp = temp.Replace("$sp$", @"<p>").Replace("$ep$", "</p>").Replace("$p-2$", @"<p style='text-indent: 2em;'>")
                                    .Replace("$name$", item.User_Name).Replace("$h3$", "<h3 style='text-align:center;'>").Replace("$/h3$", "</h3>")
                                    .Replace("$span$", "<span style='widht:100%; float:right; margin-right: 20px;'>").Replace("$/span$", "</span>");
                                SendCould.SendEmail(item.Email, temp, "您有新的培训计划");
                            }

                        }
                    }
                }

                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                Response.Write("<script>window.location ='/Training/plan/Plan_List.aspx'</script>");
            }
            else
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
            }

        }
        #endregion
    }
}
