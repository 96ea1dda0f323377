/*
 * Creates or edits an exam competition, taking its id from the key request value, and renders a
 * course-type tree into strHtml. Every load fills the state and type dropdowns. Any request that
 * carries form fields runs GetAllForm, which rewrites the competition's user-group rows, counts
 * the people in those groups, collects the chosen papers and saves the record. On the first load
 * with a key, InitData binds the stored row into the controls. It also builds getuserlist, a
 * script string that adds the saved groups and papers back on the client. InitInfo then runs on
 * every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using GARMEREL.Busines;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetBean;
using CalroTra.Models;

namespace GARMEREL.Web.Training.ExamPlan
{
    public class ExamCompet_Form : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;
        protected System.Web.UI.HtmlControls.HtmlInputText ExamCompet_Name;
        protected System.Web.UI.HtmlControls.HtmlInputText Exam_Plan_ExamName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden ExamCompet_ExamId;
        protected System.Web.UI.HtmlControls.HtmlInputText ExamCompet_MaxUserCount;
        protected System.Web.UI.HtmlControls.HtmlInputText ExamCompet_PlanStart;
        protected System.Web.UI.HtmlControls.HtmlInputText ExamCompet_PlanEnd;
        protected System.Web.UI.HtmlControls.HtmlInputText ExamCompet_XueFen;
        protected System.Web.UI.HtmlControls.HtmlInputText SortIndex;
        protected System.Web.UI.HtmlControls.HtmlSelect ExamCompet_State;
        protected System.Web.UI.HtmlControls.HtmlSelect ExamCompet_type;
        protected System.Web.UI.HtmlControls.HtmlTextArea ExamCompet_Description;

        private CalroTra.Dal.ADOTKS_ExamCompetUsers UserDal = new ADOTKS_ExamCompetUsers();
        private CalroTra.Dal.ADOTKS_ExaminationPaper ExamDal = new ADOTKS_ExaminationPaper();
        private OpenUser_Dal openUser = new OpenUser_Dal();
        private ADOTKS_ExamCompet adoEp = new ADOTKS_ExamCompet();
        public StringBuilder strHtml = new StringBuilder();
        /// <summary>
        /// Competition id from the request's key value; when it is empty, the page creates a new
        /// record.
        /// </summary>
        private string _key;
        /// <summary>
        /// Holds JavaScript call text, with every argument passed through JavaScriptStringEncode.
        /// </summary>
        public string getuserlist = "";
        public string prompt = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {

            //初始化考试计划状态
            ExamCompet_State.Items.Add(new ListItem(LanguageHelper.GetKey("enable", ""), "1"));
            // The items are added on every request, before InitData runs, so stored state and type
            // values have matching items to bind to.
            ExamCompet_State.Items.Add(new ListItem(LanguageHelper.GetKey("disable", ""), "0"));

            //初始化考试竞赛类型
            ExamCompet_type.Items.Add(new ListItem(LanguageHelper.GetKey("ExamCompet_zsjs","") , "0"));
            // Type values are "0" and "1"; state values are "1" for enable and "0" for disable.
            ExamCompet_type.Items.Add(new ListItem(LanguageHelper.GetKey("ExamCompet_syjnjs", ""), "1"));
             _key = Request["key"];
            // Whether any form field was posted, not IsPostBack, decides whether to save, and the
            // save runs before InitData and the tree build.
            if (Request.Form.Count > 0)
            {
                GetAllForm();
            }
            if (!IsPostBack)
            {
                // Stored values are loaded only for an existing record and only on the first load,
                // so posted values are not overwritten.
                if (!string.IsNullOrEmpty(_key))
                {
                    InitData();
                }
            }
            // strHtml is a new builder on each request, so the tree is rebuilt every time.
            InitInfo();
        }

        /// <summary>
        /// 树型展开方式
        /// </summary>
        public void InitInfo()
        {
            // Root nodes are rows whose parent id is '0'; each one becomes an li with its encoded
            // name and its id in a hidden span, and its children come from GetTreeNode.
            DataTable dt = new CalroTra.Dal.ADOTKS_CoursewareType().GetAllTable();
            if (DataTableHelper.IsExistRows(dt))
            {
                DataView dataview = new DataView(dt);
                dataview.RowFilter = "CoursewareType_ParentId = '0'";
                foreach (DataRowView drv in dataview)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<div>" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()));
                    strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                     strHtml.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dt));
                    strHtml.Append("</li>");
                }
            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Null", "") + "</span></div>");
                strHtml.Append("</li>");
            }
        }
        /// <summary>
        /// 递归树状结构
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        /// <returns></returns>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder treeNodeCodeHtml = new StringBuilder();
            DataView dataviewNode = new DataView(dtNode);
            // Returns an empty string when a node has no child rows, so leaf items get no empty ul
            // and the recursion stops there. For example, type A (id 1, parent 0) with child B (id
            // 2, parent 1) gives A's li, then a ul containing B's li.
            dataviewNode.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            if (dataviewNode.Count > 0)
            {
                treeNodeCodeHtml.Append("<ul>");
                foreach (DataRowView drvNode in dataviewNode)
                {
                    treeNodeCodeHtml.Append("<li>");
                    treeNodeCodeHtml.Append("<div>" + HttpUtility.HtmlEncode(drvNode["CoursewareType_CtName"].ToString()));
                    treeNodeCodeHtml.Append("<span style='display:none'>" + drvNode["CoursewareType_CtId"].ToString() + "</span></div>");
                    treeNodeCodeHtml.Append(GetTreeNode(drvNode["CoursewareType_CtId"].ToString(), dtNode));
                    treeNodeCodeHtml.Append("</li>");
                }
                treeNodeCodeHtml.Append("</ul>");
            }
            return treeNodeCodeHtml.ToString();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            Hashtable getValue = DataFactory.SqlDataBase().GetHashtableById("PRINOVIO_ExamCompet", "ExamCompet_Id", _key);
            string KEMU = "";
            if (getValue.Count > 0 &&getValue != null)
            {
                // When a row is found, its fields are bound onto the page's controls through
                // ControlBindHelper.
                ControlBindHelper.SetWebControls((System.Web.UI.Control)Page, getValue);
                if (!string.IsNullOrEmpty(getValue["ExamCompet_KEMU"] + ""))
                {
                    KEMU = getValue["ExamCompet_KEMU"] + "";
                }
            }
            // Single quotes in _key are doubled so the key can sit inside a SQL string literal.
            IList list = UserDal.GetAll(" AND ExamCompetUsers_PlanId='" + _key.Replace("'", "''") + "'");
            foreach (PRINOVIO_ExamCompetUsers model in list)
            {
                // Each saved group row becomes a Getusers2Input call with "classId|userClass" and
                // the class name, which is the same shape that GetAllForm splits on save.
                getuserlist += "Getusers2Input('" + HttpUtility.JavaScriptStringEncode(model.ExamCompetUsers_ClassId + "|" + model.ExamCompetUsers_UserClass) + "','" + HttpUtility.JavaScriptStringEncode(model.ExamCompetUsers_ClassName) + "');";
            }
            #region 加载课程
            if (getValue["EXAMCOMPET_EXAMID"] != null)
            {
                // Saved paper ids are comma-separated and are turned into a quoted SQL IN list.
                // For example, "a,b" becomes 'a','b', with any single quotes doubled.
                string[] arr = getValue["EXAMCOMPET_EXAMID"].ToString().Split(',');
                string sIds = "";
                for (int i = 0; i < arr.Length; i++)
                {
                    // Only the last id is written without a trailing comma.
                    if (i + 1 == arr.Length)
                    {
                        sIds += ("'" + arr[i].Replace("'", "''") + "'");
                    }
                    else
                    {
                        sIds += ("'" + arr[i].Replace("'", "''") + "',");
                    }
                }
                IList<PRINOVIO_ExaminationPaper> GetWorkByIds = (IList<PRINOVIO_ExaminationPaper>)new ADOTKS_ExaminationPaper().GetAll(" and Examination_EpId in (" + sIds + ")");
                if (GetWorkByIds != null)
                {
                    foreach (PRINOVIO_ExaminationPaper model2 in GetWorkByIds)
                    {
                        // Each found paper becomes an addNew call with its id, name and Kemu.
                        getuserlist += "addNew('" + HttpUtility.JavaScriptStringEncode(model2.Examination_EpId + "") + "', '" + HttpUtility.JavaScriptStringEncode(model2.Examination_Name + "") + "', '" + HttpUtility.JavaScriptStringEncode(model2.Kemu + "") + "');";
                    }
                    // The cslist element is shown whenever the paper query returns a list, even an
                    // empty one.
                    getuserlist += "$(\"#cslist\").show();";
                }
            }
            #endregion
            prompt = "<i style=\"color: Red;\">" + LanguageHelper.GetKey("ExamCompet_delksjh","") +"</i>";
        }
        /// <summary>
        /// 获取提交表单的值
        /// </summary>
        protected void GetAllForm()
        {
            string Id = "";
            // A new record gets a fresh GUID, and that id is then used for its user-group rows as
            // well as the competition row.
            if (string.IsNullOrEmpty(_key))
            {
                Id = CommonHelper.GetGuid;
            }
            else
            {
                Id = _key;
            }

            // Each entry is "classId|userClass|className", and entries are separated by commas. A
            // request with no users field throws here, because ToString is called on null.
            string ginUser = Request.Form["users"].ToString();//传递以逗号分隔的用户组ID串
            if (!string.IsNullOrEmpty(ginUser))
            {
                #region 计算总的用户数量
                int PersonCount = 0;

                string[] arrayClassIdObj = Request.Form["users"].ToString().Split(',');
                // All existing group rows for this id are deleted first, so the posted set
                // replaces the old one. An entry with fewer than three '|' parts throws on the
                // indexing below.
                UserDal.Delete(Id);
                string[] userGrouparr = new string[arrayClassIdObj.Length];
                for (int i = 0; i < arrayClassIdObj.Length; i++)
                {
                    PRINOVIO_ExamCompetUsers model = new PRINOVIO_ExamCompetUsers();
                    model.ExamCompetUsers_PlanId = Id;
                    model.ExamCompetUsers_Id = CommonHelper.GetGuid;
                    model.ExamCompetUsers_UserClass = arrayClassIdObj[i].Split('|')[1];
                    model.ExamCompetUsers_ClassId = arrayClassIdObj[i].Split('|')[0];
                    model.ExamCompetUsers_ClassName = arrayClassIdObj[i].Split('|')[2];
                    model.ExamCompetUsers_ExamState = 0;
                    model.DeleteMark = 1;
                    UserDal.Add(model);

                    // Class ids are collected as quoted literals for the count queries. For
                    // example, "g1|2|Sales,g2|1|Ops" gives 'g1','g2'.
                    userGrouparr[i] = string.Format("'{0}'", model.ExamCompetUsers_ClassId.Replace("'", "''"));

                }
                string userGroups = string.Join(",", userGrouparr);
                PersonCount = adoEp.GetExamCompetUserCountByUserGroup(userGroups);
                // The person count is the sum of the two group-based counts.
                PersonCount += openUser.GetUserCountByZu(userGroups);
                #endregion

                #region 获取所选的课程
                //所选课程的数量
                string checkboxCousre = "", checkboxCousreName = "";
                int coucount = 0;
                // String.Split returns at least one element, so this block runs for every save.
                // When nothing is selected, RemoveEmptyEntries leaves coucount at 0 and
                // checkboxCousre empty, and the save stops with an error below.
                if ((Request.Form["checkbox_cs"] + "").Split(',').Length > 0)
                {
                    string[] checkboxcsarr = (Request.Form["checkbox_cs"] + "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    coucount = checkboxcsarr.Length;
                    for (int i = 0; i < checkboxcsarr.Length; i++)
                    {
                       
                        string obj = checkboxcsarr[i];
                        // Each checkbox value is "key|paperId". The key names the matching
                        // checkbox_name_ field, and the paper id is what gets stored. For example,
                        // "7|EP1,8|EP2" gives checkboxCousre "EP1,EP2" and the two posted names
                        // joined by a comma.
                        string[] obja = obj.Split('|');
                        string[] arripart = Request.Form["checkbox_name_"+obja[0]].ToString().Split(',');
                        if (i + 1 == checkboxcsarr.Length)
                        {
                            checkboxCousre = checkboxCousre + checkboxcsarr[i].Split('|')[1];
                            checkboxCousreName += Request.Form["checkbox_name_" + obja[0]];
                        }
                        else
                        {
                            checkboxCousre = checkboxCousre + checkboxcsarr[i].Split('|')[1].ToString() + ",";
                            checkboxCousreName = checkboxCousreName + Request.Form["checkbox_name_" + obja[0]] + ",";
                        }
                    }
                    // The group rows have already been deleted and re-added above, so this early
                    // return leaves them changed while the competition row is not saved.
                    if (string.IsNullOrEmpty(checkboxCousre))
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamCompet_sjerror",""));
                        return;
                    }
                }
               
                #endregion

              

                #region 获取直播
                try
                {
                    if (Request.Form["checkbox_live"].ToString().Split(',').Length > 0)
                    {
                    }
                }
                catch
                {
                }
                #endregion
                Hashtable ht = new Hashtable();
                // Starts from the values posted in the page's controls; the lines below override
                // or add the computed fields.
                ht = ControlBindHelper.GetWebControls((System.Web.UI.Control)Page);
                string ExamCompet_PlanEndStr = "";
                if (string.IsNullOrEmpty(_key))
                {
                    // The id is set only for a new record; on edit, _key identifies the row to
                    // update.
                    ht["ExamCompet_Id"] = Id;
                }
                // Empty date inputs are stored as DBNull rather than as an empty string.
                if (string.IsNullOrEmpty(ExamCompet_PlanStart.Value))
                    ht["ExamCompet_PlanStart"] = DBNull.Value;

                if (string.IsNullOrEmpty(ExamCompet_PlanEnd.Value))
                {
                    ht["ExamCompet_PlanEnd"] = DBNull.Value;
                    ExamCompet_PlanEndStr = DateTime.Now.ToString();
                }
                else
                {
                    ExamCompet_PlanEndStr=ht["ExamCompet_PlanEnd"].ToString();
                }
                // For example, groups totalling 30 people with 3 selected papers give a sum of 90.
                ht["ExamCompet_SumUserCount"] = PersonCount*coucount;//计算总人数=课程数*人数
                // The finished count and the plan date are reset on every save, including edits.
                ht["ExamCompet_EndUserCount"] = 0;
                ht["ExamCompet_ExamId"] = checkboxCousre;
                ht["ExamCompet_PlanDate"] = DateTime.Now;
                ht["ExamCompet_State"] = ExamCompet_State.Value;
                ht["ExamCompet_UserId"] = RequestSession.GetSessionUser().UserId.ToString();
                ht["ExamCompet_Username"] = RequestSession.GetSessionUser().UserName.ToString();
                ht["DeleteMark"] = 1;
                ht["Exam_Plan_ExamName"] = checkboxCousreName;
                // Saved against the PRINOVIO_ExamCompet table, with _key passed as the existing
                // id; _key is empty for a new record.
                bool istrue = DataFactory.SqlDataBase().Submit_AddOrEdit("PRINOVIO_ExamCompet", "ExamCompet_Id", _key, ht);
                if (istrue)
                {
                    ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", ""));
                }
                else
                {
                    ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", ""));
                }
            }
            else
            {
                // Reached when the users field is empty, so the competition cannot be saved
                // without at least one user group.
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Plan_yonghuNum", ""));
            }
        }
    }
}
