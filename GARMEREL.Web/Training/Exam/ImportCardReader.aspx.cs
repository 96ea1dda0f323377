/*
 * Imports answer-sheet results for one exam from an uploaded Excel workbook, grades every student
 * row and saves one result record per student. On first load the plan list is filled, and picking
 * a plan fills the exam list that Save_Click reads. Save_Click saves the file and reads Sheet1
 * into dt. It then calls ContinuedExam, which, through GetQuesionHtml, fills questlist with the
 * exam's answerable questions in order. Only after that does it grade each row's columns t1..tn by
 * position, write a per-attempt XML file, update per-question and knowledge-tree counters, and add
 * a row to ResultTable, which is bulk-inserted once at the end.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetUI;
using RM.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ImportCardReader : System.Web.UI.Page
    {

        /// <summary>
        /// Data-access helpers and models are page fields, so they live for one request only,
        /// because ASP.NET builds a new page instance per request.
        /// </summary>
        ADOTKS_ExamDetail adoDetail = new ADOTKS_ExamDetail();
        ADOTKS_Questions adoQues = new ADOTKS_Questions();
        ADOTKS_Result adoResult = new ADOTKS_Result();
        PRINOVIO_Result modelResult = new PRINOVIO_Result();
        ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        ADOTKS_ExamPlan adoExamPlan = new ADOTKS_ExamPlan();
        PRINOVIO_ExaminationPaper ExamM = new PRINOVIO_ExaminationPaper();
        ADOBase_UserInfo adouser = new ADOBase_UserInfo();
        Base_UserInfo admuser = new Base_UserInfo();
        /// <summary>
        /// Rows of the uploaded sheet; each row is one student's answers, with the exam number in
        /// column 考号 and answers in columns t1, t2 and so on.
        /// </summary>
        DataTable dt = new DataTable();
        /// <summary>
        /// Filled by GetQuesionHtml during ContinuedExam; position i is graded against sheet column
        /// "t"+(i+1), so its order decides which column belongs to which question.
        /// </summary>
        List<CalroTra.Models.PRINOVIO_Questions> questlist = new List<CalroTra.Models.PRINOVIO_Questions>();
        /// <summary>
        /// Receives one row per graded student; its columns are created in Save_Click and the whole
        /// table is bulk-inserted after the row loop.
        /// </summary>
        DataTable ResultTable = new DataTable();
        IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        ADOTKS_CoursewareType adoctype = new ADOTKS_CoursewareType();
        /// <summary>
        /// Writes import progress and failures under the log name importScore.
        /// </summary>
        LogHelper Logger = new LogHelper("importScore");
        CalroTra.Dal.Templates temp = new CalroTra.Dal.Templates();
        /// <summary>
        /// Read only by GetQuesionHtml to build child question numbers; no shown code changes it
        /// from 1.
        /// </summary>
        int indexStr = 1;
        /// <summary>
        /// 试题集合
        /// </summary>
        private string[] ExamQuAn;

        /// <summary>
        /// 试题ID
        /// </summary>
        private string[] QuID;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET, so postbacks keep the chosen plan and the exam list
            // built by the plan change handler.
            if (!IsPostBack)
            {
                BaseDate();//基础数据
            }
        }
        #region 1.基础数据
        /// <summary>
        /// 基础数据
        /// </summary>
        private void BaseDate()
        {
            // Any exception is caught and ignored, leaving the drop-down with whatever items were
            // added before it.
            try
            {
                Plan_Name.Items.Clear();
                // Placeholder item with value "0", which the plan change handler treats as no
                // selection.
                Plan_Name.Items.Add(new ListItem(LanguageHelper.GetKey("DataList_ExamPlan", "PaperManager.aspx"), "0"));
                List<PRINOVIO_ExamPlan> ExamPlanList = this.adoExamPlan.GetAll();
                if (ExamPlanList != null)
                {
                    foreach (var item in ExamPlanList)
                    {
                        // Text is the plan name and value is the plan id; both are trimmed.
                        Plan_Name.Items.Add(new ListItem(item.ExamPlan_Name.Trim(), item.ExamPlan_Id.Trim()));
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 2.考试计划更改事件
        /// <summary>
        /// 计划更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlselplan_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder value "0" is skipped; the exam list is cleared only when a real plan
            // is chosen, so switching back to the placeholder leaves the previous exams listed.
            if (!string.IsNullOrEmpty(Plan_Name.Text) && Plan_Name.SelectedValue != "0")
            {
                Exam_Name.Items.Clear();
                string strwhere = Plan_Name.SelectedValue;
                // Gets the papers of the selected plan; each item's Examination_EpId becomes the
                // option value that Save_Click reads through Exam_Name.Value.
                IList ExamPlanList = this.adoExam.GetExamPlan(strwhere);
                if (ExamPlanList != null)
                {
                    foreach (PRINOVIO_ExaminationPaper item in ExamPlanList)
                    {
                        Exam_Name.Items.Add(new ListItem(item.Examination_Name.Trim(), item.Examination_EpId.Trim()));
                    }
                }

            }

        }
        #endregion
        /// <summary>
        /// 修改时统计数据
        /// </summary>
        public void UpdateInitInfo(bool flag, string pid)
        {
            // Adds one answered question's outcome to the counters of knowledge-tree node pid and,
            // through UpdateGetTreeNode2, to each ancestor. The whole type table is loaded once
            // and filtered here; the stored counts are read, raised and written back with
            // UpdateNum.
            DataTable dtNode = new DataTable();
            dtNode = adoctype.GetAllTable();
            if (DataTableHelper.IsExistRows(dtNode))
            {
                DataView dvNode = new DataView(dtNode);
                // Keeps only the row whose id equals pid; if none matches, no counters change.
                dvNode.RowFilter = "CoursewareType_CtId = '" + pid + "'";
                int c_yes = 0;
                int c_wrong = 0;
                int c_count = 0;
                string c_Id = "";
                string Parentid = "";
                foreach (DataRowView item in dvNode)
                {
                    // A DBNull value turns into an empty string, so missing counters count as 0.
                    // For example Yes=3, Wrong=1, Count=4 with flag true are written back as 4, 1,
                    // 5.
                    c_yes = string.IsNullOrEmpty(item["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Yes"]);
                    c_wrong = string.IsNullOrEmpty(item["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Wrong"]);
                    c_count = string.IsNullOrEmpty(item["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Count"]);
                    c_Id = item["CoursewareType_CtId"].ToString();

                    Parentid = item["CoursewareType_ParentId"].ToString();
                    if (flag)
                    {
                        c_yes++;
                    }
                    else
                    {
                        c_wrong++;
                    }
                    c_count++;
                    // The ancestors are updated before this node is written. The ref counters are
                    // only passed on and never assigned further down, so the values written for
                    // pid are this node's own.
                    UpdateGetTreeNode2(flag, pid, Parentid, dtNode, ref c_yes, ref c_wrong, ref c_count);//一级以上
                    adoctype.UpdateNum(c_yes, c_wrong, c_count, c_Id);
                }

            }




        }

        /// <summary>
        /// Walks up the tree from parentID. Each matching node is incremented and written from the
        /// values in the dtNode snapshot, and the walk then recurses with that node's parent id. It
        /// stops when no row has the given id, so it relies on the parent chain ending instead of
        /// looping.
        /// </summary>
        public void UpdateGetTreeNode2(bool flag, string pid, string parentID, DataTable dtNode, ref int c_yes, ref int c_wrong, ref int c_count)
        {
            // Its own DAL instance; UpdateNum writes the counters by type id.
            CalroTra.Dal.ADOTKS_CoursewareType coursewareType = new CalroTra.Dal.ADOTKS_CoursewareType();
            DataView dvNode = new DataView(dtNode);
            dvNode.RowFilter = "CoursewareType_CtId = '" + parentID + "'";
            if (dvNode.Count > 0)
            {
                int c_yes2 = 0;
                int c_wrong2 = 0;
                int c_count2 = 0;
                string c_Id2 = "";
                string Parentid2 = "";
                foreach (DataRowView item in dvNode)
                {
                    c_yes2 = string.IsNullOrEmpty(item["CoursewareType_Yes"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Yes"]);
                    c_wrong2 = string.IsNullOrEmpty(item["CoursewareType_Wrong"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Wrong"]);
                    c_count2 = string.IsNullOrEmpty(item["CoursewareType_Count"].ToString()) ? 0 : Convert.ToInt32(item["CoursewareType_Count"]);
                    c_Id2 = item["CoursewareType_CtId"].ToString();

                    Parentid2 = item["CoursewareType_ParentId"].ToString();

                    if (flag)    //正确
                    {
                        c_yes2++;
                    }
                    else
                    {
                        c_wrong2++;
                    }
                    c_count2++;
                    coursewareType.UpdateNum(c_yes2, c_wrong2, c_count2, c_Id2);
                    UpdateGetTreeNode2(flag, pid, Parentid2, dtNode, ref c_yes, ref c_wrong, ref c_count);

                }

            }
        }
        #region 考试成绩导入
        /// <summary>
        /// Handles the save button: validates and stores the file, loads the exam's questions,
        /// grades each sheet row and bulk-inserts the results.
        /// </summary>
        protected void Save_Click(object sender, EventArgs e)
        {
            try
            {

                #region MyRegion


                // Comes from the file input; a null value skips the whole import without a
                // message.
                var PostedFile = file.PostedFile;
                if (PostedFile != null)
                {
                    string fileName;

                    fileName = PostedFile.FileName;

                    // Some browsers send the full client path, so the text after the last
                    // backslash, then after the last slash, is kept. For example "C:\\x\\a.xlsx"
                    // becomes "a.xlsx".
                    if (fileName.Contains("\\"))
                    {
                        fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                    }
                    fileName = fileName.Substring(fileName.LastIndexOf("/") + 1);
                    string fileExt = System.IO.Path.GetExtension(fileName).ToLowerInvariant();
                    // Only .xls and .xlsx are accepted; ToLowerInvariant makes ".XLSX" pass too.
                    if (fileExt != ".xls" && fileExt != ".xlsx")
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                        return;
                    }
                    // The file is stored under the client's file name in /Resources/CardReader/
                    // before it is read.
                    string Path = HttpContext.Current.Server.MapPath("/Resources/CardReader/");
                    Path += fileName;
                    PostedFile.SaveAs(Path);
                    dt = ExcelToDS(Path);
                    #region 创建考试成绩记录表列
                    // TableName and these column names are what the bulk import at the end
                    // receives; every column is typed as string, so numbers set later are stored
                    // as text.
                    ResultTable.TableName = "PRINOVIO_Result";
                    ResultTable.Columns.Add("Result_Id", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_ExamId", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_Accuracy", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_WrongQuestion", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_RightQuestion", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_NotQuestion", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_SumScore", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_IsThrough", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_CreateDate", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_ResultToMember", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_FilePath", Type.GetType("System.String"));
                    ResultTable.Columns.Add("DeleteMark", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_ToUserName", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_State", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_IsCorrect", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_ExamPlanId", Type.GetType("System.String"));
                    ResultTable.Columns.Add("Result_AnswerTime", Type.GetType("System.String"));
                    #endregion 创建考试成绩记录表列

                    #region 查询考试信息
                    // With no exam chosen the method returns without a message, after the file has
                    // already been saved.
                    if (string.IsNullOrEmpty(Exam_Name.Value))
                    {
                        return;
                    }
                    // The paper must exist; ContinuedExam then fills questlist, and this has to
                    // happen before the row loop because grading indexes questlist by position.
                    ExamM = adoExam.GetByKey(Exam_Name.Value);
                    if (ExamM != null)
                    {
                        ContinuedExam(Exam_Name.Value, ExamM);
                    }
                    else
                    {
                        return;
                    }
                    #endregion 查询考试信息


                    #region 试卷数据  循环
                    // Each sheet row is one student; a row that is skipped produces no result row.
                    foreach (DataRow item in dt.Rows)
                    {

                        // Per-row lists of question numbers: sb holds wrong, sb_N right and sb1
                        // unanswered, with num and sumFen counting correct answers and score.
                        StringBuilder sb = new StringBuilder();
                        StringBuilder sb_Y = new StringBuilder();
                        StringBuilder sb_N = new StringBuilder();
                        int num = 0;  //正确数量
                        float sumFen = 0;
                        StringBuilder sb1 = new StringBuilder();
                        // The paper is read again for each row, with the same key as ExamM.
                        PRINOVIO_ExaminationPaper examPaper = new ADOTKS_ExaminationPaper().GetByKey(Exam_Name.Value.Trim());
                        #region 获得用户信息

                        // If the sheet has no 考号 column the import stops on the first row, so no
                        // result row is saved.
                        if (dt.Columns.Contains("考号"))
                        {
                            try
                            {
                                //查询学员
                                var stus = adouser.GetAll(" AND User_Code = '" + item["考号"].ToString().Replace(" ", "").Trim().Replace("'", "''") + "'");
                                if (stus != null && stus.Count > 0)
                                {
                                    // The first matching user is taken. admuser keeps the last
                                    // found student, so each row either overwrites it or is
                                    // skipped.
                                    admuser = (Base_UserInfo)stus[0];
                                }
                                else
                                {
                                    //不存在学员化， 记录日志  ，轮询到下一个学员
                                    Logger.WriteLog("不存在学员:" + item["考号"]);
                                    // An unknown exam number is logged and the row is skipped; the
                                    // rest of the import goes on.
                                    continue;
                                }
                            }
                            catch (Exception es)
                            {
                                //不存在学员化， 记录日志
                                Logger.WriteLog("不存在学员:" + es.ToString());
                                // On a lookup exception an error alert is queued, yet the loop
                                // still continues with the next row.
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                                continue;
                            }
                        }
                        else
                        {
                            Logger.WriteLog("EXCEL考号不存在");
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                            return;
                        }
                        #endregion
                        #region xml--  1 ≥ Result_ExamId 里面插入分数数据

                        //xml添加数据
                        Hashtable value = new Hashtable();
                        // Initial values handed to XMLHelper.CreateExamlXml for this student's
                        // attempt file: owner, timing, paper id and question count.
                        value.Add("owner", admuser.User_ID);//被考试人员ID
                        value.Add("createDate", DateTime.Now.ToString());//考题生成日期
                        value.Add("startDate", DateTime.Now);//开始日期
                        value.Add("endDate", "");//结束日期
                        value.Add("overplusDate", examPaper.Examination_QuestionDate);//剩余时间
                        value.Add("examKey", examPaper.Examination_EpId);//考试ID
                        value.Add("sumCount", examPaper.Examination_QuestionCount);//总数量
                        #endregion
                        #region 保存XML文件  2

                        string FileN, Path2;

                        // One GUID per row serves as both the XML file name and Result_Id, which
                        // links the result record to its file.
                        FileN = CommonHelper.GetGuid;
                        Path2 = Server.MapPath("~/Resources/ExamXml");
                        // The folder is created once if it is missing; if that fails the import
                        // stops and no result row is saved.
                        if (!DirFileHelper.IsExistDirectory(Path2))
                        {
                            try
                            {
                                DirFileHelper.CreateDir("/Resources/ExamXml");// 先建立文件目录
                            }
                            catch (Exception es)
                            {
                                Logger.WriteLog("ExamXml失败:" + es.ToString());
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("examnottong", "ImportCardReader.aspx.cs"));
                                return;
                            }
                        }
                        #endregion
                        //«判断是创建xml文件  3

                        string path = Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", FileN));
                        // If the attempt file cannot be created, the import stops at the else
                        // branch below without saving any result row.
                        if (XMLHelper.CreateExamlXml(path, "Exam", value))
                        {
                            if (questlist != null)
                            {
                                //循环考试题目，判题，分数；
                                for (int i = 0; i < questlist.Count; i++)
                                {
                                    // Snapshot of the score before this question. Below, the
                                    // question counts as right only if the score went up, so a
                                    // right answer worth 0 points is recorded as wrong in the
                                    // statistics.
                                    float s = sumFen;
                                    #region 1 该科目类型  获得正确解题思路
                                    CalroTra.Models.PRINOVIO_Questions model = questlist[i];
                                    string str = model.Questions_QtId;
                                    // For this type id, an answer key of 错 expects the cell "N"
                                    // and any other key expects "Y". For example key 对 and cell "
                                    // Y " give "Y", which is right.
                                    if (str.Contains("50367a53-a774-40fa-8cfa-d21e9ca43b9e"))//判断题
                                    {
                                        if (model.Questions_Answer == "错")
                                        {
                                            if (item["t" + (i + 1)].ToString().Replace(" ", "").Trim() == "N")
                                            {
                                                sb_N.AppendFormat("{0}、", i + 1);
                                                num++;
                                                sumFen += model.Questions_DefaultScore;
                                            }
                                            else
                                            {
                                                sb.AppendFormat("{0}、", i + 1);
                                            }
                                        }
                                        else
                                        {
                                            if (item["t" + (i + 1)].ToString().Replace(" ", "").Trim() == "Y")
                                            {
                                                sb_N.AppendFormat("{0}、", i + 1);
                                                num++;
                                                sumFen += model.Questions_DefaultScore;
                                            }
                                            else
                                            {
                                                sb.AppendFormat("{0}、", i + 1);
                                            }
                                        }
                                    }
                                    else if (str.Contains("ae393b43-9163-4c1a-8ae7-33c8c3b12")) // 多选题
                                    {
                                        //1，判断题目是不是多选题， 接、隔开
                                        if (model.Questions_Answer.Contains('、'))
                                        {
                                            string[] einitid1 = model.Questions_Answer.Split('、');
                                            string[] einitid2 = item["t" + (i + 1)].ToString().Replace(" ", "").Trim().Split('、');
                                            bool trulfalge = einitid1.Length == einitid2.Length;
                                            //循环判断是不是正确 ，的答案
                                            for (int ieintid = 0; trulfalge && ieintid < einitid1.Count(); ieintid++)
                                            {
                                                if (einitid1[ieintid].Trim() != einitid2[ieintid].Trim())
                                                {
                                                    trulfalge = false;
                                                    break;
                                                }

                                            }

                                            if (trulfalge)
                                            {
                                                sb_N.AppendFormat("{0}、", i + 1);
                                                num++;
                                                sumFen += model.Questions_DefaultScore;
                                            }
                                            else
                                            {
                                                sb.AppendFormat("{0}、", i + 1);
                                            }
                                        }
                                        else
                                        {
                                            // Only this single-answer path records unanswered
                                            // questions: a cell of "-" or blank goes to sb1 and
                                            // neither to the right nor to the wrong list.
                                            if (item["t" + (i + 1)].ToString().Replace(" ", "").Trim() == "-" || string.IsNullOrEmpty(item["t" + (i + 1)].ToString().Replace(" ", "").Trim()))
                                            {
                                                sb1.AppendFormat("{0}、", i + 1);
                                            }
                                            else if (item["t" + (i + 1)].ToString().Replace(" ", "").Trim() == model.Questions_Answer.Trim())
                                            {
                                                sb_N.AppendFormat("{0}、", i + 1);
                                                num++;
                                                sumFen += model.Questions_DefaultScore;
                                            }
                                            else
                                            {
                                                sb.AppendFormat("{0}、", i + 1);
                                            }
                                        }
                                    }
                                    else
                                    {

                                        // Any other type needs an exact text match between the
                                        // cell with all spaces removed and the trimmed key; a
                                        // blank cell is counted as wrong here.
                                        if (item["t" + (i + 1)].ToString().Replace(" ", "").Trim() == model.Questions_Answer.Trim())
                                        {
                                            sb_N.AppendFormat("{0}、", i + 1);
                                            num++;
                                            sumFen += model.Questions_DefaultScore;
                                        }
                                        else
                                        {
                                            sb.AppendFormat("{0}、", i + 1);
                                        }
                                    }
                                    #endregion


                                    #region 往  /Exam/Quesion[@queKey='{0}'] 这个节点插入节点  4
                                    // Records the student's cell value for this question in the
                                    // attempt file under queKey. A negative result ends the whole
                                    // import without saving results, while counter updates already
                                    // written earlier stay.
                                    Hashtable quesNode = new Hashtable();
                                    quesNode.Add("queKey", model.Questions_Id.Trim());
                                    quesNode.Add("answerData", DateTime.Now.ToString());
                                    //更改xml 节点，
                                    int result = XMLHelper.SetXmlNode(Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", FileN)),
                                                                      "Quesion",
                                                                      quesNode,
                                                                      item["t" + (i + 1)].ToString().Replace(" ", "").Trim(),
                                                                      string.Format("/Exam/Quesion[@queKey='{0}']", model.Questions_Id.Trim()),
                                                                      "/Exam/Quesion[@answerData!='']");
                                    if (result < 0)
                                    {
                                        //插入到XML里面有错误是
                                        return;
                                    }
                                    #region  获解题线路图
                                    if (s == sumFen)
                                    {
                                        // Per-question right/wrong counter, knowledge-tree
                                        // counters and the per-user error record are written right
                                        // away for each question, independent of the final bulk
                                        // insert.
                                        adoQues.UpdateNum(false, model.Questions_Id.Trim());
                                        UpdateInitInfo(false, model.Questions_ReferencePoint);

                                        bool addWrong = new ADOTKS_QuestionsErr().AddUpdateCount(model.Questions_Id.Trim(), admuser.User_ID, false, model.Questions_ReferencePoint);
                                    }
                                    else
                                    {
                                        adoQues.UpdateNum(true, model.Questions_Id.Trim());
                                        UpdateInitInfo(true, model.Questions_ReferencePoint);
                                        bool addWrong = new ADOTKS_QuestionsErr().AddUpdateCount(model.Questions_Id.Trim(), admuser.User_ID, true, model.Questions_ReferencePoint);
                                    }

                                    #endregion
                                    #endregion

                                }

                                #region 往 /Exam/Result[@type="Man"]   的table插入数据，多

                                // Drops the trailing 、 from each number list. For example "3、7、"
                                // becomes "3、7" and "3、" becomes "3".
                                if (sb.Length > 1 && sb.ToString().LastIndexOf('、') == sb.Length - 1) sb.Remove(sb.Length - 1, 1);
                                if (sb1.Length > 1 && sb1.ToString().LastIndexOf('、') == sb1.Length - 1) sb1.Remove(sb1.Length - 1, 1);
                                if (sb_N.Length > 1 && sb_N.ToString().LastIndexOf('、') == sb_N.Length - 1) sb_N.Remove(sb_N.Length - 1, 1);

                                #region 插入成功之后添加到 ：PRINOVIO_Result 中
                                DataRow dtRult = ResultTable.NewRow();
                                dtRult["Result_Id"] = FileN;  //考试记录ID
                                dtRult["Result_ExamId"] = examPaper.Examination_EpId;//考试ID
                                // Percentage of correct answers rounded to 2 decimals, divided by
                                // the paper's declared question count rather than questlist.Count.
                                // For example 18 of 20 gives 90.
                                dtRult["Result_Accuracy"] = Math.Round((float)((float)num / (float)examPaper.Examination_QuestionCount) * 100, 2); //正确率
                                dtRult["Result_WrongQuestion"] = sb.ToString();//错误试题号
                                dtRult["Result_RightQuestion"] = sb_N.ToString();//正确试题号
                                dtRult["Result_NotQuestion"] = sb1.ToString();//未答试题号
                                // Passing means total score at least the pass score. For example
                                // 60 against 60 gives "1".
                                dtRult["Result_IsThrough"] = sumFen >= examPaper.Examination_PassScore ? "1" : "0";     //是否通过
                                dtRult["Result_SumScore"] = sumFen.ToString();//总分数
                                dtRult["Result_CreateDate"] = examPaper.Examination_CreateDate;//考试日期
                                dtRult["Result_ResultToMember"] = admuser.User_ID;//被考人ID
                                dtRult["Result_FilePath"] = FileN.Trim() + ".xml";  //xml文件名称
                                dtRult["DeleteMark"] = 1;//删除状态
                                dtRult["Result_ToUserName"] = admuser.User_Name;
                                dtRult["Result_State"] = 0;
                                dtRult["Result_IsCorrect"] = 0;
                                // The plan id comes from the plan drop-down as selected when the
                                // form is submitted.
                                dtRult["Result_ExamPlanId"] = this.Plan_Name.SelectedValue.Trim();//-----------  考试计划ID
                                dtRult["Result_AnswerTime"] = System.DateTime.Now.ToString();
                                ResultTable.Rows.Add(dtRult);
                                #endregion
                                #endregion
                            }
                            else
                            {
                                Logger.WriteLog("SB1");
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                            }
                        }
                        else
                        {
                            Logger.WriteLog("SB2");
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                            return;

                        }

                        #endregion


                    }
                    #region 循环试卷结束之后 批量添加，相关数据
                    // A single bulk insert of every collected row; any earlier return means this
                    // is never reached and nothing is inserted.
                    bool addError = idb.SqlBulkCopyImport(ResultTable);
                    if (addError)
                    {
                        Logger.WriteLog("CG");
                        // Cached entries under this key are cleared only after a successful
                        // insert, although the counters were already written per question either
                        // way.
                        SystemCacheHelper.RemoveAllCache("ADOTKS_CoursewareType.GetAll");
                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG", "ImportCardReader.aspx.cs"));
                    }
                    else
                    {
                        Logger.WriteLog("SB3");
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
                    }
                    #endregion
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Any exception is logged and shown as a failure; if it happens before the bulk
                // insert, no result row is saved, but counters already written stay.
                string s = ex.ToString();
                Logger.WriteLog("系统异常：" + s);
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB", "ImportCardReader.aspx.cs"));
            }
        }

        #region 3.继续考试查询考试试题集
        /// <summary>
        /// 继续考试
        /// </summary>
        /// <param name="resultObj">试卷ID</param>
        /// <param name="exam">试卷</param>
        private void ContinuedExam(string resultObj, PRINOVIO_ExaminationPaper exam)
        {
            //如果不随机抽题
            if (exam.Examination_IsRandom != 1)
            {
                //试题
                DataTable dtEinit = new DataTable();
                // For a fixed paper, the question-type table is fetched once and then served from
                // the system cache under a key that contains the paper id.
                if (SystemCacheHelper.GetCache("adoQues.GetQuestionType2(" + resultObj + ")") == null)
                {
                    dtEinit = adoQues.GetQuestionType2(resultObj);
                    SystemCacheHelper.Insert("adoQues.GetQuestionType2(" + resultObj + ")", dtEinit);
                }
                else
                {
                    dtEinit = (DataTable)SystemCacheHelper.GetCache("adoQues.GetQuestionType2(" + resultObj + ")");
                }
                IList<PRINOVIO_Questions> EinitList = null;
                // This key is built from Exam_Name.Value rather than resultObj; Save_Click passes
                // the same value as both.
                if (SystemCacheHelper.GetCache("ADOTKS_Questions.GetByKey3(" + Exam_Name.Value.Trim()) == null)
                {
                    EinitList = adoQues.GetByKey3(Exam_Name.Value.Trim());
                    SystemCacheHelper.Insert("ADOTKS_Questions.GetByKey3(" + Exam_Name.Value.Trim(), EinitList);
                }
                else
                {
                    EinitList = (IList<PRINOVIO_Questions>)SystemCacheHelper.GetCache("ADOTKS_Questions.GetByKey3(" + Exam_Name.Value.Trim());
                }

                #region exam.Examination_EpId
                if (EinitList != null && EinitList.Count > 0)
                {
                    // Top-level questions have FID "0" or empty. They are numbered from 1 in list
                    // order, and GetQuesionHtml expands them into questlist, which fixes the
                    // t1..tn column order.
                    var father = EinitList.Where(p => p.Questions_FID == "0" || p.Questions_FID == "").ToList();
                    Hashtable ht = new Hashtable();
                    //i 下标 从0开始
                    for (int j = 0; j < father.Count; j++)
                    {
                        GetQuesionHtml(father[j], (j + 1).ToString(), EinitList, null); //题号从1开始
                    }
                }
                #endregion exam.Examination_EpId.Trim()
            }
            #region  随机抽题

            #region 3.2.2按知识树 随机出题
            else if (exam.Examination_IsRandom == 1)
            {
                // Random papers draw questions per ExamRandom rule on every call, so the order of
                // questlist depends on this draw.
                IList ExamRandoms = ADOTKS_ExamRandom.GetListByExam(exam.Examination_EpId);
                List<PRINOVIO_Questions> EinitList = new List<PRINOVIO_Questions>();

                int AllLosCount = 0;
                foreach (PRINOVIO_ExamRandom item in ExamRandoms)
                {
                    //如果有缺失的 加到总缺失里面
                    if (item.ExamRandom_Proportion % item.ExamRandom_QueCount != 0)
                        AllLosCount += item.ExamRandom_Proportion % item.ExamRandom_QueCount;

                    int QueCount = item.ExamRandom_Proportion / item.ExamRandom_QueCount;/*当前难度比例*/
                    //知识点条件,难度条件：
                    string where = "";
                    where = " and questions_referencepoint='" + item.ExamRandom_TypeId + "'";
                    // Level 4 drops the difficulty filter; every branch keeps only top-level
                    // questions.
                    if (item.ExamRandom_Lv != 4)
                    {
                        where += "and (Questions_FID=''or Questions_FID='0') and Questions_Level=" + item.ExamRandom_Lv;
                    }
                    else
                    {
                        where += "and (Questions_FID=''or Questions_FID='0') ";
                    }
                    //题型条件，
                    bool otherQuestionType = false;
                    // Each case adds a fixed type-id filter; cases 7, 8 and unknown values set
                    // otherQuestionType, which is passed on to suijishiti.Createsjst.
                    switch (item.ExamRandom_QtId)
                    {
                        case 1://单选
                            where += " and Questions_QtId='" + "ae393b43-9163-4c1a-8ae7-33c8c3b19271" + "' ";
                            break;
                        case 2://多选
                            where += " and Questions_QtId='" + "9fa3b2b4-c5e5-400a-99a4-2033c00ac776" + "'";
                            break;
                        case 3://填空
                            where += " and Questions_QtId='" + "33404960-f317-4fdc-8d4b-ede53436afe3" + "'";
                            break;
                        case 4://判断
                            where += " and Questions_QtId='" + "50367a53-a774-40fa-8cfa-d21e9ca43b9e" + "'";
                            break;
                        case 5://简答
                            where += " and Questions_QtId='" + "bb393b43-9162-5e6b-8ae7-33c8z3b19221" + "'";
                            break;
                        case 6://不定项
                            where += " and Questions_QtId='" + "ae393b43-9163-4c1a-8ae7-33c8c3b12" + "'";
                            break;
                        case 7://终合题
                            where += " and Questions_QtId='" + "bb393b43-9162-5e6b-8ae7-33c8z12" + "' ";
                            otherQuestionType = true;
                            break;
                        case 8://04空间题型
                            where += " and Questions_QtId='" + "czp67a53-a774-40fa-8cfa-d21e9ca43czp" + "' ";
                            otherQuestionType = true;

                            break;
                        case 9://演示题型
                            where += " and Questions_QtId='" + "67aczp53-a774-40fa-8cfa-d21e9cczpa43" + "' ";
                            break;
                        default:
                            otherQuestionType = true;
                            break;
                    }

                    // Draws candidate questions for this rule's knowledge point, with the counts
                    // and the filter built above.
                    IList<PRINOVIO_Questions> effective = ADOTKS_Questions.GetQuestionsByRandom(item.ExamRandom_TypeId, item.ExamRandom_QueCount, QueCount, where);

                    // An empty draw queues a warning and returns before any question reaches
                    // questlist. Save_Click still goes on, so each row then scores 0 and still
                    // gets a result row.
                    if (effective == null || effective.Count < 1)
                    {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "error", "showWarningMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq", "ImportCardReader.aspx.cs") + "');", true);
                        return;
                    }
                    //将试题放到题库
                    EinitList.AddRange(suijishiti.Createsjst(otherQuestionType, effective, QueCount, AllLosCount));
                }


                int j = 0;
                // Here a null FID also marks a top-level question.
                var father = EinitList.Where(p => p.Questions_FID == "0" || p.Questions_FID == "" || p.Questions_FID == null).ToList();
                foreach (var item in father)
                {
                    j++;
                    GetQuesionHtml(item, j.ToString(), EinitList, null);
                }
            }
            #endregion//

            #endregion
        }

        #endregion
        #region 4.输出试题HTML
        /// <summary>
        /// 输出试题Html
        /// </summary>
        /// <param name="item">当前试题</param>
        /// <param name="index">当前下标</param>
        /// <param name="list">试题数据源（用于查询试题的子题目）</param>
        /// <param name="zhonghe">试题类别标识</param>
        private void GetQuesionHtml(PRINOVIO_Questions item, string index, IList<PRINOVIO_Questions> list, string zhonghe)
        {

            // Never set to true in the shown code, so children always take the "zhonghe" numbering
            // branch.
            bool print = false;  //是否标识为中合型


            StringBuilder htmlstr = new StringBuilder();

            // A null question adds nothing.
            if (item == null) return;

            string[] letter = new string[10] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            string[] num = new string[10] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            #region 试题实际分数
            /*获得试题实际分数*/
            var sc = item.ExamDetail_Fen;
            // A per-paper score of 0 falls back to the question's default score.
            if (item.ExamDetail_Fen == 0)
            {
                sc = Convert.ToInt32(item.Questions_DefaultScore);
            }
            #endregion 试题实际分数
            string reply = string.IsNullOrEmpty(item.Reply) ? "" : item.Reply;
            // The two type ids checked here mark container questions, which are not added
            // themselves. Their direct children, with FID equal to this id, are visited in list
            // order, so questlist receives only answerable questions.
            if ((item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12") || (item.PRINOVIO_QuestionTypes.QuestionTypes_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp"))
            {
                if (list != null)
                {
                    int count = 1;//下级题目编号从1开始
                    //综合型题目，逐个处理其下级试题
                    foreach (PRINOVIO_Questions q1 in list.Where(p => (item.Questions_Id) == p.Questions_FID).ToList())
                    {
                        // Skips a question that lists itself as its own parent, which would
                        // otherwise recurse without end.
                        if (item.Questions_Id == q1.Questions_Id) continue;
                        var q5 = list.Where(p => (item.Questions_Id) == p.Questions_FID).ToList();
                        if (print)
                            GetQuesionHtml(q1, indexStr.ToString(), list.Where(p => (item.Questions_Id) == p.Questions_FID).ToList(), "A3");
                        else
                            GetQuesionHtml(q1, (indexStr - 1) + "." + count, list.Where(p => (item.Questions_Id) == p.Questions_FID).ToList(), "zhonghe");
                        // Child numbers run 1, 2, 3 under the same prefix, giving labels such as
                        // "0.1", "0.2" while indexStr is 1.
                        count++;

                    }
                }
            }
            else
            {
                //加入试题集合
                PRINOVIO_Questions model = new PRINOVIO_Questions();
                // The question object itself is appended; the new instance created first is
                // replaced by item.
                model = item;
                questlist.Add(model);
            }
        }



        #endregion
        /// <summary>
        /// Excel读取
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        private DataTable ExcelToDS(string Path)
        {
            // Only the sheet named "Sheet1" is read; a workbook whose sheet has another name
            // produces no data here.
            DataTable ds = ExcelHelper.ExcelToDataSet("Sheet1", Path);

            return ds;
        }
        #endregion 考试成绩导入
    }
}
