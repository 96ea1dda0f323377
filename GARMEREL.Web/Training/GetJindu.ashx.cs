/*
 * Writes a user's training progress as an HTML progress bar in a text/plain response. With userid
 * and rid, the progress rows come from GetUserJindu and the total from the courseware of plans
 * whose user class is 所属角色 with class id rid. With userid and Planid, the rows come from
 * GetUserJinduByPlan and the total from that plan's courseware. In both cases the total is the sum
 * of Courseware_SumDate, and GetJd turns the rows and the total into the bar text and its width. A
 * request that has neither pair writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines;
using System.Data;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training
{
    /// <summary>
    /// GetJindu 输出用户的培训进度条
    /// </summary>
    public class GetJindu : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // The rid branch is checked first, so when both rid and Planid are sent the role-based
            // total is used.
            if ((context.Request["userid"] != null) && (context.Request["rid"] != null))
            {
                DataTable ds = new ADOTKS_TrainingPlan().GetUserJindu(context.Request["userid"].ToString(), context.Request["rid"].ToString());
                // Single quotes in rid are doubled so the value stays inside the SQL string
                // literal.
                IList<PRINOVIO_Courseware> courlist = adocs.GetAll(" Courseware_CsID IN (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID in (SELECT Planid FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUserClass='所属角色' and PUserClassID='" + context.Request["rid"].Replace("'", "''") + "'))");
                int con = 0;
                if (courlist != null && courlist.Count > 0)
                {
                    foreach (PRINOVIO_Courseware tk in courlist)
                    {
                        PRINOVIO_Courseware prinovio = tk;
                        // con is the total Courseware_SumDate of the listed courseware and becomes
                        // the bar's denominator; a null or empty list leaves it 0.
                        con += prinovio.Courseware_SumDate;
                    }
                }
                GetJd(context, ds, con);
            }
            else if ((context.Request["userid"] != null) && (context.Request["Planid"] != null))
            {
                DataTable ds = new ADOTKS_TrainingPlan().GetUserJinduByPlan(context.Request["userid"].ToString(), context.Request["Planid"].ToString());
                IList<PRINOVIO_Courseware> courlist = adocs.GetAll(" and Courseware_CsID in (select Courseware_CsID from PRINOVIO_TrainingPlanCS where PlanID = '" + context.Request["Planid"].Replace("'", "''") + "')");
                int con = 0;
                if (courlist != null && courlist.Count > 0)
                {
                    foreach (PRINOVIO_Courseware tk in courlist)
                    {
                        PRINOVIO_Courseware prinovio = tk;
                        con += prinovio.Courseware_SumDate;
                    }
                }
                GetJd(context, ds, con);
            }
            
          
        }
        /// <summary>
        /// Courseware data access is shared by both branches. Because IsReusable is false, each
        /// request gets a new handler instance.
        /// </summary>
        private ADOTKS_Courseware adocs = new ADOTKS_Courseware();
        /// <summary>
        /// Adds up the user's progress from every row and writes it as "progress/total" together
        /// with a width percentage. A null table writes the localized no-plan text, and a table
        /// with no rows writes nothing.
        /// </summary>
        private static void GetJd(HttpContext context, DataTable dt,int Sumcount)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    int userpointer = 0;
                    int sumpointer = 0;
                    int jd = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Only the part before the first comma in each row's first column is
                        // counted, and it must parse as an integer or Convert.ToInt32 throws.
                        string[] a = dt.Rows[i][0].ToString().Split(',');
                        userpointer = userpointer + Convert.ToInt32(a[0]);
                    }
                    sumpointer = Sumcount;
                    if (sumpointer > 0)
                    {

                        // The percentage is truncated integer math: 45 of 60 gives 4500 / 60 = 75.
                        jd = (userpointer * 100) / sumpointer;
                    }
                    else
                    {
                        jd = 0;
                    }
                    // Progress above the total caps the bar at 100%, which also covers a total of
                    // 0 with some progress. The text still shows the raw numbers, for example
                    // 70/60.
                    if (userpointer > sumpointer )
                    {
                        jd = 100;
                    }
                    context.Response.Write("<div class=\"process-bar\"><div class=\"pb-wrapper\"><div class=\"pb-container\"><div class=\"pb-text\"> " + userpointer + "/" + sumpointer + "</div><div class=\"pb-value\" style=\"width: " + jd + "%;\"></div></div></div></div>");
                }
            }
            else
            {
                context.Response.Write(LanguageHelper.GetKey("GrowthPlan_zwdypxjh",""));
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
