/*
 * Deletes an examination paper named by the "pV" request value, for managers only. It first looks
 * up the paper's exam-detail rows to collect the question ids they reference, then removes those
 * detail rows, the questionnaire-detail rows and question rows for those ids, and finally the
 * paper row. The result of the paper delete is written back as plain text.
 */
using System.Collections.Generic;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines.IDAO;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Training.QuesNaire
{
    /// <summary>
    /// DeleteQueNai 的摘要说明
    /// </summary>
    public class DeleteQueNai : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Non-managers get status 401 with an empty body, and nothing is deleted.
            if (!RM.Common.DotNetBean.RequestSession.IsManager())
            {
                context.Response.StatusCode = 401;
                return;
            }
            ADOTKS_Questions dal = new ADOTKS_Questions();
            string pV = context.Request["pV"];
            
            RM_System_IDAO IDal = new RM_System_Dal();
            List<PRINOVIO_ExamDetail> list_PRINOVIO_ExamDetail = new ADOTKS_ExamDetail().GetQuestionsByExamId(pV);
            if (list_PRINOVIO_ExamDetail != null && list_PRINOVIO_ExamDetail.Count > 0)
            {
                // Ids are copied before the detail rows are deleted; three detail rows give three
                // ids.
                string[] list_Ids = new string[list_PRINOVIO_ExamDetail.Count];
                for (int i = 0; i < list_PRINOVIO_ExamDetail.Count; i++)
                    list_Ids[i] = list_PRINOVIO_ExamDetail[i].ExamDetail_QuestionsId;
                IDal.DeleteData_Base("PRINOVIO_ExamDetail", "ExamDetail_ExaminationId", new string[] { pV });
                IDal.DeleteData_Base("PRINOVIO_QueNaiDetail", "PRINOVIO_QueNaiDetail_QuestionsId", list_Ids);
                IDal.DeleteData_Base("PRINOVIO_Questions", "Questions_Id", list_Ids);
            }
            // Runs even when the paper has no detail rows, so an empty paper is still removed.
            context.Response.Write(IDal.DeleteData_Base("PRINOVIO_ExaminationPaper", "Examination_EpId", new string[] { pV }));

            context.Response.End();
           
        }

        /// <summary>
        /// Returning false means ASP.NET does not reuse this handler instance for other requests.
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
