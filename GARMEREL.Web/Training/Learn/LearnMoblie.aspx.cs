/*
 * Renders the mobile learning page for the courseware whose id is in the "Key" query value,
 * filling public string fields that the markup embeds: course name, resource list items, client
 * script statements and download links. Page_Load reads the session user, then bind builds every
 * fragment, then SeeNumber counts the visit. bind first works out isbuy: a logged-in user on a
 * course with non-zero state loses full access unless an order or a training plan links them to
 * it. Access then decides, item by item, whether a link opens content or only shows an alert.
 * Office shares are listed through a PDF rendition; mp4 items feed a client player; htm/html items
 * switch the page to an HTML viewer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetFile;
using RM.Common.DotNetBean;
using System.Linq;
namespace GARMEREL.Web.Training.Learn
{
    public partial class LearnMoblie : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Stays empty when the course id is not found.
        /// </summary>
        public string csname = "";
        /// <summary>
        /// HTML list items for shared documents and courseware details, appended in the order they
        /// are processed.
        /// </summary>
        public string ziyuan = "";
        /// <summary>
        /// Client script text that calls flvurl.push, playload and showHtml by name; the markup
        /// embeds it verbatim.
        /// </summary>
        public string varstring = "";
        /// <summary>
        /// Download list items, replaced by a single placeholder item when none are granted.
        /// </summary>
        public string xiazai = "";
        /// <summary>
        /// Kept as the literal text "true" or "false" so the markup can write it straight into
        /// script.
        /// </summary>
        public string mylearn = "false";
        public string userid = "";
        /// <summary>
        /// Null when the key is missing or no course matches it.
        /// </summary>
        public CalroTra.Models.PRINOVIO_Courseware mycsmodel;

        private ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        private ADOTKS_Courseware csdal = new ADOTKS_Courseware();

        protected void Page_Load(object sender, EventArgs e)
        {
            // An anonymous visitor gets an empty userid rather than an exception.
            userid = RM.Common.DotNetBean.RequestSession.GetSessionUser() == null ? "" : RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
            bind();
            SeeNumber();
        }

        private void bind()
        {
            // Starts true and is cleared only in the restricted-course branch, so public courses
            // and anonymous visitors keep full link access.
            bool isbuy = true;
            // Cleared after the first playable video queues an autoplay call, so at most one
            // playload call is ever emitted.
            bool isflag = true;
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                int Count = 0;

                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    // Only the first page of up to 100 progress rows is searched; Count receives
                    // the total row count through ref.
                    DataTable dt = new ADOTKS_Courseware().GetUserCSProcess(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), DateTime.Now, 1, 100, "", ref Count);
                    // Single quotes are doubled so the key stays inside the filter literal, e.g. a
                    // key of ab'c becomes 'ab''c'.
                    if (dt.Select("Courseware_CsID='" + Request.QueryString["Key"].ToString().Replace("'", "''") + "'").Length > 0)
                    {
                        mylearn = "true";
                    }
                }

                // A key equal to "yes" hides the three elements Span1, leartStat and ljgm_buy.
                if (Request.QueryString["Key"] != null && Request.QueryString["Key"] == "yes")//从外面传过来的
                {
                    Span1.Attributes.CssStyle.Add("display", "none");
                    leartStat.Attributes.CssStyle.Add("display", "none");
                    ljgm_buy.Attributes.CssStyle.Add("display", "none");
                }

                CalroTra.Models.PRINOVIO_Courseware cs = csdal.GetByKey(Request.QueryString["Key"].ToString());
                if (cs != null)
                {
                    csname = cs.Courseware_CsName;
                    mycsmodel = cs;
                }

                if (cs != null && cs.Courseware_State != 0)//不公开的课程
                {
                    // Without a session user this block is skipped and isbuy stays true.
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                    {

                        if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
                        {
                            Response.Write("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notlogin", "") + "<br /><a href='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_huisysrc", "") + "'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_huisy", "") + "</a></center>");
                            Response.End();
                        }

                        IList<Finance_OrderInfo> list = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());

                        // Access is refused only when both sources come up empty: no order whose
                        // Product_ID equals the course id, and a plan count of zero or less.
                        if (list.Where(p => p.Product_ID == cs.Courseware_CsID).Count() <= 0 && new ADOTKS_TrainingPlan().GetPlanCs(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), cs.Courseware_CsID) <= 0)
                        {
                            isbuy = false;
                        }
                    }
                }

                // Details and shares are both looked up by the raw key, even when no course
                // matched it.
                IList listDetail = Detaildal.GetCSDetail(Request.QueryString["Key"].ToString());
                IList Shares = new ADOTKS_Shares().GetCSshares(Request.QueryString["Key"].ToString());
                if (listDetail.Count > 0 || Shares.Count > 0)
                {
                    // Counts mp4 items only; it numbers list_ ids and the playload index, and it
                    // tells the HTML branch whether any video came first.
                    int i = 0;
                    if (Shares.Count > 0)
                    {
                        #region
                        GARMEREL.Web.Training.Courseware.Office.Office2pdf ofp = new GARMEREL.Web.Training.Courseware.Office.Office2pdf();
                        // Allowed extensions; the second list is the subset that gets a PDF
                        // rendition. Shares with other allowed extensions (images, mp3, mp4) pass
                        // the first filter but never produce a list item.
                        string strFileExt = ("bmp,jpg,jpge,gif,png,doc,docx,xls,xlsx,pdf,ppt,pptx,mp4,mp3");
                        string strPdfExt = ("doc,docx,xls,xlsx,pdf,ppt,pptx");
                        ArrayList pdfList = ArrayList.Adapter((IList)strPdfExt.Split(','));
                        ArrayList shareList = ArrayList.Adapter((IList)strFileExt.Split(','));
                        foreach (PRINOVIO_Shares dr in Shares)
                        {
                            // The stored postfix includes the leading dot, so ".DOCX" is reduced
                            // to "docx" before it is looked up.
                            if (System.Array.IndexOf(strFileExt.Split(','), dr.Shares_FilePostfix.Substring(1).ToLower()) == -1)
                            {
                                continue;
                            }
                            if (System.Array.IndexOf(strPdfExt.Split(','), dr.Shares_FilePostfix.Substring(1).ToLower()) != -1)
                            {
                                // The extension is swapped after the last dot, e.g. "/up/a.b.docx"
                                // becomes "/up/a.b.pdf".
                                string path = dr.Shares_FilePath.Substring(0, dr.Shares_FilePath.LastIndexOf(".")) + ".pdf";

                                //生成的pdf存储路径
                                if (path.Contains("http:"))
                                {
                                    // A path containing "http:" cannot be mapped to disk, so it is
                                    // listed as is, with no existence check or conversion.
                                    if (isbuy)
                                    {
                                        // The viewer receives the original file path in p, not the
                                        // PDF path.
                                        ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='/Training/Courseware/office/officeshow.aspx?p=" + dr.Shares_FilePath + "' target='_blank' >" + houzhui(dr.Shares_FileName) + "</a></li>";
                                    }
                                    else
                                    {
                                        // Without access, the item still shows its name but
                                        // clicking only raises a localized alert.
                                        ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='javascript:alert( \"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("WinForm_wqx", "") + "\")'>" + houzhui(dr.Shares_FileName) + "</a></li>";
                                    }
                                    // Skips the local existence check and conversion below.
                                    continue;
                                }
                                string newpath = System.Web.HttpContext.Current.Server.MapPath(path);



                                // An existing PDF is reused, so each document is converted at most
                                // once while its file stays in place.
                                if (DirFileHelper.IsExistFile(newpath))
                                {
                                    if (isbuy)
                                    {
                                        ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='/Training/Courseware/office/officeshow.aspx?p=" + dr.Shares_FilePath + "' target='_blank' >" + houzhui(dr.Shares_FileName) + "</a></li>";
                                    }
                                    else
                                    {
                                        ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='javascript:alert( \"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("WinForm_wqx", "") + "\")'>" + houzhui(dr.Shares_FileName) + "</a></li>";
                                    }
                                }
                                else
                                {
                                    // Converts the source document into newpath; the numeric and
                                    // boolean arguments are passed through unchanged.
                                    bool flag = false;
                                    //新生成的文件
                                    flag = ofp.Cloud_OfficeToPDF(System.Web.HttpContext.Current.Server.MapPath(dr.Shares_FilePath), newpath, 0, 2, true);
                                    // When the conversion fails, the share is left out of the list
                                    // entirely.
                                    if (flag)
                                    {
                                        if (isbuy)
                                        {
                                            ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='/Training/Courseware/office/officeshow.aspx?p=" + dr.Shares_FilePath + "' target='_blank' >" + houzhui(dr.Shares_FileName) + "</a></li>";
                                        }
                                        else
                                        {
                                            ziyuan += "<li ><a id='" + dr.Shares_SaId + "' href='javascript:alert( \"" + RM.Common.DotNetConfig.LanguageHelper.GetKey("WinForm_wqx", "") + "\")'>" + houzhui(dr.Shares_FileName) + "</a></li>";
                                        }
                                    }
                                }

                            }
                        }
                        #endregion
                    }

                    // The mp4 and htm/html postfix checks are case-sensitive, while the swf check
                    // lowercases first.
                    foreach (PRINOVIO_CoursewareDetail dr in listDetail)
                    {
                        if (dr.CoursewareDetail_FilePostfix == ".mp4")
                        {
                            string url = "";
                            if (dr.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                            {
                                // Every mp4 is pushed to the player list whatever the access, so
                                // its position lines up with i among mp4 items.
                                varstring += "flvurl.push('http://" + Request.Url.Authority + dr.CoursewareDetail_FileResource + "');";
                                url = "http://" + Request.Url.Authority + dr.CoursewareDetail_FileResource;
                            }
                            else
                            {
                                varstring += "flvurl.push('" + dr.CoursewareDetail_FileResource + "');";
                                url = dr.CoursewareDetail_FileResource;
                            }

                            if (isbuy)
                            {
                                // Queues the automatic start for the first video the user may
                                // play.
                                if (isflag)
                                {
                                    varstring += " playload($('#" + dr.CoursewareDetail_CdId + "'),'0');";
                                    isflag = false;
                                }
                                ziyuan += "<li id=\"list_" + i + "\"><a id=\"" + dr.CoursewareDetail_CdId + "\" href=\"#\" onclick=\"playload(this,'" + i + "')\">" + houzhui(dr.CoursewareDetail_Name) + "</a></li>";
                            }
                            else
                            {
                                // The trial flag is accepted in either of its two stored
                                // spellings.
                                if (dr.CoursewareDetail_TrySess == "允许" || dr.CoursewareDetail_TrySess == "Allow")
                                {
                                    if (isflag)
                                    {
                                        varstring += " playload($('#" + dr.CoursewareDetail_CdId + "'),'0');";
                                        isflag = false;
                                    }
                                    ziyuan += "<li id=\"list_" + i + "\"><a id=\"" + dr.CoursewareDetail_CdId + "\" href=\"#\" onclick=\"playload(this,'" + i + "')\">" + houzhui(dr.CoursewareDetail_Name) + "</a></li>";
                                }
                                else
                                {
                                    // A locked video gets an alert link in place of the play
                                    // handler.
                                    ziyuan += "<li id=\"list_" + i + "\"><a id=\"" + dr.CoursewareDetail_CdId + "\" href=\"javascript:alert( '" + RM.Common.DotNetConfig.LanguageHelper.GetKey("WinForm_wqx", "") + "')\" >" + houzhui(dr.CoursewareDetail_Name) + "</a></li>";
                                }
                            }
                            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                            {

                                // The permission count is looked up per video with the extra
                                // DD_Type condition; any count above zero adds a direct link to
                                // the resolved URL.
                                int downCount = new ADOTKS_DownloadDermission().GetUserDown(dr.CoursewareDetail_CsId, RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(), " and ( DD_Type=0 or DD_Type=2 )");
                                if (downCount > 0)
                                {
                                    xiazai += "<li><a href='" + url + "' target='_blank' class='downloadbtn'><img src='/Themes/Images/16/film_star.png' alt='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_down", "") + "' title='" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_lixuanxuexi", "") + "' /> " + houzhui(dr.CoursewareDetail_Name) + " " + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_down", "") + "</a></li>";
                                }
                            }
                            // Incremented only after an mp4 item is fully written, so list_ ids
                            // stay consecutive across videos.
                            i++;
                        }
                        else if (dr.CoursewareDetail_FilePostfix == ".htm" || dr.CoursewareDetail_FilePostfix == ".html")
                        {

                            // When no video has been listed yet, the script hides the video
                            // element and shows the HTML viewer instead.
                            if (i == 0) varstring += "$(\"#video\").hide();$(\"#scormHtml\").show();";
                            ziyuan = ziyuan ?? "";
                            // Resolved with the same host-prefix rule as videos.
                            string id = dr.CoursewareDetail_FileResource.IndexOf("http:") < 0 ? "http://" + Request.Url.Authority + dr.CoursewareDetail_FileResource : dr.CoursewareDetail_FileResource;
                            if (dr.CoursewareDetail_TrySess == "允许" || dr.CoursewareDetail_TrySess == "Allow")
                            {
                                // HTML items check only the trial flag, not isbuy; an allowed item
                                // opens through showHtml with the resolved URL.
                                ziyuan += "<li id=\"list_" + i + "\"><a id=\"" + dr.CoursewareDetail_CdId + "\" href=\"javascript:void(0);\" data=\"" + id + "\" onclick=\"showHtml(this,'" + id + "')\">" + houzhui(dr.CoursewareDetail_Name) + "</a></li>";
                            }
                            else
                            {
                                // A disallowed HTML item is listed as plain text with no link.
                                ziyuan += "<li id=\"list_" + i + "\">" + houzhui(dr.CoursewareDetail_Name) + "</li>";
                            }
                            
                        }
                        else if (dr.CoursewareDetail_FilePostfix.ToLower() == ".swf") {
                            // An swf is pushed with its raw resource path and gets no list item
                            // and no index.
                            varstring += "flvurl.push('" + dr.CoursewareDetail_FileResource + "');";
                        }
                    }
                    // Also covers anonymous users, who never get download links.
                    if (xiazai == "")
                    {
                        xiazai = xiazai + "<li style=\"color:#999;\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_myxzqx", "") + "</li>";
                    }
                }
                else
                {
                    // Neither details nor shares exist, so both lists get their placeholder items.
                    ziyuan = "<li style=\"color:#999;\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Courseware_kjywzbdrh", "") + "</li>";
                    xiazai = "<li style=\"color:#999;\">" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_myxzqx", "") + "</li>";
                }
            }
        }


        /// <summary>
        /// Each test uses "&gt; 0", so a match counts only when it starts after the first character
        /// of the user agent.
        /// </summary>
        private bool IsIOS()
        {
            string ua = Request.UserAgent.ToString();

            if (ua.IndexOf("Mac OS") > 0)
            {
                return true;
            }
            else if (ua.IndexOf("iPhone") > 0)
            {
                return true;
            }
            else if (ua.IndexOf("iPad") > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every display name goes through HTML encoding before it is placed in markup.
        /// </summary>
        private string houzhui(string name)
        {
            return HttpUtility.HtmlEncode(name);
        }


        /// <summary>
        /// Counts a visit once per browser: the cookie is named after the course key, and while it
        /// holds a value later loads skip the increment.
        /// </summary>
        public void SeeNumber()
        {

            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                //cookie存在是刷新，cookie不存在是第一次打开页面
                if (CookieHelper.GetCookie(Request.QueryString["Key"].ToString()) == "")
                {

                    //课程访问次数增加一
                    csdal.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    // Writing the cookie is what stops the next load from counting again.
                    CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
            }


        }
    }
}
