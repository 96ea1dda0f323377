/*
 * Form for an exam paper, stored as a row of PRINOVIO_ExaminationPaper, which also answers an AJAX
 * request for a paged courseware picker. With action=getcourseware, Page_Load writes courseware
 * table rows plus pager buttons and ends the response. Without an action, it reads ExamKey and, on
 * first load, fills the difficulty list and, for an existing paper, the type lists and saved
 * values. Save_Click validates the form, checks that the name is unique, writes the row, may
 * append the paper to matching exam plans, optionally moves its questions to the chosen courseware
 * type, and clears a cached question list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// 试卷管理表单页
    /// </summary>
    public partial class ExaminationPaper_Form : PageBase
    {
        /// <summary>
        /// Filled from ExamKey on each non-AJAX request, so postbacks carry the key into
        /// Save_Click.
        /// </summary>
        private string Examination_EpId;
        private Templates temp = new Templates();
        private ADOTKS_CoursewareType adotype = new ADOTKS_CoursewareType();
        private ADOTKS_ExaminationType examtype = new ADOTKS_ExaminationType();

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            //获取课件列表
            if (Request["action"] != null)
            {
                // Any other action value leaves this method with no output and the form unfilled.
                if (Request["action"] == "getcourseware")
                {
                    // A missing page means 1, and values below 1 are clamped to 1; a non-numeric
                    // page makes Convert.ToInt32 throw.
                    int countPage = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    if (countPage < 1)
                    {
                        countPage = 1;
                    }
                    int total = 0;
                    string coursewaretype = "";
                    StringBuilder strbuilder = new StringBuilder();
                    if (Request["ctid"] != null && Request["ctid"].ToString() != "")
                    {
                        // The type id becomes an extra SQL condition, with its single quotes
                        // doubled so it stays inside the string literal.
                        coursewaretype = " and courseware_ctid = '" + Request["ctid"].Replace("'", "''") + "'";
                    }
                    IList coursewarelist = null;

                    // Asks for 12 rows of the requested page; total is passed by ref and then used
                    // below as the full match count.
                    coursewarelist = new ADOTKS_Courseware().GetAllNewId(coursewaretype, countPage, 12, ref total, "", "desc"); int count = 0;
                    // Page count rounds up: a total of 25 gives 25/12 = 2, plus 1 for the
                    // remainder, so 3 pages; 24 gives exactly 2, and 0 gives 0.
                    if (total % 12 == 0)
                    {
                        count = total / 12;
                    }
                    else
                    {
                        count = total / 12;
                        count++;
                    }

                    if (coursewarelist != null)
                    {
                        foreach (PRINOVIO_Courseware item in coursewarelist)
                        {
                            // Each radio button passes the courseware id, name and type name to
                            // the client function setcs.
                            strbuilder.Append("<tr><td ><input type=\"radio\" onclick=\"setcs(this,'" + item.Courseware_CsID + "','" + item.Courseware_CsName + "','" + item.CoursewareType_CtName + "');\" name=\"courseName\"  /></td><td>" + item.Courseware_CsName + "</td><td>" + item.CoursewareType_CtName + "</td></tr>");
                        }
                        // With a type filter, the pager buttons also pass the type id, encoded for
                        // a JavaScript string inside an HTML attribute, so paging keeps the
                        // filter.
                        if (Request["ctid"] != null && Request["ctid"].ToString() != "")
                        {
                            strbuilder.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\">" +
                                "<input type=\"button\" class=\"button\" value=\"<- "+ LanguageHelper.GetKey("Page_UpPage","")+" \" onclick=\"CowTabPage('" + (countPage - 1) + "','" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(Request["ctid"])) + "')\"/> " +
                                "<input type=\"button\" class=\"button\"  value=\" "+ LanguageHelper.GetKey("Page_DownPage", "") +" ->\" onclick=\"CowTabPage('" + (countPage + 1) + "','" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(Request["ctid"])) + "')\"/>" +
                                "<span class=\"yeshu\">"+ LanguageHelper.GetKey("ChapterList_di", "") + countPage + LanguageHelper.GetKey("Mall_Page", "") + "," + LanguageHelper.GetKey("Learn_gong", "") + count + LanguageHelper.GetKey("Mall_Page", "") + "</span></div></td>");
                        }
                        else
                        {
                            strbuilder.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\">" +
                               "<input type=\"button\" class=\"button\" value=\"<- "+ LanguageHelper.GetKey("Page_UpPage", "") + " \" onclick=\"CowTabPage('" + (countPage - 1) + "')\"/> " +
                               "<input type=\"button\" class=\"button\"  value=\" "+ LanguageHelper.GetKey("Page_DownPage", "") +" ->\" onclick=\"CowTabPage('" + (countPage + 1) + "')\"/>" +
                               "<span class=\"yeshu\">"+ LanguageHelper.GetKey("ChapterList_di", "") + countPage + LanguageHelper.GetKey("Mall_Page", "") + "," + LanguageHelper.GetKey("Learn_gong", "") + count + LanguageHelper.GetKey("Mall_Page", "") + "</span></div></td>");
                        }
                        Response.Write(strbuilder.ToString());
                    }
                    else
                    {
                        // A null list from the data layer yields a centered no-data message
                        // instead of rows.
                        Response.Write("<center>" + LanguageHelper.GetKey("Nodata", "") + "</center>");
                    }


                    // Ending the response keeps the page's own markup out of the AJAX reply.
                    Response.End();
                }

            }
            else
            {
                Examination_EpId = Request["ExamKey"];

                // Difficulty values 0 to 4 are added on every first load. The type lists and saved
                // values are loaded only when ExamKey names an existing paper.
                if (!Page.IsPostBack)
                {

                    //初始化下拉菜单    
                    Examination_Level.Items.Add(new ListItem(LanguageHelper.GetKey("SmartQuestion_easy",""), "0"));
                    Examination_Level.Items.Add(new ListItem(LanguageHelper.GetKey("SmartQuestion_yiban", ""), "1"));
                    Examination_Level.Items.Add(new ListItem(LanguageHelper.GetKey("SmartQuestion_nan1", ""), "2"));
                    Examination_Level.Items.Add(new ListItem(LanguageHelper.GetKey("SmartQuestion_kunnan", ""), "3"));
                    Examination_Level.Items.Add(new ListItem(LanguageHelper.GetKey("SmartQuestion_hennan", ""), "4"));
                    if (!string.IsNullOrEmpty(Examination_EpId))
                    {
                        InitialDropDownList();
                        InitialData();
                    }
                   
                }
            }
        }

        /// <summary>
        /// 保存或删除
        /// </summary>
        /// <param name="deleteMark">是否删除标志</param>
        private void ChangeDeleteMark(int deleteMark)
        {
            // Passes the given mark for the current paper key straight to UpdateExaminationState.
            ADOTKS_ExaminationPaper adotemp = new ADOTKS_ExaminationPaper();
            adotemp.UpdateExaminationState(Examination_EpId, deleteMark);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitialData()
        {
            //初始化表单
            Hashtable data = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_ExaminationPaper", "Examination_EpId", Examination_EpId);
            if (data.Count > 0 && data != null)
            {
                ControlBindHelper.SetWebControls(this.Page, data);
                // An empty random flag counts as 1, so only rows with a stored value other than 1
                // skip setting the hidden field to "1".
                if (Convert.ToString(data["EXAMINATION_ISRANDOM"]) == "")
                {
                    data["EXAMINATION_ISRANDOM"] = 1;
                }
                if (Convert.ToInt32(data["EXAMINATION_ISRANDOM"]) == 1) Examination_IsRandom.Value = "1";
                // When the row names a courseware, its display name and id are looked up and put
                // into the picker's text box and hidden field. An id with no matching courseware
                // leaves those fields as bound.
                if (data.ContainsKey("EXAMINATION_CSID")&&data["EXAMINATION_CSID"]!=null)
                {
                   PRINOVIO_Courseware tkscourseware= new ADOTKS_Courseware().GetByKey(data["EXAMINATION_CSID"].ToString());
                    if (tkscourseware!=null)
                    {
                        Courseware_CsName.Value = tkscourseware.Courseware_CsName;
                        Examination_CsId.Value = tkscourseware.Courseware_CsID;
                    }
                }
               
            }
        }

        /// <summary>
        /// 初始化下拉菜单控件
        /// </summary>
        private void InitialDropDownList()
        {
            //初始化菜单控件1

            IList<PRINOVIO_ExaminationType> examtyperef = examtype.GetAll();

            //修改试卷题型时编辑下拉列表
            if (!string.IsNullOrEmpty(Examination_EpId))
                ControlBindHelper.BindHtmlSelect(examtyperef, Examination_EpTypeId, "ExaminationType_Name", "ExaminationType_EtId", string.Empty);

            //初始化菜单控件2

            InitReferencePoint();

        }

        /// <summary>
        /// Fills Examination_ExamType with a placeholder item of empty value. Each root courseware
        /// type (parent id "0") is then added, followed depth-first by its descendants through
        /// GetTreeNode. With no types at all, a no-data item of value "0" follows the placeholder
        /// instead, and Save_Click treats that value as no choice.
        /// </summary>
        public void InitReferencePoint()
        {
            Examination_ExamType.Items.Add(new ListItem(LanguageHelper.GetKey("Courseware_CourType_Kjfl","") + " - "+LanguageHelper.GetKey("Parent", ""), ""));

            IList<PRINOVIO_CoursewareType> alllist = adotype.GetAll();
            if (alllist != null && alllist.Count > 0)
            {
                foreach (var item in alllist.Where(p => p.CoursewareType_ParentId == "0").ToList())
                {
                    Examination_ExamType.Items.Add(new ListItem(item.CoursewareType_CtName, item.CoursewareType_CtId));
                    GetTreeNode(item.CoursewareType_CtId, alllist, " - ");
                }
            }
            else
            {
                Examination_ExamType.Items.Add(new ListItem(LanguageHelper.GetKey("Nodata", ""), "0"));
            }
        }

        /// <summary>
        /// 获取树状结构
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="list"></param>

        public void GetTreeNode(string parentID, IList<PRINOVIO_CoursewareType> list, string abc)
        {

            // Adds each child of parentID with the prefix, then recurses with one more " - ". A
            // root's child therefore shows as " - Child" and a grandchild as " -  - Grandchild".
            foreach (var item in list.Where(p => p.CoursewareType_ParentId == parentID).ToList())
            {
                Examination_ExamType.Items.Add(new ListItem(abc + item.CoursewareType_CtName, item.CoursewareType_CtId));
                GetTreeNode(item.CoursewareType_CtId, list, abc + " - ");
            }

        }


        /// <summary>
        /// 保存
        /// </summary>

        protected void Save_Click(object sender, EventArgs e)
        {
            ADOTKS_Questions adoquestion = new ADOTKS_Questions();

            Hashtable hs = new Hashtable();

            hs = ControlBindHelper.GetWebControls(Page);
            // Name, paper type and pass score are required; any blank shows the same prompt and
            // nothing is saved.
            if (Convert.ToString(hs["Examination_Name"]).Length == 0 || Convert.ToString(hs["Examination_EpTypeId"]).Length == 0 || Convert.ToString(hs["Examination_PassScore"]).Length == 0)
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Exam_tishi2",""));
            }
            else
            {
                int passScore, sumScore;
                // Both scores must parse as integers, so a blank or non-numeric total score also
                // fails here.
                if (!int.TryParse(Convert.ToString(hs["Examination_PassScore"]), out passScore) || !int.TryParse(Convert.ToString(hs["Examination_SumScore"]), out sumScore))
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Exam_tishi2","")); return;
                }
                // A pass score above the total is refused; equal values such as 100 of 100 are
                // allowed.
                if (passScore > sumScore)
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Exam_tishi3","")); return;
                }
                // "0" is the value of the no-data item from InitReferencePoint. Dropping the key
                // keeps it out of the row and also skips the question type update below, which
                // requires the key.
                if (Examination_ExamType.Value == "0")
                {
                    hs.Remove("Examination_ExamType");
                }
                hs.Remove("ck_isUpdateQuestion");
                hs["Examination_UserID"] = RequestSession.GetSessionUser().UserId;
                hs["Examination_Spell"] = new PinyinHelper().mkPinyinString(hs["Examination_Name"].ToString());
                hs["Examination_LastExamDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:dd");
                // The type's display name and its id are both taken from the selected option of
                // Examination_EpTypeId.
                hs["Examination_TypeName"] = Examination_EpTypeId.Items[Examination_EpTypeId.SelectedIndex].Text;
                hs["Examination_LastUpdateMember"] = RequestSession.GetSessionUser().UserName;
                hs["Examination_ExamTypeId"] = Examination_EpTypeId.Value;

                if (string.IsNullOrEmpty(Examination_EpId))
                {
                    Examination_EpId = CommonHelper.GetGuid;
                }
                // Courseware_CsName stays as a key but is set to null, and DeleteMark is set to 1
                // on every save.
                hs["Courseware_CsName"] = null;
                hs["DeleteMark"] = 1;
                // The key was filled just above, so the name check runs for new and existing
                // papers alike. A name already used by a paper with a different key blocks the
                // save; for a new GUID, that means any existing match does.
                if (!string.IsNullOrEmpty(Examination_EpId))
                {
                   string examname= new ADOTKS_ExaminationPaper().CheckExamNameExists(hs["Examination_Name"].ToString());
                    if (!string.IsNullOrEmpty(examname)&&examname!=Examination_EpId)
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Exam_namecf",""));
                        return;
                    }


                }

                StringBuilder strbuilder = new StringBuilder();
                if (DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExaminationPaper", "Examination_EpId", Examination_EpId, hs))
                {
                    // 考试计划
                    //进行开启和关闭
                    PRINOVIO_LearnToSet tksst = new ADOTKS_LearnToSet().GetByKey("fsdff5577-b7a4-e2cb-e06e-fb49779e25fe");
                    // The learn-set record read by a fixed key acts as a switch. When its
                    // Set_IsOpen is 0, each exam plan linked to the chosen courseware type gets
                    // this paper's id and name appended to its comma-separated lists; for example,
                    // a plan holding ids "a" becomes "a,<paper key>".
                    if (tksst != null)
                    {
                        if (tksst.Set_IsOpen == 0)
                        {
                            IList examplan = new ADOTKS_ExamPlanType().GetAll(" and ExamTypeID='" + (Examination_ExamType.Value ?? "").Replace("'", "''") + "'");
                            if (examplan != null)
                            {
                                ADOTKS_ExamPlan exam = new ADOTKS_ExamPlan();
                                ADOTKS_ExamPlanType plantype = new ADOTKS_ExamPlanType();
                                foreach (PRINOVIO_ExamPlanType item in examplan)
                                {
                                    PRINOVIO_ExamPlan tksexam = new ADOTKS_ExamPlan().GetByKey(item.ExamPlan_Id);
                                    if (tksexam != null)
                                    {
                                        tksexam.ExamPlan_ExamId = tksexam.ExamPlan_ExamId + "," + Examination_EpId;
                                        tksexam.Exam_Plan_ExamName = tksexam.Exam_Plan_ExamName + "," + hs["Examination_Name"];
                                        new ADOTKS_ExamPlan().UpdateAutoAddExam(tksexam);
                                    }
                                }
                            }
                        }
                    }
                    // Moving the paper's questions to the chosen type needs the checkbox ticked
                    // and a type kept in hs. Success clears the cache and shows the update
                    // message, then falls through to a second clear and the plain success message.
                    // Zero updated rows shows success and returns.
                    if (ck_isUpdateQuestion.Checked && hs.ContainsKey("Examination_ExamType"))
                    {
                        ADOTKS_Questions adoqust = new ADOTKS_Questions();
                        if (adoqust.UpdateExamQuestionType(Examination_EpId, Convert.ToString(hs["Examination_ExamType"])) > 0)
                        {
                           cler();
                           ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("Exam_updsucc", ""));
                        }
                        else
                        {
                           cler();
                            ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                            return;
                        }
                    }
                   cler();
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                }
                else ShowMsgHelper.Alert_Wern(LanguageHelper.GetKey("SB", ""));
            }
        }

        //清空缓存
        public void cler()
        {
            //执行完成考试试卷的更新后，清楚对应idd缓存
            RM.Common.DotNetRedis.HashOperator hashopt = new RM.Common.DotNetRedis.HashOperator();
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            // Removes the Redis entry named by the prefix plus the request's ExamKey, so cached
            // questions for that paper are dropped after its update.
            hashopt.Remove("ADOTKS_ExamDetailGetQuestionsByExamId" + Request["ExamKey"]);
        }
       
        /// <summary>
        /// Adds count to the question count of the given courseware type and then of each ancestor,
        /// recursing up through parent ids until a type whose parent is "0" has been updated. For a
        /// child C of root R, C's count grows by count and then R's does too. An id with no
        /// matching type ends the walk.
        /// </summary>
        private void UpdateTypeCount(ADOTKS_CoursewareType adoctype, string examtypeid, int count)
        {
            IList<PRINOVIO_CoursewareType> ctmodel = adoctype.GetByKey(examtypeid);
            if (ctmodel != null && ctmodel.Count > 0)
            {
                if (ctmodel[0].CoursewareType_ParentId != "0")
                {
                    adoctype.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(examtypeid, ctmodel[0].CoursewareType_QuestionsCount + count, "CoursewareType_QuestionsCount");
                    UpdateTypeCount(adoctype, ctmodel[0].CoursewareType_ParentId, count);
                }
                else
                {
                    adoctype.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(examtypeid, ctmodel[0].CoursewareType_QuestionsCount + count, "CoursewareType_QuestionsCount");
                }
            }
        }
    }
}
