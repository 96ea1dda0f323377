/*
 * Renders the introduction page for a single exam paper: it fills the header controls with the
 * paper's title, validity dates, total time, question count, scores, type and description, and
 * decides whether the start and continue links are shown. Page_Load first makes sure a session
 * user exists, logging in from uid/pwd query values if needed, and otherwise redirects to the
 * index page. It then dispatches to one of two PageDataBind overloads, depending on whether an
 * EPKey is supplied. Each overload returns early, leaving the rest of the page unfilled, when a
 * check fails. Both overloads share adoResult for the last-result and attempt-count lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetJson;
using RM.Common.DotNetCode;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.Exam
{
    public partial class ExamIntroduce : System.Web.UI.Page
    {
        /// <summary>
        /// Raw ExamKey request value, assigned at the start of every load; null when the query has
        /// no ExamKey.
        /// </summary>
        public string exam = "";
        /// <summary>
        /// Result data access shared by both PageDataBind overloads for the continue link and the
        /// attempt-limit checks.
        /// </summary>
        ADOTKS_Result adoResult = new ADOTKS_Result();
        private Templates temp = new Templates();
        protected void Page_Load(object sender, EventArgs e)
        {
            exam = Request["ExamKey"];
            // Login from the query string is tried only when no user is in session yet; an
            // existing session skips straight to the check below.
            if (RequestSession.GetSessionUser() == null)
            {
                // Both uid and pwd must be non-empty; if either is missing the session is dropped
                // and the user is redirected.
                if ((!string.IsNullOrEmpty(Request["uid"])) && (!string.IsNullOrEmpty(Request["pwd"])))
                {
                    string id = Request["uid"];
                    string password = Request["pwd"];
                    // Both values are trimmed before lookup, so " abc " and "abc" log in the same
                    // account; an empty or null table leaves the session without a user.
                    DataTable dt = new RM_UserInfo_Dal().UserLogin2(id.Trim(), password.Trim());
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Only the first returned row is used; UserName joins the name and
                        // account, e.g. name "Wei" and account "w01" give "Wei(w01)".
                        RequestSession.AddSessionUser(new SessionUser
                        {
                            UserId = dt.Rows[0]["User_ID"].ToString(),
                            UserAccount = dt.Rows[0]["User_Account"].ToString(),
                            UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")",
                            RoleType = dt.Rows[0]["User_RoleType"].ToString(),
                            UserPwd = dt.Rows[0]["User_Pwd"].ToString(),
                            Open = ""
                        });
                        // On this login path the page is bound here, and the same dispatch runs
                        // again after the session check below, writing the same controls a second
                        // time.
                        if (Request["ExamKey"] != null && Request["EPKey"] != null)
                        {
                            PageDataBind(Request["ExamKey"], Request["EPKey"]);

                        }
                        else if (Request["ExamKey"] != null)
                        {
                            PageDataBind(Request["ExamKey"]);
                        }
                    }
                }
                else
                {
                    // The return URL is the current script URL, so the index page can send the
                    // user back after login.
                    Session.Abandon();
                    Session.Clear();
                    Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
                    return;
                }
            }
            // Still catches the case where uid/pwd were given but UserLogin2 returned no rows,
            // because that path adds no session user and does not redirect.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
                return;
            }

            // EPKey selects the overload that looks the plan up by EPKey and also checks credits;
            // with only ExamKey the plan is looked up by the exam key itself; with no ExamKey
            // nothing is bound.
            if (Request["ExamKey"] != null && Request["EPKey"] != null)
            {
                PageDataBind(Request["ExamKey"], Request["EPKey"]);

            }
            else if (Request["ExamKey"] != null)
            {
                PageDataBind(Request["ExamKey"]);
            }
        }
        /// <summary>
        /// Binds the page from the exam key alone: plan window, paper details, total time, continue
        /// link and attempt limit, in that order.
        /// </summary>
        protected void PageDataBind(string examKey)
        {
            if (string.IsNullOrEmpty(examKey))
                return;

            //绑定考试计划的有效时间
            if (!string.IsNullOrEmpty(examKey))
            {
                // The plan is fetched using the exam key as the plan key; if none is found, the
                // window check and the date labels are skipped and binding goes on.
                PRINOVIO_ExamPlan tEP = new ADOTKS_ExamPlan().GetByKey(examKey);

                if (tEP != null)
                {
                    // A date whose Year is 1 counts as unset and always passes. TimeSpan.Days
                    // truncates toward zero, so an end at 10:00 still passes at 09:00 the next day
                    // (23 h, Days 0) and fails from 10:00 (Days 1); a start less than a full day
                    // ahead also passes.
                    if (!((DateTime.Now - tEP.ExamPlan_PlanEnd).Days <= 0 || tEP.ExamPlan_PlanEnd.Year == 1)
                        || !((DateTime.Now - tEP.ExamPlan_PlanStart).Days >= 0 || tEP.ExamPlan_PlanStart.Year == 1))
                    {
                        ShowMsgHelper.Alert_Error("当前考试时间不在有效期范围，如有疑问请联系管理员");
                        promptTxt.InnerText = "当前考试时间不在有效期范围，如有疑问请联系管理员";
                        btnStartExam.Attributes["style"] = "display:none";
                        return;
                    }

                    // DateTime.MinValue shows the unrestricted label instead of a date.
                    Exam_StartDate.InnerText = tEP.ExamPlan_PlanStart == DateTime.MinValue ? "不限" : tEP.ExamPlan_PlanStart.ToString("yyyy-MM-dd");
                    Exam_EndDate.InnerText = tEP.ExamPlan_PlanEnd == DateTime.MinValue ? "不限" : tEP.ExamPlan_PlanEnd.ToString("yyyy-MM-dd");
                }
            }

            ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
            PRINOVIO_ExaminationPaper tkl = adoExam.GetByKey(examKey);
            if (tkl != null)
            {
                Exam_TitleInfo.InnerText = !string.IsNullOrEmpty(tkl.Examination_Name) ? tkl.Examination_Name : LanguageHelper.GetKey("nothing");

                string sumTime = "0";
                // The total-time mode comes from a settings record with a fixed key; only
                // Set_IsOpen equal to 1 turns it on, and a missing record leaves it off.
                PRINOVIO_LearnToSet tlts = new ADOTKS_LearnToSet().GetByKey("czpA59D3-DA7C-65F2-2AFA-59E0202czp");
                if (tlts != null)
                {
                    sumTime = tlts.Set_IsOpen.ToString();
                }
                int setSumTime = 0;
                if (sumTime == "1")
                {
                    // Any exception while loading or summing hides the start button with an
                    // empty-paper message, but binding continues with whatever was summed so far.
                    try
                    {
                        List<PRINOVIO_ExamDetail> tedList = new ADOTKS_ExamDetail().GetQuestionsByExamId(examKey);//获取题目实例列表，不根据试卷题目分类排序
                        for (int i = 0; i < tedList.Count; i++)
                        {
                            // Questions with no time add nothing to the total.
                            if (tedList[i].PRINOVIO_Questions.Questions_Time == 0)
                            {
                                continue;
                            }
                            else
                            {
                                setSumTime += Convert.ToInt32(tedList[i].PRINOVIO_Questions.Questions_Time);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        promptTxt.InnerText = "很抱歉，本试卷题数为空请联系管理员！";
                        btnStartExam.Attributes["style"] = "display:none";
                    }
                }
                if (sumTime == "1")
                {
                    // Shows the total as quotient and remainder by 60 without zero padding, e.g.
                    // 150 gives "2:30" and 65 gives "1:5"; a total of 0 still shows "0:0" here.
                    Exam_SumDate.InnerText = (setSumTime / 60) + ":" + (setSumTime % 60);
                }
                else
                {
                    // When the mode is off, the paper's own QuestionDate is shown, or the nothing
                    // label if it is 0 or less.
                    Exam_SumDate.InnerText = tkl.Examination_QuestionDate > 0 ? tkl.Examination_QuestionDate.ToString() : LanguageHelper.GetKey("nothing");
                }
                Exam_SumCount.InnerText = tkl.Examination_QuestionCount >= 0 ? tkl.Examination_QuestionCount.ToString() : LanguageHelper.GetKey("nothing");
                Exam_SumScore.InnerText = tkl.Examination_SumScore >= 0 ? tkl.Examination_SumScore.ToString() : LanguageHelper.GetKey("nothing");
                Exam_PassScore.InnerText = tkl.Examination_PassScore >= 0 ? tkl.Examination_PassScore.ToString() : LanguageHelper.GetKey("nothing");
                // Only Examination_ExamType is null-checked before the related type's name is
                // read.
                Exam_Type.InnerText = tkl.Examination_ExamType != null ? tkl.PRINOVIO_ExaminationType.ExaminationType_Name : LanguageHelper.GetKey("nothing");
                exam_DisContext.InnerText = !string.IsNullOrEmpty(tkl.Examination_Discription) ? tkl.Examination_Discription : LanguageHelper.GetKey("nothing");

                // The last result for this exam and user shows the continue link and stores its
                // Result_Id in the data attribute; with none the link is hidden.
                object kong = adoResult.GetLastResultByExamId(examKey, RequestSession.GetSessionUser().UserId.ToString());
                if (kong != null)
                {
                    continueClick.Attributes["style"] = "display:inline;";
                    continueClick.Attributes["data"] = (kong as PRINOVIO_Result).Result_Id;
                }
                else
                    continueClick.Attributes["style"] = "display:none;";
                if (!string.IsNullOrEmpty(examKey))
                {

                    // Counts attempts with no plan key; an Examination_Count of 0 or less means no
                    // limit, e.g. a limit of 3 hides start once the count reaches 3.
                    int count = adoResult.GetResultCountByExamPlan(examKey, null, RequestSession.GetSessionUser().UserId.ToString());
                    if (count >= tkl.Examination_Count && tkl.Examination_Count > 0)
                    {
                        promptTxt.InnerText = "您已经考过了，或者考试次数已经超过了试卷最大的考试次数";
                        btnStartExam.Attributes["style"] = "display:none";
                    }
                }
            }
            else
            {
                // A paper that cannot be found leaves every label empty and shows a client tip for
                // 4000 ms.
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);

            }
        }
        /// <summary>
        /// Binds the page for an exam reached through a specific plan: window and credit checks on
        /// the plan, then paper details and two attempt counts.
        /// </summary>
        protected void PageDataBind(string examKey, string epKey)
        {
            if (string.IsNullOrEmpty(examKey))
                return;

            //绑定考试计划的有效时间
            if (!string.IsNullOrEmpty(epKey))
            {
                // Unlike the one-argument overload, the plan is looked up by EPKey; an empty EPKey
                // skips the window, credit and date steps.
                PRINOVIO_ExamPlan tEP = new ADOTKS_ExamPlan().GetByKey(epKey);
                if (tEP != null)
                {
                    if (!((DateTime.Now - tEP.ExamPlan_PlanEnd).Days <= 0 || tEP.ExamPlan_PlanEnd.Year == 1)
                        || !((DateTime.Now - tEP.ExamPlan_PlanStart).Days >= 0 || tEP.ExamPlan_PlanStart.Year == 1))
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Examination_dqkssjbzyxfw"));
                        promptTxt.InnerText = LanguageHelper.GetKey("Examination_dqkssjbzyxfw");
                        btnStartExam.Attributes["style"] = "display:none";
                        return;
                    }

                    // Credit is checked only after the date window has passed, and it applies only
                    // when the plan was found.
                    string UserKey = RequestSession.GetSessionUser().UserId.ToString();
                    string userXuefen = new ADOTKS_Credit().GetUserCredit(UserKey);
                    if (string.IsNullOrEmpty(userXuefen))
                    {
                        userXuefen = "0";
                    }
                    // An empty credit counts as 0; e.g. credit "12.5" against a required 15 fails
                    // and shows the required value after the message.
                    if (Convert.ToDouble(userXuefen) < tEP.ExamPlan_XueFen)
                    {
                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Mylearn-zwddksyqfs"));
                        promptTxt.InnerText = LanguageHelper.GetKey("Mylearn-zwddksyqfs") + ":" + tEP.ExamPlan_XueFen;
                        btnStartExam.Attributes["style"] = "display:none";
                        return;
                    }

                    // The date format is read from the language resources, so the display follows
                    // the active language.
                    Exam_StartDate.InnerText = (tEP.ExamPlan_PlanStart == DateTime.MinValue) ? LanguageHelper.GetKey("Mylearn-wxz") : tEP.ExamPlan_PlanStart.ToString(LanguageHelper.GetKey("DateTime"));
                    Exam_EndDate.InnerText = (tEP.ExamPlan_PlanEnd == DateTime.MinValue) ? LanguageHelper.GetKey("Mylearn-wxz") : tEP.ExamPlan_PlanEnd.ToString(LanguageHelper.GetKey("DateTime"));
                }
            }

            ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
            PRINOVIO_ExaminationPaper tkl = adoExam.GetByKey(examKey);
            if (tkl != null)
            {
                Exam_TitleInfo.InnerText = !string.IsNullOrEmpty(tkl.Examination_Name) ? tkl.Examination_Name : LanguageHelper.GetKey("nothing");
                // The total-time switch here comes from the ExamSum app setting rather than the
                // settings record; there is no try/catch around the summing in this overload.
                string sumTime = ConfigHelper.GetAppSettings("ExamSum");
                int setSumTime = 0;
                if (sumTime == "1")
                {
                    List<PRINOVIO_ExamDetail> tedList = new ADOTKS_ExamDetail().GetQuestionsByExamId(examKey);//获取题目实例列表，不根据试卷题目分类排序
                    for (int i = 0; i < tedList.Count; i++)
                    {
                        if (tedList[i].PRINOVIO_Questions.Questions_Time == 0)
                        {
                            continue;
                        }
                        else
                        {
                            setSumTime += Convert.ToInt32(tedList[i].PRINOVIO_Questions.Questions_Time);
                        }
                    }
                }
                // A summed total of 0 falls back to the paper's QuestionDate, so this overload
                // never shows "0:0".
                if (sumTime == "1" && setSumTime != 0)
                {
                    Exam_SumDate.InnerText = (setSumTime / 60) + ":" + (setSumTime % 60);
                }
                else
                {
                    Exam_SumDate.InnerText = tkl.Examination_QuestionDate > 0 ? tkl.Examination_QuestionDate.ToString() : LanguageHelper.GetKey("nothing");
                }
                Exam_SumCount.InnerText = tkl.Examination_QuestionCount >= 0 ? tkl.Examination_QuestionCount.ToString() : LanguageHelper.GetKey("nothing");
                Exam_SumScore.InnerText = tkl.Examination_SumScore >= 0 ? tkl.Examination_SumScore.ToString() : LanguageHelper.GetKey("nothing");
                Exam_PassScore.InnerText = tkl.Examination_PassScore >= 0 ? tkl.Examination_PassScore.ToString() : LanguageHelper.GetKey("nothing");
                Exam_Type.InnerText = tkl.Examination_ExamType != null ? tkl.PRINOVIO_ExaminationType.ExaminationType_Name : LanguageHelper.GetKey("nothing");
                exam_DisContext.InnerText = !string.IsNullOrEmpty(tkl.Examination_Discription) ? tkl.Examination_Discription : LanguageHelper.GetKey("nothing");

                object kong = adoResult.GetLastResultByExamId(examKey, RequestSession.GetSessionUser().UserId.ToString());
                if (kong != null)
                {
                    continueClick.Attributes["style"] = "display:inline;";
                    continueClick.Attributes["data"] = (kong as PRINOVIO_Result).Result_Id;
                }
                else
                    continueClick.Attributes["style"] = "display:none;";

                string UserId = RequestSession.GetSessionUser().UserId.ToString();
                // With a plan key, two counts are compared with the same limit; either reaching it
                // hides both the start and continue links, and the second is read only if the
                // first is under the limit.
                if (!string.IsNullOrEmpty(epKey))
                {
                    int oneCount = adoResult.GetResultCountByExamPlan(examKey, epKey, UserId, " ");//本次考试剩余考试机会
                    if (oneCount >= tkl.Examination_Count && tkl.Examination_Count > 0)
                    {
                        promptTxt.InnerText = LanguageHelper.GetKey("Examination_nyjkglhzksciyjcgl");
                        btnStartExam.Attributes["style"] = "display:none";
                        continueClick.Attributes["style"] = "display:none";
                    }
                    else
                    {
                        int otwoCount = adoResult.GetResultCountByExamPlan(examKey, epKey, UserId);//本次考试开始模块使用的已考试次数
                        if (otwoCount >= tkl.Examination_Count && tkl.Examination_Count > 0)
                        {
                            promptTxt.InnerText = LanguageHelper.GetKey("Examination_nyjkglhzksciyjcgl");
                            btnStartExam.Attributes["style"] = "display:none";
                            continueClick.Attributes["style"] = "display:none";
                        }
                    }
                }
                else
                {
                    // Without a plan key, the same two-count check runs with a null plan.
                    int count = adoResult.GetResultCountByExamPlan(examKey, null, UserId, " ");
                    if (count >= tkl.Examination_Count && tkl.Examination_Count > 0)
                    {
                        promptTxt.InnerText = LanguageHelper.GetKey("Examination_nyjkglhzksciyjcgl");
                        btnStartExam.Attributes["style"] = "display:none";
                        continueClick.Attributes["style"] = "display:none";
                    }
                    else
                    {
                        int twocount = adoResult.GetResultCountByExamPlan(examKey, null, UserId);
                        if (twocount >= tkl.Examination_Count && tkl.Examination_Count > 0)
                        {
                            promptTxt.InnerText = LanguageHelper.GetKey("Examination_nyjkglhzksciyjcgl");
                            btnStartExam.Attributes["style"] = "display:none";
                            continueClick.Attributes["style"] = "display:none";
                        }
                    }
                }
            }
            else
            {
                // Same not-found tip as the one-argument overload.
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "showTipsMsg('" + LanguageHelper.GetKey("ChapterList_ymxxbzq") + "', 4000, 5);", true);

            }
        }
    }
}
