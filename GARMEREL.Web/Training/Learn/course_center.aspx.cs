/*
 * Lists the session user's training plans and, for each plan, its courses with progress bars and
 * exam buttons. A normal load writes the plan blocks into cstable. Each block carries a script
 * that requests this same page with action=exampaper and the plan id; that request writes the
 * course fragment straight to the response and ends it. action=learnpaper returns the plan blocks
 * alone in the same way. getprogress turns a "done,total" string into a bar whose width is the
 * percentage done.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Training.Learn
{
    public partial class course_center : System.Web.UI.Page
    {
        ADOTKS_Courseware dal = new ADOTKS_Courseware();
        public StringBuilder cstable = new StringBuilder();
        /// <summary>
        /// Base address prepended to each course cover image path, read from the DistributedUrl app
        /// setting.
        /// </summary>
        string DistributedUrl = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("DistributedUrl");
        protected void Page_Load(object sender, EventArgs e)
        {
            // All work happens on a first request only, not on postbacks.
            if (!IsPostBack)
            {
                var UserId = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
                string Open = RM.Common.DotNetBean.RequestSession.GetSessionUser().Open.ToString();
                if (!string.IsNullOrEmpty(Request["action"]))
                {
                    if (Request["action"] == "exampaper")
                    {
                        StringBuilder sbcontent = new StringBuilder();
                        string csid = Request["planid"];
                        // Here planid carries the plan id, which is passed with the user id to
                        // fetch the courses shown for that plan.
                        IList listcs = dal.GetUserCSListByPage(UserId, csid);
                        if (listcs.Count > 0)
                        {
                            foreach (PRINOVIO_Courseware cs in listcs)
                            {
                                // Defaults to a link that goes nowhere. The course's Pattern value
                                // picks the document page Learn_FenWen.aspx or LearnMoblie.aspx
                                // instead, both with Isokay=yes and the course key.
                                string Pattern = " href=\"javascript:void();\" ";
                                if (cs.Courseware_Pattern == "文档模式")
                                {
                                    Pattern = " href='/Training/Learn/Learn_FenWen.aspx?Isokay=yes&key=" + cs.Courseware_CsID + "'  target=\"_blank\" ";
                                }
                                else if (cs.Courseware_Pattern == "大屏模式")//Courseware_Pattern
                                {
                                    Pattern = " href='/Training/Learn/LearnMoblie.aspx?Isokay=yes&key=" + cs.Courseware_CsID + "' ";
                                }
                                //若考试，则直接进考试界面
                                var dalAuthor = new ADOTKS_ExaminationPaper();
                                var linksTrainingPlan = dalAuthor.GetListByCoursewareKey(cs.Courseware_CsID, 0);
                                var examstr = "";
                                // Any non-null result from the exam paper lookup shows a button
                                // calling openexam with the course id; null shows the no-data
                                // text.
                                if (linksTrainingPlan != null)
                                {
                                    examstr = "<li class='btn btn-default' style='line-height:20px;' onclick=\"openexam('"+cs.Courseware_CsID+"')\">进入考试</li>";
                                }else
                                    examstr="<li  class=\"zwsj\">"+RM.Common.DotNetConfig.LanguageHelper.GetKey("Nodata1", "")+"</li>";



                                // A course with no saved progress is passed as "0," plus its
                                // total, so getprogress always receives two parts; for example,
                                // SumDate 40 gives a 0/40 bar.
                                sbcontent.Append("<div class=\"aaaa\"> <div class=\"aaab\"><span title=\"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_state", "") + "\"  class=\"cont_ke on clear border\" ><ul class=\"clear m5 \" ><div class=\"aaaa-left\" style=\"float: left; width: 140px;\"><a " + Pattern + " ><img width='131' height='120' class=\"fl\" src='" + DistributedUrl + "/Resources/" + cs.Courseware_CsID + "/Video/fengmian.jpg'/></a></div><div class=\"aaaa-right\" style=\"float: left; text-align: left;margin-left:10px;width:40%\"><a " + Pattern + " ><li class=\"fwb1\">" + cs.Courseware_CsName + "</li><li class=\"kj\" style=\"height:33px;Overflow:Hidden;\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_CourType_Kjfl", "") + "：" + cs.CoursewareType_CtName + "</li><li  class=\"fwb4\">" + getprogress(cs.Schedule_Process == null ? "0," + cs.Courseware_SumDate : cs.Schedule_Process) + "</li></a>"+examstr+"</div></ul></span></div></div>");

                            }
                        }
                        else
                        {
                            // A plan with no courses writes a no-data image instead.
                            sbcontent.Append("<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                        }
                        Response.Write(sbcontent);

                    }
                    else if (Request["action"] == "learnpaper")
                    {
                        // Unlike the normal load, this branch accepts a null list.
                        IList list = dal.GetTrainingPlanListByUser(UserId,Open);
                        if (list != null && list.Count > 0)
                        {
                            foreach (var item in list)
                            {
                                var m = (PRINOVIO_TrainingPlan) item;
                                // Both dates default to the localized RandomQue_bx text and are
                                // replaced only by real dates.
                                string dr = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
                                string dt = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
                                // A date that formats as 0001-01-01, the default DateTime, counts
                                // as unset; this only matches when the localized Date format lays
                                // the date out as year-month-day.
                                if (!string.IsNullOrEmpty(m.PlanStarData.ToString()) && m.PlanStarData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", "")) != "0001-01-01")
                                {
                                    dr = m.PlanStarData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
                                }
                                if (!string.IsNullOrEmpty(m.PlanEndData.ToString()) && m.PlanEndData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", "")) != "0001-01-01")
                                {
                                    dt = m.PlanEndData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
                                }
                                // The embedded script loads this page again with action=exampaper
                                // into the div whose id is the plan id, so each plan's courses
                                // arrive in a separate request.
                                cstable.Append("<center><div class=\"pb5 mt10 background\" STYLE=\"padding: 10px;width:96%; \"><ul><li class=\"white lerning_tit1\">" + m.PlanName + "</li><li class=\"lerning_tit2\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_datetime", "") + "：" + dr + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("to", "") + " " + dt + " </li></ul><div id=\"" + m.PlanID + "\" ></div></div><script type=\"text/javascript\">$(\"#" + m.PlanID + "\").load(\"course_center.aspx?action=exampaper&planid=" + m.PlanID + "\"); </script></center>");

                            }
                        }
                        else
                        {
                            cstable.Append("<center><img style=\"width:320px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                        }
                        Response.Write(cstable);
                    }
                    // Every non-empty action ends the response here, so no page markup follows the
                    // fragment; an unknown action returns an empty response.
                    Response.End();
                }
                else
                {
                    IList list = dal.GetTrainingPlanListByUser(UserId, Open);
                    // Builds the same plan blocks as learnpaper, but keeps them in cstable for the
                    // page markup to write.
                    if (list.Count > 0)
                    {
                        foreach (var item in list)
                        {
                            var m = (PRINOVIO_TrainingPlan)item;
                            string dr = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
                            string dt = RM.Common.DotNetConfig.LanguageHelper.GetKey("RandomQue_bx", "");
                            if (!string.IsNullOrEmpty(m.PlanStarData.ToString()) && m.PlanStarData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", "")) != "0001-01-01")
                            {
                                dr = m.PlanStarData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
                            }
                            if (!string.IsNullOrEmpty(m.PlanEndData.ToString()) && m.PlanEndData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", "")) != "0001-01-01")
                            {
                                dt = m.PlanEndData.ToString(RM.Common.DotNetConfig.LanguageHelper.GetKey("Date", ""));
                            }
                            cstable.Append("<center><div class=\"pb5 mt10 background\" STYLE=\"padding: 10px;width:96%; \"><ul><li class=\"white lerning_tit1\">" + m.PlanName + "</li><li class=\"lerning_tit2\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("ExamStatisticsList_datetime", "") + "：" + dr + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("to", "") + " " + dt + " </li></ul><div id=\"" + m.PlanID + "\" ></div></div><script type=\"text/javascript\">$(\"#" + m.PlanID + "\").load(\"course_center.aspx?action=exampaper&planid=" + m.PlanID + "\"); </script></center>");

                        }
                    }
                    else
                    {
                        // With no plans, this path shows a text message rather than the image used
                        // by learnpaper.
                        cstable.Append("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Nodata", "") + "</center>");
                    }
                }
            }
        }
        /// <summary>
        /// 课程进度
        /// </summary>
        /// <param name="numStr"></param>
        /// <returns></returns>
        public string getprogress(string numStr)
        {
            string[] num = numStr.Split(',');
            int val1 = Convert.ToInt32(num[0]);
            int val2 = Convert.ToInt32(num[1]);
            string color = "";
            StringBuilder progress = new StringBuilder();
            int value3;
            if (val2 > 0)
                value3 = (val1 * 100) / (val2);
            else
                value3 = 0;
            if (val1 > val2)
            {
                value3 = 100;
            }
            progress.Append("<div class=\"process-bar\">");
            progress.Append("     <div class=\"pb-wrapper\">");
            progress.Append("          <div class=\"pb-container\">");
            progress.Append("               <div class=\"pb-text\">");
            // The text shows the raw values, such as 3/8, even when the bar width is capped.
            progress.Append("               " + val1 + "/" + val2 + "</div>");
            // color is always empty here, so the bar never gets an inline background color and
            // keeps the stylesheet's.
            if (color == "")
            {
                color = "";
            }
            else
            {
                color = "background-color:" + color + ";";
            }
            progress.Append("               <div class=\"pb-value\" style=\"width: " + value3 + "%;" + color + "\">");
            progress.Append("               </div>");
            progress.Append("         </div>");
            progress.Append("     </div>");
            progress.Append("</div>");
            return progress.ToString();
        }
    }
}
