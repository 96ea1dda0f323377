/*
 * Lists uploaded review works in a paged HTML table for the signed-in user and answers a small
 * AJAX call that marks a work as entering the finals. Page_Load sends visitors with no session to
 * the mall home page. With action=jrjs it writes the update result as the whole response; with no
 * action it hooks the pager so that DataBindGrid runs. Users of role type 3 see only their own
 * uploads and cannot run the update. Other users see uploads whose deletemark is 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;

namespace GARMEREL.Web.Training.Review
{
    public partial class PYStuReview : Page
    {
        /// <summary>
        /// Shared by the AJAX update and the grid query.
        /// </summary>
        ADOTKS_Review_Upload dal = new ADOTKS_Review_Upload();
        public string TableTitle = "PRINOVIO_Review";

        public string TableHtml = string.Empty;

        /// <summary>
        /// 初始化StringBuilder字符串处理类
        /// </summary>
        public StringBuilder strhtml = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (RequestSession.GetSessionUser() == null)
            {
                Response.Redirect("~/Mall/Mall_Index.aspx");
                return;
            }

            // A non-empty action other than jrjs does nothing, and the pager is not hooked, so no
            // grid is built for that request.
            if (!string.IsNullOrEmpty(Request["action"]))
            {
                if (Request["action"] == "jrjs")
                {
                    string pkey = Request["pkey"];
                    int re = 0;
                    // Role type 3 always gets 0 written back and UpdateFin is not called. Other
                    // roles get UpdateFin's return value for pkey.
                    if (RequestSession.GetSessionUser().RoleType.ToString() != "3")
                    {
                        re = this.dal.UpdateFin(pkey);
                    }
                    Response.Write(re);
                    // Ending the response here sends only the number, not the page markup.
                    Response.End();
                }
            }
            else
            {
                PageControl1.pageHandler += new EventHandler(this.PageControl1_pageHandler);
            }
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            int RecordCount = 0;
            string strColumns = string.Empty;
            string _ids = string.Empty;
            StringBuilder strWhere = new StringBuilder("");
            // By default only rows with deletemark 1 are shown. For role type 3 this filter is
            // replaced, not extended, by the uploader check, so that role sees its own uploads
            // whatever their deletemark.
            string isScore = "and AA.deletemark=1";
            if (RequestSession.GetSessionUser().RoleType.ToString() == "3")
            {
                isScore = " and AA.PRINOVIO_review_UploadUserID='" + RequestSession.GetSessionUser().UserId.ToString() + "' ";
            }
            // Paged by the pager's index and size with the newest upload first; RecordCount is
            // filled for the pager.
            IList list = this.dal.GetAlllIST(isScore, PageControl1.PageIndex, PageControl1.PageSize, "PRINOVIO_Review_UploadDate", "DESC", ref RecordCount);
            if (list != null && list.Count > 0)
            {
                this.strhtml.Append("<div id=\"container\"></div> <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\" id =\"table1\" data-graph-container=\"#container\" data-graph-type=\"column\">");
                this.strhtml.Append("<thead><tr>");
                this.strhtml.Append("<th style=\"width: 35px; text-align: center;\" data-graph-hidden=\"1\"><label id=\"checkAllOff\" onclick=\"CheckAllLine()\" title=\"" + LanguageHelper.GetKey("Quanxuan") + "\"> &nbsp;</label></th>");
                this.strhtml.Append("<th>" + LanguageHelper.GetKey("StuReview_title") + "</th><th>" +
                                    LanguageHelper.GetKey("User_Name") + "</th><th>" + LanguageHelper.GetKey("StuReview_zpm") + "</th><th>" +
                                    LanguageHelper.GetKey("StuReview_zpxz") + "</th><th>" + LanguageHelper.GetKey("StuReview_sczj") + "</th><th>" +
                                    "进入决赛</th></tr></thead><tbody>");
                int j = 0;
                foreach (PRINOVIO_Review_Upload dr in list)
                {
                    string isFinalsStr = "否";
                    // The finals column shows one fixed text when InFinals is 1 and another for
                    // any other value.
                    if (dr.InFinals == 1)
                    {
                        isFinalsStr = "是";
                    }
                    // The checkbox value packs the upload id, review id, attribute id and upload
                    // id again, joined by |, as in u1|r1|a1|u1. Numbering is relative to the page.
                    // The uploader link opens the upload form dialog with the same ids in its
                    // query string and e=0.
                    this.strhtml.Append(" <tr><td style=\"width: 35px; text-align: right;\">" + (j + 1).ToString() + "<input type=\"checkbox\" value=\"" +
                         dr.PRINOVIO_Review_UploadID + "|" + dr.PRINOVIO_Review_ID + "|" +
                                        dr.RWorksAttribute_id + "|" +
                                        dr.PRINOVIO_Review_UploadID + "\" name=\"checkbox\" /></td><td>" + HttpUtility.HtmlEncode(dr.PRINOVIO_Review_Name) + "</td><td><a href='#' onclick=\"top.openDialog('/Training/Review/StuReview_UpForm.aspx?id=" +
                                        dr.PRINOVIO_Review_UploadID + "&key=" + dr.PRINOVIO_Review_ID + "&cid=" +
                                        dr.RWorksAttribute_id + "&u=" +
                                        dr.PRINOVIO_Review_UploadID + "&e=0','stu_Form','啊啊','90%', '90%', 50, 50)\">" + HttpUtility.HtmlEncode(dr.PRINOVIO_Review_UploadUser) + "</a></td><td>" +
                                        HttpUtility.HtmlEncode(dr.PRINOVIO_Review_UploadNmae) + "</td><td><a href='" + HttpUtility.HtmlEncode(dr.PRINOVIO_Review_UploadURL) + "'>" + LanguageHelper.GetKey("StuReview_down") + "</a></td><td>" +
                                        dr.PRINOVIO_Review_UploadDate.ToString("yyyy-MM-dd") + "</td><td>" + isFinalsStr + "</td></tr>");
                    j++;

                }
                strhtml.Append("</tbody></table>");
                // The two script files are added only when the table was rendered.
                this.strhtml.Append("<script src=\"/Themes/Scripts/jQuery.lightMenu-1.0.0.min.js\" type=\"text/javascript\"></script>");
                this.strhtml.Append("<script src=\"/Themes/Scripts/CreateContextJs.js\" type=\"text/javascript\"></script>");
            }
            // Set even for an empty list, so the pager still learns the total.
            PageControl1.RecordCount = Convert.ToInt32(RecordCount);
        }

    }
}
