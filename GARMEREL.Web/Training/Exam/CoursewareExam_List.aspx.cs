/*
 * Builds an HTML list of the exam papers linked to the courseware given by the Key query value,
 * and exposes it through fileShares. The list is rebuilt on every load, postbacks included. Each
 * paper becomes a paragraph with a link that opens Practise.aspx inside the MainPet frame in a new
 * tab, followed by its creation date.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Web.App_Code;

using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Exam
{
    public class CoursewareExam_List : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// Starts empty on each request and is appended to, paper by paper.
        /// </summary>
        public String fileShares = "";
        ADOTKS_ExaminationPaper prinovioExam = new ADOTKS_ExaminationPaper();

        protected void Page_Load(object sender, EventArgs e)
        {
            BindPageData();
        }

        private void BindPageData()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                string CorKey = Request.QueryString["Key"].ToString();
                // The 2 is passed through unchanged as the second argument of
                // GetListByCoursewareKey.
                List<PRINOVIO_ExaminationPaper> Tlist = prinovioExam.GetListByCoursewareKey(CorKey, 2);
                if (Tlist != null && Tlist.Count > 0)
                {
                    foreach (PRINOVIO_ExaminationPaper model in Tlist)
                    {
                        // The paper name is HTML-encoded. The date uses the localized "DateTime"
                        // key as its format string.
                        fileShares += @"<p class='Shareslist'><a href='/Frame/MainPet.aspx?url=/Training/Exam/Practise.aspx?EKey=" + model.Examination_EpId + "' target=\"_blank\" title='"+LanguageHelper.GetKey("CoursewareExam_List_Click","")+"' >" + HttpUtility.HtmlEncode(model.Examination_Name) + "</a><br /><span>" + model.Examination_CreateDate.ToString(LanguageHelper.GetKey("DateTime","")) + "</span></p>";
                    }
                }
                else
                {
                    // A null or empty result and a missing Key both produce the same centered
                    // localized "Null" message.
                    fileShares = "<center>"+LanguageHelper.GetKey("Null","")+"</center>";
                }
            }
            else
            {
                fileShares = "<center>" + LanguageHelper.GetKey("Null", "") + "</center>";
            }
        }
    }
}
