/*
 * Builds the question-and-answer index page by loading an HTML template and swapping marker blocks
 * such as <$AllList(...) AllList$>, <$QAlist(...) $>, <$QAType() list$>, <$take() div$>, <$type()
 * name$> and <$myLiarnList(...) myLiarnList$> for generated HTML; PRINOVIO5 handles <$Page(...)
 * Page$>. Page_Load first copies order, take and keywork into fields, because PRINOVIO5 and
 * GetTreeNode read those fields. Each marker is handled only when it is found, and several carry a
 * size and an item template split at the first comma. Query values built into SQL text here are
 * quoted with SqlSafe or, for sort columns, checked by IsSafeColumn. The finished HTML goes
 * through TemplateOver, is passed to Mall_Index.CreateHtml and is written to the response.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using CalroTra.Models;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
using System.Text;

namespace GARMEREL.Web.Mall.QA
{
    public partial class QA_Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Templates ado = new Templates();
            string TempName = (ConfigHelper.GetAppSettings("Template")); //用到的模版
            StringBuilder strHtml = new StringBuilder();

            string type = Request["type"];
            order = Request["order"];
            take = Request["take"];
            // keywork stays null when the query has none; PRINOVIO5 skips its title filter only
            // for an empty string, so null still adds like '%%', which matches any non-null title.
            keywork = Request["keywork"];

            // Runs while strHtml is still empty; the key joins Nlist with the raw type, order and
            // take, e.g. type 3, order QA_COUNT, take 1 gives Nlist3QA_COUNT1.
            string strCache = Mall_Index.CreateHtml(strHtml.ToString(), "QA", "Nlist" + type + order + take);
            // The page's file name with aspx changed to htm picks the template, e.g. QA_Index.aspx
            // loads /Template/{Template}/QA_Index.htm.
            strHtml.Append(ado.HtmlCommon(Server.MapPath("/Template/" + TempName + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
            string take_div = "";
            string strwhere = "";
            string userid = "";
            if (RequestSession.GetSessionUser() != null)
            {
                userid = RequestSession.GetSessionUser().UserId.ToString();
                ado.Add("userid", userid);
            }

            // Runs before the other markers: it fills the <$Page(...) Page$> marker and adds
            // typelist and qalist to the Templates values.
            PRINOVIO5(ado, strHtml);
            int index = (Request["page"] == null) ? 1 : Convert.ToInt32(Request["page"]);

            int Alllist = strHtml.ToString().IndexOf("<$AllList");
            // The test is > 0, so a marker at position 0 counts as absent.
            if (Alllist > 0)
            {
                // 10 is the length of "<$AllList(", so this takes the text between the parenthesis
                // and ") AllList$>", e.g. "5,<li>[NAME]</li>".
                string strpagesize = strHtml.ToString().Substring(Alllist + 10, strHtml.ToString().IndexOf(") AllList$>") - Alllist - 10);
                string DRstrpagesize = "", Q_pagesize = "";

                // Splits only at the first comma, so "5,<li>[NAME]</li>" gives size "5" and item
                // template "<li>[NAME]</li>". Without a comma the item template stays empty, so
                // every row adds nothing.
                if (strpagesize.Split(',').Length > 1)
                {
                    DRstrpagesize = strpagesize.Split(',')[0];
                    Q_pagesize = strpagesize.Substring(strpagesize.IndexOf(",")+1);
                }
                else
                {
                    DRstrpagesize = strpagesize;
                }
                // int.Parse throws a FormatException when the part before the comma is not an
                // integer.
                int pagesize = int.Parse(DRstrpagesize);
                IList<PRINOVIO_QA> list = null;
                int count = 0;
                string allwhere = "";
                string stryesandno = "";
                // 获得行数
                count = (new ADOTKS_QA()).GetCount("");
                // allwhere is empty, so every QA row qualifies, newest first, on page index.
                // pagesize is passed by ref, so after the call it holds whatever GetAll writes
                // back.
                list = new ADOTKS_QA().GetAll(allwhere, "QA_CreateDate", "DESC", index, pagesize, ref pagesize);
                if (list != null && list.Count > 0)
                {
                    foreach (PRINOVIO_QA mo in list)
                    {
                        string DQA_URL_HREF = "href='/Mall/QA/QAInfo.aspx?qaid=" + mo.QA_ID + "' target=\"_blank\"";
                        // [Href] gets a link to QAInfo.aspx in a new tab, and [NAME] gets the
                        // HTML-encoded title; [content] gets QA_Content as stored.
                        stryesandno += Q_pagesize.Replace("[Href]", DQA_URL_HREF).Replace("[NAME]", HttpUtility.HtmlEncode(mo.QA_Title)).Replace("[content]", mo.QA_Content);
                    }
                    // Replace needs the exact marker text, so it is rebuilt from the extracted
                    // strpagesize.
                    strHtml.Replace("<$AllList(" + strpagesize + ") AllList$>", stryesandno);
                }
                else
                {
                    stryesandno = "<img src='/Template/weikeduo/img/nodata.gif'>";
                    strHtml.Replace("<$AllList(" + strpagesize + ") AllList$>", stryesandno);
                }
                
            }

            string title = "";
            if (strHtml.ToString().IndexOf("<$type()") > 0)
            {
                // With a type, the title is that type's name from GetByKey; without one, it is the
                // localized all-answers label.
                if (type != null && type != "") title = new ADOTKS_QAType().GetByKey(type).QAType_Name;
                else title = LanguageHelper.GetKey("Mall_quanAnswer");
                strHtml.Replace("<$type() name$>", title);
            }

            // This IsSafeColumn also allows spaces, commas and dots, so "QA_COUNT desc" passes
            // whole. "QA_COUNT;" and an empty or missing order fall back to QA_COUNT.
            if (order == "" || order == null || !IsSafeColumn(order))
            {
                order = "QA_COUNT";
            }

            if (strHtml.ToString().IndexOf("<$take") > 0)
            {
                string typeUrl = HttpUtility.UrlEncode(type);
                // take "0" filters QA_Take=0 and highlights the third link, and "1" filters
                // QA_Take=1 and highlights the second. Any other value, including null or "2",
                // adds no filter and highlights "All".
                if (take == "0")
                {
                    take_div = "<a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=2'>" + LanguageHelper.GetKey("ExamHistory_List_All") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=1' >" + LanguageHelper.GetKey("Mall_yijieju") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=0'  class='jj_btn_hover'>" + LanguageHelper.GetKey("Mall_daijiejue") + "</a>";
                    strwhere = " and QA_Take=0";
                }
                else if (take == "1")
                {
                    strwhere = " and QA_Take=1";
                    take_div = "<a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=2'>" + LanguageHelper.GetKey("ExamHistory_List_All") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=1'class='jj_btn_hover' >" + LanguageHelper.GetKey("Mall_yijieju") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=0'  >" + LanguageHelper.GetKey("Mall_daijiejue") + "</a>";
                }
                else
                {

                    take_div = "<a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=2' class='jj_btn_hover'>" + LanguageHelper.GetKey("ExamHistory_List_All") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=1' >" + LanguageHelper.GetKey("Mall_yijieju") + "</a> <a href='QA_Index.aspx?type=" + typeUrl + "&order=" + order + "&take=0'  >" + LanguageHelper.GetKey("Mall_daijiejue") + "</a>";
                }
                
                // Both the take and type conditions are built only when the template has a <$take
                // marker, so otherwise the QA list below gets an empty strwhere.
                if (type != "" && type != null)
                {
                    strwhere = strwhere + "and QA_TypeId='" + SqlSafe(type) + "'";
                }
                
            }
            // Runs whether or not the marker was found; with no <$take marker take_div is empty.
            strHtml.Replace("<$take() div$>", take_div);

            int qalist = strHtml.ToString().IndexOf("<$QAlist");
            string strzixun = "<tbody>";

            if (qalist > 0)
            {
                int allcount = 0;
                // 9 is the length of "<$QAlist(", so "<$QAlist(10) $>" yields "10"; the end is the
                // first ") $>" anywhere in the HTML.
                string pagesize = strHtml.ToString().Substring(qalist + 9, strHtml.ToString().IndexOf(") $>") - qalist - 9);
                int index2 = (Request["page"] == null) ? 1 : Convert.ToInt32(Request["page"]);
                // order may carry a direction or several columns, as IsSafeColumn allows, and
                // allcount comes back by ref for the pager.
                DataTable dt = new ADOTKS_QA().GetAllPage(strwhere, order, index2, Int32.Parse(pagesize), ref allcount);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        strzixun += "<tr> <td style=\"text-align:left;\"><a href='/Mall/QA/QAInfo.aspx?qaid=" + dr["QA_ID"] + "' target=\"_blank\">" + HttpUtility.HtmlEncode(Convert.ToString(dr["QA_title"])) + "</a></td>";
                        // The third cell shows the count column over QA_COUNT, e.g. 3/12.
                        strzixun += "<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["QA_UserName"])) +"</td><td>"+ dr["count"] + "/" + dr["QA_COUNT"]+ "</td><td>" + dr["QA_CreateDate"] + "</td></tr>";
                    }
                }
                else 
                {
                    strzixun = strzixun + "<tr><td colspan='4'>" + LanguageHelper.GetKey("Nodata") + "</td></tr>";
                }
                // The fragment opens with <tbody> and closes with </table>.
                strzixun = strzixun + "</table>";
                PageDown pd = new PageDown();
                strzixun = strzixun + "<div class='clear'></div>";
                // getfanye gets the page size and the total from GetAllPage.
                strzixun = strzixun + pd.getfanye(Int32.Parse(pagesize), allcount);
                strHtml.Replace("<$QAlist(" + pagesize + ") $>", strzixun);
            }


            int typelist = strHtml.ToString().IndexOf("<$QAType");
            string strhtml = "";
            if (typelist > 0)
            {
                DataTable all = new ADOTKS_QAType().DataTableGetAll();
                if (all != null)
                {
                    DataView dv = new DataView(all);
                    // Top-level types are the rows whose QAType_PrantId is '0'; GetTreeNode adds
                    // their descendants.
                    dv.RowFilter = "QAType_PrantId = '0'";
                    foreach (DataRowView drv in dv)
                    {
                        strhtml = strhtml + "<li>";
                        // Each type link carries the current order and take, so picking a type
                        // keeps the sort and the resolved filter.
                        strhtml = strhtml + "<div><a href='QA_Index.aspx?type=" + drv["QAType_Id"] + "&order=" + order + "&take=" + HttpUtility.UrlEncode(take) + "'>" + HttpUtility.HtmlEncode(drv["QAType_Name"].ToString()) + "</a>";
                        strhtml = strhtml + "<span style='display:none'>" + drv["QAType_Id"].ToString() + "</span></div>";

                        strhtml = strhtml + GetTreeNode(drv["QAType_Id"].ToString(), all);
                        strhtml = strhtml + "</li>";
                    }
                }
            }
            strHtml.Replace("<$QAType() list$>", strhtml);

            //已学过的课件
            int myLiarnList = strHtml.ToString().IndexOf("<$myLiarnList");
            // This test is > 1, so a marker at position 0 or 1 is skipped.
            if (myLiarnList > 1)
            {
                int DML_tcounts = 0;
                // 14 is the length of "<$myLiarnList(", e.g. "<$myLiarnList(4,<li>[NAME]</li>)
                // myLiarnList$>" yields "4,<li>[NAME]</li>".
                string myLiarnListSize = strHtml.ToString().Substring(myLiarnList + 14, strHtml.ToString().IndexOf(") myLiarnList$>") - myLiarnList - 14);
                string strmyliarn = "", strmyliarnhtml = "";
                // Without a comma DML_tcounts stays 0 and strmyliarn stays empty, so DJDZX gets 0
                // and each row uses the built-in list markup below.
                if (myLiarnListSize.Split(',').Length > 1)
                {
                    DML_tcounts = int.Parse(myLiarnListSize.Split(',')[0]);
                    strmyliarn = myLiarnListSize.Substring(myLiarnListSize.IndexOf(",")+1);
                }
                DataTable DML_dt = new ADOTKS_Courseware().DJDZX(DML_tcounts);
                if (DML_dt != null && DML_dt.Rows.Count > 0)
                {
                    foreach (DataRow row in DML_dt.Rows)
                    {
                        if (row["Courseware_CsName"].ToString().Length > 15)
                        {
                            // Names longer than 15 characters are cut to 15 in the row itself, so
                            // both the custom and the built-in markup show the shortened name.
                            row["Courseware_CsName"] = row["Courseware_CsName"].ToString().Substring(0, 15);
                        }
                        string stxx_xq = "";
                        string stxx_url = "";
                        // The pattern text picks the viewer: both 三屏分模式 and 三分屏模式 open
                        // Learn_Fen.aspx, 文档模式 opens Learn_FenWen.aspx and 大屏模式 opens
                        // LearnPC.aspx.
                        if (row["Courseware_Pattern"].ToString() == "三屏分模式")
                        {
                            stxx_xq = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "' target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";
                            stxx_url = "/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"];
                        }
                        else if (row["Courseware_Pattern"].ToString() == "文档模式")
                        {
                            stxx_xq = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"] + "'   target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";
                            stxx_url = "/Training/Learn/Learn_FenWen.aspx?key=" + row["Courseware_CsID"];
                        }
                        else if (row["Courseware_Pattern"].ToString() == "三分屏模式")
                        {
                            stxx_xq = stxx_xq + " <a href='/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a>";
                            stxx_url = "/Training/Learn/Learn_Fen.aspx?key=" + row["Courseware_CsID"];
                        }
                        else if (row["Courseware_Pattern"].ToString() == "大屏模式")
                        {
                            stxx_xq = stxx_xq + " <a href='/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook") + "</a> ";
                            stxx_url = "/Training/Learn/LearnPC.aspx?key=" + row["Courseware_CsID"];
                        }
                        else
                        {
                            // Any other pattern opens Learn_Custom.aspx and uses the pattern text
                            // itself as the link label.
                            stxx_xq = stxx_xq + " <a href='/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"] + "'  target=\"_blank\">" + row["Courseware_Pattern"] + "</a> ";
                            stxx_url = "/Training/Learn/Learn_Custom.aspx?key=" + row["Courseware_CsID"];
                        }
                        if (strmyliarn != "")
                        {
                            // Fills [ID], [Href_url], [NAME] and [XUEXI] with the id, viewer URL,
                            // shortened name and viewer link.
                            strmyliarnhtml = strmyliarnhtml + strmyliarn.Replace("[ID]", row["Courseware_CsID"] + "").Replace("[Href_url]", stxx_url).Replace("[NAME]", row["Courseware_CsName"] + "").Replace("[XUEXI]", stxx_xq);
                        }
                        else { 
                        // The built-in item shows the courseware image from Courseware_Image.ashx
                        // and a delete link that calls deletemark with the id.
                        strmyliarnhtml = strmyliarnhtml + "<li><img src='/Training/Courseware/Courseware_Image.ashx?id=" + row["Courseware_CsID"] + "' width='192' height='148' /><br />" + LanguageHelper.GetKey("Mall_Info_PeiXunXueXjd") + "</script><br/><strong>" + row["Courseware_CsName"] + "</strong><br /> " + stxx_xq + "<a href=\"javascript:void(0);\" class='del' onclick=\"deletemark('" + row["Courseware_CsID"] + "','')\">" + LanguageHelper.GetKey("Delete") + "</a></li>";
                        }
                    }

                }
                else
                {
                    strmyliarnhtml = "暂时没有信息";
                }

                strHtml.Replace("<$myLiarnList(" + myLiarnListSize + ") myLiarnList$>", strmyliarnhtml);
            }

            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            ado.Add("DistributedUrl", DistributedUrl);


            // TemplateOver runs on the same Templates instance that collected userid,
            // DistributedUrl, typelist and qalist through Add.
            string strHtml2 = ado.TemplateOver(strHtml.ToString());
            Mall_Index.CreateHtml(strHtml2, "QA", "Nlist" + type + order + take);
           
            Response.Write(strHtml2);
            // Ends the response right after the page, so no other page output follows.
            Response.End();
        }
        /// <summary>
        /// order, take and keywork are set per request in Page_Load and read by GetTreeNode and
        /// PRINOVIO5.
        /// </summary>
        private string order = "";

        private string take = "";
        private string keywork = "";

        private static string SqlSafe(string value)
        {
            // Doubles single quotes, e.g. it's becomes it''s; null stays null, and concatenating
            // null adds nothing.
            return value == null ? null : value.Replace("'", "''");
        }

        private static bool IsSafeColumn(string value)
        {
            // Allows letters, digits, underscores, spaces, commas and dots, so an ORDER BY list
            // such as "QA_COUNT desc, QA_ID" passes, while an empty value or a semicolon fails.
            if (string.IsNullOrEmpty(value)) return false;
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != ' ' && c != ',' && c != '.') return false;
            }
            return true;
        }


        /// <summary>
        /// Recursively builds nested &lt;ul&gt; lists of the types whose QAType_PrantId equals
        /// parentID; each child calls back in with its own id, so the nesting follows the table's
        /// parent links to any depth.
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtNode);
            // parentID goes inside quotes in the DataView filter expression, matching the '0' used
            // for the top level.
            dv.RowFilter = "QAType_PrantId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                sb.Append("<ul>");
                foreach (DataRowView drv in dv)
                {
                    sb.Append("<li>");
                    sb.Append("<div><a href='QA_Index.aspx?type=" + drv["QAType_Id"] + "&order=" + order + "&take=" + HttpUtility.UrlEncode(take) + "'>" + HttpUtility.HtmlEncode(drv["QAType_Name"].ToString()) + "</a>");
                    sb.Append("<span style='display:none'>" + drv["QAType_Id"].ToString() + "</span></div>");

                    sb.Append(GetTreeNode(drv["QAType_Id"].ToString(), dtNode));
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
            }
            // A type with no children returns an empty string, so leaf items get no empty <ul>.
            return sb.ToString();
        }

        /// <summary>
        /// Adds the typelist and qalist values to the template and fills the &lt;$Page(...)
        /// Page$&gt; marker. It uses its own query values: PageSize, typeid, Forder, and page from
        /// the query string only.
        /// </summary>
        public void PRINOVIO5( Templates html, StringBuilder htmls)
        {
            
            // Convert.ToInt32(null) returns 0, so a missing PageSize falls to 8 below; a
            // non-numeric one throws a FormatException.
            int pagesize = Convert.ToInt32(this.Context.Request["PageSize"]);
            int pageIndex = this.Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;
            if (pagesize == 0)
            {
                pagesize = 8;
            }
            string typeid = Request["typeid"];
            string strwhere = "";
            //检索排序
            string Forder = Request["Forder"];
            string SForder = "desc";

            int row = 0;
            // An unusable Forder becomes QA_CreateDate, and the direction is always desc.
            if (string.IsNullOrEmpty(Forder) || !IsSafeColumn(Forder)) Forder = "QA_CreateDate";

            ADOTKS_QA qa = new ADOTKS_QA();
            ADOTKS_QAType qatype = new ADOTKS_QAType();
            if (!string.IsNullOrEmpty(typeid))
            {
                // The typelist covers the chosen type and its direct children, plus grandchildren
                // whose parent has deletemark=1, ordered by QAType_Order.
                IList<PRINOVIO_QAType> typelist = qatype.GetAll(" AND QAType_Id='" + SqlSafe(typeid) + "' OR QAType_PrantId='" + SqlSafe(typeid) + "' OR QAType_PrantId IN(SELECT QAType_Id FROM PRINOVIO_QAType WHERE deletemark=1 AND QAType_PrantId='" + SqlSafe(typeid) + "')  order by QAType_Order asc");
                html.Add("typelist", typelist);
                // Questions are limited to the chosen type and its direct children, both with
                // deletemark=1.
                strwhere = " and QA_TypeId in(select QAType_Id from PRINOVIO_QAType where deletemark=1 AND (QAType_Id='" + SqlSafe(typeid) + "' OR QAType_PrantId='" + SqlSafe(typeid) + "'))";
            }
            else
            {
                // Without typeid, the list shows only types whose parent is 0.
                IList<PRINOVIO_QAType> typelist = qatype.GetAll(" and QAType_PrantId=0  order by QAType_Order asc");
                html.Add("typelist", typelist);
            }
            //检索
            if (keywork != "")
            {
                // The keyword matches anywhere in QA_Title and is combined with any type condition
                // above.
                strwhere = strwhere+" AND QA_Title like '%"+SqlSafe(keywork)+"%'";
            }
            // row comes back by ref as the total used for paging.
            IList<PRINOVIO_QA> qalist = (IList<PRINOVIO_QA>)qa.GetPageAll(strwhere, Forder, SForder, pageIndex, pagesize, ref row);
            html.Add("qalist", qalist);
            
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                // 7 is the length of "<$Page(", so this extracts the pager template between it and
                // ") Page$>".
                string strsPageHTML = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                if (qalist != null && qalist.Count > 0)
                {
                    NewPageDown PageDown = new NewPageDown();
                    // NewPageDown.getfanye builds the pager from the page size, the total row and
                    // the extracted template.
                    htmls.Replace("<$Page(" + strsPageHTML + ") Page$>", PageDown.getfanye(pagesize, row, strsPageHTML));
                }
                else
                {
                    // With no questions the pager marker is removed entirely.
                    htmls.Replace("<$Page(" + strsPageHTML + ") Page$>", "");
                }
            }
        }
    } 
}
