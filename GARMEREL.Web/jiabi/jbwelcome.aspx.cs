/*
 * Fills the exam welcome page from every jb_config record: start, end, duration in minutes and
 * notes. The start button is hidden, with a message, when the current time is outside the exam
 * window or when the session user already has a result inside it. With several configs, each later
 * one overwrites the text and checks of the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.jiabi
{
    public partial class jbwelcome : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ADOJb_config adoconfig = new ADOJb_config();
            ADOJb_Result
                adoresult = new ADOJb_Result();
            IList config_list = adoconfig.GetAll();
            if (config_list != null&&config_list .Count >0)
            {
                foreach (Jb_config config in config_list)
                {
                    Exam_StartDate.InnerText = config.StartTime.ToString("yyyy-MM-dd HH:mm");
                    Exam_EndDate.InnerText = config.EndTime.ToString("yyyy-MM-dd HH:mm");
                    Exam_SumDate.InnerText = config.Exam_time.ToString();
                    ksxz.InnerHtml=config .Con_Remarks;

                    // Both ends of the window are inclusive. Outside it, the button is hidden
                    // without looking for results.
                    if (config .StartTime <=DateTime .Now &&config .EndTime >=DateTime .Now )
                    {
                        // This assumes a logged-in session user, since UserId is read from
                        // GetSessionUser() without a null check.
                        string userid = RequestSession.GetSessionUser().UserId.ToString();
                        // A result counts if it was created from StartTime until EndTime plus
                        // Exam_time minutes. For example, a 90-minute exam closing at 10:00
                        // accepts results until 11:30, which covers an attempt begun just before
                        // the close.
                        string strWhere = " and result_resulttomember='"+userid +"' and '"+config .StartTime +"'<=result_createdate and result_createdate<='"+ config .EndTime .AddMinutes(config.Exam_time )+"'";
                        IList result_list = adoresult.GetAll(strWhere);
                        if (result_list != null && result_list.Count > 0)
                        {
                            promptTxt.InnerText = "本次考试您已参加过！";
                            btnStartExam.Visible = false;
                        }
                    }
                    else
                    {
                        promptTxt.InnerText = "考试时间未到，或已过考试时间！";
                        btnStartExam.Visible = false;
                    }
                }
            }
        }
    }
}
