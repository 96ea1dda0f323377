/*
 * Saves an edited question list for an existing exam paper. It counts the questions and updates
 * the paper. It then upserts each question through Obj2SQL and bulk-inserts one detail row per
 * question, linking it to the paper with its score and order. A parent question with children is
 * saved before them, so each child can carry the parent's id. Obj2SQL records failed saves in
 * errorNums, and the reply returns them with the message and exam id. The detail list, leaving out
 * top-level items of type 7 and 8, is put in Session examDetail alongside examId.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Script.Serialization;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// SaveQuestionByEdit 的摘要说明
    /// </summary>
    public class SaveQuestionByEdit : IHttpHandler, IRequiresSessionState
    {

        

        /// <summary>
        /// These fields live for one request because IsReusable is false. errorNums collects the
        /// 1-based positions of items whose save failed, for example "2,5,".
        /// </summary>
        private ADOTKS_QuestionTypes qTypeServer = new ADOTKS_QuestionTypes();
        private ADOTKS_Questions queServer = new ADOTKS_Questions();
        private StringBuilder errorNums = new StringBuilder();

        public void ProcessRequest(HttpContext context)
        {
            string num = string.Empty;
            string examid = context.Request["exKey"];
            ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
            context.Response.ContentType = "text/plain";
            string array = context.Request["array"];

           // When pageType is true, every answer is blanked before saving. A missing value
           // converts to false.
           bool pageType =  System.Convert.ToBoolean(context.Request["pageType"]);

            JavaScriptSerializer jss = new JavaScriptSerializer();
            IList<GARMEREL.Busines.QueObj> queObj = new List<GARMEREL.Busines.QueObj>();
            queObj = jss.Deserialize(array, typeof(List<GARMEREL.Busines.QueObj>)) as IList<GARMEREL.Busines.QueObj>;
            // An empty or unreadable list writes nothing and reports a message.
            if (queObj == null || queObj.Count < 1)
            {
                num = LanguageHelper.GetKey("RandomQue_excep");
            }
            else
            {

                //修改分题数
                PRINOVIO_ExaminationPaper model = adoExam.GetByKey(examid);
                model.DeleteMark = 1;
                int index = 0;
                if (queObj != null && queObj.Count > 0)
                {

                    // This counts scoring units: a question with children counts as its number of
                    // children, and any other question counts as one. For example, [single, group
                    // of 3] gives 4.
                    for (int i = 0; i < queObj.Count; i++)
                    {
                        // 判断是否有子集题
                        if (queObj[i].child!=null&&queObj[i].child.Length>0)
                        {
                            index += queObj[i].child.Length;
                        }
                        else
                        {
                            index = index + 1;
                        }
                    }
                }
                model.Examination_QuestionCount = index;
                if (adoExam.Update(model) < 1)
                {
                    num = LanguageHelper.GetKey("RandomQue_error");
                    
                }
                else
                {

                    //创建关系
                    new ADOTKS_CoursewareDetail().DeleteDetailByExamKey(examid);
                    
                    int aveScore = -1;
                    int nSore = -1;

                    // index is at least 1 here because the list is non-empty. With SumScore 100
                    // over 7 units, aveScore is 14 and the remainder nSore is 2.
                    aveScore = model.Examination_SumScore / index;
                    if (model.Examination_SumScore % index != 0)
                        nSore = model.Examination_SumScore % index;
                    //大批量插入
                    DataTable dt = new DataTable("PRINOVIO_ExamDetail");
                    dt.Columns.Add("ExamDetail_Id", typeof(string));
                    dt.Columns.Add("ExamDetail_ExaminationId", typeof(string));
                    dt.Columns.Add("ExamDetail_QuestionsId", typeof(string));
                    dt.Columns.Add("ExamDetail_SortCode", typeof(int));
                    dt.Columns.Add("ExamDetail_ExamType", typeof(string));
                    dt.Columns.Add("DeleteMark", typeof(int));
                    dt.Columns.Add("ExamDetail_Fen", typeof(int));
                    int dCount = 1;

                    IList<PRINOVIO_ExamDetail> examDt = new List<PRINOVIO_ExamDetail>();
                    PRINOVIO_ExamDetail eDt = null;
                    for (int i = 0; i < queObj.Count; i++)
                    {
                        DataRow row = dt.NewRow();
                        // The remainder is added once, at the first type 3 item or at the last
                        // item. From that item on, aveScore includes it, so 14 becomes 16 in the
                        // example.
                        if (nSore > 0 && (queObj[i].Type == "3" || i == queObj.Count - 1))
                        {
                            aveScore = aveScore + nSore;
                            nSore = -1;
                        }

                        if (pageType)
                            queObj[i].Answer = null;

                        // Parents with children are saved with FID "0". Their children get the
                        // parent's question id as FID.
                        string fid = (queObj[i].child != null && queObj[i].child.Length > 0) ? "0" : "";
                        // The parent is saved before its children so its id already exists for
                        // them.
                        string id = Obj2SQL(queObj[i], aveScore, fid,i);

                        if (queObj[i].child != null)
                        {
                            for (int j = 0; j < queObj[i].child.Length; j++)
                            {
                                // Each child takes its sort code by incrementing dCount before
                                // use. The parent row then takes the current dCount.
                                dCount++;
                                DataRow tRow = dt.NewRow();
                                tRow["ExamDetail_Id"] = CommonHelper.GetGuid;
                                tRow["ExamDetail_ExaminationId"] = examid;
                                tRow["ExamDetail_QuestionsId"] = Obj2SQL(queObj[i].child[j], aveScore, id,i);
                                tRow["ExamDetail_SortCode"] = dCount;
                                tRow["ExamDetail_ExamType"] = queObj[i].child[j].Type;
                                tRow["DeleteMark"] = 1;
                                // An explicit score on the item overrides the computed default.
                                tRow["ExamDetail_Fen"] = string.IsNullOrEmpty(queObj[i].child[j].Score) ? aveScore : Convert.ToInt32(queObj[i].child[j].Score);

                                eDt = new PRINOVIO_ExamDetail();
                                eDt.ExamDetail_Id = tRow["ExamDetail_Id"].ToString();
                                eDt.ExamDetail_Fen = int.Parse(tRow["ExamDetail_Fen"].ToString());
                                dt.Rows.Add(tRow);
                                examDt.Add(eDt);
                            }
                        }
                        row["ExamDetail_Id"] = CommonHelper.GetGuid;
                        row["ExamDetail_ExaminationId"] = examid;
                        row["ExamDetail_QuestionsId"] = id;
                        row["ExamDetail_SortCode"] = dCount;
                        row["ExamDetail_ExamType"] = queObj[i].Type;
                        row["DeleteMark"] = 1;
                        row["ExamDetail_Fen"] = string.IsNullOrEmpty(queObj[i].Score) ? aveScore : Convert.ToInt32(queObj[i].Score);

                        
                        eDt = new PRINOVIO_ExamDetail();
                        eDt.ExamDetail_Id = row["ExamDetail_Id"].ToString();
                        eDt.ExamDetail_Fen = int.Parse(row["ExamDetail_Fen"].ToString());
                        dt.Rows.Add(row);
                        // Rows of type 7 and 8 are still inserted but are left out of the session
                        // detail list. Child rows are always added to it.
                        if (queObj[i].Type != "7" && queObj[i].Type != "8")
                        {
                            examDt.Add(eDt);
                        }
                        // For items without children, the rows get sort codes 1, 2, 3 in order.
                        dCount++;
                        model.Examination_QuestionCount = dCount + 1;
                    }

                    context.Session["examId"] = examid;
                    // Both session keys are set before the bulk insert, so they hold values even
                    // if the insert fails.
                    context.Session["examDetail"] = examDt;
                    //添加到试卷题库
                    if (!DataFactory.SqlDataBase().SqlBulkCopyImport(dt))
                    {
                        num = num + "，" + LanguageHelper.GetKey("exam_creat_Excep");
                    }
                }
            }
            string result = jss.Serialize(new
            {
                success = num,
                error = errorNums.ToString(),
                examID = examid
            });
            context.Response.Write(result);
            context.Response.End();
        }
        /// <summary>
        /// Maps one posted question to a question entity, saves it and returns the question id
        /// used. It updates when obj.Id is set and otherwise adds the question under a new GUID.
        /// avg is the default score when obj.Score is empty, and fid is the parent id. index is the
        /// top-level position written to errorNums when the save returns a negative result. Only
        /// the first title and the first answer element are stored.
        /// </summary>
        public string Obj2SQL(QueObj obj, int avg,string fid,int index)
        {
            PRINOVIO_Questions tkM = new PRINOVIO_Questions();
            tkM.DeleteMark = 1;
            tkM.Questions_Id = obj.Id;
            tkM.Questions_QtId = qTypeServer.GetQuestionTypeId(obj.Type);
            tkM.Questions_SourceToDate = DateTime.Now;
            tkM.Questions_SourceToMember = RequestSession.GetSessionUser().UserName + "";
            tkM.Questions_DefaultScore = (obj.Score != null && obj.Score != "") ? Convert.ToInt32(obj.Score) : avg;
            tkM.Questions_Title = obj.Title[0];
            tkM.Questions_Answer = (obj.Answer != null && obj.Answer.Length > 0) ? obj.Answer[0] : "";
            tkM.Questions_Discription = obj.Dis;
            tkM.Questions_FID = fid;
            // The indexer throws as soon as Option has fewer entries, and the empty catch leaves
            // the remaining option fields unset. For example, four options fill One to Four only.
            try
            {
                tkM.Questions_OptionOne = (obj.Option[0] == null) ? "" : obj.Option[0];
                tkM.Questions_OptionTwo = (obj.Option[1] == null) ? "" : obj.Option[1];
                tkM.Questions_OptionThree = (obj.Option[2] == null) ? "" : obj.Option[2];
                tkM.Questions_OptionFour = (obj.Option[3] == null) ? "" : obj.Option[3];
                tkM.Questions_OptionFive = (obj.Option[4] == null) ? "" : obj.Option[4];
                tkM.Questions_OptionSix = (obj.Option[5] == null) ? "" : obj.Option[5];
                tkM.Questions_OptionSeven = (obj.Option[6] == null) ? "" : obj.Option[6];
                tkM.Questions_OptionEight = (obj.Option[7] == null) ? "" : obj.Option[7];
                tkM.Questions_OptionNine = (obj.Option[8] == null) ? "" : obj.Option[8];
                tkM.Questions_OptionTen = (obj.Option[9] == null) ? "" : obj.Option[9];
            }
            catch { }

            if (obj.Id != "" && obj.Id!=null)
            {
                if (queServer.Update2(tkM) < 0)
                {
                    errorNums.AppendFormat("{0},", index + 1);
                }
            }
            else
            {
                tkM.Questions_Id = CommonHelper.GetGuid;
                if (queServer.Add(tkM) < 0)
                {
                    errorNums.AppendFormat("{0},", index + 1);
                }
            }
            return tkM.Questions_Id;
           
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds count to a courseware type's question total and repeats this for each parent until
        /// the parent id is "0". This way the change reaches every ancestor up to the root. Only
        /// the first row returned for each key is used.
        /// </summary>
        private void UpdateTypeCount(ADOTKS_CoursewareType adoctype, string examtypeid, int count)
        {
            IList<PRINOVIO_CoursewareType> ctyps = adoctype.GetByKey(examtypeid);
            if (ctyps != null && ctyps.Count > 0)
            {
                if (ctyps[0].CoursewareType_ParentId != "0")
                {
                    adoctype.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(examtypeid, ctyps[0].CoursewareType_QuestionsCount + count, "CoursewareType_QuestionsCount");
                    UpdateTypeCount(adoctype, ctyps[0].CoursewareType_ParentId, count);
                }
                else
                {
                    adoctype.UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(examtypeid, ctyps[0].CoursewareType_QuestionsCount + count, "CoursewareType_QuestionsCount");

                }
            }
        }
    }
}
