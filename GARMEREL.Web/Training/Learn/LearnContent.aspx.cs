/*
 * Builds the learning page for the courseware item named by the Key query value. bind loads the
 * item and checks access. It then turns each video and HTML detail into JavaScript lines and
 * playlist markup, kept in public string fields for the page markup to write out. An item with no
 * details but with shared files is redirected to the file page. SeeNumber then raises the view
 * count once per browser cookie.
 */
using System;
using System.Web;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetCode;
using System.Collections;
using System.Collections.Generic;
using RM.Common.DotNetConfig;
using System.Linq;

namespace GARMEREL.Web.Training.Learn
{
    public partial class LearnContent : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        /// <summary>
        /// csname, ziyuan and varstring start empty and are filled by bind: the course name, the
        /// playlist items, and script lines that push video URLs or toggle the player.
        /// </summary>
        public string csname = "";//课程名称
        public string ziyuan = "";
        public string varstring = "";
        /// <summary>
        /// bind runs before SeeNumber, so a visitor stopped by Response.End or the ending redirect
        /// in bind is never counted.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {         
            bind();
            SeeNumber();
        }
        /// <summary>
        /// 展示数据
        /// </summary>
        private void bind()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                var courObj = csdal.GetByKey(Request.QueryString["Key"]);
                if (courObj == null)
                    return;

                // Single quotes in the course id are doubled before it is placed in the filter
                // text; the loop below keeps the name from the last row returned.
                var yourArray = csdal.GetSelectTOP5(" and Courseware_CsID='" + (courObj.Courseware_CsID ?? "").Replace("'", "''") + "'");
                if (yourArray.Count > 0)
                {
                    foreach (PRINOVIO_Courseware cw in yourArray)
                    {
                        csname = cw.Courseware_CsName;
                    }
                }

                // State 0 skips every access check; any other state requires login plus either an
                // order or a plan entry.
                if (courObj.Courseware_State != 0)
                {
                    if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
                    {
                        Response.Write("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notlogin", "") + "<br /><a href='/'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_huisy", "") + "</a></center>");
                        Response.End();
                    }

                    IList myOrders = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());
                    // Access is refused only when both checks fail: no order whose Product_ID
                    // equals the course id, and a plan count of zero or less.
                    if (myOrders.OfType<Finance_OrderInfo>().Where(p => p.Product_ID == courObj.Courseware_CsID).Count() == 0 && new ADOTKS_TrainingPlan().GetPlanCs(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString(),courObj.Courseware_CsID)<=0)
                    {
                        Response.Write("<center>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_notmai", "") + "<br /><a href='/'>" + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_huisy", "") + "</a></center>");
                        Response.End();
                    }
                }
                PinyinHelper pinyin = new PinyinHelper();//实例化汉字转拼音控件
                IList listdetailnow = Detaildal.GetCSDetail(courObj.Courseware_CsID);
                if (listdetailnow.Count > 0)
                {
                    // k counts only video entries and is the index into the flvurl array that
                    // playload receives; HTML entries do not advance it.
                    int k = 0;
                    foreach (PRINOVIO_CoursewareDetail cwd in listdetailnow)
                    {
                        if (cwd.CoursewareDetail_FilePostfix == ".flv" || cwd.CoursewareDetail_FilePostfix == ".mp4")
                        {
                            if (cwd.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                            {
                                varstring += "flvurl.push('http://" + Request.Url.Authority + pinyin.Pinyin(cwd.CoursewareDetail_FileResource) + "');";
                            }
                            else
                            {
                                varstring += "flvurl.push('" + pinyin.Pinyin(cwd.CoursewareDetail_FileResource) + "');";
                            }

                            ziyuan += "<li id='list_" + k + "'><a id='" + cwd.CoursewareDetail_CdId + "' href='#' onclick='playload(this," + k + ")'>" + houzhui(cwd.CoursewareDetail_Name) + "</a></li>";
                            k++;
                        }
                        else if (cwd.CoursewareDetail_FilePostfix == ".htm" || cwd.CoursewareDetail_FilePostfix == ".html")
                        {
                            // While no video has been added yet, each HTML entry appends script
                            // that hides the video player and shows the HTML frame.
                            if (k == 0)
                                varstring += "$(\"#video\").hide();$(\"#scormHtml\").show();";
                            ziyuan = ziyuan ?? "";
                            var url = cwd.CoursewareDetail_FileResource.IndexOf("http:") < 0 ? "http://" + Request.Url.Authority + cwd.CoursewareDetail_FileResource : cwd.CoursewareDetail_FileResource;
                            ziyuan += "<li id='list_" + k + "'><a id='" + cwd.CoursewareDetail_CdId + "' href='javascript:void(0)' data='" + url + "' onclick=\"showHtml(this,'" + url + "')\">" + houzhui(cwd.CoursewareDetail_Name) + "</a></li>";
                        }
                    }
                }
                else
                {
                    // With no details, the course's share count decides whether to move on to
                    // LearnFiles.aspx; with none, the page renders with empty fields.
                    int ok = new ADOTKS_Shares().GetSharesByCoursId(courObj.Courseware_CsID);                   
                    if (ok > 0)
                    {
                        Response.Redirect(string.Format("/Training/Learn/LearnFiles.aspx?key={0}", Request["Key"]), true);
                    }
                    else
                    {
                    }
                }
            }
            else
            {
            }
        }
        private string houzhui(string name)
        {
            return name;
        }
        /// <summary>
        /// 课程浏览量统计
        /// </summary>
        public void SeeNumber() {
            // A cookie named after the key marks that this browser was already counted; an empty
            // value means a first visit, so the counter is raised and the cookie written.
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                if (RM.Common.DotNetBean.CookieHelper.GetCookie(Request.QueryString["Key"].ToString()) == "")//cookie判断
                {
                    csdal.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    RM.Common.DotNetBean.CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
            }
        }
    }
}
