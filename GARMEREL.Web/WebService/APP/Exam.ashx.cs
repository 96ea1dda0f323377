/*
 * Serves an app client's exam and practice screens from one HTTP endpoint, choosing a branch by
 * the "action" request value. The branches list subjects, navigation entries, chapter trees,
 * smart-practice options and papers. Others create an exam session, return its questions, save and
 * record answers, and grade. A session is tied together by one generated guid: createexam writes
 * ~/Resources/ExamXml/{guid}.xml and a result row with that id, and queinfo, saveexam, reportque
 * and report later find both through the result key. GetTreeNode builds nested chapter lists from
 * a flat table, DataBindPage does grading and credit bookkeeping, and QuoteKemuList prepares a
 * subject list for an SQL IN clause.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml;
using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.WebService.APP
{
    /// <summary>
    /// Exam 的摘要说明
    /// </summary>
    public class Exam : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {

        /// <summary>
        /// Builds the chapter subtree under parentID from one flat table by scanning the whole
        /// table again at each level. A row becomes a child when its CoursewareType_ParentId equals
        /// parentID and isChapter is 1. Example: with rows A (parent 0), B (parent A) and C (parent
        /// B), GetTreeNode("A") returns [B{Chapter=[C]}]. Parent links are followed without
        /// tracking visited ids, so the table must form a tree.
        /// </summary>
        public List<ChapterPlanChap> GetTreeNode(string parentID, DataTable dtNode)
        {
            List<ChapterPlanChap> list = new List<ChapterPlanChap>();
            DataView dataView = new DataView(dtNode);
            // The parent id is compared as a quoted string literal in DataView filter syntax, and
            // isChapter=1 drops non-chapter rows at every level.
            dataView.RowFilter = "CoursewareType_ParentId = '" + parentID + "' and isChapter=1 ";
            if (dataView.Count > 0)
            {
                foreach (DataRowView dataRowView in dataView)
                {
                    ChapterPlanChap chapterPlanChap = new ChapterPlanChap();
                    chapterPlanChap.CoursewareType_CtId = dataRowView["CoursewareType_CtId"].ToString();
                    chapterPlanChap.CoursewareType_CtName = dataRowView["CoursewareType_CtName"].ToString();
                    // The same filter is run once more for the child's own id, so the recursive
                    // call happens only when children exist; leaf nodes keep Chapter unset and
                    // serialize as null rather than as an empty list.
                    if (new DataView(dtNode)
                    {
                        RowFilter = "CoursewareType_ParentId = '" + chapterPlanChap.CoursewareType_CtId + "' and isChapter=1 "
                    }.Count > 0)
                    {
                        chapterPlanChap.Chapter = this.GetTreeNode(chapterPlanChap.CoursewareType_CtId, dtNode);
                    }
                    list.Add(chapterPlanChap);
                }
            }
            return list;
        }

        /// <summary>
        /// Every branch reads its own request parameters and replies through the shared serializer,
        /// mostly as a JSON object {retString, status}. An empty result usually comes back as
        /// retString "" with status 1, and negative strings such as "-1", "-2" and "-3" mark
        /// failures. createexam's success reply is not JSON. Branches that return early skip the
        /// final Response.End.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // The "APP" logger records the raw kemu value in the chapter branch and any exception
            // caught below.
            LogHelper logHelper = new LogHelper("APP");
            try
            {
                // One serializer instance is used for every reply in this request and is also
                // handed to DataBindPage.
                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                // kemu: checks uid and pwd through UserLogin2, then picks a subject list by role
                // type. A missing uid or pwd makes Trim throw, which the outer catch turns into an
                // error reply.
                if (context.Request["action"] == "kemu")
                {
                    string arg = context.Request["uid"];
                    string arg2 = context.Request["pwd"];
                    DataTable dataTable = new RM_UserInfo_Dal().UserLogin2(arg.Trim(), arg2.Trim());
                    if (dataTable != null && dataTable.Rows.Count > 0)
                    {
                        string text = "";
                        string text2 = dataTable.Rows[0]["User_RoleType"].ToString();
                        // The role type is compared as the string "3"; only that role gets
                        // subjects from InitUserKemu, every other role gets the configured list.
                        if (text2 == "3")
                        {
                            DataTable dataTable2 = new RM_UserInfo_Dal().InitUserKemu(arg);
                            if (dataTable2 != null && dataTable2.Rows.Count > 0)
                            {
                                foreach (DataRow dataRow in dataTable2.Rows)
                                {
                                    // Names are joined with "|" and the trailing separator is cut
                                    // before splitting back, so rows "Math" and "Physics" give
                                    // "Math|Physics|", then "Math|Physics", then
                                    // ["Math","Physics"]. A name that itself contains "|" would
                                    // split into two entries.
                                    text = text + dataRow["Kemu_Name"].ToString() + "|";
                                }
                                text = text.Substring(0, text.Length - 1);
                            }
                            else
                            {
                                // With no subject rows the reply still has one entry, the
                                // localized text for key Chapter_wukemu, so the client never gets
                                // an empty array on this path.
                                text = RM.Common.DotNetConfig.LanguageHelper.GetKey("Chapter_wukemu", "");
                            }
                            string[] array = text.Split(new char[]
							{
								'|'
							});
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = array,
                                status = 1
                            }));
                        }
                        else
                        {
                            // The ErCsType app setting holds a "|"-separated subject list for
                            // roles other than "3".
                            string appSettings = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("ErCsType");
                            if (appSettings != "")
                            {
                                string[] array2 = appSettings.Split(new char[]
								{
									'|'
								});
                                if (array2.Length > 0)
                                {
                                    context.Response.Write(javaScriptSerializer.Serialize(new
                                    {
                                        retString = array2,
                                        status = 1
                                    }));
                                }
                            }
                            else
                            {
                                // An empty setting falls back to the single localized
                                // Chapter_wukemu entry, the same shape as the role-3 path with no
                                // subjects.
                                context.Response.Write(javaScriptSerializer.Serialize(new
                                {
                                    retString = new string[]
									{
										RM.Common.DotNetConfig.LanguageHelper.GetKey("Chapter_wukemu", "")
									},
                                    status = 1
                                }));
                            }
                        }
                    }
                    else
                    {
                        // A failed login is reported as retString "" with status 1, so the client
                        // must tell it apart by the empty string rather than by status.
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "",
                            status = 1
                        }));
                    }
                }
                else if (context.Request["action"] == "navigdir")
                {
                    // Loads the custom exam entries whose DELETEMARK is 1, to be appended after
                    // the fixed entries.
                    StringBuilder stringBuilder = new StringBuilder("select CustomExam_ID,CustomName,Customdes from PRINOVIO_CustomExam where DELETEMARK=1 ");
                    DataTable dataTableBySQL = DataFactory.SqlDataBase().GetDataTableBySQL(stringBuilder, "", "", 300);
                    // The fixed entries use ids "1", "2" and "3", the same values the chapter
                    // action branches on through ceid. Their page types are 1, 3 and 2
                    // respectively, so id and type differ for the last two. Their URLs end in an
                    // empty key.
                    List<CustomExam> list = new List<CustomExam>
					{
						new CustomExam("1", "章节练习", "按照章节逐个题目学习", "/Training/tiku/chapter.aspx?type=1&key="),
						new CustomExam("2", "智能选题", "针对练习情况智能筛选来选题", "/Training/tiku/chapter.aspx?type=3&key="),
						new CustomExam("3", "错题练习", "将以往做过的错题回顾一下", "/Training/tiku/chapter.aspx?type=2&key=")
					};
                    if (dataTableBySQL != null && dataTableBySQL.Rows.Count > 0)
                    {
                        foreach (DataRow dataRow2 in dataTableBySQL.Rows)
                        {
                            // Each custom row gets page type 4 and its own CustomExam_ID as the
                            // key, so the client opens it through the same chapter page as the
                            // fixed entries.
                            CustomExam item = new CustomExam
                            {
                                Customdes = dataRow2["Customdes"].ToString(),
                                CustomExam_ID = dataRow2["CustomExam_ID"].ToString(),
                                CustomName = dataRow2["CustomName"].ToString(),
                                URL = "/Training/tiku/chapter.aspx?type=4&key=" + dataRow2["CustomExam_ID"].ToString()
                            };
                            list.Add(item);
                        }
                    }
                    context.Response.Write(javaScriptSerializer.Serialize(new
                    {
                        retString = list,
                        status = 1
                    }));
                }
                else if (context.Request["action"] == "chapter")
                {
                    // chapter: ceid picks the payload. "1" returns a chapter tree, "2" returns
                    // smart-practice options, "3" writes nothing before Response.End, and any
                    // other value is taken as a CustomExam_ID whose papers are listed. kemu is an
                    // optional subject filter; userid is optional but needed for the tree.
                    ADOTKS_CoursewareType prinoVio_CoursewareTypeDal = new ADOTKS_CoursewareType();
                    string text3 = context.Request["ceid"];
                    string str = context.Request["kemu"];
                    string text4 = "";
                    if (!string.IsNullOrEmpty(context.Request["userid"]))
                    {
                        text4 = context.Request["userid"];
                    }
                    logHelper.WriteLog(str + "\r\n");
                    // The chapter tree needs a userid. Without one the reply is an empty
                    // retString.
                    if (text3 == "1")
                    {
                        List<ChapterPlanChap> list2 = new List<ChapterPlanChap>();
                        if (!string.IsNullOrEmpty(text4))
                        {
                            // Finds the courseware types the user has bought. It goes from
                            // completed orders (order_complete=1) through order items with
                            // deletemark=1 to courseware rows whose id is the item's product_id,
                            // sorted by CoursewareType_SortCode. Quotes in the user id are doubled
                            // before it is put into the SQL text.
                            StringBuilder sql = new StringBuilder(" select distinct(d.coursewaretype_ctid),d.* from Finance_Order a left join Finance_OrderInfo b on a.order_id=b.order_id left join PRINOVIO_CoursewareType d on d.coursewaretype_ctid=b.product_id where a.order_userid='" + text4.Replace("'", "''") + "' and a.order_complete=1 and b.deletemark=1 and d.coursewaretype_ctid is not null  order by  CoursewareType_SortCode asc ");
                            DataSet dataSetBySQL = DataFactory.SqlDataBase().GetDataSetBySQL(sql);
                            if (dataSetBySQL != null && dataSetBySQL.Tables.Count > 0 && dataSetBySQL.Tables[0].Rows.Count > 0)
                            {
                                DataTable dataTable3 = dataSetBySQL.Tables[0];
                                // Roots are purchased rows with parent '0'. Each root's subtree is
                                // built from the same purchased table, so only purchased
                                // descendants appear under it.
                                DataRow[] array3 = dataTable3.Select("CoursewareType_ParentId = '0'");
                                if (array3 != null && array3.Length > 0)
                                {
                                    DataRow[] array4 = array3;
                                    for (int i = 0; i < array4.Length; i++)
                                    {
                                        DataRow dataRow3 = array4[i];
                                        ChapterPlanChap chapterPlanChap = new ChapterPlanChap();
                                        chapterPlanChap.CoursewareType_CtId = dataRow3["CoursewareType_CtId"].ToString();
                                        chapterPlanChap.CoursewareType_CtName = dataRow3["CoursewareType_CtName"].ToString();
                                        DataView dataView = new DataView(dataTable3);
                                        dataView.RowFilter = "CoursewareType_ParentId = '" + chapterPlanChap.CoursewareType_CtId + "' and isChapter=1 ";
                                        if (dataView.Count > 0)
                                        {
                                            chapterPlanChap.Chapter = this.GetTreeNode(chapterPlanChap.CoursewareType_CtId, dataTable3);
                                        }
                                        list2.Add(chapterPlanChap);
                                    }
                                    context.Response.Write(javaScriptSerializer.Serialize(new
                                    {
                                        retString = list2,
                                        status = 1
                                    }));
                                }
                                else
                                {
                                    // DataTable.Select returns an empty array rather than null, so
                                    // this path runs whenever the purchased set has no root rows.
                                    // It lists every purchased row flat, without children.
                                    if (array3 != null && dataSetBySQL.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dataRow4 in dataSetBySQL.Tables[0].Rows)
                                        {
                                            ChapterPlanChap chapterPlanChap2 = new ChapterPlanChap();
                                            chapterPlanChap2.CoursewareType_CtId = dataRow4["CoursewareType_CtId"].ToString();
                                            chapterPlanChap2.CoursewareType_CtName = dataRow4["CoursewareType_CtName"].ToString();
                                            list2.Add(chapterPlanChap2);
                                        }
                                        context.Response.Write(javaScriptSerializer.Serialize(new
                                        {
                                            retString = list2,
                                            status = 1
                                        }));
                                    }
                                    else
                                    {
                                        context.Response.Write(javaScriptSerializer.Serialize(new
                                        {
                                            retString = "",
                                            status = 1
                                        }));
                                    }
                                }
                            }
                            else
                            {
                                // A user with no purchases falls back to the full courseware type
                                // table and to rows with isTrial '1'.
                                DataTable allTable = prinoVio_CoursewareTypeDal.GetAllTable();
                                // Without kemu, every trial chapter row is listed flat at whatever
                                // level it sits.
                                if (str == null || str == "")
                                {
                                    if (RM.Common.DotNetData.DataTableHelper.IsExistRows(allTable))
                                    {
                                        DataView dataView2 = new DataView(allTable);
                                        dataView2.RowFilter = " isTrial= '1' and isChapter=1 ";
                                        if (dataView2.Count > 0)
                                        {
                                            foreach (DataRowView dataRowView2 in dataView2)
                                            {
                                                ChapterPlanChap chapterPlanChap3 = new ChapterPlanChap();
                                                chapterPlanChap3.CoursewareType_CtId = dataRowView2["CoursewareType_CtId"].ToString();
                                                chapterPlanChap3.CoursewareType_CtName = dataRowView2["CoursewareType_CtName"].ToString();
                                                list2.Add(chapterPlanChap3);
                                            }
                                            context.Response.Write(javaScriptSerializer.Serialize(new
                                            {
                                                retString = list2,
                                                status = 1
                                            }));
                                        }
                                        else
                                        {
                                            context.Response.Write(javaScriptSerializer.Serialize(new
                                            {
                                                retString = "",
                                                status = 1
                                            }));
                                        }
                                    }
                                    else
                                    {
                                        context.Response.Write(javaScriptSerializer.Serialize(new
                                        {
                                            retString = "",
                                            status = 1
                                        }));
                                    }
                                }
                                else
                                {
                                    // A subject without a quote is wrapped in single quotes, so
                                    // Math becomes 'Math'. A value that already contains a quote
                                    // is used as given in the filter.
                                    if (str != null && str != "" && !str.Contains("'"))
                                    {
                                        str = "'" + str + "'";
                                    }
                                    if (RM.Common.DotNetData.DataTableHelper.IsExistRows(allTable))
                                    {
                                        DataView dataView2 = new DataView(allTable);
                                        // First tries trial root chapters (parent '0') of the
                                        // subject and builds their subtrees. GetTreeNode filters
                                        // children only by parent link and isChapter, not by
                                        // isTrial or kemu, so non-trial children of a trial root
                                        // are included.
                                        dataView2.RowFilter = string.Concat(new string[]
										{
											" isTrial= '1' and CoursewareType_ParentId = '0' and isChapter=1 and kemu= ",
											str
										});
                                        if (dataView2.Count > 0)
                                        {
                                            foreach (DataRowView dataRowView2 in dataView2)
                                            {
                                                ChapterPlanChap chapterPlanChap3 = new ChapterPlanChap();
                                                chapterPlanChap3.CoursewareType_CtId = dataRowView2["CoursewareType_CtId"].ToString();
                                                chapterPlanChap3.CoursewareType_CtName = dataRowView2["CoursewareType_CtName"].ToString();
                                                DataView dataView3 = new DataView(allTable);
                                                dataView3.RowFilter = "CoursewareType_ParentId = '" + chapterPlanChap3.CoursewareType_CtId + "' and isChapter=1 ";
                                                if (dataView3.Count > 0)
                                                {
                                                    chapterPlanChap3.Chapter = this.GetTreeNode(chapterPlanChap3.CoursewareType_CtId, allTable);
                                                }
                                                list2.Add(chapterPlanChap3);
                                            }
                                            context.Response.Write(javaScriptSerializer.Serialize(new
                                            {
                                                retString = list2,
                                                status = 1
                                            }));
                                        }
                                        else
                                        {
                                            // When the subject has no trial root chapters, any
                                            // trial chapter of that subject is listed flat
                                            // instead.
                                            dataView2 = new DataView(allTable);
                                            dataView2.RowFilter = " isTrial= '1' and isChapter=1 and kemu= " + str;
                                            if (dataView2.Count > 0)
                                            {
                                                foreach (DataRowView dataRowView2 in dataView2)
                                                {
                                                    ChapterPlanChap chapterPlanChap3 = new ChapterPlanChap();
                                                    chapterPlanChap3.CoursewareType_CtId = dataRowView2["CoursewareType_CtId"].ToString();
                                                    chapterPlanChap3.CoursewareType_CtName = dataRowView2["CoursewareType_CtName"].ToString();
                                                    list2.Add(chapterPlanChap3);
                                                }
                                                context.Response.Write(javaScriptSerializer.Serialize(new
                                                {
                                                    retString = list2,
                                                    status = 1
                                                }));
                                            }
                                            else
                                            {
                                                context.Response.Write(javaScriptSerializer.Serialize(new
                                                {
                                                    retString = "",
                                                    status = 1
                                                }));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        context.Response.Write(javaScriptSerializer.Serialize(new
                                        {
                                            retString = "",
                                            status = 1
                                        }));
                                    }
                                }
                            }
                        }
                        else
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "",
                                status = 1
                            }));
                        }
                    }
                    else if (text3 == "2")
                    {
                        // ceid "2" returns the option sets for smart practice: question types,
                        // difficulty levels and the score choices "30", "60" and "90", sent as
                        // strings.
                        string[] x = new string[]
						{
							"30",
							"60",
							"90"
						};
                        List<Item> list3 = new List<Item>();
                        IList<PRINOVIO_QuestionTypes> allList = new ADOTKS_QuestionTypes().GetAll();
                        if (allList != null && allList.Count > 0)
                        {
                            // Code 0 comes first and carries the localized text for key
                            // SmartQuestion_suiji, ahead of the per-type entries.
                            Item item2 = new Item(0, RM.Common.DotNetConfig.LanguageHelper.GetKey("SmartQuestion_suiji", ""));
                            list3.Add(item2);
                            foreach (PRINOVIO_QuestionTypes current in allList)
                            {
                                Item item3 = null;
                                string qtId;
                                // Each known question type id maps to a fixed code 1 to 8.
                                // createexam turns ExamRandom_QtId codes back into the same ids,
                                // so the two tables must change together; code 9 exists only
                                // there.
                                switch (qtId = current.QuestionTypes_QtId)
                                {
                                    case "ae393b43-9163-4c1a-8ae7-33c8c3b19271":
                                        item3 = new Item(1, current.QuestionTypes_Name);
                                        break;
                                    case "9fa3b2b4-c5e5-400a-99a4-2033c00ac776":
                                        item3 = new Item(2, current.QuestionTypes_Name);
                                        break;
                                    case "33404960-f317-4fdc-8d4b-ede53436afe3":
                                        item3 = new Item(3, current.QuestionTypes_Name);
                                        break;
                                    case "50367a53-a774-40fa-8cfa-d21e9ca43b9e":
                                        item3 = new Item(4, current.QuestionTypes_Name);
                                        break;
                                    case "bb393b43-9162-5e6b-8ae7-33c8z3b19221":
                                        item3 = new Item(5, current.QuestionTypes_Name);
                                        break;
                                    case "ae393b43-9163-4c1a-8ae7-33c8c3b12":
                                        item3 = new Item(6, current.QuestionTypes_Name);
                                        break;
                                    case "bb393b43-9162-5e6b-8ae7-33c8z12":
                                        item3 = new Item(7, current.QuestionTypes_Name);
                                        break;
                                    case "czp67a53-a774-40fa-8cfa-d21e9ca43czp":
                                        item3 = new Item(8, current.QuestionTypes_Name);
                                        break;
                                    case "67aczp53-a774-40fa-8cfa-d21e9cczpa43":
                                        break;
                                }
                                list3.Add(item3);
                            }
                        }
                        // Difficulty codes 0, 1 and 2 carry the localized texts for keys
                        // SmartQuestion_easy, SmartQuestion_yiban and SmartQuestion_kunnan.
                        List<Item> list4 = new List<Item>();
                        Item item5 = new Item(0, RM.Common.DotNetConfig.LanguageHelper.GetKey("SmartQuestion_easy", ""));
                        list4.Add(item5);
                        Item item6 = new Item(1, RM.Common.DotNetConfig.LanguageHelper.GetKey("SmartQuestion_yiban", ""));
                        list4.Add(item6);
                        Item item7 = new Item(2, RM.Common.DotNetConfig.LanguageHelper.GetKey("SmartQuestion_kunnan", ""));
                        list4.Add(item7);
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = new
                            {
                                questioncount = list3,
                                difficultyLevel = list4,
                                scoreNum = x
                            },
                            status = 1
                        }));
                    }
                    else if (text3 != "3")
                    {
                        StringBuilder stringBuilder2 = new StringBuilder();
                        if (!string.IsNullOrEmpty(str))
                        {
                            // A single subject is quoted here. A value that already contains a
                            // quote goes through QuoteKemuList, which requotes each
                            // comma-separated part: 'A',B becomes 'A','B'.
                            if (!str.Contains("'"))
                            {
                                str = "'" + str + "'";
                            }
                            else
                            {
                                str = this.QuoteKemuList(str);
                            }
                            // Lists non-deleted papers linked to the custom exam through
                            // PRINOVIO_Exam_Custom, skipping papers whose type name is 问卷 and
                            // keeping only the given subjects. In SQL, DESC binds only to the last
                            // ORDER BY column, so rows are sorted by last update ascending, then
                            // by create date descending.
                            stringBuilder2.Append(string.Concat(new string[]
							{
								" SELECT CustomName,PRINOVIO_Exam_Custom.CustomExam_ID,PRINOVIO_ExaminationPaper.Examination_EpId,Examination_Name,Examination_TypeName FROM PRINOVIO_Exam_Custom  left join  PRINOVIO_ExaminationPaper on PRINOVIO_ExaminationPaper.examination_epid=PRINOVIO_Exam_Custom.examination_epid left join PRINOVIO_CustomExam on PRINOVIO_CustomExam.customexam_id=PRINOVIO_Exam_Custom.customexam_id WHERE PRINOVIO_ExaminationPaper.DELETEMARK=1 AND Examination_TypeName<>'问卷' AND PRINOVIO_Exam_Custom.CustomExam_ID='",
								(text3 ?? "").Replace("'", "''"),
								"' and  PRINOVIO_ExaminationPaper.kemu in (",
								str,
								") ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC "
							}));
                        }
                        else
                        {
                            // Without a subject, the paper's exam type must be a courseware type
                            // row that is a trial chapter with deletemark 1. The paper is dropped
                            // only when both its type name is 问卷 and its type id equals the listed
                            // id, because the two tests are joined by OR.
                            string text5 = " select coursewaretype_ctid from  dbo.PRINOVIO_CoursewareType where deletemark=1 and istrial=1 and ischapter=1 ";
                            stringBuilder2.Append(string.Concat(new string[]
							{
								" SELECT Examination_QuestionDate,CustomName,PRINOVIO_Exam_Custom.CustomExam_ID,PRINOVIO_ExaminationPaper.Examination_EpId,Examination_ExamTypeId,Examination_Name,Examination_TypeName FROM PRINOVIO_Exam_Custom  left join  PRINOVIO_ExaminationPaper on PRINOVIO_ExaminationPaper.examination_epid=PRINOVIO_Exam_Custom.examination_epid left join PRINOVIO_CustomExam on PRINOVIO_CustomExam.customexam_id=PRINOVIO_Exam_Custom.customexam_id WHERE PRINOVIO_ExaminationPaper.DELETEMARK=1 AND (Examination_TypeName<>'问卷' or Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62')AND PRINOVIO_Exam_Custom.CustomExam_ID='",
								(text3 ?? "").Replace("'", "''"),
								"' AND PRINOVIO_ExaminationPaper.EXAMINATION_EXAMTYPE IN (",
								text5,
								")  ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC "
							}));
                        }
                        // Only five columns are copied into each Examin; the extra columns in the
                        // subject-less query (question date, exam type id) are not sent.
                        DataTable dataTableBySQL2 = DataFactory.SqlDataBase().GetDataTableBySQL(stringBuilder2, "", "", 300);
                        if (dataTableBySQL2 != null && dataTableBySQL2.Rows.Count > 0)
                        {
                            List<Examin> list5 = new List<Examin>();
                            foreach (DataRow dataRow5 in dataTableBySQL2.Rows)
                            {
                                Examin examin = new Examin();
                                examin.Examination_EpId = dataRow5["Examination_EpId"].ToString();
                                examin.Examination_Name = dataRow5["Examination_Name"].ToString();
                                examin.CustomExam_ID = dataRow5["CustomExam_ID"].ToString();
                                examin.CustomName = dataRow5["CustomName"].ToString();
                                examin.Examination_TypeName = dataRow5["Examination_TypeName"].ToString();
                                list5.Add(examin);
                            }
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = list5,
                                status = 1
                            }));
                        }
                        else
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "",
                                status = 1
                            }));
                        }
                    }
                }
                else if (context.Request["action"] == "examinfo")
                {
                    // examinfo returns a one-element list of display strings for the paper, with 无
                    // standing in for any missing value.
                    string examKey = context.Request["examkey"];
                    PRINOVIO_ExaminationPaper byKey = new ADOTKS_ExaminationPaper().GetByKey(examKey);
                    List<ExaminationPaper> list6 = new List<ExaminationPaper>();
                    if (byKey != null)
                    {
                        ExaminationPaper examinationPaper = new ExaminationPaper();
                        examinationPaper.Examination_Name = ((string.IsNullOrEmpty(byKey.Examination_Name) || byKey.Examination_Name == "") ? "无" : byKey.Examination_Name);
                        string examination_QuestionDate;
                        // The question date needs to be above zero, while count, total and pass
                        // score accept zero. A paper with date 0 and count 0 therefore shows 无 and
                        // "0".
                        if (byKey.Examination_QuestionDate > 0)
                        {
                            int num = byKey.Examination_QuestionDate;
                            examination_QuestionDate = num.ToString();
                        }
                        else
                        {
                            examination_QuestionDate = "无";
                        }
                        examinationPaper.Examination_QuestionDate = examination_QuestionDate;
                        string examination_QuestionCount;
                        if (byKey.Examination_QuestionCount >= 0)
                        {
                            int num = byKey.Examination_QuestionCount;
                            examination_QuestionCount = num.ToString();
                        }
                        else
                        {
                            examination_QuestionCount = "无";
                        }
                        examinationPaper.Examination_QuestionCount = examination_QuestionCount;
                        string examination_SumScore;
                        if (byKey.Examination_SumScore >= 0)
                        {
                            int num = byKey.Examination_SumScore;
                            examination_SumScore = num.ToString();
                        }
                        else
                        {
                            examination_SumScore = "无";
                        }
                        examinationPaper.Examination_SumScore = examination_SumScore;
                        string examination_PassScore;
                        if (byKey.Examination_PassScore >= 0)
                        {
                            int num = byKey.Examination_PassScore;
                            examination_PassScore = num.ToString();
                        }
                        else
                        {
                            examination_PassScore = "无";
                        }
                        examinationPaper.Examination_PassScore = examination_PassScore;
                        // The type name is read through the paper's PRINOVIO_ExaminationType only
                        // when Examination_ExamType is set; otherwise it shows 无.
                        examinationPaper.ExaminationType_Name = ((byKey.Examination_ExamType == null) ? "无" : byKey.PRINOVIO_ExaminationType.ExaminationType_Name);
                        examinationPaper.Examination_Discription = ((string.IsNullOrEmpty(byKey.Examination_Discription) || byKey.Examination_Discription == "") ? "无" : byKey.Examination_Discription);
                        list6.Add(examinationPaper);
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = list6,
                            status = 1
                        }));
                    }
                    else
                    {
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "",
                            status = 1
                        }));
                    }
                }
                else if (context.Request["action"] == "chaptinfo")
                {
                    // The same cid is passed as both arguments of GetQuestionListByPage, and the
                    // question entities are serialized as returned.
                    string cId = context.Request["cid"];
                    IList<PRINOVIO_Questions> questionListByPage = ADOTKS_Questions.GetQuestionListByPage(cId, cId);
                    if (questionListByPage != null && questionListByPage.Count > 0)
                    {
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = questionListByPage,
                            status = 1
                        }));
                    }
                    else
                    {
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "",
                            status = 1
                        }));
                    }
                }
                else if (context.Request["action"] == "createexam")
                {
                    // createexam opens a session for paper examkey, owned by userid, optionally
                    // under exam plan epkey. It loads the paper, creates a guid-named XML file,
                    // adds question nodes for random papers, inserts a result row with the same
                    // guid, and replies with the file's XML.
                    string examKey2 = context.Request["examkey"];
                    string text6 = context.Request["userid"];
                    string text7 = context.Request["epkey"];
                    string userName = new RM_UserInfo_Dal().GetUserName(text6);
                    PRINOVIO_ExaminationPaper byKey2 = new ADOTKS_ExaminationPaper().GetByKey(examKey2);
                    // Unknown paper: replies "-1" and returns, which also skips the closing
                    // Response.End.
                    if (byKey2 == null)
                    {
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "-1",
                            status = 1
                        }));
                        return;
                    }
                    else
                    {
                        // These become the Exam root's header values. overplusDate starts as the
                        // paper's question date, sumCount as its question count, and endDate is
                        // empty until later writes.
                        Hashtable hashtable = new Hashtable();
                        hashtable.Add("owner", text6);
                        hashtable.Add("createDate", DateTime.Now.ToString());
                        hashtable.Add("startDate", DateTime.Now);
                        hashtable.Add("endDate", "");
                        hashtable.Add("overplusDate", byKey2.Examination_QuestionDate);
                        hashtable.Add("examKey", byKey2.Examination_EpId);
                        hashtable.Add("sumCount", byKey2.Examination_QuestionCount);
                        // The guid serves as both the XML file name and Result_Id; every later
                        // action finds the session through it.
                        string guid = RM.Common.DotNetCode.CommonHelper.GetGuid;
                        // string.Format fills the {0} after MapPath has resolved the folder. A
                        // failed file creation replies "-1" and no result row is made.
                        if (!XMLHelper.CreateExamlXml(string.Format(context.Server.MapPath("~/Resources/ExamXml/{0}.xml"), guid), "Exam", hashtable))
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "-1",
                                status = 1
                            }));
                        }
                        else
                        {
                            // Only random papers get Quesion nodes now. Fixed papers keep an empty
                            // Exam root, which queinfo detects to read their questions from
                            // ExamDetail instead.
                            if (byKey2.Examination_IsRandom == 1)
                            {
                                // Each random rule gives a total score (Proportion) for QueCount
                                // questions. The per-question score is the integer quotient and
                                // the remainder is collected in num2: Proportion 10 and QueCount 3
                                // give 3 each with 1 left over. A QueCount of 0 throws on the
                                // division and ends in the outer catch.
                                IList listByExam = ADOTKS_ExamRandom.GetListByExam(byKey2.Examination_EpId);
                                IEnumerable<PRINOVIO_Questions> collection = new List<PRINOVIO_Questions>();
                                int num2 = 0;
                                foreach (PRINOVIO_ExamRandom current2 in listByExam)
                                {
                                    if (current2.ExamRandom_Proportion % current2.ExamRandom_QueCount != 0)
                                    {
                                        num2 += current2.ExamRandom_Proportion % current2.ExamRandom_QueCount;
                                    }
                                    int score = current2.ExamRandom_Proportion / current2.ExamRandom_QueCount;
                                    // Candidates must appear in a non-deleted paper of the rule's
                                    // exam type and be top-level questions (Questions_FID '' or
                                    // '0'). Level 4 adds no level test; any other level must match
                                    // exactly.
                                    string whereStr = " and Questions_Id in(select ExamDetail_QuestionsId from PRINOVIO_ExamDetail where ExamDetail_ExaminationId in(select Examination_EpId from PRINOVIO_ExaminationPaper where deletemark=1 and Examination_ExamType='" + current2.ExamRandom_TypeId + "') )";
                                    if (current2.ExamRandom_Lv != 4)
                                    {
                                        whereStr = whereStr + "and (Questions_FID=''or Questions_FID='0') and Questions_Level=" + current2.ExamRandom_Lv;
                                    }
                                    else
                                    {
                                        whereStr += "and (Questions_FID=''or Questions_FID='0') ";
                                    }
                                    // Codes 7 and 8, and any code outside 1 to 9, set flag, which
                                    // makes the child questions of each picked parent be loaded
                                    // and scored below.
                                    bool flag = false;
                                    switch (current2.ExamRandom_QtId)
                                    {
                                        case 1:
                                            whereStr += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b19271' ";
                                            break;
                                        case 2:
                                            whereStr += " and Questions_QtId='9fa3b2b4-c5e5-400a-99a4-2033c00ac776'";
                                            break;
                                        case 3:
                                            whereStr += " and Questions_QtId='33404960-f317-4fdc-8d4b-ede53436afe3'";
                                            break;
                                        case 4:
                                            whereStr += " and Questions_QtId='50367a53-a774-40fa-8cfa-d21e9ca43b9e'";
                                            break;
                                        case 5:
                                            whereStr += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z3b19221'";
                                            break;
                                        case 6:
                                            whereStr += " and Questions_QtId='ae393b43-9163-4c1a-8ae7-33c8c3b12'";
                                            break;
                                        case 7:
                                            whereStr += " and Questions_QtId='bb393b43-9162-5e6b-8ae7-33c8z12' ";
                                            flag = true;
                                            break;
                                        case 8:
                                            whereStr += " and Questions_QtId='czp67a53-a774-40fa-8cfa-d21e9ca43czp' ";
                                            flag = true;
                                            break;
                                        case 9:
                                            whereStr += " and Questions_QtId='67aczp53-a774-40fa-8cfa-d21e9cczpa43' ";
                                            break;
                                        default:
                                            flag = true;
                                            break;
                                    }
                                    // The rule's type id, count, per-question score and extra
                                    // filter go to GetQuestionsByRandom. An empty pick replies
                                    // "-3" and stops; the XML file written so far remains, and no
                                    // result row is added.
                                    IList<PRINOVIO_Questions> questionsByRandom = ADOTKS_Questions.GetQuestionsByRandom(current2.ExamRandom_TypeId, current2.ExamRandom_QueCount, score, whereStr);
                                    if (questionsByRandom == null || questionsByRandom.Count < 1)
                                    {
                                        context.Response.Write(javaScriptSerializer.Serialize(new
                                        {
                                            retString = "-3",
                                            status = 1
                                        }));
                                        return;
                                    }
                                    // Parents with Questions_FID "0" get score 0, and the parent's
                                    // share is split among its children by integer division. The
                                    // remainder goes to the last child added: score 10 over 3
                                    // children gives 3, 3 and 4. The children are appended after
                                    // all parents, and a parent with no children would divide by
                                    // zero.
                                    if (flag)
                                    {
                                        List<PRINOVIO_Questions> list7 = new List<PRINOVIO_Questions>();
                                        foreach (PRINOVIO_Questions current3 in 
                                            from p in questionsByRandom
                                            where p.Questions_FID == "0"
                                            select p)
                                        {
                                            IList<PRINOVIO_Questions> byFid = new ADOTKS_Questions().GetByFid(current3.Questions_Id);
                                            current3.Questions_DefaultScore = 0f;
                                            int num3 = 0;
                                            if (score % byFid.Count != 0)
                                            {
                                                num3 += score % byFid.Count;
                                            }
                                            int num4 = score / byFid.Count;
                                            foreach (PRINOVIO_Questions current4 in byFid)
                                            {
                                                PRINOVIO_Questions prinoVio_Questions = current4;
                                                prinoVio_Questions.Questions_DefaultScore = (float)num4;
                                                list7.Add(prinoVio_Questions);
                                            }
                                            if (num3 != 0 && list7 != null)
                                            {
                                                list7[list7.Count - 1].Questions_DefaultScore += (float)num3;
                                            }
                                        }
                                        foreach (PRINOVIO_Questions current5 in list7)
                                        {
                                            questionsByRandom.Add(current5);
                                        }
                                    }
                                    // The rule remainder goes to the last question unless that one
                                    // is of a parent type. In that case it goes to the first
                                    // non-parent question in the list. If none exists num2 stays
                                    // set, and the amount carries into the next rule.
                                    if (num2 != 0)
                                    {
                                        PRINOVIO_Questions prinoVio_Questions2 = questionsByRandom[questionsByRandom.Count - 1];
                                        if (prinoVio_Questions2.Questions_QtId == "bb393b43-9162-5e6b-8ae7-33c8z12" || prinoVio_Questions2.Questions_QtId == "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                                        {
                                            foreach (PRINOVIO_Questions current6 in questionsByRandom)
                                            {
                                                PRINOVIO_Questions prinoVio_Questions3 = current6;
                                                if (prinoVio_Questions3.Questions_QtId != "bb393b43-9162-5e6b-8ae7-33c8z12" && prinoVio_Questions3.Questions_QtId != "czp67a53-a774-40fa-8cfa-d21e9ca43czp")
                                                {
                                                    prinoVio_Questions3.Questions_DefaultScore += (float)num2;
                                                    num2 = 0;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            prinoVio_Questions2.Questions_DefaultScore += (float)num2;
                                            questionsByRandom[questionsByRandom.Count - 1] = prinoVio_Questions2;
                                            num2 = 0;
                                        }
                                    }
                                    // Concat is deferred, so the combined sequence is only walked
                                    // in the numbering loop that follows.
                                    collection = collection.Concat(questionsByRandom as List<PRINOVIO_Questions>);
                                }
                                // Questions are numbered from 1 in the order the rules produced
                                // them. Each node records its score share, the stored answer and a
                                // remaining-time text of "{question date}:00", for example 60
                                // becomes "60:00".
                                int num5 = 0;
                                foreach (PRINOVIO_Questions current7 in collection)
                                {
                                    num5++;
                                    Hashtable hashtable2 = new Hashtable();
                                    hashtable2.Add("queKey", current7.Questions_Id);
                                    hashtable2.Add("overplusDate", string.Format("{0}:00", byKey2.Examination_QuestionDate));
                                    hashtable2.Add("answerData", string.Empty);
                                    hashtable2.Add("randomScore", current7.Questions_DefaultScore);
                                    // Grading in DataBindPage compares against the answer loaded
                                    // from the database, not this attribute.
                                    hashtable2.Add("resultData", current7.Questions_Answer);
                                    hashtable2.Add("resultDataqueNum", num5);
                                    XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", guid)), "Quesion", hashtable2, string.Empty, string.Format("/Exam/Quesion[@queKey='{0}']", current7.Questions_Id), null).ToString();
                                }
                            }
                            // The result starts in state 1 with the paper's full SumScore. An
                            // empty epkey is stored as null, and Result_FilePath is the guid file
                            // name that queinfo and saveexam later open.
                            PRINOVIO_Result model = new PRINOVIO_Result
                            {
                                Result_ExamPlanId = ((string.IsNullOrEmpty(text7) || text7 == "") ? null : text7),
                                DeleteMark = 1,
                                Result_State = 1,
                                Result_CreateDate = DateTime.Now,
                                Result_Id = guid,
                                Result_ExamId = examKey2,
                                Result_SumScore = (float)byKey2.Examination_SumScore,
                                Result_FilePath = string.Format("{0}.xml", guid),
                                Result_ResultToMember = text6,
                                Result_ToUserName = userName
                            };
                            // If the insert fails the reply is "-2" with status 0, while the XML
                            // file stays on disk.
                            if (new ADOTKS_Result().Add(model) < 1)
                            {
                                context.Response.Write(javaScriptSerializer.Serialize(new
                                {
                                    retString = "-2",
                                    status = 0
                                }));
                            }
                            else
                            {
                                XmlDocument xmlDocument = RM.Common.DotNetData.XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", guid)));
                                // Success is not JSON: the client gets the file's XML, then "||",
                                // then the guid, and must split on "||" to keep the result key.
                                context.Response.Write(xmlDocument.InnerXml + "||" + guid);
                            }
                        }
                    }
                }
                else if (context.Request["action"] == "queinfo")
                {
                    // queinfo: examkey here is a result id, not a paper id; the paper and the
                    // answer file are both reached through that result row.
                    string examKey = context.Request["examkey"];
                    PRINOVIO_Result byKey3 = new ADOTKS_Result().GetByKey(examKey);
                    PRINOVIO_ExaminationPaper byKey = new ADOTKS_ExaminationPaper().GetByKey(byKey3.Result_ExamId);
                    XmlDocument xmlDocument2 = RM.Common.DotNetData.XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}", byKey3.Result_FilePath)));
                    XmlNode documentElement = xmlDocument2.DocumentElement;
                    // An empty Exam root means a fixed paper, so the question list comes from
                    // ExamDetail. With no detail rows the reply is "-2".
                    if (!documentElement.HasChildNodes)
                    {
                        IList<PRINOVIO_ExamDetail> questionsByExamId = new ADOTKS_ExamDetail().GetQuestionsByExamId(byKey3.Result_ExamId);
                        if (questionsByExamId != null && questionsByExamId.Count > 0)
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = questionsByExamId,
                                status = 1
                            }));
                        }
                        else
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "-2",
                                status = 1
                            }));
                        }
                        return;
                    }
                    if (byKey.Examination_IsRandom != 1)
                    {
                        IList<PRINOVIO_ExamDetail> questionsByExamId2 = new ADOTKS_ExamDetail().GetQuestionsByExamId(byKey3.Result_ExamId);
                        if (questionsByExamId2 != null && questionsByExamId2.Count > 0)
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = questionsByExamId2,
                                status = 1
                            }));
                        }
                    }
                    else
                    {
                        // Every child of Exam must carry a queKey; the keys are quoted and
                        // comma-joined for one lookup, so keys q1 and q2 give 'q1','q2'.
                        XmlNodeList xmlNodeList = documentElement.SelectNodes("/Exam/*");
                        string[] array = new string[xmlNodeList.Count];
                        for (int i = 0; i < xmlNodeList.Count; i++)
                        {
                            array[i] = string.Format("'{0}'", xmlNodeList[i].Attributes["queKey"].Value);
                        }
                        IList<PRINOVIO_Questions> questionListByKeyList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", array), "");
                        if (questionListByKeyList == null || questionListByKeyList.Count < 1)
                        {
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "-1",
                                status = 1
                            }));
                            return;
                        }
                        else
                        {
                            List<PRINOVIO_ExamDetail> list7 = new List<PRINOVIO_ExamDetail>();
                            for (int i = 0; i < questionListByKeyList.Count; i++)
                            {
                                PRINOVIO_ExamDetail item = new PRINOVIO_ExamDetail
                                {
                                    PRINOVIO_Questions = questionListByKeyList[i],
                                    ExamDetail_ExaminationId = byKey.Examination_EpId,
                                    ExamDetail_SortCode = i + 1,
                                    ExamDetail_QuestionsId = questionListByKeyList[i].Questions_Id
                                };
                                list7.Add(item);
                            }
                            // The reply keeps only top-level questions (FID "0" or "") and orders
                            // them by question type id, not by the numbering stored in the XML.
                            questionListByKeyList = (
                                from p in questionListByKeyList
                                where p.Questions_FID == "0" || p.Questions_FID == ""
                                orderby p.Questions_QtId
                                select p).ToList<PRINOVIO_Questions>();
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = questionListByKeyList,
                                status = 1
                            }));
                        }
                    }
                }
                else if (context.Request["action"] == "saveexam")
                {
                    // saveexam replaces the whole answer file with examcontext.
                    string resultKey = context.Request["resultkey"];
                    string text8 = context.Request["examcontext"];
                    //答卷文件取该考试记录自己的 (Result_FilePath), 只许答题的学员本人 (APP 登录) 保存
                    PRINOVIO_Result saveResult = string.IsNullOrEmpty(resultKey) ? null : new ADOTKS_Result().GetByKey(resultKey);
                    string xmlPath = saveResult == null || RM.Common.DotNetBean.RequestSession.GetSessionUser() == null || saveResult.Result_ResultToMember != RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId ? null : context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}", saveResult.Result_FilePath));
                    // An unknown result, a missing session user, another member's result or a
                    // missing file all reply "-1" with status 0.
                    if (xmlPath == null || !DirFileHelper.IsExistFile(xmlPath))
                    {
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "-1",
                            status = 0
                        }));
                        return;
                    }
                    else
                    {
                        try
                        {
                            // The file is overwritten (append false) with the text as given plus a
                            // newline. Later actions parse it as XML, so the client must send a
                            // complete Exam document.
                            StreamWriter streamWriter = new StreamWriter(xmlPath, false);
                            streamWriter.WriteLine(text8);
                            streamWriter.Flush();
                            streamWriter.Close();
                        }
                        catch (Exception)
                        {
                            // Any write failure replies "-2" and returns before the success reply.
                            context.Response.Write(javaScriptSerializer.Serialize(new
                            {
                                retString = "-2",
                                status = 0
                            }));
                            return;
                        }
                        context.Response.Write(javaScriptSerializer.Serialize(new
                        {
                            retString = "1",
                            status = 1
                        }));
                    }
                }
                else if (context.Request["action"] == "report")
                {
                    // report grades a session. examkey is the result key, which is also the XML
                    // file name. DataBindPage reads the "exam" request value itself to decide
                    // whether to save the outcome.
                    string examKey = context.Request["examkey"];
                    string text6 = context.Request["userid"];
                    string text7 = context.Request["epkey"];
                    string arg = context.Request["exam"];
                    this.DataBindPage(examKey, text7, text6, context, javaScriptSerializer);
                }
                else if (context.Request["action"] == "reportque")
                {
                    // reportque stores one answer. The replay text becomes the node's content,
                    // overplus the remaining time, and answerData the current time.
                    string arg = context.Request["replay"];
                    string text9 = context.Request["queKey"];
                    string resultKey = context.Request["resultKey"];
                    Hashtable hashtable3 = new Hashtable();
                    hashtable3.Add("queKey", text9);
                    hashtable3.Add("overplusDate", context.Request["overplus"]);
                    hashtable3.Add("answerData", DateTime.Now.ToString());
                    // Path.GetFileName keeps only the last segment of resultKey, so "a/b" resolves
                    // to b.xml inside ExamXml. The integer from SetXmlNode is sent back as text.
                    int score = XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", Path.GetFileName(resultKey))), "Quesion", hashtable3, arg, string.Format("/Exam/Quesion[@queKey='{0}']", text9), "/Exam/Quesion[@answerData!='']");
                    string text10 = score.ToString();
                    context.Response.Write(javaScriptSerializer.Serialize(new
                    {
                        retString = text10,
                        status = 0
                    }));
                }
                else
                {
                    // Any unrecognized or missing action replies "-1" with status 0.
                    context.Response.Write(javaScriptSerializer.Serialize(new
                    {
                        retString = "-1",
                        status = 0
                    }));
                }
            }
            catch (Exception ex2)
            {
                // The full exception text, including the stack trace, goes to the APP log.
                logHelper.WriteLog("-----------试卷相关信息数据异常-----------\r\n" + ex2.ToString() + "\r\n");
                context.Response.Write(new
                {
                    retString = "error" + ex2.ToString(),
                    status = 0
                });
            }
            // Reached only by branches that did not return early.
            context.Response.End();
        }

        /// <summary>
        /// Grades a submitted session and, when the request carries "exam", saves the result,
        /// grants credit and updates plan progress. resultKey names both the result row and its XML
        /// file. Each answer is compared with the stored answer or a manual score. Every wrong
        /// answer is also counted in a per-user error file named after userid.
        /// </summary>
        private void DataBindPage(string resultKey, string epkey, string userid, HttpContext context, JavaScriptSerializer jss)
        {
            string userName = new RM_UserInfo_Dal().GetUserName(userid);
            // This empty string is passed as the third argument when the training-plan course is
            // looked up.
            string text = "";
            // A missing key or answer file replies "-1" before any database lookup.
            if (string.IsNullOrEmpty(resultKey) || !DirFileHelper.IsExistFile(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey))))
            {
                context.Response.Write(jss.Serialize(new
                {
                    retString = "-1",
                    status = 0
                }));
            }
            else
            {
                PRINOVIO_Result byKey = new ADOTKS_Result().GetByKey(resultKey);
                PRINOVIO_ExaminationPaper byKey2 = new ADOTKS_ExaminationPaper().GetByKey(byKey.Result_ExamId);
                XmlDocument xmlDocument = RM.Common.DotNetData.XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", resultKey)));
                XmlNode documentElement = xmlDocument.DocumentElement;
                IList<PRINOVIO_ExamDetail> list = null;
                // Fixed papers grade against ExamDetail rows, which carry per-question scores in
                // ExamDetail_Fen. Random papers rebuild detail rows from the file's queKey list,
                // with sort codes in the order the lookup returns them, and take scores from each
                // node's randomScore.
                if (byKey2.Examination_IsRandom != 1)
                {
                    list = new ADOTKS_ExamDetail().GetQuestionsByExamId(byKey.Result_ExamId);
                }
                else
                {
                    list = new List<PRINOVIO_ExamDetail>();
                    XmlNodeList xmlNodeList = documentElement.SelectNodes("/Exam/*");
                    string[] array = new string[xmlNodeList.Count];
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        array[i] = string.Format("'{0}'", xmlNodeList[i].Attributes["queKey"].Value);
                    }
                    IList<PRINOVIO_Questions> questionListByKeyList = ADOTKS_Questions.GetQuestionListByKeyList(string.Join(",", array), "");
                    int num = 0;
                    foreach (PRINOVIO_Questions current in questionListByKeyList)
                    {
                        num++;
                        list.Add(new PRINOVIO_ExamDetail
                        {
                            PRINOVIO_Questions = current,
                            ExamDetail_SortCode = num,
                            ExamDetail_QuestionsId = current.Questions_Id
                        });
                    }
                }
                // With no questions to grade nothing is written here; the caller's Response.End
                // still runs.
                if (list == null || list.Count < 1)
                {
                    return;
                }
                // Three lists of sort codes are built: wrong questions, right questions and
                // unanswered ones. The counters hold the number correct, the score total, the
                // accuracy and a flag set when any manual score is found.
                StringBuilder stringBuilder = new StringBuilder();
                StringBuilder stringBuilder2 = new StringBuilder();
                StringBuilder stringBuilder3 = new StringBuilder();
                int num2 = 0;
                float num3 = 0f;
                double num4 = 0.0;
                int num5 = 0;
                foreach (PRINOVIO_ExamDetail current2 in list)
                {
                    // A question with no node or an empty answer is listed both as unanswered and
                    // as wrong.
                    XmlNode xmlNode = documentElement.SelectSingleNode(string.Format("/Exam/Quesion[@queKey='{0}']", current2.ExamDetail_QuestionsId));
                    if (xmlNode == null || string.IsNullOrEmpty(xmlNode.InnerText) || xmlNode.InnerText == "")
                    {
                        stringBuilder3.AppendFormat("{0}、", current2.ExamDetail_SortCode);
                        stringBuilder.AppendFormat("{0}、", current2.ExamDetail_SortCode);
                    }
                    else if (xmlNode.Attributes["score"] != null && !string.IsNullOrEmpty(xmlNode.Attributes["score"].Value))
                    {
                        // A non-empty score attribute means manual grading. A positive score
                        // counts as right and adds that score; zero or less goes to the wrong and
                        // unanswered lists, tagged [手动批改], which is removed before saving. A
                        // non-integer score throws.
                        int num6 = Convert.ToInt32(xmlNode.Attributes["score"].Value);
                        num5 = 1;
                        if (num6 > 0)
                        {
                            stringBuilder2.AppendFormat("{0}[手动批改]、", current2.ExamDetail_SortCode);
                            num3 += (float)num6;
                            num2++;
                        }
                        else
                        {
                            stringBuilder3.AppendFormat("{0}[手动批改]、", current2.ExamDetail_SortCode);
                            stringBuilder.AppendFormat("{0}[手动批改]、", current2.ExamDetail_SortCode);
                        }
                    }
                    else
                    {
                        // The given answer is lowercased. For the two listed type ids, "a" or "y"
                        // becomes 对 and anything else becomes 错, so it can match the stored answer
                        // text.
                        string questions_QtId = current2.PRINOVIO_Questions.Questions_QtId;
                        string text2 = xmlNode.InnerText.ToLower();
                        if (questions_QtId == "4" || questions_QtId == "50367a53-a774-40fa-8cfa-d21e9ca43b9e")
                        {
                            if (text2 == "a" || text2 == "y")
                            {
                                text2 = "对";
                            }
                            else
                            {
                                text2 = "错";
                            }
                        }
                        // Wrong answers of the two listed type ids are not counted in the error
                        // statistics kept by AddUpdateCount.
                        bool flag = true;
                        if (questions_QtId == "33404960-f317-4fdc-8d4b-ede53436afe3" || questions_QtId == "3")
                        {
                            flag = false;
                        }
                        // Both sides are lowercased and compared whole, so "ab" matches "AB" but
                        // not "ba".
                        if (text2 == current2.PRINOVIO_Questions.Questions_Answer.ToLower())
                        {
                            new ADOTKS_QuestionsErr().AddUpdateCount(current2.ExamDetail_QuestionsId, userid, true, current2.PRINOVIO_Questions.Questions_ReferencePoint);
                            stringBuilder2.AppendFormat("{0}、", current2.ExamDetail_SortCode);
                            if (byKey2.Examination_IsRandom != 1)
                            {
                                // Fixed papers add the detail row's ExamDetail_Fen, and random
                                // papers parse the node's randomScore. A question scoring 4 adds 4
                                // to the total and 1 to the correct count.
                                num3 += current2.ExamDetail_Fen;
                            }
                            else
                            {
                                num3 += float.Parse(xmlNode.Attributes["randomScore"].Value);
                            }
                            num2++;
                        }
                        else
                        {
                            stringBuilder.AppendFormat("{0}、", current2.ExamDetail_SortCode);
                            if (flag)
                            {
                                new ADOTKS_QuestionsErr().AddUpdateCount(current2.ExamDetail_QuestionsId, userid, false, current2.PRINOVIO_Questions.Questions_ReferencePoint);
                            }
                            // Wrong answers are also counted in ~/Resources/ExamXml/{userid}.xml,
                            // one ErrQuesion node per question. If that file exists but has an
                            // empty root, grading stops here, and nothing is saved or written.
                            if (DirFileHelper.IsExistFile(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid))))
                            {
                                XmlDocument xmlDocument2 = RM.Common.DotNetData.XMLHelper.ReadXml(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)));
                                XmlNode documentElement2 = xmlDocument2.DocumentElement;
                                if (!documentElement2.HasChildNodes)
                                {
                                    return;
                                }
                                XmlNode xmlNode2 = documentElement2.SelectSingleNode(string.Format("/Exam/ErrQuesion[@queKey='{0}']", current2.PRINOVIO_Questions.Questions_Id));
                                string text3 = "1";
                                Hashtable hashtable = new Hashtable();
                                hashtable.Add("queKey", current2.PRINOVIO_Questions.Questions_Id);
                                // An existing node's count is raised by one, so text "2" becomes
                                // "3". Otherwise a node is written with count "1".
                                if (xmlNode2 != null && !string.IsNullOrEmpty(xmlNode2.InnerText))
                                {
                                    text3 = (Convert.ToInt32(xmlNode2.InnerText) + 1).ToString();
                                    hashtable.Add("answerData", DateTime.Now.ToString());
                                    RM.Common.DotNetData.XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)), "ErrQuesion", hashtable, text3, string.Format("/Exam/ErrQuesion[@queKey='{0}']", current2.PRINOVIO_Questions.Questions_Id), "/Exam/ErrQuesion[@answerData!='']").ToString();
                                }
                                else
                                {
                                    hashtable.Add("answerData", DateTime.Now.ToString());
                                    RM.Common.DotNetData.XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)), "Quesion", hashtable, text3, string.Format("/Exam/ErrQuesion[@queKey='{0}']", current2.PRINOVIO_Questions.Questions_Id), null).ToString();
                                }
                            }
                            else
                            {
                                // Without a per-user file, one is created with the user id as
                                // owner and examKey, and the first error node is written with
                                // count "1" and the question's default score.
                                Hashtable hashtable2 = new Hashtable();
                                hashtable2.Add("owner", userid);
                                hashtable2.Add("createDate", DateTime.Now.ToString());
                                hashtable2.Add("startDate", DateTime.Now);
                                hashtable2.Add("endDate", "");
                                hashtable2.Add("overplusDate", "");
                                hashtable2.Add("examKey", userid);
                                if (!RM.Common.DotNetData.XMLHelper.CreateExamlXml(string.Format(context.Server.MapPath("~/Resources/ExamXml/{0}.xml"), userid), "Exam", hashtable2))
                                {
                                    context.Response.Write("-1");
                                }
                                Hashtable hashtable = new Hashtable();
                                hashtable.Add("queKey", current2.PRINOVIO_Questions.Questions_Id);
                                hashtable.Add("answerData", string.Empty);
                                hashtable.Add("randomScore", current2.PRINOVIO_Questions.Questions_DefaultScore);
                                hashtable.Add("resultData", current2.PRINOVIO_Questions.Questions_Answer);
                                hashtable.Add("resultDataqueNum", 0);
                                RM.Common.DotNetData.XMLHelper.SetXmlNode(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", userid)), "ErrQuesion", hashtable, "1", string.Format("/Exam/ErrQuesion[@queKey='{0}']", current2.PRINOVIO_Questions.Questions_Id), null).ToString();
                            }
                        }
                    }
                }
                // Accuracy is the correct count over the paper's question count, as a percentage
                // rounded to two places: 7 of 9 gives 77.78. The division is done in float, so a
                // count of 0 gives Infinity or NaN instead of throwing.
                num4 = Math.Round((double)((float)((float)num2 / (float)byKey2.Examination_QuestionCount) * 100f), 2);
                // Removes the trailing 、 left by the appends, so "1、3、" becomes "1、3".
                if (stringBuilder3.Length > 1 && stringBuilder3.ToString().LastIndexOf('、') == stringBuilder3.Length - 1)
                {
                    stringBuilder3.Remove(stringBuilder3.Length - 1, 1);
                }
                if (stringBuilder.Length > 1 && stringBuilder.ToString().LastIndexOf('、') == stringBuilder.Length - 1)
                {
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                }
                if (stringBuilder2.Length > 1 && stringBuilder2.ToString().LastIndexOf('、') == stringBuilder2.Length - 1)
                {
                    stringBuilder2.Remove(stringBuilder2.Length - 1, 1);
                }
                // Without "exam" in the request, only the error files and counts change; no result
                // is saved and no reply body is written.
                if (!string.IsNullOrEmpty(context.Request["exam"]))
                {
                    // State 0 marks a graded result (creation used 1). Pass means the score
                    // reaches Examination_PassScore, and Result_IsCorrect records whether any
                    // manual score was seen.
                    PRINOVIO_Result model = new PRINOVIO_Result
                    {
                        DeleteMark = 1,
                        Result_Id = resultKey,
                        Result_IsCorrect = num5,
                        Result_Accuracy = (float)num4,
                        Result_State = 0,
                        Result_WrongQuestion = stringBuilder.ToString().Replace("[手动批改]", ""),
                        Result_RightQuestion = stringBuilder2.ToString().Replace("[手动批改]", ""),
                        Result_NotQuestion = stringBuilder3.ToString().Replace("[手动批改]", ""),
                        Result_IsThrough = ((num3 >= byKey2.Examination_PassScore) ? 1 : 0),
                        Result_SumScore = num3
                    };
                    PRINOVIO_Result model2 = model;
                    // A failed update replies "-2" and skips credit, plan progress and
                    // notifications.
                    if (new ADOTKS_Result().UpdateResult(model2) < 1)
                    {
                        context.Response.Write(jss.Serialize(new
                        {
                            retString = "-2",
                            status = 0
                        }));
                    }
                    else
                    {
                        ADOTKS_Credit aDOTKS_Credit = new ADOTKS_Credit();
                        // Credit is granted only when the user has none recorded for this paper.
                        // There are three routes: course credit for a paper tied to a course, plan
                        // credit when epkey names this paper's plan, and paper credit when there
                        // is neither plan nor course. Each route requires a pass.
                        if (aDOTKS_Credit.GetAllByUser(userid, byKey2.Examination_EpId) <= 0)
                        {
                            if (!string.IsNullOrEmpty(byKey2.Examination_CsId) && model2.Result_IsThrough == 1)
                            {
                                string paramValue = new ADOTKS_Param().GetByKey("Credit_AddType").ParamValue;
                                // The course route applies only when the Credit_AddType parameter
                                // value contains "2".
                                if (paramValue.Contains("2"))
                                {
                                    ADOTKS_Schedule aDOTKS_Schedule = new ADOTKS_Schedule();
                                    PRINOVIO_Schedule byUserID_CSID = aDOTKS_Schedule.GetByUserID_CSID(userid, byKey2.Examination_CsId);
                                    if (byUserID_CSID.Schedule_Exam != 1)
                                    {
                                        // The schedule is marked as examined before credit is
                                        // added. If adding the credit then fails, the reply is
                                        // "-3" and the schedule stays marked.
                                        if (new ADOTKS_ExaminationPaper().GetExamCountByUserAndCourId(byKey2.Examination_CsId, userid) == 0)
                                        {
                                            byUserID_CSID.Schedule_Exam = 1;
                                            byUserID_CSID.Schedule_LastDate = DateTime.Now;
                                            if (aDOTKS_Schedule.Update(byUserID_CSID) < 1)
                                            {
                                                context.Response.Write(jss.Serialize(new
                                                {
                                                    retString = "-3",
                                                    status = 0
                                                }));
                                                return;
                                            }
                                            // The credit comes from the training-plan course's
                                            // PCScredit. When there is no plan row or that value
                                            // is 0, the courseware's Courseware_Xuefen is used
                                            // instead.
                                            PRINOVIO_TrainingPlanCS byKey3 = new ADOTKS_TrainingPlanCS().GetByKey(byKey2.Examination_CsId, userid, text);
                                            PRINOVIO_Credit prinoVio_Credit = new PRINOVIO_Credit();
                                            if (byKey3 == null)
                                            {
                                                prinoVio_Credit.Credit = 0.0;
                                            }
                                            else
                                            {
                                                prinoVio_Credit.Credit = byKey3.PCScredit;
                                            }
                                            if (prinoVio_Credit.Credit == 0.0)
                                            {
                                                ADOTKS_Courseware aDOTKS_Courseware = new ADOTKS_Courseware();
                                                PRINOVIO_Courseware byKey4 = aDOTKS_Courseware.GetByKey(byKey2.Examination_CsId);
                                                prinoVio_Credit.Credit = byKey4.Courseware_Xuefen;
                                            }
                                            prinoVio_Credit.Credit_ID = RM.Common.DotNetCode.CommonHelper.GetGuid;
                                            prinoVio_Credit.OperUserName = "系统自动";
                                            prinoVio_Credit.User_ID = userid;
                                            prinoVio_Credit.User_Name = userName;
                                            prinoVio_Credit.CreditExplain = string.Concat(new string[]
											{
												"完成学习计划，",
												byKey2.PRINOVIO_Courseware.Courseware_CsName,
												"[",
												byKey2.PRINOVIO_Courseware.Courseware_CsID,
												"]该课程考试全部通过.试卷流水号:",
												byKey2.Examination_EpId
											});
                                            prinoVio_Credit.Credit_date = DateTime.Now;
                                            if (aDOTKS_Credit.Add(prinoVio_Credit) < 1)
                                            {
                                                context.Response.Write(jss.Serialize(new
                                                {
                                                    retString = "-3",
                                                    status = 0
                                                }));
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(epkey) && model2.Result_IsThrough == 1)
                            {
                                PRINOVIO_ExamPlan byKey5 = new ADOTKS_ExamPlan().GetByKey(epkey);
                                if (byKey5 != null)
                                {
                                    // Plan credit needs ExamPlan_ExamId to equal this paper's id
                                    // as a whole string; the plan's ExamPlan_XueFen is the amount.
                                    if (byKey5.ExamPlan_ExamId == byKey2.Examination_EpId)
                                    {
                                        PRINOVIO_Credit prinoVio_Credit2 = new PRINOVIO_Credit();
                                        prinoVio_Credit2.Credit_ID = RM.Common.DotNetCode.CommonHelper.GetGuid;
                                        prinoVio_Credit2.OperUserName = "系统自动";
                                        prinoVio_Credit2.Credit = (double)byKey5.ExamPlan_XueFen;
                                        prinoVio_Credit2.User_ID = userid;
                                        prinoVio_Credit2.User_Name = userName;
                                        prinoVio_Credit2.CreditExplain = string.Concat(new string[]
										{
											"完成考试计划，",
											byKey5.ExamPlan_Name,
											"[",
											byKey5.Exam_Plan_ExamName,
											"]试卷考试全部通过.试卷流水号:",
											byKey2.Examination_EpId
										});
                                        prinoVio_Credit2.Credit_date = DateTime.Now;
                                        if (aDOTKS_Credit.Add(prinoVio_Credit2) < 1)
                                        {
                                            context.Response.Write(jss.Serialize(new
                                            {
                                                retString = "-3",
                                                status = 0
                                            }));
                                            return;
                                        }
                                    }
                                }
                            }
                            // A passed paper with no plan and no course earns the paper's own
                            // Examination_XueFen.
                            if (string.IsNullOrEmpty(epkey) && string.IsNullOrEmpty(byKey2.Examination_CsId) && model2.Result_IsThrough == 1)
                            {
                                PRINOVIO_Credit prinoVio_Credit2 = new PRINOVIO_Credit();
                                prinoVio_Credit2.Credit_ID = RM.Common.DotNetCode.CommonHelper.GetGuid;
                                prinoVio_Credit2.OperUserName = "系统自动";
                                prinoVio_Credit2.Credit = (double)byKey2.Examination_XueFen;
                                prinoVio_Credit2.User_ID = userid;
                                prinoVio_Credit2.User_Name = userName;
                                prinoVio_Credit2.CreditExplain = "完成考试计划，" + byKey2.Examination_Name + "试卷考试全部通过.试卷流水号:" + byKey2.Examination_EpId;
                                prinoVio_Credit2.Credit_date = DateTime.Now;
                                if (aDOTKS_Credit.Add(prinoVio_Credit2) < 1)
                                {
                                    context.Response.Write(jss.Serialize(new
                                    {
                                        retString = "-3",
                                        status = 0
                                    }));
                                    return;
                                }
                            }
                        }
                        // Plan progress is the sum, over every comma-separated paper id in the
                        // plan, of distinct members with a graded result for that paper. With 3
                        // members on one paper and 2 on another, the progress is 5.
                        if (!string.IsNullOrEmpty(byKey.Result_ExamPlanId))
                        {
                            PRINOVIO_ExamPlan byKey6 = new ADOTKS_ExamPlan().GetByKey(byKey.Result_ExamPlanId);
                            string[] array2 = byKey6.ExamPlan_ExamId.Split(new char[]
							{
								','
							});
                            StringBuilder stringBuilder4 = new StringBuilder();
                            for (int i = 0; i < array2.Length; i++)
                            {
                                stringBuilder4.Append(string.Concat(new string[]
								{
									"SELECT COUNT(1) as count FROM ( SELECT Result_ResultToMember FROM PRINOVIO_RESULT WHERE Result_ExamPlanId= '",
									byKey.Result_ExamPlanId.Replace("'", "''"),
									"' AND Result_State=0 and Result_ExamId='",
									array2[i].Replace("'", "''"),
									"' GROUP BY Result_ResultToMember ) AS TEMP;"
								}));
                            }
                            // The queries are sent as one batch; each returns one table whose
                            // first row holds its count.
                            DataSet userByOrgPm = new ADOTKS_Result().GetUserByOrgPm(stringBuilder4);
                            int num7 = 0;
                            foreach (DataTable dataTable2 in userByOrgPm.Tables)
                            {
                                num7 += Convert.ToInt32(dataTable2.Rows[0]["count"]);
                            }
                            new ADOTKS_ExamPlan().UpdateExamPlanSchedule(byKey.Result_ExamPlanId, num7);
                        }
                        // When epkey names an existing plan, the plan's ExamPlan_UserId gets a
                        // reminder naming this user and paper, and a public message announcing the
                        // finished plan is posted as this user.
                        if (!string.IsNullOrEmpty(epkey))
                        {
                            PRINOVIO_ExamPlan byKey7 = new ADOTKS_ExamPlan().GetByKey(epkey);
                            if (byKey7 != null)
                            {
                                new ADOTKS_Remind().Add(new PRINOVIO_Remind
                                {
                                    Deletemark = 1,
                                    Rem_Context = userName + "完成了[" + byKey2.Examination_Name + "]试卷。请您查看。",
                                    Rem_Date = DateTime.Now,
                                    Rem_GetUserID = byKey7.ExamPlan_UserId,
                                    Rem_ID = RM.Common.DotNetCode.CommonHelper.GetGuid,
                                    Rem_Status = 0,
                                    Rem_ToMemberID = userid,
                                    Rem_Type = 1
                                });
                                ADOTKS_Messige aDOTKS_Messige = new ADOTKS_Messige();
                                PRINOVIO_Messige model3 = new PRINOVIO_Messige
                                {
                                    Deletemark = 1,
                                    Messige_CollectCount = 0,
                                    Messige_Content = "我刚完成了[" + byKey7.ExamPlan_Name + "]考试计划,你也快来吧",
                                    Messige_Date = DateTime.Now,
                                    Messige_GetUserID = "",
                                    Messige_FilePoth = "",
                                    Messige_FileName = "",
                                    Messige_GetUserName = "",
                                    Messige_GoodCount = 0,
                                    Messige_ID = RM.Common.DotNetCode.CommonHelper.GetGuid,
                                    Messige_Readtime = DateTime.Now,
                                    Messige_Status = 0,
                                    Messige_Title = "",
                                    Messige_Type = 1,
                                    Messige_Url = "",
                                    Messige_UserID = userid,
                                    Messige_UserName = userName
                                };
                                aDOTKS_Messige.Add(model3);
                            }
                        }
                        // The saved result model is the reply, with status 0 like the other
                        // outcomes of this method.
                        context.Response.Write(jss.Serialize(new
                        {
                            retString = model2,
                            status = 0
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Turns a comma-separated subject list into quoted SQL literals. Each part is trimmed, and
        /// one outer pair of quotes is removed, undoing doubled quotes inside. Then the quotes are
        /// doubled again and the part is rewrapped. Example: " 'O''Neil' , Math" becomes
        /// 'O''Neil','Math'; an empty part becomes ''.
        /// </summary>
        private string QuoteKemuList(string str)
        {
            string[] parts = str.Split(new char[] { ',' });
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.Length >= 2 && p.StartsWith("'") && p.EndsWith("'"))
                {
                    p = p.Substring(1, p.Length - 2).Replace("''", "'");
                }
                parts[i] = "'" + p.Replace("'", "''") + "'";
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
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
