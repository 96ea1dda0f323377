/*
 * Mobile course list. Each time the pager raises its page event, one page of courses is fetched
 * whose Courseware_State is 0 or null, filtered by name when the "k" query value is present. Each
 * course is appended to cstable as an HTML list item for the markup to render.
 */
using GARMEREL.Busines;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetFile;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Learn
{
    public class Index : System.Web.UI.Page
	{
        protected HtmlForm form1;
        protected GARMEREL.Web.UserControl.MobliePage PageControl1;
        ADOTKS_Courseware dal = new ADOTKS_Courseware();
        /// <summary>
        /// Public so the page markup can output the HTML built by DataBindGrid.
        /// </summary>
        public System.Text.StringBuilder cstable = new System.Text.StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Subscribed on every request; DataBindGrid runs only when the pager raises
            // pageHandler.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        public void DataBindGrid()
        {
            int totalcount = 0;
            string category = "";
            if (Request.QueryString["k"] != null && Request.QueryString["k"].ToString() != "")
            {
                // Builds a LIKE filter with single quotes doubled, so "k=Java" matches any course
                // name containing "Java".
                category = " AND  Courseware_CsName like '%" + Request.QueryString["k"].ToString().Replace("'", "''") + "%'";
            }

            // The total row count comes back through totalcount and is passed to the pager for its
            // page links.
            IList ilist = dal.GetUserCSList(this.PageControl1.PageIndex, this.PageControl1.PageSize, " AND (Courseware_State=0 OR Courseware_State IS NULL) " + category, ref totalcount, null);
            PageControl1.RecordCount = Convert.ToInt32(totalcount);
            if (ilist != null && ilist.Count > 0)
            {
                foreach (PRINOVIO_Courseware item in ilist)
                {
                    // PCStype 0 is shown as "选修课"; every other value is shown as "必修课".
                    string varstr = item.PCStype == 0 ? "选修课" : "必修课";
                    if (item.Courseware_CsDiscription != null)
                    {
                        // Descriptions longer than 200 characters are cut to 200 plus "...", so
                        // 250 characters become 203.
                        if (item.Courseware_CsDiscription.Length > 200)
                        {
                            item.Courseware_CsDiscription = item.Courseware_CsDiscription.Substring(0, 200) + "...";
                        }
                    }
                    // Names, type and description are HTML-encoded, and the course id is
                    // URL-encoded into the LearnMoblie.aspx link.
                    cstable.Append("<li><div class='mcantent'><strong>" + HttpUtility.HtmlEncode(item.Courseware_CsName) + "</strong><br /><span>" + HttpUtility.HtmlEncode(item.CoursewareType_CtName) + " / " + varstr + "<br />简介：" + HttpUtility.HtmlEncode(item.Courseware_CsDiscription) + "<br /><a href='/Training/Learn/LearnMoblie.aspx?Key=" + HttpUtility.UrlEncode(Convert.ToString(item.Courseware_CsID)) + "' class='moblie_btn'>开始学习</a></div></li>");
                }
            }
            else
            {
                // Written once when the page holds no courses.
                cstable.Append("<center>没有找到您需要学习的课程！</center>");
            }
        }

        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }


    }
}
