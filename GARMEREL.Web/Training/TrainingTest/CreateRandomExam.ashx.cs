/*
 * Creates a random-draw exam paper from posted rules and replies with JSON holding a message, the
 * new paper id and a rule error. The paper row is added first. Only if that succeeds are the
 * per-type draw rules bulk-inserted. After that, one ratio rule row is saved when the learn
 * setting suijichutiguizeshezhi has Set_IsOpen 0. The new id is also stored in Session examId for
 * later pages. An empty success value means every step that ran succeeded.
 */
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetRedis;
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// CreateRandomExam 的摘要说明
    /// </summary>
    public class CreateRandomExam : IHttpHandler, IRequiresSessionState
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";

            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The array value is a JSON list of draw rules, sS is the total score and sC is the
            // question count.
            string array = context.Request.Params["array"];
            int ssCount = Convert.ToInt32(context.Request.Params["sS"]);
            int scCount = Convert.ToInt32(context.Request.Params["sC"]);
            string biliArr = context.Request.Params["biliArr"];
            string norepeatArr = context.Request["norepeatArr"].ToString();
            string isAppear = context.Request["isAppear"].ToString(); 

            string num = string.Empty;
            string errorNum = "0";
            // The id is generated up front so the same value links the paper, its rule rows, the
            // session and the reply, even when creation fails.
            string examid = CommonHelper.GetGuid;



            IList<PRINOVIO_ExamRandom> rList = jss.Deserialize(array, typeof(List<PRINOVIO_ExamRandom>)) as IList<PRINOVIO_ExamRandom>;
            // A body that deserializes to null, or a total score or question count of zero or
            // less, stops the request before anything is written.
            if (rList == null || ssCount <= 0 || scCount <= 0)
            {
                num = LanguageHelper.GetKey("exam_creat_redExcep");
            }
            else
            {
                //创建试卷
                PRINOVIO_ExaminationPaper eModel = new PRINOVIO_ExaminationPaper();
                eModel.Examination_EpId = examid;
                eModel.Examination_Count = 1;
                // The paper type comes from GetExamTypeId(false), not from the request.
                PRINOVIO_ExaminationType eTypeM = new ADOTKS_ExaminationType().GetExamTypeId(false);
                eModel.Examination_EpTypeId = eTypeM.ExaminationType_EtId;
                eModel.Examination_TypeName = eTypeM.ExaminationType_Name ;
                // These are fixed defaults: pass score 60 and Examination_QuestionDate 30.
                // SumScore and QuestionCount take the posted sS and sC.
                eModel.Examination_PassScore = 60;
                eModel.Examination_QuestionDate = 30;
                eModel.Examination_Name = LanguageHelper.GetKey("exam_newReadm");
                eModel.Examination_SumScore = ssCount;
                eModel.DeleteMark = 1;
                eModel.Examination_Spell = "SJXSJ";
                eModel.Examination_CreateDate = DateTime.Now;
                eModel.Examination_QuestionCount = scCount;
                eModel.Examination_Discription = LanguageHelper.GetKey("exam_readm");
                eModel.Examination_IsRandom = 1;
                if (new ADOTKS_ExaminationPaper().Add(eModel) < 1)
                {
                    num = LanguageHelper.GetKey("exam_add_Failure");
                }
                else
                {
                    //添加试题
                    DataTable dt = new DataTable("PRINOVIO_ExamRandom");
                    dt.Columns.Add("ExamRandom_Id", typeof(string));
                    dt.Columns.Add("ExamRandom_ExamId", typeof(string));
                    dt.Columns.Add("ExamRandom_TypeId", typeof(string));
                    dt.Columns.Add("ExamRandom_QueCount", typeof(int));
                    dt.Columns.Add("ExamRandom_Lv", typeof(int));
                    dt.Columns.Add("ExamRandom_QtId", typeof(int));
                    dt.Columns.Add("ExamRandom_Proportion", typeof(int));
                    dt.Columns.Add("DeleteMark", typeof(int));
                    for (int i = 0; i < rList.Count; i++)
                    {
                        DataRow row = dt.NewRow();
                        row["ExamRandom_Id"] = CommonHelper.GetGuid;
                        row["ExamRandom_ExamId"] = examid;
                        row["ExamRandom_TypeId"] = rList[i].ExamRandom_TypeId;
                        row["ExamRandom_QueCount"] = rList[i].ExamRandom_QueCount;
                        row["ExamRandom_Proportion"] = rList[i].ExamRandom_Proportion;
                        row["ExamRandom_Lv"] = rList[i].ExamRandom_Lv;
                        row["ExamRandom_QtId"] = rList[i].ExamRandom_QtId;
                        row["DeleteMark"] = 1;
                        dt.Rows.Add(row);
                    }
                    // The session id is set before the bulk insert, so it holds the id even if the
                    // insert fails.
                    context.Session["examId"] = examid;
                    // A failed insert records a message but does not skip the ratio rule step.
                    if (!DataFactory.SqlDataBase().SqlBulkCopyImport(dt))
                        num = LanguageHelper.GetKey("exam_creat_Excep");

                    //添加有难度类型比例关系
                    PRINOVIO_LearnToSet nandumodel = new ADOTKS_LearnToSet().GetByKey("suijichutiguizeshezhi");
                    // Ratio rules are saved only while this setting reports Set_IsOpen 0.
                    if (nandumodel.Set_IsOpen == 0)
                    {
                        PRINOVIO_ExamRandomRule examRuleM = new PRINOVIO_ExamRandomRule();

                        // biliArr is a JSON list of ratio rules whose scale and fixation values
                        // are copied into the single rule row.
                        IList<PRINOVIO_ExamRandomRule> bList = jss.Deserialize(biliArr, typeof(List<PRINOVIO_ExamRandomRule>)) as IList<PRINOVIO_ExamRandomRule>;
                        examRuleM.ExamRandomRule_ID = CommonHelper.GetGuid;
                        examRuleM.ExamRandomRule_ExamID = examid;
                        examRuleM.ExamRandomRule_IsAppear = isAppear; 
                        examRuleM.ExamRandomRule_Norepeat = norepeatArr;
                        // A null ratio list still saves the rule row, with only id, exam, appear
                        // and no-repeat values set. The success message then reports the rule
                        // exception.
                        if (bList == null)
                        {
                            num = LanguageHelper.GetKey("exam_creat_redExcep");
                        }
                        else
                        {
                            for (int i = 0; i < bList.Count; i++)
                            {
                                examRuleM.ExamRandomRule_Scale = bList[i].ExamRandomRule_Scale;
                                examRuleM.ExamRandomRule_ScaleValue = bList[i].ExamRandomRule_ScaleValue;
                                examRuleM.ExamRandomRule_Fixation = bList[i].ExamRandomRule_Fixation;
                                examRuleM.ExamRandomRule_FixRelation = bList[i].ExamRandomRule_FixRelation;
                                examRuleM.ExamRandomRule_FixationValue = bList[i].ExamRandomRule_FixationValue;
                            }
                        }
                        examRuleM.DeleteMark = 1;
                        // A failure here goes to error rather than success, and the paper and its
                        // draw rules are kept.
                        if (new ADOTKS_ExamRandomRule().Add(examRuleM) > 0)
                        { 
                        }
                        else
                            errorNum = LanguageHelper.GetKey("exam_creat_Excep_rule");
                    }
                }
            }
            // success holds a localized message or stays empty. error is "0" unless the rule row
            // failed to save.
            string result = jss.Serialize(new
            {
                success = num,
                examID = examid,
                error = errorNum
            });
            context.Response.Write(result);
            context.Response.End();
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
