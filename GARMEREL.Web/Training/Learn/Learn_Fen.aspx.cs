/*
 * Builds the learning page for one courseware given by the Key query value. bind loads the
 * courseware and enforces purchase or plan access when its state is non-zero. It fills csname, the
 * list HTML in ziyuan and the client script in varstring, and sends a courseware with no detail
 * files but with shares to LearnFiles.aspx. SeeNumber then raises the view count once per browser
 * cookie. Response.End and Response.Redirect(url, true) stop the request, so SeeNumber does not
 * run when access is refused or the page redirects.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using System.Collections.Generic;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using System.Linq;

namespace GARMEREL.Web.Training.Learn
{
    public class Learn_Fen : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        private ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        private ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        public string csname = "";

        /// <summary>
        /// Accumulated li items, one per video or HTML detail file, in detail-list order.
        /// </summary>
        public string ziyuan = "";

        /// <summary>
        /// JavaScript statements: one flvurl.push per video file, plus the call that hides the
        /// video player and shows the HTML frame when an HTML file comes before any video.
        /// </summary>
        public string varstring = "";
     
        protected void Page_Load(object sender, EventArgs e)
        {

            bind();
            SeeNumber();
             
        }

        /// <summary>
        /// 课件课程分页信息
        /// </summary>
        private void bind()
        {
            //查询课件详细信息集合

            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {

                var courObj = csdal.GetByKey(Request.QueryString["Key"]);
                if (courObj == null) return;
                // Only a non-zero Courseware_State triggers the checks below; state 0 is open to
                // everyone, anonymous visitors included.
                if (courObj.Courseware_State != 0)
                {
                    if (RequestSession.GetSessionUser() == null)
                    {
                        Response.Write("<center>" + LanguageHelper.GetKey("Learn_notlogin") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</a></center>");
                        Response.End();
                    }
                    // RoleType "1" skips the purchase check. Other users need either an order
                    // whose Product_ID is this courseware id or a training plan count above zero;
                    // either one is enough.
                    if (RequestSession.GetSessionUser().RoleType.ToString() != "1")
                    {
                        IList<Finance_OrderInfo> orderBll = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RequestSession.GetSessionUser().UserId.ToString());
                        if (orderBll.Where(p => p.Product_ID == courObj.Courseware_CsID).Count() <= 0 &&
                            new ADOTKS_TrainingPlan().GetPlanCs(RequestSession.GetSessionUser().UserId.ToString(), courObj.Courseware_CsID) <= 0)
                        {
                            Response.Write("<center>" + LanguageHelper.GetKey("Learn_notlogin") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_notmai") + "</a></center>");
                            Response.End();
                        }
                    }
                }

                IList list = csdal.GetSelectTOP5(" and Courseware_CsID='" + courObj.Courseware_CsID + "'");
                if (list.Count > 0)
                {
                    // When several rows come back, the last row's name is kept.
                    foreach (PRINOVIO_Courseware Model in list)
                    {
                        csname = Model.Courseware_CsName;
                    }

                }
                PinyinHelper pinyin = new PinyinHelper();
                IList listone = Detaildal.GetCSDetail(courObj.Courseware_CsID);
                
                if (listone.Count > 0)
                {
                    int i = 0;
                    foreach (PRINOVIO_CoursewareDetail Model in listone)
                    {
                        
                        // Each video gets an index i that matches its position in flvurl, so
                        // playload(this, i) picks the matching URL; i only advances for videos.
                        if (Model.CoursewareDetail_FilePostfix == ".flv" || Model.CoursewareDetail_FilePostfix == ".mp4")
                        {
                            if (Model.CoursewareDetail_FileResource.IndexOf("http:") < 0)
                            {
                                varstring += "flvurl.push('" + HttpUtility.JavaScriptStringEncode(pinyin.Pinyin(Model.CoursewareDetail_FileResource)) + "');";
                            }
                            else
                            {
                                varstring += "flvurl.push('" + HttpUtility.JavaScriptStringEncode(pinyin.Pinyin(Model.CoursewareDetail_FileResource)) + "');";

                            }



                            ziyuan += "<li id='list_" + i.ToString() + "'><a id='" + Model.CoursewareDetail_CdId + "' href='#' onclick='playload(this," + i.ToString() + ")'>" + HttpUtility.HtmlEncode(houzhui(Model.CoursewareDetail_Name)) + "</a></li>";
                            i++;

                        }
                        else if (Model.CoursewareDetail_FilePostfix == ".htm" || Model.CoursewareDetail_FilePostfix == ".html")
                        {
                            // i is still 0 while no video has been listed, so an HTML file found
                            // before any video switches the view to the HTML frame.
                            if (i == 0) varstring += "$(\"#video\").hide();$(\"#scormHtml\").show();";
                            ziyuan = ziyuan ?? "";
                            var furl = Model.CoursewareDetail_FileResource.IndexOf("http:") < 0 ? "http://" + Request.Url.Authority + Model.CoursewareDetail_FileResource : Model.CoursewareDetail_FileResource;
                            ziyuan += "<li id='list_" + i.ToString() + "' ><a id='" + Model.CoursewareDetail_CdId + "' href='javascript:void(0)' data='" + HttpUtility.HtmlAttributeEncode(furl) + "' onclick=\"showHtml(this,'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(furl)) + "')\">" + HttpUtility.HtmlEncode(houzhui(Model.CoursewareDetail_Name)) + "</a></li>";
                        }
                    }
                }

                else
                {
                    //实例化一个共享数据类
                    CalroTra.Dal.ADOTKS_Shares deptiaml = new CalroTra.Dal.ADOTKS_Shares();
                    //返回共享数
                    int count = deptiaml.GetSharesByCoursId(courObj.Courseware_CsID);
                    // The request moves to LearnFiles.aspx, with the same key, only when there are
                    // no detail files at all and the course has shares.
                    if (count > 0)
                    {
                        Response.Redirect(string.Format("/Training/Learn/LearnFiles.aspx?key={0}", Request["Key"]), true);
                    }
                }
            }
        }

        private string houzhui(string name)
        {

            return name;
        }

        /// <summary>
        ///查看次数增加
        /// </summary>
        public void SeeNumber()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() !="")
            {
                // The cookie is named by the courseware key. An empty value means this browser has
                // not been counted yet, and writing "0" afterwards makes later requests carrying
                // it skip the increment.
                var ckcs = CookieHelper.GetCookie(Request.QueryString["Key"].ToString());
                if (ckcs == "")
                {
                    csdal.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
                
            }
        }  
      
    }
}
