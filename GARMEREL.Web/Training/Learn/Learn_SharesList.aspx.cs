/*
 * Depending on the query string, this page either records a download and redirects, or builds an
 * HTML list of shared files. When "url" is present, Page_Load checks that it is relative,
 * increments the download count of the share named by "id", and redirects to it. When "url" is
 * absent, bind() loads the shares for "Key" and appends one paragraph per file to the public
 * fileShares string. Office and PDF files link to the viewer page; all other files link to
 * Learn_Shares.aspx with their id and path.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetFile;
using RM.Common.DotNetConfig;  //调用语言方法

namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_SharesList : System.Web.UI.Page
    {
        ADOTKS_Shares dal = new ADOTKS_Shares();
        /// <summary>
        /// Holds HTML for the page: bind appends one fragment per file, or replaces the whole value
        /// with a single centered message.
        /// </summary>
        public string fileShares = "";//共享资源文件集合

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["url"] != null && Request.QueryString["url"].ToString() != "")
            {
                // If "url" is non-empty but fails this check, nothing runs: no counter update, no
                // redirect and no bind, so fileShares stays empty.
                if (IsLocalUrl(Request.QueryString["url"].ToString()))
                {
                    dal.UpdateNumber(Request.QueryString["id"].ToString(), "Shares_SaDownloadCount");
                    Response.Redirect(Request.QueryString["url"].ToString());
                }
            }
            else
            {
                bind();
            }

        }

        private static bool IsLocalUrl(string url)
        {
            string s = url.Trim().Replace('\\', '/');
            Uri u;
            return !s.StartsWith("//") && Uri.TryCreate(s, UriKind.Relative, out u);
        }

        /// <summary>
        /// 绑定共享资源
        /// </summary>
        private void bind()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                string skuid = Request.QueryString["Key"].ToString();
                System.Collections.IList ls = dal.GetCSshares(skuid);

                if (ls.Count > 0)
                {
                    foreach (PRINOVIO_Shares mo in ls)
                    {
                        string pix = mo.Shares_FilePostfix.ToLower();
                        // ToLower makes the extension match case-insensitive, so ".PDF" also goes
                        // to the viewer.
                        if (pix == ".doc" || pix == ".ppt" || pix == ".xls" || pix == ".pdf" || pix == ".docx" || pix == ".xlsx" || pix == ".pptx")
                        {
                            // The file path is passed through DESEncrypt before it goes into the
                            // viewer link, and the share key is carried along as "key".
                            fileShares += "<p class='Shareslist'><a href='/Training/Courseware/Office/OfficeShow.aspx?p=" + RM.Common.DotNetEncrypt.DESEncrypt.Encrypt(mo.Shares_FilePath, "key") + "&key=" + skuid + "' target=\"_blank\" title='" + LanguageHelper.GetKey("Learn_clickylwd") + "'>" + dal.Cate2Ico(mo.Shares_FilePostfix) + " " + mo.Shares_FileName + "</a><br /><span>" + LanguageHelper.GetKey("Learn_clickyl")+"</span></p>";
                        }
                        else
                        {
                            // The link title shows the current download count, and the size span
                            // uses FileHelper.CountSize.
                            fileShares += "<p class='Shareslist'><a href='Learn_Shares.aspx?id=" + mo.Shares_SaId + "&url=" + mo.Shares_FilePath + "' target=\"_blank\" title='"+LanguageHelper.GetKey("Learn_clickdown")+""+mo.Shares_SaDownloadCount+""+LanguageHelper.GetKey("ChapterIndex_ci")+"'>" + dal.Cate2Ico(mo.Shares_FilePostfix) + " " + mo.Shares_FileName + "</a><br /><span>" + FileHelper.CountSize(mo.Shares_FileSize) + "</span></p>";
                        }
                    }
                }
                else
                {
                    // A Key was given but no shares were found for it.
                    fileShares = "<center>" + LanguageHelper.GetKey("Learn_notdownfile") + "</center>";
                }
            }
            else
            {
                fileShares = "<center>" + LanguageHelper.GetKey("Learn_delfile") + "</center>";
            }
        }
    }
}
