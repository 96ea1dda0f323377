/*
 * Viewer page for an Office courseware document. The "p" query value is an encrypted document
 * path, optionally followed by an htm-style extension; it is decrypted, and the document's .swf
 * sibling becomes filespath. For requests without that extension, the page also offers a download
 * link when the session user has download permission for the courseware in "key". It also lists
 * that courseware's exam papers as table rows, each with a start link. The public strings are
 * emitted by the page markup.
 */
using System;
using System.Web;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using System.Collections.Generic;
using GARMEREL.Busines.DAL;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Courseware.Office
{
    public class OfficeShow : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        Base64 mi = new Base64();
        /// <summary>
        /// The default movie used when no "p" value is given.
        /// </summary>
        public string filespath = "/Resources/doc.swf";
        public string officepath = "";
        public string downbutton = "";
        public string htmlstr = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            bool isurl = false;
            if (Request.QueryString["p"] != null)
            {
                officepath = Request["p"].ToString();
                // Takes the text after the last dot. For "abc.html" that is "html", and because it
                // contains "htm" the request is treated as URL-style and the suffix is removed
                // before decrypting.
                string exname = officepath.Substring(officepath.LastIndexOf('.') + 1);
                if (exname.IndexOf("htm") >= 0)
                {
                    isurl = true;
                    officepath = officepath.Substring(0, officepath.LastIndexOf('.'));
                }
                officepath = DESEncrypt.Decrypt(officepath, "key");
                // Swaps the decrypted path's extension for .swf, so "/Files/a.docx" becomes
                // "/Files/a.swf". The decrypted path needs a dot, or Substring receives -1 and
                // throws.
                filespath = officepath.Substring(0, officepath.LastIndexOf(".")) + ".swf";
            }

            // The download button and the exam list are built only for requests without the
            // htm-style suffix.
            if (!isurl)
            {
                if (RequestSession.GetSessionUser() != null)
                {
                    var id = Request["key"];
                    ADOTKS_DownloadDermission dadao = new ADOTKS_DownloadDermission();
                    // Counts the user's permission rows of DD_Type 0 or 2 for this courseware; any
                    // positive count shows the button.
                    if (dadao.GetUserDown(id, RequestSession.GetSessionUser().UserId.ToString(), " and ( DD_Type=0 or DD_Type=2 )") > 0)
                    {
                        // The link passes the decrypted path, URL-encoded, to the share page.
                        downbutton = "<a href=\"/Training/Learn/Learn_Shares.aspx?id=0&url=" + HttpUtility.UrlEncode(officepath) + "\" target=\"_blank\" class=\"dc_submit closeLive\" style=\"transition: all 0.2s linear 0s; vertical-align: bottom; width: 90px; height: 30px; line-height: 30px; background-color: Red; background-color: #d33031; display: block; text-align: center; color: White; margin-top: 8px; margin-right: 8px; float: right;\">下载文档</a>";
                    }
                }
                IList<PRINOVIO_ExaminationPaper> list = new ADOTKS_ExaminationPaper().GetListByCoursewareKey(Request["key"], 0);
                if (list != null)
                {
                    foreach (PRINOVIO_ExaminationPaper i in list)
                    {
                        string exama = "";
                        // Practice papers, meaning those whose type name is "练习" or whose exam
                        // type matches this fixed id, open through Golianxi; every other paper
                        // opens through getExamList.
                        if (i.Examination_TypeName == "练习"  || i.Examination_ExamTypeId == "bafd1a75-5143-4210-acb5-2072002820e2")
                        {
                            exama = "<a href='javascript:void(0);' onclick=\"Golianxi('" + i.Examination_EpId + "')\">" + LanguageHelper.GetKey("Mylearn-ks") + "</a>";
                        }
                        else
                        {
                            exama = "<a href='javascript:void(0);' onclick=\"getExamList('" + i.Examination_EpId + "','')\">" + LanguageHelper.GetKey("Mylearn-ks") + "</a>";
                        }
                        // The exam name is placed into the HTML as stored.
                        htmlstr += "<tr><td>" + i.Examination_Name + "</td><td>" + exama + "</td></tr>";
                    }
                }
            }
        }
    }
}
