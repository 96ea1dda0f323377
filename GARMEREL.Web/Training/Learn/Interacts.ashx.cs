/*
 * Serves two kinds of AJAX requests for courseware playback, both driven by the query string. When
 * Key, Time and pid are all present, it either stores an interaction message and notifies the
 * course teacher, or returns a jQuery script that redraws the interaction list. Otherwise it
 * tracks study time: it can log in from uid and pwd, measures elapsed minutes through a per-course
 * session timestamp, and passes them to Jishi. Jishi updates the user's schedule row and,
 * depending on the Credit_AddType parameter, awards a fixed course credit or evaluates a credit
 * formula through Xuefen. Replies are short plain-text codes, messages or scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
using RM.Common.DotNetCode;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using System.Web.Script.Serialization;
using RM.Common.DotNetRedis;
using DotNetBean = RM.Common.DotNetBean;
using DotNetConfig = RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Learn
{
    /// <summary>
    /// Interacts 的摘要说明
    /// </summary>
    public class Interacts : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Used only by the formula credit path in Jishi, to trace its steps and errors.
        /// </summary>
        protected LogHelper Logger = new LogHelper("Interacts");
        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        ADOTKS_Schedule scdal = new ADOTKS_Schedule();
        ADOTKS_Credit credal = new ADOTKS_Credit();
        ADOTKS_TrainingPlan adotp = new ADOTKS_TrainingPlan();
        ADOTKS_TrainingPlanCS adocs = new ADOTKS_TrainingPlanCS();
        Templates templates = new Templates();//加载模板Dao
        /// <summary>
        /// Overwritten in Jishi with the plan-course row used to look up that course's credit.
        /// </summary>
        PRINOVIO_TrainingPlanCS pancs = new PRINOVIO_TrainingPlanCS();//计划课程实体
        RM_UserInfo_IDAO userDao = new RM_UserInfo_Dal();
        Templates temp = new Templates();
        /// <summary>
        /// Used to delete cached interaction lists after a visible interaction is added, so the
        /// next list request reads fresh data.
        /// </summary>
        HashOperator adoredis = new HashOperator();
        public void ProcessRequest(HttpContext context)
        {
            // All replies are plain text: status codes such as "ok", "no" and "nouser", a message,
            // or a script the caller runs.
            context.Response.ContentType = "text/plain";

            // May be null here. The credit branch can fill it from uid and pwd; the interaction
            // branch answers "nouser" instead.
            RM.Common.DotNetBean.SessionUser u = RequestSession.GetSessionUser();
            #region 互动
            // pid only has to be present, not non-empty. Key and Time must both be non-empty. If
            // any of these fail, the request goes to the credit branch.
            if (context.Request.QueryString["Key"] != null && context.Request.QueryString["Key"].ToString() != "" && context.Request.QueryString["Time"] != null && context.Request.QueryString["Time"].ToString() != "" && context.Request.QueryString["pid"] != null)
            {
                ADOTKS_Interacts dal = new ADOTKS_Interacts();
                string csid = context.Request.QueryString["Key"].ToString();
                // If either text parameter is present, the request posts a new interaction.
                // Otherwise it is a read of the list.
                if (context.Request.QueryString["ChartText"] != null || context.Request.QueryString["Text"] != null)
                {

                    PRINOVIO_Interacts model = new PRINOVIO_Interacts();

                    model.CoursewareDetail_CdId = context.Request.QueryString["pid"].ToString();
                    model.Interacts_CsId = context.Request.QueryString["Key"].ToString();
                    model.Interacts_Datetime = DateTime.Now;
                    model.Interacts_IsRead = 1;
                    model.DeleteMark = 1;
                    model.Interacts_ItId = CommonHelper.GetGuid;
                    // Time is the playback position. Convert.ToSingle throws on a non-numeric
                    // value, and nothing here catches it.
                    model.PlayTime = Convert.ToSingle(context.Request.QueryString["Time"]);
                    if (u != null)
                    {
                        // When both text parameters are sent, ChartText takes precedence.
                        if (context.Request.QueryString["ChartText"] == null)
                        {
                            model.Shares_AnswerContext = context.Request.QueryString["Text"].ToString();
                        }
                        else
                        {
                            model.Shares_AnswerContext = context.Request.QueryString["ChartText"].ToString();
                        }
                        model.Interacts_AnswerId = u.UserId + "";
                        model.Interacts_AnswerName = u.UserName + "";
                        ADOTKS_LearnToSet adosetlearn = new ADOTKS_LearnToSet();
                        // Reads one fixed setting row, the same kind of row LearnToSet_Form edits.
                        // A Set_IsOpen of 0 stores the interaction with DeleteMark 2 instead of 1.
                        PRINOVIO_LearnToSet modelsetlearn = adosetlearn.GetByKey("2D3A59D3-DA7C-65F2-2AFA-59E020238CC5");
                        if (modelsetlearn != null)
                        {
                            if (modelsetlearn.Set_IsOpen == 0)
                            {
                                model.DeleteMark = 2;
                            }
                        }
                        // The interaction count, the teacher reminder and the cache reset happen
                        // only when the insert reports at least one affected row.
                        int k = dal.Add(model);
                        //互动次数
                        if (k > 0)
                        {
                            //课程
                            csdal.UpSeeNumber(csid, "Courseware_CsInteractCount");
                            // The courseware row supplies the name and teacher id used in the
                            // reminder below.
                            PRINOVIO_Courseware csmodel = csdal.GetByKey(csid);
                            ADOTKS_Remind remindDal = new ADOTKS_Remind();
                            // A type 3 reminder addressed to the course teacher (Rem_GetUserID),
                            // with the posting user recorded as Rem_ToMemberID and status 0.
                            PRINOVIO_Remind remind = new PRINOVIO_Remind()
                            {
                                Deletemark = 1,
                                Rem_Context = u.UserName + "" + "对您的课程[" + csmodel.Courseware_CsName + "]有了新的互动。请您查看。",
                                Rem_Date = System.DateTime.Now,
                                Rem_GetUserID = csmodel.Courseware_CsTeacherId,
                                Rem_ID = CommonHelper.GetGuid,
                                Rem_Status = 0,
                                Rem_ToMemberID = u.UserId + "",
                                Rem_Type = 3
                            };
                            remindDal.Add(remind);
                            // "1ok" tells the caller the interaction was stored with DeleteMark 2.
                            // In that case the cached lists are left alone.
                            if (model.DeleteMark == 2)
                            {
                                context.Response.Write("1ok");
                            }
                            else// 通知
                            {
                                // Both cached lists are cleared: the per-detail list (keyed by the
                                // trimmed pid) and the per-course list (keyed by Key).
                                adoredis.Delekey("GetInteractsList2" + context.Request.QueryString["pid"].ToString().Trim());
                                adoredis.Delekey("GetInteractsList" + csid);
                                context.Response.Write("ok");
                            }
                        }
                        else
                        {
                            context.Response.Write("no");
                        }
                    }
                    else
                    {
                        context.Response.Write("nouser");
                    }

                }
                else
                {
                    // The read path. An empty list writes nothing at all, so the caller receives
                    // an empty body.
                    IList list = dal.GetInteractsList2(context.Request.QueryString["pid"].ToString(), "");
                    if (list.Count > 0)
                    {
                        // The reply is JavaScript that empties #interMain and then prepends one
                        // paragraph per interaction, closed by the suffix added after the loop.
                        String strhtml = "$(\"#interMain\").html(\"\");$(\"#interMain\").prepend(\"";
                        foreach (PRINOVIO_Interacts model in list)
                        {
                            // A null Interacts_ToAnswerId marks a plain message (class schart).
                            // Otherwise it is a reply to someone (class tchart), and that person's
                            // name is shown.
                            if (model.Interacts_ToAnswerId == null)
                            {
                                // Text is HTML-encoded first and then JavaScript-string-encoded,
                                // so it stays both inside the quoted script string and as literal
                                // text in the page. Convert.ToInt32 on the float rounds half to
                                // even, for example 12.5 seconds shows as 12.
                                strhtml += "<p class='schart'>" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.Interacts_AnswerName)) + "：" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.Shares_AnswerContext)) + "<span>" + (Convert.ToInt32(model.PlayTime)) + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_miao","")+"</span></p>";
                            }
                            else
                            {
                                strhtml += "<p class='tchart'>" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.Interacts_AnswerName)) + "<font color='blue'>[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Train_dui", "") + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.Interacts_ToAnswerName)) + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_shuo", "") + "]</font>：" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.Shares_AnswerContext)) + "<span>" + (Convert.ToInt32(model.PlayTime)) + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_miao", "") + "</span></p>";
                            }
                        }
                        // Closes the string literal and the prepend call opened before the loop.
                        strhtml += "\");";
                        context.Response.Write(strhtml);
                    }
                    else
                    {
                    }
                }
            }
                #endregion

                #region 学分计算
            else
            {
                // Without a session user, uid and pwd can come from any request collection (query,
                // form or cookies). A match logs the user in for this and later requests.
                if (u == null)
                {
                    if (!String.IsNullOrEmpty(context.Request["uid"]) && !String.IsNullOrEmpty(context.Request["pwd"]))
                    {
                        string username = context.Request["uid"];
                        string userpwd = context.Request["pwd"];
                        DataTable dt = new RM_UserInfo_Dal().UserLogin2(username.Trim(), userpwd.Trim());
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            u = new SessionUser();
                            u.UserId = dt.Rows[0]["User_ID"].ToString();
                            u.UserAccount = dt.Rows[0]["User_Account"].ToString();
                            // The display name becomes "Name(Account)", and that form is later
                            // copied into schedule and credit records. Open is set to empty, which
                            // is then passed to the plan-course lookup in Jishi.
                            u.UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")";
                            u.RoleType = dt.Rows[0]["User_RoleType"].ToString();
                            u.UserPwd = dt.Rows[0]["User_Pwd"].ToString();
                            u.Open = "";
                            RM.Common.DotNetBean.RequestSession.AddSessionUser(u);
                        }
                    }
                }
                #region "学分规则"计算

                //计算规则
                if (u != null)
                {
                    // With a user but no Key, the reply is "err". With no user at all, nothing is
                    // written.
                    if (context.Request.QueryString["Key"] != null && context.Request.QueryString["Key"].ToString() != "")
                    {
                        // t = "1" is a timing tick. Any other non-null t pauses the timer. A
                        // missing t does nothing.
                        if (context.Request.QueryString["t"] != null && context.Request.QueryString["t"].ToString() == "1")
                        {
                            // This row decides how credit is added: its value is tested for the
                            // characters "1" and "4", and Jishi reads the same row again.
                            PRINOVIO_Param pa = new ADOTKS_Param().GetByKey("Credit_AddType");
                            string URL = pa.ParamValue;

                            string times = "";
                            // When the client reports seconds itself, they become whole minutes by
                            // integer division, for example 150 becomes 2. Anything under 60
                            // seconds is ignored.
                            if (!String.IsNullOrEmpty(context.Request.QueryString["time"]))
                            {
                                times = context.Request.QueryString["time"];
                                int timeM = Convert.ToInt32(times) / 60;
                                if (timeM > 0)
                                {
                                    Jishi(Convert.ToInt32(timeM), context, 0, u);
                                }
                            }
                            else
                            {
                                // The per-course session key "learnLastTime_"+Key holds the start
                                // of the current timing span. The first tick only starts it and
                                // replies "0".
                                if (context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] == null)
                                {
                                    context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = DateTime.Now;
                                    context.Response.Write("0");
                                }
                                else
                                {
                                    // The reply is the raw number of elapsed minutes, written
                                    // before any credit processing.
                                    DateTime stime = Convert.ToDateTime(context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()]);
                                    double minutes = (DateTime.Now - stime).TotalMinutes;
                                    context.Response.Write(minutes.ToString());
                                    // True once at least one minute has passed.
                                    if (Convert.ToDouble(minutes) * 60 >= 60)//如果是60秒
                                    {
                                        if (u != null)
                                        {
                                            // Convert.ToInt32 rounds the fractional minutes, for
                                            // example 1.6 becomes 2 and 2.5 becomes 2.
                                            Jishi(Convert.ToInt32(minutes), context, 0, u);
                                            // When the value contains "4", the start time is not
                                            // reset here. Jishi's formula path moves it forward by
                                            // Param_Coeffic minutes instead, so unused minutes
                                            // carry into the next tick.
                                            if (!URL.Contains("4"))
                                            {
                                                context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = DateTime.Now;
                                            }
                                        }
                                    }
                                    else if (Convert.ToDouble(minutes) * 60 > 180)
                                    {

                                        if (!URL.Contains("4"))
                                        {
                                            context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = DateTime.Now;
                                            context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_csjsq",""));
                                        }

                                    }
                                    else
                                    {
                                    }
                                }
                            }


                        }
                        else if (context.Request.QueryString["t"] != null)
                        {
                            // A pause restarts the timing span now, so the paused period is not
                            // counted.
                            context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = DateTime.Now;
                            context.Response.Write(RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_zanting",""));
                        }
                    }
                    else
                    {
                        context.Response.Write("err");
                    }
                }

                #endregion
            }
                #endregion
        }

        /// <summary>
        /// Records learntime minutes of study on the user's schedule row for the course in Key and
        /// awards credit when the rules allow. It replies "ok" (or an exception text), or "999"
        /// when user is null. ProcessRequest always passes 0 for ltime.
        /// </summary>
        public void Jishi(int learntime, HttpContext context, int ltime, RM.Common.DotNetBean.SessionUser user)
        {
            if (user != null)
            {
                // Re-read here so Jishi is self-contained. "1" in the value enables time
                // accumulation and fixed credit on completion; "4" enables formula credit.
                PRINOVIO_Param pa = new ADOTKS_Param().GetByKey("Credit_AddType");
                string URL = pa.ParamValue;

                PRINOVIO_Schedule sxModel = new PRINOVIO_Schedule();

                PRINOVIO_Courseware csm = csdal.GetByKey(context.Request.QueryString["Key"].ToString());

                sxModel = scdal.GetByUserID_CSID(user.UserId + "", context.Request.QueryString["Key"].ToString());
                // First study time for this user and course: a new schedule row is created with
                // the minutes so far and credit 0.
                if (sxModel == null)
                {
                    ADOTKS_Schedule dal = new ADOTKS_Schedule();
                    sxModel = new PRINOVIO_Schedule();
                    sxModel.Schedule_ID = CommonHelper.GetGuid;
                    sxModel.Courseware_CsID = context.Request.QueryString["Key"].ToString();
                    sxModel.USER_ID = user.UserId + "";
                    sxModel.USER_Name = user.UserName + "";
                    sxModel.Schedule_Time = Convert.ToInt32(learntime);
                    int dicesum = 0;
                    if (csm != null)
                    {
                        dicesum = csm.Courseware_SumDate;

                        sxModel.Courseware_CsName = csm.Courseware_CsName;

                    }
                    sxModel.Schedule_Fen = 0;
                    // Schedule_Process is stored as "studied,total". For example, 3 minutes on a
                    // 45-minute course gives "3,45". The total falls back to 0 when the course row
                    // is missing.
                    sxModel.Schedule_Process = sxModel.Schedule_Time + "," + dicesum;
                    sxModel.Schedule_LastDate = DateTime.Now;

                    dal.Add(sxModel);
                }
                else
                {
                    ADOTKS_Schedule dal = new ADOTKS_Schedule();
                    // With ltime 0 the minutes are added to the stored time, but only when the
                    // value contains "1".
                    if (ltime == 0)
                    {
                        if (URL.Contains("1"))
                        {
                            sxModel.Schedule_Time = sxModel.Schedule_Time + Convert.ToInt32(learntime);
                        }
                    }
                    else
                    {

                        // Only runs for a nonzero ltime. learntime is then an absolute total that
                        // replaces the stored time. The learnLastTime2_ session value only adjusts
                        // the local learntime.
                        int times = learntime;
                        if (context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] == null)
                        {
                            if (context.Session["learnLastTime2_" + context.Request.QueryString["Key"].ToString()] == null)
                            {
                                context.Session["learnLastTime2_" + context.Request.QueryString["Key"].ToString()] = sxModel.Schedule_Time;
                                learntime = 1;
                            }
                            else
                            {
                                learntime = learntime - Convert.ToInt32(context.Session["learnLastTime2_" + context.Request.QueryString["Key"].ToString()]);
                            }
                        }

                        sxModel.Schedule_Time = times;
                    }
                    try
                    {
                        // Clamps studied time at the course total. For example, 50 studied on
                        // "50,45" becomes 45.
                        int high = sxModel.Schedule_Time;
                        string low = sxModel.Schedule_Process;
                        if (high >= Convert.ToInt32(low.Split(',')[1]))
                        {
                            sxModel.Schedule_Time = Convert.ToInt32(sxModel.Schedule_Process.Split(',')[1]);
                        }
                    }
                    catch (Exception err)
                    {
                        // A malformed Schedule_Process is reported in the reply, but processing
                        // continues.
                        context.Response.Write(err.ToString());
                    }
                    sxModel.Schedule_LastDate = DateTime.Now;
                    if (URL.Contains("1"))
                    {
                        // The process string is rebuilt from the clamped time and saved only when
                        // the value contains "1". With only "4", saving happens in the formula
                        // path.
                        sxModel.Schedule_Process = sxModel.Schedule_Time + "," + sxModel.Schedule_Process.Split(',')[1];
                        dal.Update(sxModel);
                    }

                }
                try
                {
                    ADOTKS_Schedule adosc = new ADOTKS_Schedule();
                    // Fixed credit on completion: this runs once studied time reaches the total,
                    // and Schedule_Fen being 0 means credit has not yet been granted.
                    if (URL.Contains("1"))
                    {
                        int high2 = sxModel.Schedule_Time;
                        string low2 = sxModel.Schedule_Process;
                        if (high2 >= Convert.ToInt32(low2.Split(',')[1]))
                        {

                            if (sxModel.Schedule_Fen == 0)
                            {
                                #region 读取计划课程学分
                                // Credit assigned to the course in a training plan comes first,
                                // looked up by course, user and the session's Open value.
                                pancs = new ADOTKS_TrainingPlanCS().GetByKey(context.Request.QueryString["Key"].ToString(), sxModel.USER_ID, user.Open.ToString());
                                if (pancs == null)
                                {
                                    sxModel.Schedule_Fen = 0;
                                }
                                else
                                {
                                    sxModel.Schedule_Fen = pancs.PCScredit;
                                }
                                //没有读到计划课程学分就读取课程学分
                                if (sxModel.Schedule_Fen == 0)
                                {
                                    // Falls back to the course's own credit when the plan has none
                                    // or gives 0.
                                    ADOTKS_Courseware adoc = new ADOTKS_Courseware();
                                    PRINOVIO_Courseware model = adoc.GetByKey(context.Request.QueryString["Key"]);
                                    sxModel.Schedule_Fen = model.Courseware_Xuefen;
                                }
                                #endregion


                                //最后没有读到学分
                                if (sxModel.Schedule_Fen != 0)
                                {
                                    // A credit of 0 from both sources grants nothing and leaves
                                    // Schedule_Fen at 0, so a later tick will try again.
                                    ADOTKS_Credit addal = new ADOTKS_Credit();
                                    PRINOVIO_Credit modelAdd = new PRINOVIO_Credit();
                                    modelAdd.Credit_ID = CommonHelper.GetGuid;
                                    modelAdd.OperUserName = RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xtzd", "");
                                    modelAdd.Credit = sxModel.Schedule_Fen;
                                    modelAdd.User_ID = sxModel.USER_ID;
                                    modelAdd.User_Name = user.UserName + "";
                                    // The explanation ends with the course total in minutes, taken
                                    // from the second part of Schedule_Process.
                                    modelAdd.CreditExplain = RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_wanchneg", "") + sxModel.Courseware_CsName + "[" + sxModel.Courseware_CsID + "]" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_kcxx", "") + sxModel.Schedule_Process.Split(',')[1] + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_Minute", "");
                                    modelAdd.Credit_date = DateTime.Now;
                                    // Saving the schedule with a nonzero Schedule_Fen is what
                                    // stops this block from granting the credit again.
                                    addal.Add(modelAdd, sxModel.Courseware_CsID);
                                    adosc.Update(sxModel);
                                }
                            }
                        }
                    }
                    #region 通过公式计算学分
                    // Formula credit: only while studied time has not passed the course total.
                    if (URL.Contains("4"))
                    {
                        Logger.WriteLog("开始计算学分");
                        int high = sxModel.Schedule_Time;
                        string low = sxModel.Schedule_Process;
                        if (high <= Convert.ToInt32(low.Split(',')[1]))//若学习时间未超过课程时间
                        {
                            //计算公式
                            if (!string.IsNullOrEmpty(pa.ParamRemark))
                            {
                                if (pa.ParamRemark.Contains("="))
                                {
                                    Logger.WriteLog("公式是否正确 true");
                                    // ParamRemark is read as "[label]=expression". The left side
                                    // must match the localized Credit_Form_xuefen label in
                                    // brackets. Only the text between the first and second '=' is
                                    // used as the expression.
                                    string[] temp = pa.ParamRemark.Split('=');
                                    if (temp[0] == "[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Credit_Form_xuefen", "") + "]")
                                    {
                                        // DataTable.Compute evaluates the expression after the
                                        // study-time placeholder has been replaced with a number.
                                        DataTable dtbnn = new DataTable();//将公式转换后再计算
                                        // The user's existing credit record for this course, or
                                        // null if there is none. Xuefen updates it in place, or
                                        // adds a new record when it is null.
                                        PRINOVIO_Credit model = credal.GetCsByKey(user.UserId + "", sxModel.Courseware_CsID);
                                        if (ltime == 0)//老方法
                                        {
                                            Logger.WriteLog("老方法 传入时间为单位时间 true");
                                            // Credit is computed only in whole multiples of
                                            // Param_Coeffic minutes. With a coefficient of 5 and 7
                                            // minutes, the remainder is 2 and the placeholder
                                            // becomes "5.0".
                                            if (learntime * 60 >= Convert.ToDouble(pa.Param_Coeffic) * 60)
                                            {
                                                double timel = Convert.ToDouble(Convert.ToDouble(learntime) % Convert.ToDouble(pa.Param_Coeffic));
                                                String fangfa = temp[1].Replace("[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xuexishijian", "") + "]", Convert.ToDouble(learntime - timel).ToString("0.0"));
                                                // The result is rounded to two decimals and then
                                                // added to the credit already recorded, so the
                                                // record holds a running total.
                                                sxModel.Schedule_Fen = Convert.ToDouble(string.Format("{0:f2}", dtbnn.Compute(fangfa, "")));
                                                if (model == null)
                                                {
                                                }
                                                else
                                                {
                                                    sxModel.Schedule_Fen = sxModel.Schedule_Fen + model.Credit;
                                                }
                                                Xuefen(sxModel, model, user);
                                                // Here the minutes are added on top of any addition
                                                // made earlier in this call.
                                                sxModel.Schedule_Time = sxModel.Schedule_Time + learntime;
                                                sxModel.Schedule_Process = sxModel.Schedule_Time + "," + sxModel.Schedule_Process.Split(',')[1];
                                                scdal.Update(sxModel);

                                                // Moves the session start forward by one coefficient
                                                // instead of resetting it. In the 7-minute example,
                                                // 2 minutes stay counted toward the next tick.
                                                context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = Convert.ToDateTime(context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()]).AddMinutes(Convert.ToDouble(pa.Param_Coeffic));
                                            }
                                        }
                                        else//新方法
                                        {
                                            Logger.WriteLog("新方法 传入时间为单位时间 true");
                                            // Here the session value holds minutes already
                                            // credited, as a number rather than a time. Credit is
                                            // computed on the first call, or once at least one
                                            // more coefficient of minutes has passed.
                                            if (context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] == null || learntime - Convert.ToDouble(context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()]) >= Convert.ToDouble(pa.Param_Coeffic))
                                            {
                                                String fangfa = "";
                                                // The first time, the whole learntime is substituted
                                                // and the stored count starts at one coefficient.
                                                // Later, only the minutes beyond the stored count
                                                // are substituted and the count grows by one
                                                // coefficient.
                                                if (context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] == null)
                                                {
                                                    if (learntime >= Convert.ToDouble(pa.Param_Coeffic))
                                                    {
                                                        fangfa = temp[1].Replace("[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xuexishijian", "") + "]", learntime.ToString());
                                                        context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = Convert.ToDouble(pa.Param_Coeffic);
                                                    }
                                                }
                                                else
                                                {
                                                    if (learntime >= Convert.ToDouble(pa.Param_Coeffic))
                                                    {
                                                        fangfa = temp[1].Replace("[" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xuexishijian", "") + "]", (learntime - Convert.ToDouble(context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()])).ToString());
                                                        context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()] = Convert.ToDouble(context.Session["learnLastTime_" + context.Request.QueryString["Key"].ToString()]) + Convert.ToDouble(pa.Param_Coeffic);
                                                    }
                                                }

                                                try
                                                {
                                                    if (fangfa != "")
                                                    {
                                                        // The new credit is the existing record's credit
                                                        // plus the formula result, rounded to two decimals.
                                                        // Errors are logged with the inputs and rethrown to
                                                        // the outer handler.
                                                        sxModel.Schedule_Fen = Convert.ToDouble(string.Format("{0:f2}", model.Credit + Convert.ToDouble(dtbnn.Compute(fangfa, ""))));
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    Logger.WriteLog("公式：" + model.Credit + ":" + fangfa);
                                                    throw;
                                                }
                                            }


                                            sxModel.Schedule_Process = sxModel.Schedule_Time + "," + sxModel.Schedule_Process.Split(',')[1];
                                            // Called even when no expression was built, so the
                                            // record and schedule are rewritten with the current
                                            // values.
                                            Xuefen(sxModel, model, user);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // Written after a normal run. An exception in the credit steps writes the
                    // exception text instead.
                    context.Response.Write("ok");
                }
                catch (Exception err)
                {
                    Logger.WriteLog("公式计算错误：" + err.ToString());
                    context.Response.Write(err.ToString());
                }


            }
            else
            {
                context.Response.Write("999");
            }
        }
        /// <summary>
        /// Writes the credit in Schedule_Fen to the credit table and saves the schedule row. It
        /// updates the existing record by reusing its Credit_ID when model2 is given, and adds a
        /// new record otherwise.
        /// </summary>
        public void Xuefen(PRINOVIO_Schedule model, PRINOVIO_Credit model2, RM.Common.DotNetBean.SessionUser user)
        {
            ADOTKS_Schedule adosc = new ADOTKS_Schedule();
            PRINOVIO_Credit modelAdd = new PRINOVIO_Credit();
            modelAdd.Credit_ID = CommonHelper.GetGuid;
            modelAdd.OperUserName = RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_xtzd", "");
            modelAdd.Credit = model.Schedule_Fen;
            modelAdd.User_ID = model.USER_ID;
            modelAdd.User_Name = user.UserName + "";
            // Shows progress as "studied/total", for example "30/45", followed by the localized
            // minute unit.
            modelAdd.CreditExplain = RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_wanchneg", "") + model.Courseware_CsName + "[" + model.Courseware_CsID + "] " + model.Schedule_Process.Replace(",", "/") + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_Minute", "");

            modelAdd.Credit_date = DateTime.Now;
            if (model2 != null)
            {
                modelAdd.Credit_ID = model2.Credit_ID;
                //修改学分
                credal.Update2(modelAdd);
            }
            else
            {
                //增加学分记录
                credal.Add(modelAdd, model.Courseware_CsID);
            }
            // The schedule row is always saved, whichever way the credit was written.
            adosc.Update(model);
        }

        /// <summary>
        /// False makes ASP.NET create a new handler for each request, so the DAO fields are not
        /// shared between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, so null gives true. Non-numeric or
        /// out-of-range text gives false.
        /// </summary>
        public bool IsInt(string number)
        {
            try
            {
                int n = Convert.ToInt32(number);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
