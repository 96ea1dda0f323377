/*
 * Builds the chapter tree shown to the signed-in user as nested li/ul HTML in strHtml, and caches
 * the result per user through HashOperator. InitInfo first lists courseware types from the user's
 * completed orders. If cached HTML exists it is used as is. Otherwise the list starts with an
 * "all" entry. Purchased types are shown as root chapters with subtrees from GetTreeNode, or flat
 * when none are roots. Without purchases, the list comes from the user's chapter plan, or from
 * trial chapters when there is no plan. The built HTML is then written back to the cache.
 */
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetEncrypt;
using RM.Common.DotNetJson;
using RM.Common.DotNetRedis;
using RM.Common.DotNetUI;
using System;
using System.Data;
using System.Text;
using System.Web;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Chapter
{
    public partial class Chapter_left : System.Web.UI.Page
    {
        /// <summary>
        /// Accumulates the chapter list HTML. The class exposes it publicly; nothing else in the
        /// class reads it.
        /// </summary>
        public StringBuilder strHtml = new StringBuilder();

        /// <summary>
        /// Data access for the full courseware-type table, used when the user has no purchased
        /// types.
        /// </summary>
        ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        /// <summary>
        /// Redis hash access holding each user's rendered chapter HTML, keyed by user id.
        /// </summary>
        HashOperator adoredis = new HashOperator();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first GET; postbacks leave strHtml empty.
            if (!IsPostBack)
            {
                InitInfo();

            }
        }

        /// <summary>
        /// 初始化目录数据
        /// </summary>
        public void InitInfo()
        {
            // Selects distinct courseware types linked to the user's completed orders whose order
            // lines have deletemark 1. The session user id is placed directly in the SQL text.
            // This query runs on every first load, before the cache is checked.
            StringBuilder sb = new StringBuilder(" select distinct(d.coursewaretype_ctid),d.* from Finance_Order a left join Finance_OrderInfo b on a.order_id=b.order_id left join PRINOVIO_CoursewareType d on d.coursewaretype_ctid=b.product_id where a.order_userid='" + RequestSession.GetSessionUser().UserId + "'  and b.deletemark=1 and a.order_complete=1 and d.coursewaretype_ctid is not null ");
            DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(sb);
            // A non-empty cached string is appended unchanged, which skips all the branching
            // below.
            string chapter = adoredis.Get<string>("Chapter_Left_StrHtml", RequestSession.GetSessionUser().UserId.ToString());
            if (!string.IsNullOrEmpty(chapter))
            {
                strHtml.Append(chapter);
            }
            else
            {
                // The "all" entry has no click handler, and its hidden id span is empty.
                strHtml.Append("<li><div>" + LanguageHelper.GetKey("chapter_all") + "</div><span style='display:none'></span></li>");
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable da = ds.Tables[0];
                    // Root chapters among the purchased types are rows with isChapter 1 and parent
                    // id '0'.
                    DataRow[] drs = da.Select(" isChapter=1 and CoursewareType_ParentId = '0' ");
                    if (drs != null && drs.Length > 0)
                    {
                        foreach (DataRow dr in drs)
                        {
                            strHtml.Append("<li>");
                            // The name is JavaScript-escaped and then attribute-encoded inside
                            // onclick, and HTML-encoded as visible text. The id is inserted as
                            // stored. A question count that renders as an empty string (for
                            // example DBNull) is shown as 0.
                            strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["CoursewareType_CtName"].ToString())) + "', '" + dr["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "<span> ( " + ((dr["CoursewareType_QuestionsCount"].ToString() != "" && dr["CoursewareType_QuestionsCount"] != null) ? dr["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                            strHtml.Append("<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                            // Children are searched only in the purchased table, so a subchapter
                            // appears only if it was purchased too.
                            strHtml.Append(GetTreeNode(dr["CoursewareType_CtId"].ToString(), ds.Tables[0]));
                            strHtml.Append("</li>");
                        }

                    }
                    else
                    {
                        if (drs != null && ds.Tables[0].Rows.Count > 0)
                        {
                            // When no purchased row is a root chapter, every purchased row is
                            // listed flat without children. These rows are not filtered by
                            // isChapter.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                strHtml.Append("<li>");
                                strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["CoursewareType_CtName"].ToString())) + "', '" + dr["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(dr["CoursewareType_CtName"].ToString()) + "<span> ( " + ((dr["CoursewareType_QuestionsCount"].ToString() != "" && dr["CoursewareType_QuestionsCount"] != null) ? dr["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                                strHtml.Append("<span style='display:none'>" + dr["CoursewareType_CtId"].ToString() + "</span></div>");
                                strHtml.Append("</li>");
                            }
                        }
                        else
                        {
                            strHtml.Append("<li>");
                            strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                            strHtml.Append("</li>");
                        }
                    }
                }
                else
                {
                    // Without purchases, the full type table and the user's chapter plan are
                    // loaded. The session's Open value is passed as the second plan argument.
                    DataTable dtAllType = user_idao.GetAllTable();
                    string userId = RequestSession.GetSessionUser().UserId.ToString();
                    string iscours = RequestSession.GetSessionUser().Open.ToString();
                    DataTable userchapter = new ADOTKS_ChapterPlanChap().GetUserCourseTypeName(userId, iscours);
                    if (!DataTableHelper.IsExistRows(userchapter))
                    {
                        DataView dv = new DataView(dtAllType);
                        // With no plan, trial root chapters are shown with subtrees taken from the
                        // full type table.
                        dv.RowFilter = " CoursewareType_ParentId = '0' and isTrial='1' and isChapter=1";
                        if (dv.Count > 0)
                        {

                            foreach (DataRowView drv in dv)
                            {
                                strHtml.Append("<li>");
                                strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drv["CoursewareType_CtName"].ToString())) + "', '" + drv["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()) + "<span> ( " + ((drv["CoursewareType_QuestionsCount"].ToString() != "" && drv["CoursewareType_QuestionsCount"] != null) ? drv["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                                strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                                strHtml.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtAllType));
                                strHtml.Append("</li>");

                            }
                        }
                        else
                        {
                            dv = new DataView(dtAllType);
                            // If there are no trial roots, every trial chapter is listed flat,
                            // without children.
                            dv.RowFilter = " isTrial= '1' and isChapter=1 ";
                            if (dv.Count > 0)
                            {
                                foreach (DataRowView drv in dv)
                                {
                                    strHtml.Append("<li>");

                                    strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drv["CoursewareType_CtName"].ToString())) + "', '" + drv["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()) + "<span> ( " + ((drv["CoursewareType_QuestionsCount"].ToString() != "" && drv["CoursewareType_QuestionsCount"] != null) ? drv["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");

                                    strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");

                                    strHtml.Append("</li>");

                                }
                            }
                            else
                            {
                                strHtml.Append("<li>");
                                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                                strHtml.Append("</li>");
                            }
                        }
                    }
                    else
                    {
                        if (DataTableHelper.IsExistRows(userchapter))
                        {
                            // Bools records whether any entry was written, so the no-data item
                            // appears when none of the planned types matched.
                            bool Bools = false;
                            foreach (DataRow dr in userchapter.Rows)
                            {
                                DataView dv = new DataView(dtAllType);
                                // Each planned type id is first tried as a root chapter with a
                                // subtree. If it is not a root but is still a chapter, it is
                                // listed flat on the next filter.
                                dv.RowFilter = " CoursewareType_ParentId = '0' and isChapter=1 and CoursewareType_CtId= '" + dr["coursewaretype_ctid"].ToString() + "'";
                                if (dv.Count > 0)
                                {

                                    foreach (DataRowView drv in dv)
                                    {
                                        Bools = true;
                                        strHtml.Append("<li>");
                                        strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drv["CoursewareType_CtName"].ToString())) + "', '" + drv["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()) + "<span> ( " + ((drv["CoursewareType_QuestionsCount"].ToString() != "" && drv["CoursewareType_QuestionsCount"] != null) ? drv["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                                        strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                                        strHtml.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtAllType));

                                        strHtml.Append("</li>");

                                    }
                                }
                                else
                                {
                                    dv = new DataView(dtAllType);
                                    dv.RowFilter = " isChapter=1 and CoursewareType_CtId= '" + dr["coursewaretype_ctid"].ToString() + "'";
                                    if (dv.Count > 0)
                                    {
                                        foreach (DataRowView drv in dv)
                                        {
                                            Bools = true;
                                            strHtml.Append("<li>");

                                            strHtml.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drv["CoursewareType_CtName"].ToString())) + "', '" + drv["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()) + "<span> ( " + ((drv["CoursewareType_QuestionsCount"].ToString() != "" && drv["CoursewareType_QuestionsCount"] != null) ? drv["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");

                                            strHtml.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");

                                            strHtml.Append("</li>");

                                        }
                                    }
                                }
                            }
                            if (!Bools)
                            {
                                strHtml.Append("<li>");
                                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                                strHtml.Append("</li>");
                            }
                        }
                        else
                        {
                            strHtml.Append("<li>");
                            strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                            strHtml.Append("</li>");
                        }
                    }
                }
                // Every rebuilt result is cached under the user's id with 300 as the expiry
                // argument, including a no-data list. Cache hits never reach this line.
                adoredis.Set<string>("Chapter_Left_StrHtml", RequestSession.GetSessionUser().UserId.ToString(), strHtml.ToString(), 300);
            }

        }

        /// <summary>
        /// 树形菜单
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            // Builds the nested list for one parent by recursing into each child. A childless node
            // returns an empty string, so leaves get no empty ul. A parent-id cycle in the table
            // would recurse without end.
            StringBuilder htmlBuilder = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // parentID is placed between quotes in the RowFilter text, matching ids stored as
            // strings.
            dv.RowFilter = " isChapter=1 and CoursewareType_ParentId = '" + parentID + "' ";
            if (dv.Count > 0)
            {
                htmlBuilder.Append("<ul>");
                foreach (DataRowView drv in dv)
                {
                    htmlBuilder.Append("<li>");
                    htmlBuilder.Append("<div onclick=\"questionNum('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drv["CoursewareType_CtName"].ToString())) + "', '" + drv["CoursewareType_CtId"].ToString() + "')\">" + HttpUtility.HtmlEncode(drv["CoursewareType_CtName"].ToString()) + "<span> ( " + ((drv["CoursewareType_QuestionsCount"].ToString() != "" && drv["CoursewareType_QuestionsCount"] != null) ? drv["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                    htmlBuilder.Append("<span style='display:none'>" + drv["CoursewareType_CtId"].ToString() + "</span></div>");
                    // The same table is passed down, so every depth draws from the same set of
                    // rows as the level that called it.
                    htmlBuilder.Append(GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtNode));

                    htmlBuilder.Append("</li>");
                }
                htmlBuilder.Append("</ul>");
            }
            return htmlBuilder.ToString();
        }
    }
}
