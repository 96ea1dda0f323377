/*
 * Serves JSON to the page according to the "action" request value. "CusAll" returns every custom
 * exam. "ExamAll" returns the exam papers linked to the custom exam whose id is "key", through the
 * PRINOVIO_Exam_Custom link table. Either action writes the number 0 instead of JSON when the list
 * is null or empty, and any other action writes nothing.
 */
using RM.Common.DotNetCode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RM.Common.DotNetBean;


using System.Web.Script.Serialization;

using CalroTra.Dal;
using CalroTra.Models;
namespace GARMEREL.Web.Training.DataStatistics
{
    /// <summary>
    /// GetCustomExamData 的获得定制考卷和考卷的数据
    /// </summary>
    public class GetCustomExamData : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            ADOTKS_CustomExam cusdata = new ADOTKS_CustomExam();
            ADOTKS_ExaminationPaper examdata = new ADOTKS_ExaminationPaper();
            JavaScriptSerializer js = new JavaScriptSerializer();
            string action = context.Request["action"];
            string key = context.Request["key"];
            // There is no default branch, so a missing or unknown action leaves the response body
            // empty.
            switch (action)
            { 
                case "CusAll":
                    IList<PRINOVIO_CustomExam> cusarr = cusdata.GetAll();
                    if (cusarr != null && cusarr.Count>0)
                    {
                        context.Response.Write(js.Serialize(cusarr));
                    }
                    else
                    {
                        context.Response.Write(0);
                    }
                       break;
                case "ExamAll":
                        // The key goes inside a SQL string literal with each single quote doubled
                        // and null treated as empty, so a key of ab'c is sent as 'ab''c'.
                        IList<PRINOVIO_ExaminationPaper> examarr = examdata.GetAll(" and Examination_EpId in"+
                                                                            "(select Examination_EpId from PRINOVIO_Exam_Custom where CustomExam_Id='" + (key ?? "").Replace("'", "''") + "')");
                    if (examarr != null && examarr.Count > 0)
                    {
                        context.Response.Write(js.Serialize(examarr));
                    }
                    else
                    {
                        context.Response.Write(0);
                    }
                       break;
            }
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
