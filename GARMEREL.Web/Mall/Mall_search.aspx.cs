/*
 * Renders the search page from the template named after the requested page and fills its title
 * with the HTML-encoded search term. If the template has a <$meum() tag, it builds a category
 * menu, a paged course list and a teacher list, replacing three tags directly. Otherwise it
 * queries a type-filtered item list with a pager and hands those values to the template engine by
 * name. The final template pass writes the output and ends the response.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using System.Data.SqlClient;
using System.Text;
namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 搜索
    /// </summary>   
    public class Mall_search : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Templates Template = new Templates();

            string Moban = ConfigHelper.GetAppSettings("Template");
            StringBuilder HTML = new StringBuilder();
            HTML.Append(Template.HtmlCommon(Server.MapPath("/Template/" + Moban + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            // "type" is used only in the branch without the menu tag, and "search" is the keyword
            // for every query.
            string keyName = Request.QueryString["type"];
            string keyWork = Request.QueryString["search"];
            string url1 = Request["data"];
            string LiHtmlA = "";
            string title = LanguageHelper.GetKey("Mall_guanyu", "") + HttpUtility.HtmlEncode(keyWork) + LanguageHelper.GetKey("Mall_xgkc","");
            
            HTML.Replace("<$title() $>", title.ToString());

            if (HTML.ToString().IndexOf("<$meum()") > 0)
            {
                ADOTKS_Courseware adocsw = new ADOTKS_Courseware();
                // Rows carry Type, Name and Count. Each of the two recognised types gets its
                // heading once, tracked by its flag; rows of any other type are skipped.
                DataTable dt0 = adocsw.GetCoursewareBySearch(keyWork);
                StringBuilder reStr = new StringBuilder();
                bool bIsKC = false;
                bool bIsJS = false;
                if (dt0.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt0.Rows)
                    {
                        if (Convert.ToString(dr["Type"]) == "课程" && dr["Count"] != null)
                        {
                            if (!bIsKC)
                            {
                                reStr.Append("<br/><h2>" + LanguageHelper.GetKey("Mall_xgkc", "") + "</h2><br/>");
                                bIsKC = true;
                            }
                            // The keyword is URL-encoded for the query string and then
                            // HTML-encoded because it sits inside an attribute.
                            reStr.Append("<li><a href='/Mall/Mall_List.aspx?keywork=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(keyWork)) + "&&keyName=" + dr["Name"] + "'>" + dr["Name"] + "(" + dr["Count"] + ")</a></li>");
                        }
                        else if (Convert.ToString(dr["Type"]) == "教师" && dr["Count"] != null)
                        {
                            if (!bIsJS)
                            {
                                reStr.Append("<br/><h2>" + LanguageHelper.GetKey("Mall_xgjs", "") + "</h2><br/>");
                                bIsJS = true;
                            }
                            reStr.Append("<li><a href='/Mall/Mall_Teacher.aspx?keywork=" + HttpUtility.HtmlEncode(HttpUtility.UrlEncode(keyWork)) + "'>" + dr["Name"] + "(" + dr["Count"] + ")</a></li>");
                        }
                    }
                }

                #region 相关课程
                int TotalCount = 0;
                // Single quotes are doubled so the keyword stays inside the LIKE literal, e.g.
                // O'Neil becomes O''Neil. A null keyword becomes "", which matches every name.
                string strWhere = " and Courseware_CsName like '%" + (keyWork ?? "").Replace("'", "''") + "%'";
                // Page numbers default to 1; Convert.ToInt32 throws on non-numeric input.
                int PageIndex = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);

                // The list holds 15 courses per page, and TotalCount is filled by reference for
                // the pager below.
                List<PRINOVIO_Courseware> listCourseware = adocsw.GetUserCSList(PageIndex, 15, strWhere, ref TotalCount);
                if (listCourseware.Count > 0)
                {
                    LiHtmlA += "<table>";
                    foreach (PRINOVIO_Courseware tkc in listCourseware)
                    {
                        LiHtmlA += "<tr><td><img src='/Training/Courseware/Courseware_Image.ashx?id=" + tkc.Courseware_CsID + "' alt='" + tkc.Courseware_CsName + "' width='196' height='148' /></td><td><a href='Mall_Info.aspx?id=" + tkc.Courseware_CsID + "'>" + tkc.Courseware_CsName + "</a><br />" + LanguageHelper.GetKey("Mall_price", "") + ":<strong>" + tkc.Courseware_Price + " " + tkc.Courseware_Unit + "</strong><br/>" + LanguageHelper.GetKey("Courseware_Form_jj", "") + ":<br/>" + tkc.Courseware_CsDiscription + "</td> </tr>";
                    }
                    LiHtmlA += "</table>";
                    LiHtmlA = LiHtmlA + (" <div class='clear'></div>");
                    PageDown pd = new PageDown();
                    LiHtmlA = LiHtmlA + (pd.getfanye(15, TotalCount));
                }
                else
                {
                    LiHtmlA = LanguageHelper.GetKey("Nodata", "");
                }
                #endregion
                #region 相关教师设置
                ADOTKS_UserTeacher teacher = new ADOTKS_UserTeacher();
                DataTable dtT = teacher.GetUserInfo(keyWork);
                string LiHtmlTea = "";
                if (dtT.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtT.Rows)
                    {
                        LiHtmlTea += "<tr><td><img src=\"" + dr["USER_PHOTO"] + "\" alt=\"" + dr["User_Name"] + "\" width='100' height='100'/></td><td><a href='/Mall/Mall_TInfo.aspx?id=" + dr["User_ID"] + "'>" + dr["User_Name"] + "</a><br/>" + LanguageHelper.GetKey("UserInfo_Remark", "") + ": " + dr["User_Remark"] + "</td></tr>";
                    }

                }else
                {
                    LiHtmlTea = LanguageHelper.GetKey("Nodata", "");
                }
                // When both the menu query and the teacher query return no rows, the course list
                // is also replaced by the no-data text, even if it found courses.
                if (dtT.Rows.Count <= 0 && dt0.Rows.Count <= 0) { LiHtmlA = LanguageHelper.GetKey("Nodata", ""); LiHtmlTea = LanguageHelper.GetKey("Nodata", ""); }
                #endregion
                HTML.Replace("<$search() Cw$>", LiHtmlA);
                HTML.Replace("<$search() Tea$>", LiHtmlTea);
                HTML.Replace("<$meum() $>", reStr.ToString());
            }
            else
            {
                #region 设置物件，资讯列表
                string sql_strlike = "";
                string sql_strlike2 = "";
                // Types "1" to "4" select a type filter in two forms, a WHERE clause and an AND
                // clause. Any other value, or none, leaves both empty, so no type filter applies.
                switch (keyName)
                {
                    case "1":
                        sql_strlike = " where type=1"; sql_strlike2 = " and type=1";
                        break;
                    case "2":
                        sql_strlike = " where type=2"; sql_strlike2 = " and type=2";
                        break;
                    case "3":
                        sql_strlike = " where type=3"; sql_strlike2 = " and type=3";
                        break;
                    case "4":
                        sql_strlike = " where type=4"; sql_strlike2 = " and type=4";
                        break;
                }
                // "count" defaults to 1 and feeds the pager only when a type is given.
                int count = Request["count"] == null ? 1 : Convert.ToInt32(Request["count"]);
                int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                PageDown pd = new PageDown();
                Mall_DAL dalProperty = new Mall_DAL();
                DataTable dt = dalProperty.GetAll(keyWork, 20, page, sql_strlike, sql_strlike2);
                int dtcount = dalProperty.GetAllCount(keyWork);
                DataTable dtcount2 = dalProperty.GetAllTypeCount(keyWork);
                string fanye = "";
                // Without a type, the pager total comes from GetAllCount. With a type, it comes
                // from the "count" parameter, at 20 per page.
                if (keyName == null || keyName == "")
                {
                    fanye = pd.getfanye(20, dtcount);
                }
                else
                {
                    fanye = pd.getfanye(20, count);
                }

                // These names are how the template reads the list, keyword, per-type counts and
                // pager markup.
                Template.Add("dt", dt);
                Template.Add("search", keyWork);
                Template.Add("dtcount", dtcount2);
                Template.Add("pd", fanye);
                #endregion
            }
            Response.Write(Template.TemplateOver(HTML.ToString()));

            Response.End();
        }
    }
}
