/*
 * Builds the left-panel chapter list as <li> items in the public strHtml builder. On the first
 * request, InitInfo adds an "all chapters" item. Then, for each info row of the signed-in learner,
 * it queries depth-3 course types whose names are built from that row and adds one clickable item
 * per type, which calls the client-side questionNum. A no-data item marks a learner with no info
 * rows, or a row with no matching types. GetTreeNode renders a nested list from a DataTable by
 * recursing on the parent id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using T1Dal;
using CalroTra.Dal;
using CalroTra.Models;
using GARMEREL.Busines;

namespace GARMEREL.Web.T1
{
    public partial class Chapter_left : System.Web.UI.Page
    {
        public StringBuilder strHtml = new StringBuilder();
        private ADOTKS_CoursewareType user_idao = new ADOTKS_CoursewareType();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                 InitInfo();        
            }
       }
        public void InitInfo()
        {
            DataTable dt = studentInfo.GetStuInfo(RequestSession.GetSessionUser().UserId.ToString());
            strHtml.Append("<li><div>" + LanguageHelper.GetKey("chapter_all") + "</div><span style='display:none'></span></li>");
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow drow in dt.Rows)
                {
                    ADOTKS_CoursewareType ctidao = new ADOTKS_CoursewareType();

                    int _deep = 3;
                    // Each row yields two candidate names joined with hyphens, so fields A, B and
                    // C give 'A-B-C'. Quotes are doubled after joining so each name stays inside
                    // its SQL literal.
                    IList<PRINOVIO_CoursewareType> _types = ctidao.GetAll(_deep, " and CoursewareType_CtName in('" + (drow["per_feptletelanleee"] + "-" + drow["per_recordcode"] + "-" + drow["self_c1"]).Replace("'", "''") + "','" +
                        (drow["per_feptletelanleee"] + "-" + drow["self_c4"] + "-" + drow["per_phone"]).Replace("'", "''") + "')");
                    if (_types != null && _types.Count > 0)
                    {
                        foreach (PRINOVIO_CoursewareType row in _types)
                        {
                            strHtml.Append("<li>");
                            // The click handler receives the type name and id. The label shows the
                            // name and the question count with the localized unit text, and a
                            // hidden span repeats the id.
                            strHtml.Append("<div onclick=\"questionNum('"+row.CoursewareType_CtName+"', '" + row.CoursewareType_CtId + "')\">" + row.CoursewareType_CtName + "<span> ( " + row.CoursewareType_QuestionsCount + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                            strHtml.Append("<span style='display:none'>" + row.CoursewareType_CtId + "</span></div>");
                            strHtml.Append("</li>");
                        }
                    }
                    else
                    {
                        // Each row without matching types adds its own no-data item, so several
                        // info rows can produce several such items.
                        strHtml.Append("<li>");
                        strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                        strHtml.Append("</li>");
                    }
                }



            }
            else
            {
                strHtml.Append("<li>");
                strHtml.Append("<div><span style='color:red;'>" + LanguageHelper.GetKey("Nodata") + "</span></div>");
                strHtml.Append("</li>");
            }
        }
        /// <summary>
        /// 得到类型的树
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)  
        {
            // Each matching row's id becomes parentID for the next call, so the nested <ul> depth
            // follows the parent chain. A node with no matching children adds nothing, which ends
            // the recursion.
            StringBuilder strsb = new StringBuilder();
            DataView dv = new DataView(dtNode);
            //只列出章节
            dv.RowFilter = " isTrial= '1' and isChapter=1 and CoursewareType_ParentId = '" + parentID + "' ";
            // Only rows with isTrial '1', isChapter 1 and the given parent pass the filter, so
            // non-chapter nodes and everything under them are left out.
            if (dv.Count > 0)
            {
                strsb.Append("<ul>");
                foreach (DataRowView row in dv)
                {
                    strsb.Append("<li>");
                    // An empty or DBNull question count is shown as 0.
                    strsb.Append("<div onclick=\"questionNum('" + row["CoursewareType_CtName"].ToString()+"', '"+row["CoursewareType_CtId"].ToString() + "')\">" + row["CoursewareType_CtName"] + "<span> ( " + ((row["CoursewareType_QuestionsCount"].ToString() != "" && row["CoursewareType_QuestionsCount"] != null) ? row["CoursewareType_QuestionsCount"].ToString() : "0") + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</span>");
                    strsb.Append("<span style='display:none'>" + row["CoursewareType_CtId"].ToString() + "</span></div>");
                    strsb.Append(GetTreeNode(row["CoursewareType_CtId"].ToString(), dtNode));
                    strsb.Append("</li>");
                }
                strsb.Append("</ul>");
            }
            return strsb.ToString();
        }
    }
}
