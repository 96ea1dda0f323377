/*
 * Serves the document page of a course and also acts as a redirect for download links. A url query
 * value that passes IsLocalUrl raises the download count of the share named by id and sends the
 * browser to that url. Otherwise, bind checks access the same way as the other learning pages and
 * builds HTML for the course's shared files. Previewable documents and images link to a viewer
 * with an encrypted path, and the first one is also loaded into the iframe held in fastpath; other
 * files get download links.
 */
using System;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetData;
using System.Collections;
using RM.Common.DotNetFile;
using RM.Common.DotNetBean;
using System.Linq;
using System.Collections.Generic;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_FenWen : System.Web.UI.Page
    {
        /// <summary>
        /// fileShares, fastpath and csname are written out by the page markup after bind fills
        /// them; fastpath stays empty when no file is previewable.
        /// </summary>
        public string fileShares = "";
        public string fastpath = "";
        public string csname = "";
        ADOTKS_Shares dal = new ADOTKS_Shares();
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["url"] != null && Request.QueryString["url"].ToString() != "" && IsLocalUrl(Request.QueryString["url"].ToString()))
            {
                dal.UpdateNumber(Request.QueryString["id"].ToString(), "Shares_SaDownloadCount");
                Response.Redirect(Request.QueryString["url"].ToString());
            }
            else
            {
                bind();
            }
        }
        private static bool IsLocalUrl(string url)
        {
            Uri uri;
            return !url.StartsWith("//") && !url.StartsWith("/\\") && !url.StartsWith("\\") && Uri.TryCreate(url, UriKind.Relative, out uri);
        }
        private void bind()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                string csKey = Request.QueryString["Key"].ToString();
                var courObj = csdal.GetByKey(Request.QueryString["Key"]);
                if (courObj == null)
                    return;
                csname = courObj.Courseware_CsName;
                // A non-zero state needs a logged-in user; users whose RoleType is "1" skip the
                // order and plan check.
                if (courObj.Courseware_State != 0)
                {
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
                    {
                        Response.Write("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notlogin", "") + "<br /><a href='/'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_huisy", "") + "</a></center>");
                        Response.End();
                    }
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser().RoleType.ToString() != "1")
                    {
                        IList myOrders = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());
                        if (myOrders.OfType<Finance_OrderInfo>().Where(p => p.Product_ID == courObj.Courseware_CsID).Count()== 0
                            && new ADOTKS_TrainingPlan().GetPlanCs(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), courObj.Courseware_CsID) <= 0)
                        {
                            Response.Write("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notlogin", "") + "<br /><a href='/'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notmai", "") + "</a></center>");
                            Response.End();
                        }
                    }
                }
                IList flist = dal.GetCSshares(csKey);

                if (flist.Count > 0)
                {
                    foreach (PRINOVIO_Shares model in flist)
                    {
                        // The extension is lower-cased so that ".PDF" and ".pdf" take the same
                        // branch.
                        string span_id = model.Shares_FilePostfix.ToLower();
                        //如果是文档就在线 不是的话就下载
                        if (span_id == ".doc" || span_id == ".ppt" || span_id == ".xls" || span_id == ".pdf" || span_id == ".docx" || span_id == ".xlsx" || span_id == ".pptx" || span_id == ".jpg" || span_id == ".gif" || span_id == ".png" || span_id == ".jpge")
                        {
                            // The path is encrypted before it goes into the viewer query strings;
                            // it replaces the path on the model, so both links below use the
                            // encrypted form.
                            model.Shares_FilePath = DESEncrypt.Encrypt(model.Shares_FilePath, "key");
                            // Only the first previewable file sets the iframe, which also carries
                            // the course key.
                            if (fastpath == "")
                            {
                                fastpath = "<iframe id=\"main\" name=\"main\"  style=\" width:100%;\" src=\"../Courseware/Office/OfficeShow.aspx?p=" + model.Shares_FilePath + "&key=" + Request["key"] + "\"></iframe>";
                            }
                            fileShares += "<p class='Shareslist'><a href='/Training/Courseware/Office/OfficeShow.aspx?p=" + model.Shares_FilePath + "' target=\"main\" title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_clickylwd", "") + "'>" + dal.Cate2Ico(model.Shares_FilePostfix) + " " + model.Shares_FileName + "</a><br /><span>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_clickyl", "") + "</span></p>";
                        }
                        else
                        {
                            // Non-previewable files link to Learn_Shares.aspx with the share id
                            // and the plain path; the title shows the current download count.
                            fileShares += "<p class='Shareslist'><a href='Learn_Shares.aspx?id=" + model.Shares_SaId + "&url=" + model.Shares_FilePath + "' target=\"_blank\" title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_clickdown", "") + model.Shares_SaDownloadCount + RM.Common.DotNetConfig.LanguageHelper.GetKey("ChapterIndex_ci", "") + "'>" + dal.Cate2Ico(model.Shares_FilePostfix) + " " + model.Shares_FileName + "</a><br /><span>" + FileHelper.CountSize(model.Shares_FileSize) + "</span></p>";

                        }
                    }
                }
                else
                {
                    // Course found but no shares: a single centered message replaces the list.
                    fileShares = "<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notfile", "") + "</center>";

                }
            }
            else
            {
                // No Key: a message is shown instead of a list.
                fileShares = "<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Base_WindowsSQLForm_cs", "") + "</center>";
            }
        }
    }
}
