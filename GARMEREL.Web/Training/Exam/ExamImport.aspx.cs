/*
 * Imports an uploaded Excel sheet of exam questions into the question bank. It saves the file
 * under a timestamped name in /Resources/ExcelTemp/, reads Sheet1 into a DataTable, and turns each
 * top-level row into a question stored through ADOTKS_Questions. The category column is matched
 * against the courseware-type tree: missing categories are added through GetPID, and "～"-separated
 * paths are walked with GetTableTreeNode. Composite rows pull in child rows whose F_ID equals
 * their number and store them as children of the parent. The reply is plain text split by "|", and
 * the page fields sortIndex, errorNums and list build up across rows within one request.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Linq;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using System.Text;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using System.IO;
using Senparc.Weixin.MP;
using RM.Common.DotNetUI;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamImport : System.Web.UI.Page
    {

        #region 初始化变量

        /// <summary>
        /// Inserts new categories in GetPID and reloads the category list with GetAll whenever a
        /// category may have been added during the import.
        /// </summary>
        ADOTKS_CoursewareType adocwtype = new ADOTKS_CoursewareType();//课件类型数据类
        /// <summary>
        /// Gathers each question object saved during this request, children before their parent. It
        /// is handed to Erroy so that method can look up positions by question id.
        /// </summary>
        IList<PRINOVIO_Questions> list = new List<PRINOVIO_Questions>();
        ADOTKS_Questions queServer = new ADOTKS_Questions();//题库数据类
        /// <summary>
        /// Starts at 1 and goes up once per successful insert. Erroy records sortIndex + 1, so a
        /// failure on the very first insert writes "2,".
        /// </summary>
        int sortIndex = 1;
        /// <summary>
        /// Comma-terminated list of error indexes, for example "2,5,", which is returned as the
        /// middle field of the success reply.
        /// </summary>
        StringBuilder errorNums = new StringBuilder();
        PRINOVIO_ExamDetail exams = null;
        JavaScriptSerializer jss = new JavaScriptSerializer();
        /// <summary>
        /// Used only to remove a stored entry after GetPID adds a category.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        IList<PRINOVIO_ExamDetail> examDetail = new List<PRINOVIO_ExamDetail>();
        #endregion
       
        /// <summary>
        /// 获取课件类型的主键
        /// </summary>
        /// <param name="list_ct"></param>
        /// <param name="etstr">课件类型名称</param>
        /// <param name="pid">父级id</param>
        /// <returns></returns>
        private string GetPID(IList<PRINOVIO_CoursewareType> list_ct, string etstr,string pid)
        {
            // Returns the id of the category named etstr directly under parent pid, and inserts
            // that category when it is missing. It returns "" when the insert reports no rows.
            // list_ct is not updated here, so callers call GetAll again after any call that may
            // have added a row.
            string ctId = "";
            // Both name and parent must match, so the same name under two different parents counts
            // as two separate categories.
            var list_cwt = list_ct.Where(p => p.CoursewareType_CtName == etstr && p.CoursewareType_ParentId == pid).ToList();
            if (list_cwt != null && list_cwt.Count > 0)
            {
                ctId = list_cwt[0].CoursewareType_CtId;
            }
            else
            {
                PRINOVIO_CoursewareType cwt = new PRINOVIO_CoursewareType();
                cwt.CoursewareType_CtId = CommonHelper.GetGuid;
                cwt.CoursewareType_CtName = etstr;
                cwt.CoursewareType_ParentId = pid;
                cwt.DeleteMark = 1;//默认
                if (adocwtype.Add(cwt) > 0)
                {
                    // Clears this entry after a category is inserted. Callers then reload with
                    // adocwtype.GetAll() so later lookups in the same request can see the new
                    // category.
                    adoredis.Remove("ADOTKS_CoursewareTypeGetAll");
                    ctId = cwt.CoursewareType_CtId;
                }
            }
            return ctId;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The question types and the category list are loaded once per request. Later category
            // lookups run in memory against list_ct, which is reloaded after any possible insert.
            var list_qt =new ADOTKS_QuestionTypes().GetAll();
            var list_ct =adocwtype.GetAll();

            // Reads the posted field named after the FileUpload1 control. When no file was posted,
            // or its name is empty, the page writes nothing.
            HttpPostedFile file = Request.Files["FileUpload1"];
            if (file != null)
            {              
                string fileType = "";
                // This GUID is sent back as the last field of the success reply and plays no other
                // part in the import.
                string fileName = CommonHelper.GetGuid;//现在使用的guid
                string fileNames = CommonHelper.GetGuid;//现在使用的guid
                if (file.FileName != "")
                {
                    try
                    {                       
                        string fName = file.FileName;
                        // The extension keeps its dot: "bank.XLSX" gives ".XLSX", which the
                        // case-insensitive check accepts. A name with no dot gives index -1,
                        // Substring then throws, and the outer catch answers "-1|message".
                        int i = fName.LastIndexOf(".");
                        fileType = fName.Substring(i).ToString();//文件类型
                        if (!IsSpreadsheetExtension(fileType))
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_wjjxczyc"));
                            return;
                        }
                        // The stored name is the timestamp to the second plus the original
                        // extension, for example 20240101093000.xlsx.
                        fileNames = DateTime.Now.ToString("yyyyMMddHHmmss");//文件名格式
                        string pathLine = Server.MapPath("/Resources/ExcelTemp/");//路径1：不包含文件名
                        //放文件
                        if (!Directory.Exists(pathLine))
                        {
                            try
                            {
                                Directory.CreateDirectory(pathLine);//创建新路径  
                            }
                            catch (Exception)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_fwqpzycqlxgly"));                             
                                return;
                            }
                        }
                        // Builds the full target path from the mapped folder, the timestamp name
                        // and the extension.
                        pathLine = pathLine + fileNames + fileType;
                        file.SaveAs(pathLine);

                        //文件目录
                        string path = Server.MapPath("/Resources/ExcelTemp/" + fileNames + fileType);

                        // Only the worksheet named Sheet1 is read. A null result is reported with
                        // the same alert as a wrong file type.
                        DataTable dt = ExcelHelper.ExcelToDataSet("Sheet1", path);
                        if (dt == null)
                        {
                            ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("ExamImport_wjjxczyc"));                           
                            return;
                        }
                        // Copies the column names into a fresh table. Columns added by name only
                        // hold strings, so the Select filters below compare text values.
                        DataTable dt1 = new DataTable();
                        foreach (DataColumn drc in dt.Columns)
                        {
                            dt1.Columns.Add(drc.ColumnName);
                        }

                        foreach (DataRow dr in dt.Rows)
                        {
                            // Every row must have a value in its second column (index 1). The
                            // first blank one ends the whole request with "-1|" and the localized
                            // message before any question is saved.
                            if (!string.IsNullOrEmpty(dr[1].ToString()))
                                dt1.Rows.Add(dr.ItemArray);
                            else
                            {
                                Response.Write("-1" + "|" + LanguageHelper.GetKey("Ques_tmmc") + LanguageHelper.GetKey("group_notnull"));
                                Response.End();
                                return;
                            }
                        }
                        dt = dt1;

                        // An empty sheet skips straight to the success reply with no errors
                        // listed.
                        if (dt != null && dt.Rows.Count > 0)
                        {

                            //列出dt表所有非子项
                            DataTable query_table = dt;

                            //单项                        
                            foreach (DataRow dr in query_table.Select("F_ID=0 or F_ID='0' or F_ID is null "))
                            {
                                PRINOVIO_Questions sq = new PRINOVIO_Questions();

                                // The category cell may hold a path whose levels are split by the
                                // full-width tilde "～", for example "Safety～Fire～Drills".
                                string etstr = dr[LanguageHelper.GetKey("Exam_type")].ToString();
                                if (etstr.Contains("～"))
                                {
                                    string[] etlist = etstr.Split('～');
                                    if (etlist != null && etlist.Length > 0)
                                    {
                                        // When no category anywhere has the first level's name,
                                        // the whole chain is created. setid carries each new id
                                        // into the next GetPID call, starting from root "0". So
                                        // "A～B" adds A under "0" and then B under A's id.
                                        var list2 = list_ct.Where(p => p.CoursewareType_CtName == etlist[0]).ToList();
                                        if (list2 == null || list2.Count <= 0)
                                        {
                                            string setid = "0";
                                            foreach (string str in etlist.ToList())
                                            {
                                                if (!string.IsNullOrEmpty(str))
                                                {
                                                    setid = GetPID(list_ct, str, setid);
                                                }
                                            }
                                            list_ct = adocwtype.GetAll();
                                        }
                                        // Takes the first category with the top-level name,
                                        // whatever its parent. When none exists, for example
                                        // because GetPID returned "", indexing [0] throws and the
                                        // outer catch answers "-1|message".
                                        string id = list_ct.Where(p => p.CoursewareType_CtName == etlist[0]).ToList()[0].CoursewareType_CtId;
                                        var list = list_ct.Where(p => p.CoursewareType_ParentId == id).ToList();
                                        // The reference point is set only when the top category
                                        // has children. GetTableTreeNode then begins matching at
                                        // the second level (index 1). When the top category has no
                                        // children, Questions_ReferencePoint stays unset.
                                        if (list != null && list.Count > 0)
                                        {
                                            sq.Questions_ReferencePoint = GetTableTreeNode(list_ct, etlist, id, 1);
                                        }
                                    }
                                }
                                else
                                {
                                    var list = list_ct.Where(p => p.CoursewareType_CtName == etstr).ToList();
                                    // The name is matched anywhere in the tree. An empty or
                                    // unknown name goes through GetPID under root "0", so an empty
                                    // cell resolves to, or creates, a root category with an empty
                                    // name.
                                    if (string.IsNullOrEmpty(dr[LanguageHelper.GetKey("Exam_type")].ToString()) || list == null || list.Count <= 0)
                                    {
                                        sq.Questions_ReferencePoint = GetPID(list_ct, etstr, "0");
                                        list_ct = adocwtype.GetAll();
                                    }
                                    else
                                    {
                                        sq.Questions_ReferencePoint = list[0].CoursewareType_CtId;
                                    }
                                }
                                sq.Questions_Id = CommonHelper.GetGuid;
                                sq.Questions_Answer = dr[LanguageHelper.GetKey("answer")].ToString().Trim();
                                // Difficulty is optional and becomes 0 when the cell is blank. A
                                // non-numeric value makes Convert.ToInt32 throw, which ends the
                                // request with "-1|message" while rows already inserted stay
                                // saved.
                                if (query_table.Columns.Contains(LanguageHelper.GetKey("Exam_level")))//判断列是否存在
                                {
                                    if (dr[LanguageHelper.GetKey("Exam_level")] != null && dr[LanguageHelper.GetKey("Exam_level")].ToString() != "")
                                    {
                                        //难度
                                        sq.Questions_Level = Convert.ToInt32(dr[LanguageHelper.GetKey("Exam_level")]);
                                    }
                                    else
                                    {
                                        sq.Questions_Level = 0;
                                    }

                                }
                                // Answer time is optional and is left unset when blank.
                                // Non-numeric text throws in the same way as the difficulty.
                                if (query_table.Columns.Contains(LanguageHelper.GetKey("answer_date")))//判断列是否存在
                                {

                                    if (dr[LanguageHelper.GetKey("answer_date")] != null && dr[LanguageHelper.GetKey("answer_date")].ToString() != "")
                                    {
                                        //用时
                                        sq.Questions_Time = Convert.ToInt32(dr[LanguageHelper.GetKey("answer_date")]);
                                    }
                                }
                               
                                // The question type is matched by exact name. An unknown name
                                // leaves Questions_QtId unset.
                                var lqt = list_qt.Where(p => p.QuestionTypes_Name == dr[LanguageHelper.GetKey("Question_tmlx")].ToString()).ToList();
                                if (lqt != null && lqt.Count > 0)
                                {
                                    sq.Questions_QtId = lqt[0].QuestionTypes_QtId;
                                }

                                // These two fixed type ids mark composite parents: FID becomes "0"
                                // and no default score is set. Every other question gets FID ""
                                // and a score from the score column, where a blank cell counts as
                                // 0.
                                if (sq.Questions_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp" || sq.Questions_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12")//综合题型不设置父级和分数
                                {
                                    sq.Questions_FID = "0";
                                }
                                else
                                {
                                    sq.Questions_FID = "";
                                    sq.Questions_DefaultScore = Convert.ToInt32(!string.IsNullOrEmpty(dr[LanguageHelper.GetKey("Courseware_Fraction")].ToString()) ? dr[LanguageHelper.GetKey("Courseware_Fraction")].ToString() : "0");
                                }

                                sq.Questions_Discription = dr[LanguageHelper.GetKey("Ques_zssm")].ToString();
                                sq.Questions_Title = dr[LanguageHelper.GetKey("Question_tm")].ToString();
                                sq.DeleteMark = 2;//不计入分类数
                                sq.Questions_SourceToDate = DateTime.Now;
                                // Adding "" turns a null user name into an empty string.
                                sq.Questions_SourceToMember = RequestSession.GetSessionUser().UserName+"";

                                #region 扩展功能...

                                // Tags are optional and copied as text when present.
                                if (query_table.Columns.Contains(LanguageHelper.GetKey("Tags_List_tagname")))//判断列是否存在
                                {
                                    if (dr[LanguageHelper.GetKey("Tags_List_tagname")] != null && dr[LanguageHelper.GetKey("Tags_List_tagname")].ToString() != "")
                                    {
                                        //标签
                                        sq.Questions_Tags = $"{dr[LanguageHelper.GetKey("Tags_List_tagname")]}";
                                    }

                                }

                                //问答题无选项
                                try
                                {
                                    sq.Questions_OptionOne = dr[LanguageHelper.GetKey("Question_item1")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item1")].ToString() : "";
                                    sq.Questions_OptionTwo = dr[LanguageHelper.GetKey("Question_item2")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item2")].ToString() : "";
                                    sq.Questions_OptionThree = dr[LanguageHelper.GetKey("Question_item3")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item3")].ToString() : "";
                                    sq.Questions_OptionFour = dr[LanguageHelper.GetKey("Question_item4")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item4")].ToString() : "";
                                    sq.Questions_OptionFive = dr[LanguageHelper.GetKey("Question_item5")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item5")].ToString() : "";
                                    sq.Questions_OptionSix = dr[LanguageHelper.GetKey("Question_item6")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item6")].ToString() : "";
                                    sq.Questions_OptionSeven = dr[LanguageHelper.GetKey("Question_item7")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item7")].ToString() : "";
                                    sq.Questions_OptionEight = dr[LanguageHelper.GetKey("Question_item8")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item8")].ToString() : "";
                                    sq.Questions_OptionNine = dr[LanguageHelper.GetKey("Question_item9")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item9")].ToString() : "";
                                    sq.Questions_OptionTen = dr[LanguageHelper.GetKey("Question_item10")] != null && dr[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr[LanguageHelper.GetKey("Question_item10")].ToString() : "";
                                }
                                catch
                                {
                                }



                                #endregion

                                // Child rows are collected when the type cell equals either
                                // localized type name. Children are found by matching F_ID to the
                                // parent's number column, and single quotes are doubled so the
                                // value fits DataTable filter syntax.
                                if (dr[LanguageHelper.GetKey("Question_tmlx")].ToString() == LanguageHelper.GetKey("SmartQuestion_zonghe") || dr[LanguageHelper.GetKey("Question_tmlx")].ToString() == LanguageHelper.GetKey("Question_boption"))
                                {
                                    foreach (DataRow dr2 in query_table.Select(" F_ID='" + dr[LanguageHelper.GetKey("Question_tmbh")].ToString().Replace("'", "''") + "'"))
                                    {
                                        PRINOVIO_Questions sq2 = new PRINOVIO_Questions();
                                        // The category text comes from the parent row dr, so
                                        // etstr2 equals etstr and every child resolves to the same
                                        // category as its parent.
                                        string etstr2 = dr[LanguageHelper.GetKey("Exam_type")].ToString();
                                        if (etstr2.Contains("～"))
                                        {
                                            string[] etlist = etstr2.Split('～');
                                            if (etlist != null && etlist.Length > 0)
                                            {
                                                var list2 = list_ct.Where(p => p.CoursewareType_CtName == etlist[0]).ToList();
                                                if (list2 == null || list2.Count <= 0)
                                                {
                                                    string setid = "0";
                                                    foreach (string str in etlist.ToList())
                                                    {
                                                        if (!string.IsNullOrEmpty(str))
                                                        {
                                                            setid = GetPID(list_ct, str, setid);
                                                        }
                                                    }
                                                    list_ct = adocwtype.GetAll();
                                                }
                                                string id2 = list_ct.Where(p => p.CoursewareType_CtName == etlist[0]).ToList()[0].CoursewareType_CtId;
                                                var list = list_ct.Where(p => p.CoursewareType_ParentId == id2).ToList();
                                                if (list != null && list.Count > 0)
                                                {
                                                    sq2.Questions_ReferencePoint = GetTableTreeNode(list_ct, etlist, id2, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            var itemSortN = list_ct.Where(p => p.CoursewareType_CtName == etstr2).ToList();
                                            if (string.IsNullOrEmpty(etstr2) || itemSortN == null || itemSortN.Count <= 0)
                                            {
                                                sq2.Questions_ReferencePoint = GetPID(list_ct, etstr, "0");
                                                list_ct = adocwtype.GetAll();
                                            }
                                            else
                                            {
                                                sq2.Questions_ReferencePoint = itemSortN[0].CoursewareType_CtId;
                                            }
                                        }
                                        // Answer, type, explanation, title and score come from the
                                        // child row dr2.
                                        sq2.Questions_Answer = dr2[LanguageHelper.GetKey("answer")].ToString().Trim();

                                        //根据名称查询类型id
                                        var lqt2 = list_qt.Where(p => p.QuestionTypes_Name == dr2[LanguageHelper.GetKey("Question_tmlx")].ToString()).ToList();
                                        if (lqt2 != null && lqt2.Count > 0)
                                        {
                                            sq2.Questions_QtId = lqt2[0].QuestionTypes_QtId;
                                        }
                                        sq2.Questions_Id = CommonHelper.GetGuid;
                                        sq2.Questions_Discription = dr2[LanguageHelper.GetKey("Ques_zssm")].ToString();
                                        // Difficulty and answer time are read from the parent row
                                        // dr, so children take the parent's values.
                                        if (query_table.Columns.Contains(LanguageHelper.GetKey("Exam_level")))//判断列是否存在
                                        {
                                            if (dr[LanguageHelper.GetKey("Exam_level")] != null && dr[LanguageHelper.GetKey("Exam_level")].ToString() != "")
                                            {
                                                //难度
                                                sq2.Questions_Level = Convert.ToInt32(dr[LanguageHelper.GetKey("Exam_level")]);
                                            }
                                            else
                                            {
                                                sq2.Questions_Level = 0;
                                            }

                                        }
                                        if (query_table.Columns.Contains(LanguageHelper.GetKey("answer_date")))//判断列是否存在
                                        {
                                            if (dr[LanguageHelper.GetKey("answer_date")] != null && dr[LanguageHelper.GetKey("answer_date")].ToString() != "")
                                            {
                                                //用时
                                                sq2.Questions_Time = Convert.ToInt32(dr[LanguageHelper.GetKey("answer_date")]);
                                            }
                                        }
                                        // Links the child to the parent's GUID. The parent itself
                                        // is inserted only after its children.
                                        sq2.Questions_FID = sq.Questions_Id;
                                        sq2.Questions_Title = dr2[LanguageHelper.GetKey("Question_tm")].ToString();
                                        sq2.DeleteMark = 2;
                                        sq2.Questions_SourceToDate = DateTime.Now;
                                        sq2.Questions_SourceToMember = RequestSession.GetSessionUser().UserName+"";

                                        sq2.Questions_DefaultScore = Convert.ToInt32(!string.IsNullOrEmpty(dr2[LanguageHelper.GetKey("Courseware_Fraction")].ToString()) ? dr2[LanguageHelper.GetKey("Courseware_Fraction")].ToString() : "0");

                                        //问答题无选项
                                        try
                                        {
                                            // For this one fixed type id, options one to five are
                                            // set to the letters A to E instead of being read from
                                            // the option cells.
                                            if (sq2.Questions_QtId == "67aczp53-a774-40fa-8cfa-d21e9cczpa43")
                                            {
                                                sq2.Questions_OptionOne = "A";
                                                sq2.Questions_OptionTwo = "B";
                                                sq2.Questions_OptionThree = "C";
                                                sq2.Questions_OptionFour = "D";
                                                sq2.Questions_OptionFive = "E";
                                            }
                                            else
                                            {
                                                sq2.Questions_OptionOne = dr2[LanguageHelper.GetKey("Question_item1")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item1")].ToString() : "";
                                                sq2.Questions_OptionTwo = dr2[LanguageHelper.GetKey("Question_item2")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item2")].ToString() : "";
                                                sq2.Questions_OptionThree = dr2[LanguageHelper.GetKey("Question_item3")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item3")].ToString() : "";
                                                sq2.Questions_OptionFour = dr2[LanguageHelper.GetKey("Question_item4")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item4")].ToString() : "";
                                                sq2.Questions_OptionFive = dr2[LanguageHelper.GetKey("Question_item5")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item5")].ToString() : "";
                                                sq2.Questions_OptionSix = dr2[LanguageHelper.GetKey("Question_item6")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item6")].ToString() : "";
                                                sq2.Questions_OptionSeven = dr2[LanguageHelper.GetKey("Question_item7")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item7")].ToString() : "";
                                                sq2.Questions_OptionEight = dr2[LanguageHelper.GetKey("Question_item8")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item8")].ToString() : "";
                                                sq2.Questions_OptionNine = dr2[LanguageHelper.GetKey("Question_item9")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item9")].ToString() : "";
                                                sq2.Questions_OptionTen = dr2[LanguageHelper.GetKey("Question_item10")] != null && dr2[LanguageHelper.GetKey("Question_item1")].ToString() != "" ? dr2[LanguageHelper.GetKey("Question_item10")].ToString() : "";
                                            }
                                        }
                                        catch
                                        {
                                        }


                                        sq2.Questions_status = 1;
                                        // Add is treated as failed when it reports fewer than one
                                        // affected row. Erroy then records sortIndex + 1, and the
                                        // child is skipped without being added to list. On success
                                        // sortIndex goes up and the child is kept.
                                        if (queServer.Add(sq2) < 1)
                                        {
                                            Erroy(sortIndex, "", errorNums, list);
                                            continue;
                                        }
                                        else
                                        {
                                            sortIndex++;
                                            list.Add(sq2);
                                        }
                                    }
                                }
                                // Questions_Id always holds a fresh GUID at this point, so the
                                // parent insert always runs.
                                if (sq.Questions_Id != "" && sq.Questions_Id != null)
                                {
                                    sq.Questions_status = 1;
                                    if (queServer.Add(sq) < 1)
                                    {
                                        Erroy(sortIndex, "", errorNums, list);
                                        // A failed parent is recorded in errorNums and left out of
                                        // list.
                                        continue;
                                    }
                                    sortIndex++;
                                }
                                list.Add(sq);

                            }
                        }

                        // Success reply: "0|" followed by the error indexes (for example "2,5,")
                        // and the GUID, so "0||guid" means no failures.
                        string str1 = "0" + "|" + errorNums.ToString() + "|" + fileName;
                        Response.Write(str1);
                        Response.End();
                    }
                    catch (Exception ex)
                    {
                        // Any exception ends with "-1|" and its message, and the message is also
                        // written to the "Global" log.
                        string str1 = "-1" + "|" + ex.Message;
                        Response.Write(str1);
                        LogHelper loghelper = new LogHelper("Global");
                        loghelper.WriteLog("-----------批量导入题库数据异常-----------\r\n" + ex.Message + "\r\n");
                        Response.End();
                    }
                }
            }
        }

        /// <summary>
        /// 是否为Excel文件扩展名
        /// </summary>
        private static bool IsSpreadsheetExtension(string ext)
        {
            // Accepts exactly ".xls" or ".xlsx" in any letter case, for example ".Xls". Anything
            // else, such as ".csv" or "", is rejected.
            return string.Equals(ext, ".xls", StringComparison.OrdinalIgnoreCase)
                || string.Equals(ext, ".xlsx", StringComparison.OrdinalIgnoreCase);
        }

        #region 递归查找

        /// <summary>
        /// 递归次数
        /// </summary>
        /// <param name="list">课件列表</param>
        /// <param name="str">分类字符串集合</param>
        /// <param name="ctid">父id</param>
        /// <param name="index">索引次数</param>
        /// <returns></returns>
        private string GetTableTreeNode(IList<PRINOVIO_CoursewareType> list, string[] str, string ctid, int index)
        {
            // Walks the path levels from str[index] downward. At each level it picks the first
            // child of ctid with that name and returns the deepest id it matched. For "A～B～X",
            // where B is under A but X is not under B, it returns B's id. It returns "" when the
            // first level looked up is not found or index has passed the end.
            string id = "";
            if (index >= str.Length)
            {
                return id;
            }
            var list2 = list.Where(p => p.CoursewareType_ParentId == ctid && p.CoursewareType_CtName == str[index]).ToList();
            if (list2 != null && list2.Count > 0)
            {
                index++;
                string d = GetTableTreeNode(list, str, list2[0].CoursewareType_CtId, index);
                // An empty result from the deeper call means the next level did not match, so the
                // current level's id is the answer.
                if (d != "")
                {
                    id = d;
                }
                else
                {
                    id = list2[0].CoursewareType_CtId;
                }

            }
            return id;
        }
        #endregion

        /// <summary>
        /// 记录下标
        /// </summary>
        /// <param name="i"></param>
        /// <param name="fid"></param>
        /// <param name="errorNums"></param>
        /// <param name="list"></param>
        public void Erroy(int i, string fid, StringBuilder errorNums, IList<PRINOVIO_Questions> list)
        {
            // With a non-empty fid, it finds each position j in list holding that id and appends j
            // + 1 unless that number is already listed. For example, "3," with j = 2 is left
            // unchanged. Every call on this page passes an empty fid, which takes the else branch.
            if (fid != "")
            {
                for (int j = 0; j < list.Count; j++)
                {
                    if (fid == list[j].Questions_Id)
                    {
                        bool isErroy = true;
                        bool issssss = true;
                        if (errorNums.ToString() != "")
                        {
                            issssss = false;
                            string[] erry = errorNums.ToString().Split(',');
                            for (int k = 0; k < erry.Length; k++)
                            {
                                if (erry[k] == (j + 1).ToString())
                                {
                                    if (isErroy)
                                    {
                                        isErroy = false;
                                    }
                                }
                            }
                            if (isErroy)
                            {
                                errorNums.AppendFormat("{0},", (j + 1));
                            }
                        }
                        else
                        {
                            if (issssss)
                            {
                                isErroy = false;
                                errorNums.AppendFormat("{0},", (j + 1));
                            }
                        }
                    }
                }
            }
            else
            {
                // Appends i + 1 with no duplicate check, so errorNums keeps one entry per failed
                // insert.
                errorNums.AppendFormat("{0},", (i + 1));
            }
        }
    }
}
