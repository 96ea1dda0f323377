/*
 * Renders, for the session user and the training plan given by "key", a paged HTML table of that
 * user's courseware. Each row carries a "start learning" link whose target page depends on the
 * courseware pattern. The table is built in cstable, and examPlanName is filled in for the page
 * markup. Visitors without a session user have their session dropped and are redirected to the
 * index page with the current URL. Only for signed-in users is DataBindGrid hooked to the pager's
 * pageHandler event. The binding hands the total match count back to the pager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetBean;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using System.Data.SqlClient;
using System.Collections;
using GARMEREL.Busines;
using CalroTra.Dal;
namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_List : System.Web.UI.Page
    {
        ADOTKS_Courseware dal = new ADOTKS_Courseware();
        /// <summary>
        /// Public so the markup can emit it. DataBindGrid only appends to it and never clears it.
        /// </summary>
        public StringBuilder cstable = new StringBuilder();
        public string examPlanName = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                // Both Abandon and Clear run before the redirect. The pager handler is therefore
                // never registered for such a request.
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
            }
            else
            {
                this.PageControl1.pageHandler += PageControl1_pageHandler;            
            }
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            // Request["key"] searches the query string, form, cookies and server variables, in
            // that order, for the training plan id.
            DataBindGrid(Request["key"]);
        }

        private void DataBindGrid(string examPlanId)
        {
            CalroTra.Models.PRINOVIO_TrainingPlan plan = new CalroTra.Dal.ADOTKS_TrainingPlan().GetByKey(examPlanId);
            examPlanName = plan.PlanName;
            string userId = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();//获取用cookie中保存的用户Id值
            string unitId = RM.Common.DotNetBean.RequestSession.GetSessionUser().Open.ToString();
            int total = 0;
            // Returns only the current page of courseware. Through ref, total receives the full
            // match count across all pages.
            IList csList = dal.GetUserCSListByPage(userId, examPlanId, PageControl1.PageIndex, ref total, PageControl1.PageSize);
            // The header has nine columns whose captions come from LanguageHelper keys; each row
            // appended below must keep the same order.
            cstable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\">" +
                                    "<thead>" +
                                        "<tr>" +
                                            "<td>" +
                                              RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_kechengname") +
                                            "</td>" +
                                            "<td>" +
                                                RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_peixuntype") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_peixunjs") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_peixunsc") +
                                            "</td>" +
                                            "<td>" +
                                                  RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_jindu") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_kedexuefen") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xuexidate") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_msmc") +
                                            "</td>" +
                                            "<td>" +
                                                 RM.Common.DotNetConfig.LanguageHelper.GetKey("Cz") +
                                            "</td>" +
                                        "</tr>" +
                                    "</thead>" +
                                    "<tbody>");
            // Both checks must pass. Otherwise a single message row closes the table, and the
            // pager's RecordCount is left unchanged.
            if (total > 0&&csList.Count>0)
            {
               
                    string learnFen = "";
                    string Type="";
                    foreach (CalroTra.Models.PRINOVIO_Courseware cs in csList)
                    {
                        // Reset for each course so that a previous row's type label or link never
                        // carries into this row.
                        learnFen = "";
                        Type = "";
                        // Patterns are compared literally against stored pattern names. Each name
                        // maps to its own type label and learning page. An unmatched pattern falls
                        // to Learn_Custom with an empty type label.
                        if (cs.Courseware_Pattern == "三分屏模式")
                        {
                            Type = RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_SPinModel");

                            learnFen = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'  target=\"1\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_state") + "</a>";
                        } else  if (cs.Courseware_Pattern == "文档模式")
                        {
                          
                            Type = RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_FileModel");
                            
                            learnFen = " <a href='/Training/Learn/LearnFiles.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'  target=\"1\">"     + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_state") + "</a>";
                        }
                        else if (cs.Courseware_Pattern == "大屏模式")
                        {
                             Type = RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_BigModel");
                           
                            // Only this pattern's link also passes the plan key, as plankey.
                            learnFen = learnFen + " <a href='/Training/Learn/LearnPC.aspx?key=" + cs.Courseware_CsID + "&plankey=" + Request["key"] + "' class='csinfo_buy'  target=\"1\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_state")  + "</a> ";
                        }
                        else
                        {
                           
                            learnFen = learnFen + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + cs.Courseware_CsID + "' class='csinfo_buy'  target=\"1\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_state") + "</a> ";


                        }
                        string lastRead = "";
                        // A default DateTime means the course was never studied and leaves the
                        // cell empty. In a custom format, "/" is the culture's date separator. So
                        // under a culture that uses "-", MinValue prints as "0001-01-01 00:00:00",
                        // which the second test catches. The short-date test covers other
                        // separators.
                        if (!((cs.Schedule_LastDate.ToString("yyyy/MM/dd HH:mm:ss") == "0001/01/01 00:00:00") || (cs.Schedule_LastDate.ToString("yyyy-MM-dd HH:mm:ss") == "0001-01-01 00:00:00") ||
                            cs.Schedule_LastDate.ToShortDateString() == DateTime.MinValue.ToShortDateString()))
                        {
                            lastRead = cs.Schedule_LastDate.ToString("yyyy/MM/dd HH:mm:ss");
                        }
                        // getprogress receives "done,total" as two script arguments. Without a
                        // schedule, a course whose SumDate is 45 yields getprogress(0,45).
                        cstable.Append("<tr><td>" + cs.Courseware_CsName + "</td><td>" + cs.CoursewareType_CtName + "</td><td>" + cs.Courseware_CsTeacher + "</td><td>" + cs.Courseware_SumDate + "</td><td><script>getprogress(" + (cs.Schedule_Process == null ? "0," + cs.Courseware_SumDate : cs.Schedule_Process) + ")</script></td><td>" + cs.PCScredit + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterList_fen") + "</td><td>" + lastRead   + "</td><td>" + Type + "</td><td>" + learnFen + "</td></tr>");
                    }
                    cstable.Append("</tbody></table>");
                    // The pager uses the full count, not csList.Count, to work out its page links.
                    PageControl1.RecordCount = total;
                
            }
            else
            {
                cstable.Append("<tr><td colspan='10' style='color:red;text-align:center'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notCoure") + "</td></tr></tbody></table>");
            }
           
           
        }
}
}
