/*
 * Returns every exam plan as JSON for a plan picker. All plans from ADOTKS_ExamPlan are copied
 * into a two-column DataTable (ID, PlanName) and serialized under the name "ExamPlan_List". No
 * session state is loaded, since the handler does not implement IRequiresSessionState.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// 选择考试计划的编码
    /// </summary>
    public class ExamPlanList_Get : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
          
            context.Response.ContentType = "text/plain";

            var ad = new ADOTKS_ExamPlan();
            // The empty filter fetches all plans. Because the result is cast with as, the loop
            // needs GetAll to return an IList<PRINOVIO_ExamPlan>.
            var list = ad.GetAll("") as IList<PRINOVIO_ExamPlan>;
            DataTable dt = new DataTable();
            dt.Columns.Add("ID",typeof(string));
            dt.Columns.Add("PlanName",typeof(string));
            foreach (var item in list)
            {
                DataRow dr = dt.NewRow();
                dr["ID"] = item.ExamPlan_Id.ToString();
                dr["PlanName"] = item.ExamPlan_Name.ToString();
                dt.Rows.Add(dr);
            }
            context.Response.Write(RM.Common.DotNetJson.JsonHelper.DataTableToJson(dt, "ExamPlan_List"));
            context.Response.ContentType = "text/plain";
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
