/*
 * Builds a chapter index page from an HTML template named after the requested page, filling its
 * placeholders with generated links and writing the result. Page_Load first lists subject links
 * for the session user's student rows. Then, only when no user is in session, it builds a chapter
 * tree from courseware types marked as trial chapters. GetTreeNode nests the children under each
 * top-level node by recursing over the same DataTable. SqlText escapes values placed into the SQL
 * filter text.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using RM.Common.DotNetData;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using System.Text;
using T1Dal;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.T1
{
    public class ChapterIndex : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates t = new Templates();
            string template = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmlBuilder = new StringBuilder();
            // The template path comes from the last URL segment with "aspx" swapped for "htm", so
            // a request for ChapterIndex.aspx loads /Template/{template}/ChapterIndex.htm.
            htmlBuilder.Append(t.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            htmlBuilder.Replace("<$url $>", "/Template/" + template);

            #region 科目
            string Course = "";

            // With no session user the name is empty, and the student lookup is made with that
            // empty string.
            string strUserName = RequestSession.GetSessionUser() == null ? "" : Convert.ToString(RequestSession.GetSessionUser().UserId);

            DataTable stuTable = studentInfo.GetStuInfo(strUserName);
            if (stuTable != null && stuTable.Rows.Count > 0)
            {
                foreach (DataRow dr in stuTable.Rows)
                {
                    ADOTKS_CoursewareType adoC = new ADOTKS_CoursewareType();
                    // Each student row matches two type names, each built from three of its
                    // columns joined by hyphens; for row values A, B and C the first becomes
                    // 'A-B-C'. SqlText doubles any quote in these values so they stay inside the
                    // quoted literals.
                    var ctlist = adoC.GetAll(3, " and CoursewareType_CtName in('" + SqlText(dr["per_feptletelanleee"]) + "-" + SqlText(dr["per_recordcode"]) + "-" + SqlText(dr["self_c1"]) + "','" + SqlText(dr["per_feptletelanleee"]) + "-" + SqlText(dr["self_c4"]) + "-" + SqlText(dr["per_phone"]) + "')");
                    foreach (var ct in ctlist)
                    {
                        // Each matching type becomes a link that passes its id to the page script
                        // cwtype.
                        Course += " <a href=\"javascript:cwtype('" + ct.CoursewareType_CtId + "')\">" + ct.CoursewareType_CtName + "</a>";
                    }

                }
            }
            // If no student rows or no types match, the placeholder is replaced with an empty
            // string.
            htmlBuilder.Replace("<$kemu $>", Course);
            #endregion

            string sValue = "";
            string cs = "";
            // Chapter markup is built only for visitors without a session; for a logged-in user
            // sValue stays empty and the chapter placeholder is cleared.
            if (RequestSession.GetSessionUser() == null)
            {
                DataTable dtCoursewareType = new ADOTKS_CoursewareType().GetAllTable();


                // A missing kemu parameter, or one equal to the localized Chapter_wukemu text,
                // shows trial chapters of every subject. In this branch an empty type table leaves
                // the output empty rather than showing the no-data image.
                if (string.IsNullOrEmpty(Request["kemu"]) || Request["kemu"].ToString() == LanguageHelper.GetKey("Chapter_wukemu"))
                {
                    if (DataTableHelper.IsExistRows(dtCoursewareType))
                    {
                        DataView dv = new DataView(dtCoursewareType);
                        // Root rows (parent '0') become bookmark headings, each followed by its
                        // nested tree from GetTreeNode.
                        dv.RowFilter = " isTrial= '1' and CoursewareType_ParentId = '0' and isChapter=1 ";
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView dt in dv)
                            {
                                string sbTreeView = GetTreeNode(dt["CoursewareType_CtId"].ToString(), dtCoursewareType);
                                sValue += "<div class=\"mb10 fs14 ml10\"><p><img src=\"/Themes/Images/mobile/bookmark.png\"/><a href=\"javascript:void();\" class=\"#\">" + dt["CoursewareType_CtName"].ToString() + "</a></p>";
                                sValue += (sbTreeView);
                                sValue += "</div>";
                            }

                        }
                        else
                        {

                            // With no root rows, every trial chapter is listed flat in its own
                            // block, each linking to questionNum.
                            dv.RowFilter = " isTrial= '1' and isChapter=1 ";
                            if (dv.Count > 0)
                            {
                                foreach (DataRowView dt in dv)
                                {
                                    sValue += "<div class=\"mb10 fs14 ml10\">";
                                    sValue += "<p><img src=\"/Themes/Images/mobile/play.png\"/><a href=\"#\"  onclick=\"javascript:questionNum('" + dt["CoursewareType_CtName"] + "','" + dt["CoursewareType_CtId"] + "');\"  class=\"#\">" + dt["CoursewareType_CtName"] + "</a></p>";
                                    sValue += "</div>";


                                }
                            }
                            else
                            {
                                sValue = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                            }


                        }
                    }
                }

                else
                {
                    // The subject value is quoted unless it already contains a quote, so "math"
                    // becomes 'math' before it is appended to the filter expression.
                    cs = Request["kemu"].ToString();
                    if (!cs.Contains("'"))
                    {
                        cs = "'" + cs + "'";
                    }
                    if (DataTableHelper.IsExistRows(dtCoursewareType))
                    {
                        DataView dv = new DataView(dtCoursewareType);
                        dv.RowFilter = " isTrial= '1' and CoursewareType_ParentId = '0' and isChapter=1 and kemu= " + cs;
                        if (dv.Count > 0)
                        {
                            foreach (DataRowView dt in dv)
                            {
                                string sbTreeView = GetTreeNode(dt["CoursewareType_CtId"].ToString(), dtCoursewareType);
                                sValue += "<div class=\"mb10 fs14 ml10\"><p><img src=\"/Themes/Images/mobile/bookmark.png\"/><a href=\"javascript:void();\" class=\"#\">" + dt["CoursewareType_CtName"].ToString() + "</a></p>";
                                sValue += (sbTreeView);
                                sValue += "</div>";
                            }

                        }
                        else
                        {

                            // The flat fallback for a subject puts all items inside one shared
                            // block. Its links have no href.
                            dv.RowFilter = " isTrial= '1' and isChapter=1 and kemu= " + cs;
                            if (dv.Count > 0)
                            {
                                // This assignment starts the block, and the loop then appends
                                // items to it.
                                sValue = "<div class=\"mb10 fs14 ml10\">";
                                foreach (DataRowView dt in dv)
                                {
                                    sValue += "<p><img src=\"/Themes/Images/mobile/play.png\"/><a onclick=\"javascript:questionNum('" + dt["CoursewareType_CtName"] + "','" + dt["CoursewareType_CtId"] + "');\" class=\"#\">" + dt["CoursewareType_CtName"].ToString() + "</a></p>";


                                }
                                sValue += "</div>";
                            }
                            else
                            {
                                sValue = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                            }


                        }
                    }
                    else
                    {
                        // Reached when the courseware type table has no rows.
                        sValue = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                    }

                }
            }
            htmlBuilder.Replace("<$chapter $>", sValue);
            // TemplateOver post-processes the filled page before it is written.
            Response.Write(t.TemplateOver(htmlBuilder.ToString()));
            // Ending the response stops any further page output after the template is written.
            Response.End();
        }

        private static string SqlText(object value)
        {
            // Convert.ToString gives an empty string for null, and doubling quotes turns O'Neil
            // into O''Neil.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Returns the markup for all descendants of parentID, or an empty string when it has no
        /// chapter children. Each level is wrapped in an ml20 div, so every step down the tree adds
        /// one more indent.
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder sbHtml = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'  and isChapter=1 ";
            if (dv.Count > 0)
            {
                sbHtml.Append("<div class=\"ml20\">");
                foreach (DataRowView drv in dv)
                {
                    // Children are rendered before the parent link is appended, and are then
                    // placed right after it, so the output follows the tree depth-first.
                    string childHtml = GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtNode);

                    sbHtml.Append("<p><img src=\"/Themes/Images/mobile/play.png\"/><a href=\"#\"  onclick=\"javascript:questionNum('" + drv["CoursewareType_CtName"] + "','" + drv["CoursewareType_CtId"] + "');\"  class=\"#\">" + drv["CoursewareType_CtName"] + "</a></p>");
                    sbHtml.Append(childHtml);

                }

                sbHtml.Append("</div>");
            }
            return sbHtml.ToString();
        }
    }
}
