/*
 * Builds two HTML fragments that the page markup embeds through public fields: a heading in title
 * and a list of exam paper links in fileShares. Page_Load calls BindPageData on every request,
 * postbacks included. The presence of any non-empty "type" request value switches the heading, the
 * paper category passed to GetListByCoursewareKey (4 instead of 1) and the target page of each
 * link. A missing "Key" or an empty result yields a localized placeholder instead of links.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using RM.Common.DotNetCode;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetConfig;


namespace GARMEREL.Web.Training.Exam
{
    public partial class Practise_List : PageBase
    {
        /// <summary>
        /// Paper links are appended here with +=, and a fresh page instance starts it empty on each
        /// request.
        /// </summary>
        public string fileShares = "";
        public string title = "";
        ADOTKS_ExaminationPaper prinovioExam = new ADOTKS_ExaminationPaper();
        protected void Page_Load(object sender, EventArgs e) 
        {
            
            BindPageData();
        }

        /// <summary>
        /// 绑定页面数据
        /// </summary>
        private void BindPageData()
        {
            // Request["type"] searches the query string, form, cookies and server variables, so a
            // value from any of them selects the assignment variant.
            if (!string.IsNullOrEmpty(Request["type"]))//作业
            {
                title = "<h1>" + LanguageHelper.GetKey("ExamHistory_List_work", "") + "<span>Busywork</span></h1>";
            }
            else
            {
                title = "<h1>" + LanguageHelper.GetKey("Practise_Title", "") + "<span>Learn</span></h1>";
            }
            // Both checks are needed: a missing key gives null and an empty key gives "", and
            // either one leads to the placeholder below.
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                //根据课件主键取各种试卷
                string Cskey = Request.QueryString["Key"].ToString();
                List<CalroTra.Models.PRINOVIO_ExaminationPaper> list = null;
                // The same "type" test as above picks the category argument, so the heading and
                // the list always describe the same kind of paper.
                if (!string.IsNullOrEmpty(Request["type"]))//作业
                {
                    list = prinovioExam.GetListByCoursewareKey(Cskey, 4);
                }
                else
                    list = prinovioExam.GetListByCoursewareKey(Cskey, 1);
                // A null list and an empty list are treated the same and both fall through to the
                // placeholder.
                if (list != null && list.Count > 0)
                {
                    if (!string.IsNullOrEmpty(Request["type"]))//作业
                    {
                        foreach (CalroTra.Models.PRINOVIO_ExaminationPaper ep in list)
                        {
                            // Identical to the practice link below except for the target page; the
                            // paper name is HTML-encoded and the create date is formatted with the
                            // localized "Date" pattern.
                            fileShares += "<p class='Shareslist'><a href='/Frame/MainPet.aspx?url=/Training/Exam/ExamSchoolAssignment.aspx?EKey=" + ep.Examination_EpId + "' target=\"_blank\" title='" + LanguageHelper.GetKey("Practise_List_onclick", "") + "' >" + HttpUtility.HtmlEncode(ep.Examination_Name) + "</a><br /><span>" + ep.Examination_CreateDate.ToString(LanguageHelper.GetKey("Date", "")) + "</span></p>";
                        }
                    }else
                    foreach (CalroTra.Models.PRINOVIO_ExaminationPaper ep in list)
                    {
                        fileShares += "<p class='Shareslist'><a href='/Frame/MainPet.aspx?url=/Training/Exam/Practise.aspx?EKey=" + ep.Examination_EpId + "' target=\"_blank\" title='" + LanguageHelper.GetKey("Practise_List_onclick", "") + "' >" + HttpUtility.HtmlEncode(ep.Examination_Name) + "</a><br /><span>" + ep.Examination_CreateDate.ToString(LanguageHelper.GetKey("Date", "")) + "</span></p>";
                    }
                }
                else
                {
                    // Shown when the key is valid but no paper of the chosen category exists.
                    fileShares = "<center>" + LanguageHelper.GetKey("Null", "") + "</center>";
                }
            }
            else
            {
                fileShares = "<center>" + LanguageHelper.GetKey("Null", "") + "</center>";
            }
        }
    }
}
