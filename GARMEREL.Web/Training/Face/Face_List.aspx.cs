/*
 * Lists face-verification log records as an HTML table paged by PageControl1, optionally filtered
 * by the userid query value. The table is built only when the paging control raises its event on a
 * non-postback request. Each row shows the user's stored photo, the collected image and the last
 * verification time. A placeholder div in each row is later filled by jQuery from
 * SaveUserFace.ashx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Models;
using RM.Common.DotNetData;
using System.Text;
using CalroTra.Dal;
using System.Collections;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.Face
{
    /// <summary>
    /// 个人信息导入图片记录
    /// </summary>
    public partial class Face_List : System.Web.UI.Page
    {
        public StringBuilder pageHtml = new StringBuilder();
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // DataBindGrid runs only when PageControl1 raises pageHandler, so the table depends on
            // that control firing the event.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        { 
            DataBindGrid();
        }

        private void DataBindGrid()
        {
            // On postback nothing is appended, so pageHtml stays empty.
            if (!IsPostBack)
            {
                int totalCount = 0;
                string strwhere = "";
                if (!string.IsNullOrEmpty(Request["userid"]))
                {
                    // Single quotes are doubled before the user id goes into the WHERE fragment:
                    // O'Neil becomes O''Neil.
                    strwhere = " and Base_UserInfo.user_id='" + Request["userid"].Replace("'", "''") + "'";
                }
                // totalCount is filled through ref with the number of matches across all pages.
                IList list = CalroTra.Dal.ADOBase_FaceLog.GetFaceList(strwhere, PageControl1.PageIndex, ref totalCount, PageControl1.PageSize);

                pageHtml.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead>");
                pageHtml.Append("<tr><td>用户名</td><td>用户照片</td><td>采集照片</td><td>最后验证时间</td><td>验证照片</td></tr>");
                pageHtml.Append("</thead><tbody>");
                if (totalCount > 0 && list.Count > 0)
                {
                    foreach (CalroTra.Models.Base_FaceLog item in list)
                    {
                        // Placeholders: {0} is the name, {1} FaceDate, {2} User_ID and {3} the
                        // image source. User_ID feeds the photo URL, the div id "_<id>" and the
                        // load URL.
                        pageHtml.AppendFormat("<tr><td>{0}</td><td><img src=\"/Mall/User_Image.ashx?id={2}\"></td><td><img src=\"{3}\"></td><td>{1}</td><td><div id=\"_{2}\"></div><script type=\"text/javascript\">$(\"#_{2}\").load(\"/Training/Face/SaveUserFace.ashx?action=getfaceimg&userid={2}\");</script></td></tr>"
                            , HttpUtility.HtmlEncode(item.User_Name), item.FaceDate, item.User_ID, HttpUtility.HtmlEncode(item.ImgSrc)
                                );
                    }
                    pageHtml.Append("</tbody></table>");
                    // The pager's record count is set only when rows were found.
                    PageControl1.RecordCount = totalCount;
                }
                else
                {
                    pageHtml.Append("<tr><td colspan='4' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null", "") + "</td></tr></tbody></table>");
                }

            }
        }


    }
}
