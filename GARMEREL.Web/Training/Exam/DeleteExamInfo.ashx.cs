/*
 * Handles a request that checks or deletes exam papers and exam results, and replies with a
 * plain-text number. The action parameter picks the branch. "ck" reports whether any of the
 * comma-separated ids in pV is still used by result or exam detail rows. "del" removes either
 * result rows or whole papers. Paper deletion goes through DeleteExam or DeleteExam2, which follow
 * the same order of steps and differ only in which linked questions they remove. Each branch ends
 * the response once its value is written.
 */
using System;
using System.Web;

using GARMEREL.Busines.DAL;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using System.Data;
using System.Collections.Generic;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetFile;
using System.Web.SessionState;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// DeleteExamInfo 的摘要说明
    /// </summary>
    public class DeleteExamInfo : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string cType = context.Request["action"];
            string value = context.Request["pV"];
            //是否可以删除密卷中的数据
            string isDelFromSecrecy = context.Request["ct"];
            RM_System_IDAO systemidao = new RM_System_Dal();

            // pV is a comma-separated id list, so "a,b" gives two ids; they are result ids for a
            // plain delete and paper ids everywhere else.
            string[] values = value.Split(new char[] { ',' });

            ADOTKS_ExamPlan adoExamPlan = new ADOTKS_ExamPlan();
            switch (cType)
            {
                case "del":
                    // Without ct the ids are taken as result ids and only those result rows go;
                    // the number written is whatever DeleteData_Base returns.
                    if (string.IsNullOrEmpty(isDelFromSecrecy))
                    {
                        context.Response.Write(systemidao.DeleteData_Base("PRINOVIO_Result", "Result_Id", values));
                        context.Response.End();
                    }
                    else
                    {
                        //删除试卷及题目
                        if (!string.IsNullOrEmpty(context.Request["delque"]))
                        {
                            // When delque is present every question of the paper is removed with
                            // it; otherwise DeleteExam keeps questions that another paper still
                            // uses.
                            context.Response.Write(DeleteExam2(values, systemidao, context, adoExamPlan));

                        }
                        else
                        {
                            context.Response.Write(DeleteExam(values, systemidao, context, adoExamPlan));
                        }
                        context.Response.End();
                    }
                    break;
                case "ck":
                    // A check without ct ends with an empty body.
                    if (string.IsNullOrEmpty(isDelFromSecrecy))
                    {
                        context.Response.End();
                    }
                    else
                    {
                        // The check stops at the first id found in use and writes that count, so
                        // the client gets 0 only when no id has any result or detail rows.
                        foreach (string v in values)
                        {
                            //试卷是否已经交卷不能删除
                            if (WriteResult(DataFactory.SqlDataBase().IsExist("PRINOVIO_Result", "Result_ExamId", v), context) || WriteResult(DataFactory.SqlDataBase().IsExist("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", v), context)) { return; }
                        }
                        context.Response.Write(0);
                        context.Response.End();
                    }
                    break;
                default:
                    break;
            }
            // An unknown or missing action reaches here and also ends with an empty body.
            context.Response.End();
        }

        #region 判断是否能删除试卷
        /// <summary>
        /// 写是否能删除试卷
        /// </summary>
        /// <param name="toResult"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private bool WriteResult(int toResult, HttpContext context)
        {
            // A positive count is sent as it is (3 result rows gives "3") and the request ends;
            // zero writes nothing, so the caller goes on to its next check.
            if (toResult > 0) { context.Response.Write(toResult); context.Response.End(); return true; }
            else return false;
        }

        /// <summary>
        /// 删除试卷所对应的试题,已经考试组卷考试记录
        /// </summary>
        /// <param name="values"></param>
        /// <param name="systemidao"></param>
        /// <returns></returns>
        public static int DeleteExam(string[] values, RM_System_IDAO systemidao, HttpContext context, ADOTKS_ExamPlan adoExamPlan)
        {
            // Steps run in a fixed order: results for all ids, then for each id its XML file, its
            // questions and detail rows and its exam plan, then ExamRandom rows, and last the
            // paper rows, whose delete count is the result.
            systemidao.DeleteData_Base("PRINOVIO_Result", "Result_ExamId", values);
            foreach (string examid in values)
            {
                // Path.GetFileName keeps only the last segment of the id, so the file looked for
                // is always directly under Resources/ExamXml.
                DirFileHelper.DeleteFile(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", System.IO.Path.GetFileName(examid))));
                if (DataFactory.SqlDataBase().IsExist("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", examid) > 0)
                {
                    List<PRINOVIO_ExamDetail> list = new ADOTKS_ExamDetail().GetQuestionsByExamId(examid);
                    List<string> newq = new List<string>();
                    foreach (PRINOVIO_ExamDetail queid in list)
                    {
                        // The papers of each question are looked up one question at a time; a
                        // question also used by one other paper gives two rows and is kept, while
                        // a single row marks it for deletion.
                        DataTable dt = new ADOTKS_ExaminationPaper().GetExamPaperAllByQid("'" + queid.ExamDetail_QuestionsId + "'");
                        if (dt != null && dt.Rows.Count == 1)
                        {
                            //只能查出来唯一的， 说明该题没有任何关联的试卷
                            newq.Add(queid.ExamDetail_QuestionsId);
                        }
                    }
                    // Detail rows go only after all the lookups above have run, and before the
                    // questions they point to.
                    systemidao.DeleteData_Base("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", new string[] { examid });
                    if (newq != null && newq.Count > 0)
                    {
                        systemidao.DeleteData_Base("PRINOVIO_Questions", "Questions_Id", newq.ToArray());
                    }
                }
                adoExamPlan.DeleteExamPlan(examid);
            }
            systemidao.DeleteData_Base("PRINOVIO_ExamRandom", "ExamRandom_ExamId", values);
            return systemidao.DeleteData_Base("PRINOVIO_ExaminationPaper", "Examination_EpId", values);
        }

        /// <summary>
        /// 删除试卷所对应的试题,已经考试组卷考试记录
        /// </summary>
        /// <param name="values"></param>
        /// <param name="systemidao"></param>
        /// <returns></returns>
        public static int DeleteExam2(string[] values, RM_System_IDAO systemidao, HttpContext context, ADOTKS_ExamPlan adoExamPlan)
        {
            // Same order as DeleteExam, but every question listed for the paper is collected
            // without checking other papers, so questions shared with another paper are deleted
            // too.
            systemidao.DeleteData_Base("PRINOVIO_Result", "Result_ExamId", values);
            foreach (string examid in values)
            {
                DirFileHelper.DeleteFile(context.Server.MapPath(string.Format("~/Resources/ExamXml/{0}.xml", System.IO.Path.GetFileName(examid))));
                if (DataFactory.SqlDataBase().IsExist("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", examid) > 0)
                {
                    List<PRINOVIO_ExamDetail> list = new ADOTKS_ExamDetail().GetQuestionsByExamId(examid);
                    List<string> newq = new List<string>();
                    foreach (PRINOVIO_ExamDetail queid in list)
                        newq.Add(queid.ExamDetail_QuestionsId);
                    systemidao.DeleteData_Base("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", new string[] { examid });
                    if (newq.Count > 0)
                    {
                        systemidao.DeleteData_Base("PRINOVIO_Questions", "Questions_Id", newq.ToArray());
                    }
                }
                adoExamPlan.DeleteExamPlan(examid);
            }
            systemidao.DeleteData_Base("PRINOVIO_ExamRandom", "ExamRandom_ExamId", values);
            return systemidao.DeleteData_Base("PRINOVIO_ExaminationPaper", "Examination_EpId", values);
        }
        #endregion

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request.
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
