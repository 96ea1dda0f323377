/*
 * Builds an HTML list of the signed-in user's exam plans into the public strHtml field. When no
 * session user exists, the page abandons the session and redirects to the index page, passing the
 * current script URL as url. Otherwise, on the first request only, InitInfo fetches plans for the
 * user's id and Open value. It adds a localized header item first, then either one item per plan
 * or a red no-data item.
 */
using System;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using CalroTra.Dal;
using CalroTra.Models;
using System.Collections.Generic;
using System.Linq;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.ExamPlan
{
    /// <summary>
    /// 页面功能：查询当前学员的考试列表
    /// </summary>
    public partial class MyExamPlan_Left : System.Web.UI.Page
    {
        #region 全局变量
        public StringBuilder strHtml = new StringBuilder();
        //考试试卷
        private ADOTKS_ExaminationPaper adoExam = new ADOTKS_ExaminationPaper();
        /// <summary>
        /// Reads the session user again on every access rather than caching it.
        /// </summary>
        SessionUser user { get { return RequestSession.GetSessionUser(); } }
        #endregion

        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (user == null)
            {
                Session.Abandon();
                Session.Clear();
                 // The url parameter carries the current script URL, so the index page can return
                 // here after sign-in.
                 Response.Redirect("/Index.htm?url="+RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
            }
            else
            {
                // Skipped on postbacks, so the list is not built a second time.
                if (!IsPostBack)
                {
                    InitInfo();
                }
            }

        }
        #endregion

        #region 初始化相关信息
        /// <summary>
        /// 初始化相关信息
        /// </summary>
        public void InitInfo()
        {
            string userId = user.UserId.ToString();
            string Open = user.Open.ToString();
            IList<PRINOVIO_ExamPlan> lstExam = new ADOTKS_ExamPlan().GetMyExamPlan(userId,Open);
            // This header item's hidden span is empty, while each plan item's hidden span holds
            // its ExamPlan_Id.
            strHtml.Append("<li><div>"+ LanguageHelper.GetKey("Learn_qbpeixunjihua") + "</div><span style='display:none'></span></li>");
            if (lstExam != null && lstExam.Count > 0)
            {
                foreach (PRINOVIO_ExamPlan exam in lstExam)
                    strHtml.AppendFormat("<li><div>{0}<span style='display:none'>{1}</span></div></li>", exam.ExamPlan_Name,exam.ExamPlan_Id);
            }
            else
            {
                // Reached for both a null and an empty plan list, so the output is the header
                // followed by the no-data item.
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                strHtml.Append("</li>");
            }
        }
        #endregion
    }
}
