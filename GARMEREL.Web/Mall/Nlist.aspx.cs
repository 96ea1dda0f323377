/*
 * Renders the news list page from an HTML template and writes the result straight to the response.
 * Page_Load loads the template named after the requested page, lets NewPRINOVIO5 add the paged
 * news list and type list, then scans the text for markers such as <$list(...) list$>, <$Page(...)
 * Page$>, <$cslist(...) cslist$>, <$NType(...) NType$> and <$AllType $>. Each marker is cut out
 * with its parameter text and replaced by generated HTML or turned into template values.
 * Templates.TemplateOver then renders the final text, which is also passed to
 * Mall_Index.CreateHtml before the response ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetData;
using System.Text;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 文章列表
    /// </summary>
    public class Nlist : System.Web.UI.Page
    {
        Mall_DAL dal = new Mall_DAL();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string url = Request.Url.ToString();
                Templates html = new Templates();
                string mallpath = ConfigHelper.GetAppSettings("Template");
                StringBuilder htmls = new StringBuilder();
                // The page number stays a string; without a page parameter it is "1".
                string pageNum = Request.QueryString["page"] != null ? Request.QueryString["page"].ToString() : "1";
                Mall_Index.CreateHtml(htmls.ToString(), "New", "Nlist" + Request.QueryString["id"] + Request.QueryString["order"] + pageNum);
                // The template file has the requested page's name with "aspx" replaced by "htm",
                // e.g. Nlist.aspx becomes Template/<Template setting>/Nlist.htm.
                htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + mallpath + "/" + Request.Url.Segments[Request.Url.Segments.Length-1].Replace("aspx", "htm")), ""));
                // Runs before the marker handling below and replaces any <$Page(...) Page$> marker
                // itself, so the later pager check only sees what this leaves.
                NewPRINOVIO5(html, htmls);
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    html.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId);
                }
                string str = "";
                // Fixed page size for the list built by GetNewlistHTML; NewPRINOVIO5 uses its own
                // PageSize.
                int page = 10;
                if (Request.QueryString["id"] != null)
                {
                    htmls = htmls.Replace("<$NewType $>", dal.GetNewType(Convert.ToInt32(Request.QueryString["id"])));
                }
                else
                {
                    // Without an id the heading falls back to the localized "all news" text.
                    htmls = htmls.Replace("<$NewType $>", LanguageHelper.GetKey("Mall_allNews"));
                }
                if (!string.IsNullOrEmpty(Request.QueryString["keyword"]))
                {
                    // The keyword condition is only passed on in the <$list(...) list$> branch;
                    // the plain <$list $> branch passes null.
                    str = "and N_title like '%" + Request.QueryString["keyword"].Replace("'", "''") + "%'";
                }

                string strHtml = ""; int num = htmls.ToString().IndexOf("<$list(");
                if (num > 0)
                {
                    // Takes the text between "<$list(" (7 characters) and ") list$>", e.g.
                    // "<$list(abc) list$>" gives "abc".
                    string canshu = htmls.ToString().Substring(num + 7, htmls.ToString().IndexOf(") list$>") - num - 7);
                    string order = Request.QueryString["order"];
                    strHtml = dal.GetNewlistHTML(Convert.ToInt32(Request.QueryString["id"]), pageNum, page, canshu, 0, str, order);
                    if (htmls.ToString().IndexOf("<$Page(") > 0)
                    {
                        // Same cut for "<$Page(", which is also 7 characters long.
                        string canshu1 = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                        NewPageDown fy = new NewPageDown();
                        // A missing id converts to 0 here, as in the other Convert.ToInt32 calls
                        // on id.
                        int cont = dal.GetRecordCount(Convert.ToInt32(Request.QueryString["id"]));
                        htmls.Replace("<$Page(" + canshu1 + ") Page$>", fy.getfanye(page, cont, canshu1));
                        html.Add("count", cont);
                        if (order != null && order != "")
                        {
                            // Gives the template a ready-made query fragment, e.g. order "2"
                            // becomes "&orderby=2".
                            html.Add("order", "&orderby=" + order);
                        }
                        else
                        {
                            html.Add("order", "");
                        }
                    }
                    else
                    {
                        PageDown pg = new PageDown();
                        // With no pager marker, the older PageDown pager is appended right after
                        // the list HTML.
                        strHtml += pg.getfanye(page, dal.GetRecordCount(Convert.ToInt32(Request.QueryString["id"])));
                    }
                    htmls = htmls.Replace("<$list(" + canshu + ") list$>", strHtml);
                }
                else
                {
                    strHtml = dal.GetNewlistHTML(Convert.ToInt32(Request.QueryString["id"]), pageNum, page, "", 0, null, null);
                    PageDown fy = new PageDown();
                    strHtml += fy.getfanye(page, dal.GetRecordCount(Convert.ToInt32(Request.QueryString["id"])));
                    // Used when the template has no parameterised list marker; the list and pager
                    // replace a plain <$list $> marker.
                    htmls = htmls.Replace("<$list $>", strHtml);
                }
                int c = htmls.ToString().IndexOf("<$cslist");

                if (c > 0)
                {
                    // The cslist parameter starts after "<$cslist(", which is 9 characters.
                    string canshu = htmls.ToString().Substring(c + 9, htmls.ToString().IndexOf(") cslist$>") - c - 9);
                    string sl = "10";
                    string s = "";
                    string cs = "";
                    string order = " and Courseware_recommended = 1  order by newid() ";
                    string zylb = "";
                    // The parameter is "count,template" or, with a third item,
                    // "count,template,category"; a bare number keeps the built-in markup.
                    if (canshu.Split(',').Length > 1)
                    {
                        sl = canshu.Split(',')[0];
                        cs = canshu.Substring(canshu.IndexOf(",") + 1);
                    }
                    else
                    {
                        sl = canshu;
                    }
                    //条件查询时
                    if (canshu.Split(',').Length > 2)
                    {
                        // The last comma-separated item restricts the recommended courseware to
                        // that category id.
                        zylb = canshu.Substring(canshu.LastIndexOf(",") + 1);
                        cs = canshu.Substring(canshu.IndexOf(",") + 1, canshu.LastIndexOf(",") - 2);
                        order = "and Courseware_recommended = 1 and Courseware_CtId='" + zylb + "'  order by newid()";
                    }
                    // Fetches the requested number of recommended courseware rows in the random
                    // order given by order by newid().
                    var cwlist = new ADOTKS_Courseware().GetAllNewId(Convert.ToInt32(sl), order);
                    if (cwlist != null)
                    {
                        foreach (var cw in cwlist)
                        {
                            string cwName = cw.Courseware_CsName;
                            // Names longer than 16 characters are cut to 15 plus "..", e.g. a
                            // 20-character name shows as 17 characters; this short form is used
                            // only in alt text and the built-in markup.
                            if (cwName.Length > 16)
                            {
                                cwName = cwName.Substring(0, 15) + "..";
                            }

                            if (cs != "")
                            {
                                // Fills the caller's template per item: [ID], [NAME] (full name),
                                // [$] price and unit, [Img] image tag, [Count] and [Teacher].
                                s += cs.Replace("[ID]", cw.Courseware_CsID).Replace("[NAME]", cw.Courseware_CsName).Replace("[$]", cw.Courseware_Price + " " + cw.Courseware_Unit).Replace("[Img]", "<img src='/Training/Courseware/Courseware_Image.ashx?id=" + cw.Courseware_CsID + "'  alt='" + cwName + "' width='196' height='148' />").Replace("[Count]", cw.Courseware_CsTeachingCount + "").Replace("[Teacher]", cw.Courseware_CsTeacher);
                            }
                            else
                            {
                                s += "<li><a href='/Mall/Mall_Info.aspx?id=" + cw.Courseware_CsID + "' target='_blank'><img src='/Training/Courseware/Courseware_Image.ashx?id=" + cw.Courseware_CsID + "'  alt='" + cwName + "' width='196' height='148' /><br />" + cwName + "<br /><strong>" + cw.Courseware_Price + " " + cw.Courseware_Unit + "</strong></a></li>";
                            }
                        }
                        // Only done when the list is not null; otherwise the marker text stays in
                        // the page.
                        htmls.Replace("<$cslist(" + canshu + ") cslist$>", s);
                    }

                }
                //静态文章分类
                int NA = htmls.ToString().IndexOf("<$NType");
                string strH = "";
                if (NA > 0)
                {
                    // The NType parameter starts after "<$NType(" (8 characters) and is
                    // "type,template"; without a comma the template stays empty and yields no
                    // output.
                    string canshu = htmls.ToString().Substring(NA + 8, htmls.ToString().IndexOf(") NType$>") - NA - 8);
                    string _type = "";
                    string showT = "";
                    if (canshu.Split(',').Length > 1)
                    {
                        _type = canshu.Split(',')[0];
                        showT = canshu.Substring(canshu.IndexOf(",") + 1);
                    }
                    DataSet dsType = dal.GetNewType();
                    DataTable dataType = dsType.Tables[0];
                    int tid = 0;
                    if (Request.QueryString["fid"] != null)
                    {
                        // fid takes priority over id as the parent type whose children are listed.
                        tid = Convert.ToInt32(Request.QueryString["fid"].ToString());
                    }
                    else
                    {
                        tid = Convert.ToInt32(Request.QueryString["id"]);
                    }
                    if (DataTableHelper.IsExistRows(dataType))
                    {
                        DataView dataView = new DataView(dataType);
                        //取得父ID的相关记录

                        dataView.RowFilter = "T_FID = '0' and T_ID ='" + tid + "'";


                        foreach (DataRowView row in dataView)
                        {

                            strH += GetTreeNode(row["T_ID"].ToString(), dataType, showT);
                        }
                    }
                    else
                    {
                        // An empty type table produces the localized "no data" text instead of a
                        // list.
                        strH = LanguageHelper.GetKey("Nodata");
                    }
                    htmls.Replace("<$NType(" + canshu + ") NType$>", strH);

                }
                //静态文章分类列表
                int N1 = htmls.ToString().IndexOf("<$AllType $>");
                if (N1 > 0)
                {
                    // The marker itself renders as nothing; it only switches on the type values
                    // below.
                    htmls.Replace("<$AllType $>", "");

                    if (Request.QueryString["fid"] != null)
                    {
                        if (Request.QueryString["id"] != null)
                        {
                            html.Add("T_ID", Request.QueryString["id"]);
                        }

                        int tid = Convert.ToInt32(Request.QueryString["fid"].ToString());
                        // Child types of fid, ordered by their Sort column, and the fid type
                        // itself as the title.
                        html.Add("AllType", new ADOMall_NewType().GetAll(" T_FID='" + tid + "' order by Sort asc"));

                        html.Add("TypeTitle", new ADOMall_NewType().GetAll(" T_ID ='" + tid + "'"));


                    }
                }

                //分公司前缀
                string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
                html.Add("DistributedUrl", DistributedUrl);
                // Template values added through html.Add are applied only here, after all marker
                // text has been replaced.
                string HTM = html.TemplateOver(htmls.ToString());
                // The name passed here contains id and page number but not the order value used in
                // the earlier call.
                Mall_Index.CreateHtml(HTM, "New", "Nlist" + Request.QueryString["id"] + pageNum);
                Response.Write(HTM);
                // Stops the page so nothing else is written after the generated HTML.
                Response.End();
            }
        }

        /// <summary>
        /// 虚拟树查询
        /// </summary>
        /// <param name="parentID">查询数据的父ID</param>
        /// <param name="dtNode">查询的数据集</param>
        /// <returns>拼成后的String</returns>
        public string GetTreeNode(string parentID, DataTable dtNode, string canshuUi)
        {
            string strRElults = "";
            DataView dataView = new DataView(dtNode);

            //取得父ID的相关记录

            dataView.RowFilter = "T_FID = '" + parentID + "'";


            if (dataView.Count > 0)
            {
                foreach (DataRowView row in dataView)
                {
                    strRElults += canshuUi.Replace("[ID]", row["T_ID"].ToString()).Replace("[Name]", row["T_TypeName"].ToString()).Replace("[FID]", row["T_FID"].ToString());
                }

            }
            // Returns an empty string when the parent has no children.
            return strRElults;

        }

        /// <summary>
        /// prinovio5新方法
        /// </summary>
        /// <param name="htmls">页面HTML</param>
        /// <param name="html">模板类</param>
        public void NewPRINOVIO5(Templates html, StringBuilder htmls)
        {
            // A missing or non-numeric-free empty PageSize converts to 0 and is then set to 8.
            int PageSize = Convert.ToInt32(this.Context.Request["PageSize"]);
            int page = Request.QueryString["page"] == null ? 1 : Convert.ToInt32(Request.QueryString["page"].ToString());
            //分页 没有默认8
            if (PageSize == 0)
            {
                PageSize = 8;
            }
            //分类
            String typeid = Request["typeid"];
            //关键词
            String keywork = Request["keywork"];

            string strType = "";
            //排序字段
            String Forder = Request["Forder"];
            //排序类型
            String stype = "desc";

            //查询得行数
            int RecordCount = 0;

            if (string.IsNullOrEmpty(Forder))
            {
                // Without Forder the list is sorted by N_date, always descending.
                Forder = "N_date";
            }
            //typeid标题
            ADOMall_NewType typeADo = new ADOMall_NewType();


            if (!string.IsNullOrEmpty(typeid))
            {
                string typeidSql = typeid.Replace("'", "''");
                // With a typeid, the type list holds that type, its children and their children,
                // ordered by Sort.
                IList<Mall_NewType> lsttype = typeADo.GetAllWhere(" AND T_ID='" + typeidSql + "' OR T_FID='" + typeidSql + "' OR T_FID IN(SELECT T_ID FROM Mall_NewType WHERE deletemark=1 AND T_FID='" + typeidSql + "')  order by Sort asc");
                html.Add("typelist", lsttype);
                // News is then limited to types that are the given type or its direct children.
                strType = " and N_type in(select T_ID from Mall_NewType where deletemark=1 AND T_ID='" + typeidSql + "' OR T_FID='" + typeidSql + "')";
            }
            else
            {
                // Without a typeid only top-level types (T_FID 0) are listed.
                IList<Mall_NewType> linstwhere = typeADo.GetAllWhere(" and T_FID=0  order by Sort asc");
                html.Add("typelist", linstwhere);
            }
            if (keywork != null && keywork != "")
            {
                strType += " and N_title like '%" + keywork.Replace("'", "''") + "%'";
            }

            html.Add("$typeid", typeid);
            ADOMall_News ADO = new ADOMall_News();
            // RecordCount is filled by the call and drives the pager below.
            IList<Mall_News> list = ADO.GetAllPage(strType, Forder, stype, page, PageSize, ref RecordCount);
            html.Add("newslist", list);



            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                string canshu = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                //存在返回数据
                if (list != null && list.Count > 0)
                {
                    NewPageDown fy = new NewPageDown();
                    // The pager is built from PageSize and RecordCount, e.g. 8 per page and 20
                    // records.
                    htmls.Replace("<$Page(" + canshu + ") Page$>", fy.getfanye(PageSize, RecordCount, canshu));
                }
                else//不存返回空
                {
                    // With no news found the pager marker is removed rather than left in the page.
                    htmls.Replace("<$Page(" + canshu + ") Page$>", "");
                }

            }
        }
    }
}
