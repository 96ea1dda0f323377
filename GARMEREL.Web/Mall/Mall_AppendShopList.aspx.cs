/*
 * Builds the add-on goods listing page from an HTML template and caches the finished markup under
 * the full request URL. On a cache miss it loads the template and reads the filters from the query
 * string. It then fills the <$cslist(...) cslist$> placeholder with one page of goods and a pager,
 * followed by the price links, heading, sort bar and category lists. The result is stored in the
 * cache and written out. The price and sort links rebuild the query string from the other current
 * filters, so changing one filter keeps the rest. On a cache hit the stored markup is written
 * without touching the database.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using CalroTra.Models;
using System.Collections.Generic;
using System.Text;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;
namespace GARMEREL.Web.Mall
{
    /// <summary>
    /// 商城附加商品列表：按科目、价格筛选，按名称或时间排序并分页显示，页面按地址缓存
    /// </summary>
    public class Mall_AppendShopList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
            // The key includes the query string, so each combination of type, price, order,
            // keyword and page is rendered and cached on its own.
            string requestUrl = Request.Url.ToString();
            if (CacheHelper.GetCache(requestUrl) == null)
            {        
            Templates t = new Templates();
            string template = ConfigHelper.GetAppSettings("Template");
            StringBuilder htmlbuilder = new StringBuilder();
            // The template file is named after the last URL segment with "aspx" turned into "htm",
            // e.g. Mall_AppendShopList.aspx reads /Template/{Template
            // setting}/Mall_AppendShopList.htm.
            htmlbuilder.Append(t.HtmlCommon(Server.MapPath("/Template/" + template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm"))));
            string typeid = Request.QueryString["typeid"];
            string typechildId = Request.QueryString["typechildId"];
            string money = Request.QueryString["money"];
            string ErCsType = Request.QueryString["ErCsType"];
            string order = Request.QueryString["order"];

            // Sort labels indexed by the order value: index 0 is the name label and index 1 is the
            // name label followed by the "new" label; the sort bar below picks them by i.
            string[] orderBy = { LanguageHelper.GetKey("Mall_AppendShopList_ShopName") ?? "", LanguageHelper.GetKey("Mall_AppendShopList_ShopName") + LanguageHelper.GetKey("Mall_AppendShopList_ShopNew") };
            // The default sort is creation date descending; it stays in force when order is
            // missing or is anything other than "0" or "1".
            string orderby_coloun = "ShopWare_CreateDate";
            string orderby_type = "desc";

            string keywork = Request.QueryString["keywork"];//搜索内容
            string keyName = Request.QueryString["keyName"];//搜索字段

            string wareHref = "";//得到全部的href属性
            string wareHref2 = "";//得到免费的href属性
            string wareHref3 = "";//得到1-100的
            string wareHref4 = "";//得到101-500的
            string wareHref5 = "";//得到501以上的
            // IndexOf must be greater than 0, so a placeholder at the very start of the template
            // is treated as absent. The "All" link leaves out money, which clears the price
            // filter.
            if (htmlbuilder.ToString().IndexOf("<$money $>") > 0)//得到所有点击的超链接
            {
                wareHref = "<a href='Mall_AppendShopList.aspx?typeid=" + HttpUtility.UrlEncode(typeid) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&order=" + HttpUtility.UrlEncode(order) + "'>" + LanguageHelper.GetKey("ExamHistory_List_All") + "</a> ";
                wareHref2 = "<a href='Mall_AppendShopList.aspx?money=0&&typeid=" + HttpUtility.UrlEncode(typeid) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&order=" + HttpUtility.UrlEncode(order) + "'>" + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF") + "</a> ";
                wareHref3 = "<a href='Mall_AppendShopList.aspx?money=1&&typeid=" + HttpUtility.UrlEncode(typeid) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&order=" + HttpUtility.UrlEncode(order) + "'>1~100</a> ";
                wareHref4 = "<a href='Mall_AppendShopList.aspx?money=2&&typeid=" + HttpUtility.UrlEncode(typeid) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&order=" + HttpUtility.UrlEncode(order) + "' >101~500</a> ";
                wareHref5 = "<a href='Mall_AppendShopList.aspx?money=3&&typeid=" + HttpUtility.UrlEncode(typeid) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&order=" + HttpUtility.UrlEncode(order) + "'>500以上</a> ";
            }
            // The position of the list placeholder; the list, price links and heading are only
            // filled when it is found.
            int wareId = htmlbuilder.ToString().IndexOf("<$cslist");
            string wareHtml = "";
            // Heading text for the category bar; it is replaced by the selected type's name when
            // typeid is given.
            string cs = LanguageHelper.GetKey("Mall_AppendShopList_AllDetail") ?? "";
            if (wareId > 0)
            {
                // Skips the 9 characters of "<$cslist(" and stops before ") cslist$>". For
                // "<$cslist(12,<li>[NAME]</li>) cslist$>" this gives reg = "12,<li>[NAME]</li>".
                string reg = htmlbuilder.ToString().Substring(wareId + 9, htmlbuilder.ToString().IndexOf(") cslist$>") - wareId - 9);
                string pageSize = "";
                string tc = "";
                // The first comma separates the page size from the item template. Everything after
                // it is kept whole, so the item markup may itself contain commas; with no comma
                // there is no item template.
                if (reg.Split(',').Length > 1)
                {
                    pageSize = reg.Split(',')[0];
                    tc = reg.Substring(reg.IndexOf(",") + 1);

                }
                else
                {
                    pageSize = reg;
                }
                // A missing page parameter means page 1.
                int pageCurrent = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                string pagesMoney = "";
                // Each price choice becomes an SQL comparison on ShopWare_Price. Its link is
                // swapped for red bold text so the active choice is not clickable. Missing or
                // unknown values fall to the default, ">= 0", which highlights "All".
                switch (money)//判断价格筛选的类别
                {

                    case "0":
                        pagesMoney = "between 0 and 0";
                        wareHref2 = "<strong style=\"color:red;\"> " + LanguageHelper.GetKey("Mall_AppendShopList_ShopMianF") + " </strong>";
                        break;
                    case "1"://价格在100以内
                        pagesMoney = "between 1 and 100";
                        wareHref3 = "<strong style=\"color:red;\"> 1~100 </strong>";
                        break;
                    case "2"://价格101~500
                        pagesMoney = "between 101 and 500";
                        wareHref4 = "<strong style=\"color:red;\"> 101~500 </strong>";
                        break;
                    case "3"://价格高于500
                        pagesMoney = "> 500";
                        wareHref5 = "<strong style=\"color:red;\"> 500以上</strong>";
                        break;

                    default:
                        pagesMoney = ">= 0";
                        wareHref = "<strong style=\"color:red;\"> " + LanguageHelper.GetKey("ExamHistory_List_All") + " </strong> ";
                        break;
                }
                // Column names carry leading spaces because they are concatenated into the query;
                // other order values keep the defaults set above.
                switch (order)//判断是根据名称还是时间排序
                {
                    case "0":
                        orderby_coloun = " ShopWare_Name";
                        orderby_type = "asc";
                        break;
                    case "1":
                        orderby_coloun = "  ShopWare_CreateDate";
                        orderby_type = "desc";
                        break;
                }
                // Passed by reference to the list query; whatever value the query leaves in it is
                // what the pager receives as the row count.
                int rowsCount = int.Parse(pageSize);
                string where = "";

                IList<Base_AppendShopWare> warelist = null;
                // Picks the type filter. With ErCsType it filters on price only. With typeid it
                // keeps goods whose type is a child of typeid, or only typechildId when that is
                // given. With neither it filters on price only. Single quotes are doubled in the
                // ids before they go into the SQL.
                if (ErCsType != null && ErCsType != "")//跳转过来带了点击的子类别
                {
                    where = " and ShopWare_Price " + pagesMoney + "  ";
                }
                else if (typeid != "" && typeid != null)//跳转过来没有带当前要查询的类型，就是点击子类型
                {
                    where = " and ShopWare_Price " + pagesMoney + " and ShopWare_Type in  (select CoursewareType_CtId from PRINOVIO_CoursewareType  where CoursewareType_Parentid in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typeid.Replace("'", "''") + "'))";
                    // The heading takes the first matching type's name, or the "Null" text when
                    // the lookup returns nothing.
                    IList<PRINOVIO_CoursewareType> model = new ADOTKS_CoursewareType().GetByKey(typeid);//得到类型
                    if (model == null || model.Count == 0)
                    {
                        cs = LanguageHelper.GetKey("Null") ?? "";
                    }
                    else
                    {
                        cs = model[0].CoursewareType_CtName;
                    }
                    if (typechildId != null && typechildId != "")
                    {
                        where = " and ShopWare_Price " + pagesMoney + " and ShopWare_Type in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + typechildId.Replace("'", "''") + "')";
                    }
                   
                }
                else
                {
                    where = " and ShopWare_Price " + pagesMoney;
                }
                // Keyword filter on the goods name, as an N'' Unicode literal with quotes doubled.
                if (keywork != null && keywork != "")//关键字搜索商品名称
                {
                    where += " and ShopWare_Name like N'%" + keywork.Replace("'", "''") + "%'";
                }
                warelist = new ADOBase_AppendShopWare().GetAppendList(pageCurrent, int.Parse(pageSize), where, ref rowsCount, orderby_coloun, orderby_type);
                if (warelist != null && warelist.Count > 0)
                {
                    foreach (Base_AppendShopWare theModel in warelist)
                    {
                        // Names longer than 15 characters are cut to 15 plus "...", e.g. a
                        // 20-character name shows as 18 characters. This changes the loaded
                        // objects for this render only.
                        if (theModel.ShopWare_Name.Length > 15)
                        {
                            theModel.ShopWare_Name = theModel.ShopWare_Name.Substring(0, 15) + "...";
                        }
                        // Without an item template no per-item markup is produced, but the closing
                        // markup and pager are still added.
                        if (tc != "")
                        {
                            // Fills the item tokens: [ID], [path] for the photo, [NAME], and [$]
                            // as price, a space and unit.
                            wareHtml += tc.Replace("[ID]", theModel.ShopWare_ID).Replace("[path]", theModel.ShopWare_Photo).Replace("[NAME]", theModel.ShopWare_Name).Replace("[$]", theModel.ShopWare_Price + " " + theModel.ShopWare_Unit);
                        }
                    }
                    // Closes the list after the items with a clearing div and </ul>, and then adds
                    // the pager built from the page size and row count.
                    wareHtml += "    <div class='clear'></div></ul>";//这是底部分页

                    PageDown pd = new PageDown();
                    wareHtml += pd.getfanye(int.Parse(pageSize), rowsCount);
                    // The placeholder text is rebuilt from reg, so it must appear in the template
                    // exactly as "<$cslist(" + reg + ") cslist$>" to be replaced.
                    htmlbuilder.Replace("<$cslist(" + reg + ") cslist$>", wareHtml);
                }
                else
                {
                    // An empty result shows the "Null" text in place of the list and adds no
                    // pager.
                    wareHtml = LanguageHelper.GetKey("Null") ?? "";
                    htmlbuilder.Replace("<$cslist(" + reg + ") cslist$>", wareHtml);
                }
                // These two placeholders are filled only inside the list branch, so a template
                // without <$cslist keeps them unreplaced.
                htmlbuilder.Replace("<$money $>", wareHref + wareHref2 + wareHref3 + wareHref4 + wareHref5);

                htmlbuilder.Replace("<$typetitle $>", cs);
            }
            // Sort bar: for i = 0 and 1, the option equal to order is red bold text and the other
            // is a link that carries all current filters. When order is missing, both are links.
            if (htmlbuilder.ToString().IndexOf("<$orderBy $>") > 0)
            {
                string b = "<strong>" + LanguageHelper.GetKey("Mall_AppendShopList_Shaixuan") + ":</strong>";
                for (int i = 0; i < 2; i++)
                {
                    if (order == (i).ToString())
                    {
                        b = b + "<strong style=\"color:red;\">" + orderBy[i] + "</strong>  ";
                    }
                    else
                    {
                        b = b + "<a href=\"/Mall/Mall_AppendShopList.aspx?order=" + i + "&&typeid=" + HttpUtility.UrlEncode(typeid) + "&&typechildId=" + HttpUtility.UrlEncode(typechildId) + "&&money=" + HttpUtility.UrlEncode(money) + "&&ErCsType=" + HttpUtility.UrlEncode(ErCsType) + "\">" + orderBy[i] + "</a>  ";
                    }
                }
                htmlbuilder = htmlbuilder.Replace("<$orderBy $>", b);
            }

            int typeIndex = htmlbuilder.ToString().IndexOf("$CoursewareTypeChildList");
            // The child-type bar starts with the current heading, which is the selected type's
            // name when typeid matched a type.
            string typelist = "<strong>" + cs + ":</strong> ";//左边分类样式
            if (typeIndex > 0)
            {
                IList<PRINOVIO_CoursewareType> ware_type_child = null;

                // With a type selected, its direct children are listed; a child is highlighted
                // when its id occurs in typechildId, and each link carries the child id and its
                // parent id.
                if (typeid != "" && typeid != null)
                {
                    ware_type_child = new ADOTKS_CoursewareType().GetByParentId(typeid);
                    if (ware_type_child != null)
                    {
                        foreach (PRINOVIO_CoursewareType ware_type in ware_type_child)
                        {
                            PRINOVIO_CoursewareType singleModel = ware_type;
                            if (typechildId != null)
                            {
                                if (typechildId.Contains(singleModel.CoursewareType_CtId))
                                {
                                    typelist = typelist + " <strong style=\"color:red;\"> " + singleModel.CoursewareType_CtName + " </strong> ";
                                }
                                else
                                {
                                    typelist = typelist + " <a href='/Mall/Mall_AppendShopList.aspx?typechildId=" + singleModel.CoursewareType_CtId + " &&typeid=" + singleModel.CoursewareType_ParentId + "'/>" + singleModel.CoursewareType_CtName + "</a> ";
                                }
                            }
                            else
                            {
                                typelist = typelist + " <a href='/Mall/Mall_AppendShopList.aspx?typechildId=" + singleModel.CoursewareType_CtId + " &&typeid=" + singleModel.CoursewareType_ParentId + "'/>" + singleModel.CoursewareType_CtName + "</a> ";
                            }
                        }
                        typelist += "<br/>";
                    }
                }
                else
                {
                    // With no type selected and a separate top-level list placeholder present, the
                    // child bar is emptied, because the top-level list below already shows the
                    // types.
                    if (htmlbuilder.ToString().IndexOf("<$CoursewareTypeList $>") > 0)
                    {
                        typelist = "";
                        htmlbuilder.Replace("<$CoursewareTypeChildList $>", typelist);
                    }
                    else
                    {
                        //分类样式 
                        typelist = "<strong style=\"color:red;\">" + LanguageHelper.GetKey("ExamHistory_List_All") + "</strong> ";
                        // Otherwise the child bar shows "All" highlighted, followed by links to
                        // every top-level type (parent "0").
                        ware_type_child = new ADOTKS_CoursewareType().GetByParentId("0");//得到当一级类别
                        if (ware_type_child != null)
                        {
                            foreach (PRINOVIO_CoursewareType type in ware_type_child)
                            {
                                PRINOVIO_CoursewareType singleModel = type;
                                typelist = typelist + " <a href='/Mall/Mall_AppendShopList.aspx?typeid=" + singleModel.CoursewareType_CtId + "'/>" + singleModel.CoursewareType_CtName + "</a> ";
                            }
                        }
                    }
                }
                htmlbuilder.Replace("<$CoursewareTypeChildList $>", typelist);
            }
            if (htmlbuilder.ToString().IndexOf("<$CoursewareTypeList $>") > 0)
            {
                // Top-level types, with the one equal to typeid highlighted; a null result shows
                // the "Null" text instead.
                IList<PRINOVIO_CoursewareType> ware_type = new ADOTKS_CoursewareType().GetByParentId("0");//得到当前一级类别
                string buildertype = "";
                if (ware_type != null)
                {
                    foreach (PRINOVIO_CoursewareType type in ware_type)
                    {
                        PRINOVIO_CoursewareType singleModel = type;
                        if (typeid == singleModel.CoursewareType_CtId)
                        {
                            buildertype = buildertype + " <strong style=\"color:red;\"> " + singleModel.CoursewareType_CtName + " </strong> ";
                        }
                        else
                        {
                            buildertype = buildertype + " <a href='/Mall/Mall_AppendShopList.aspx?typeid=" + singleModel.CoursewareType_CtId + "'/>" + singleModel.CoursewareType_CtName + "</a> ";
                        }
                    }
                }
                else
                {
                    buildertype = buildertype + "<strong style=\"color:red;\">" + LanguageHelper.GetKey("Null") + "</strong>";
                }
                htmlbuilder.Replace("<$CoursewareTypeList $>", buildertype);
            }
            // The finished markup is cached under the request URL before being written;
            // Response.End stops further processing of the request.
            string rp = t.TemplateOver(htmlbuilder.ToString());
            CacheHelper.Insert(requestUrl, rp);
            Response.Write(rp);
            Response.End();
            }
            else
            {
                // Serves the stored markup, so changes to goods do not appear for this URL while
                // the entry stays in the cache.
                Response.Write((CacheHelper.GetCache(requestUrl)).ToString());
                Response.End();
            }
        }
    }
}
