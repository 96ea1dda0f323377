/*
 * Renders the live telecast list page by loading an HTML template named after the requested page
 * and filling its placeholders. It adds category links, date navigation items, request parameters
 * and a paged course list, then writes the merged result. Page_Load appends the template text to
 * htmls first. PageDataBind then fills the type and date placeholders, and NewPRINOVIO5 adds the
 * filters, the list data and the pager. Values added to html are merged in only when TemplateOver
 * runs at the end. Postback requests write nothing.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.LiveTelecast
{
    public partial class Live_TelecastList : Page
    {
        /// <summary>
        /// Category anchor markup that replaces the &lt;$typeHtml $&gt; placeholder.
        /// </summary>
        public StringBuilder typeHtml = new StringBuilder();
        /// <summary>
        /// Date list items for the &lt;$dateHtml $&gt; placeholder, or the localized no-courses
        /// message when there are no categories.
        /// </summary>
        public StringBuilder dateHtml = new StringBuilder();
        /// <summary>
        /// Template engine holding named values such as userid, list, typelist and DistributedUrl,
        /// which TemplateOver merges into the final text.
        /// </summary>
        Templates html = new Templates();
        /// <summary>
        /// Working copy of the template text; every placeholder replacement edits it in place.
        /// </summary>
        StringBuilder htmls = new StringBuilder();
        /// <summary>
        /// Folder name under /Template that holds the page templates, read from app settings.
        /// </summary>
        private string Template = ConfigHelper.GetAppSettings("Template");//模板  

        protected void Page_Load(object sender, EventArgs e)
        {
            // Anonymous visitors get no userid value; the page still renders.
            if (RequestSession.GetSessionUser() != null)
            {
                html.Add("userid", RequestSession.GetSessionUser().UserId);
            }
            if (!IsPostBack)
            {
                // The template file comes from the last URL segment with "aspx" replaced by "htm".
                // For example, a request ending in Live_TelecastList.aspx with Template set to T
                // loads /Template/T/Live_TelecastList.htm.
                htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));

                // This must run after the template is appended, because its Replace calls work on
                // htmls.
                PageDataBind(Request["keywords"]);
                //加载新后台配置信息
                this.NewPRINOVIO5(this.html, this.htmls);

                // TemplateOver runs last, so every value added to html by the steps above is
                // available to it.
                Response.Write(html.TemplateOver(htmls.ToString()));
            }



        }

        /// <summary>
        /// Builds the category links and the date items, then substitutes both placeholders. Any
        /// exception is caught and its text is appended to the page output.
        /// </summary>
        private void PageDataBind(string keywords)
        {

            try
            {
                //获取所有直播分类
                IList items = ADOTKS_LiveTelecast.GetTypeList();
                // A null or empty category list skips the date query entirely and shows only the
                // no-courses message.
                if (items == null || items.Count < 1)
                {
                    dateHtml.Append(LanguageHelper.GetKey("live_zwrhzbkc"));
                }
                else
                {
                    foreach (PRINOVIO_LiveTelecast item in items)
                    {
                        // The data attribute carries the category's LiveTelecast_InType and the
                        // link text is its type name.
                        typeHtml.AppendFormat("<a href='javascript:;' class='navItem typeItem' data='{0}'>{1}</a>", item.LiveTelecast_InType,item.LiveTelecast_TypeName);
                    }
                    //获取有课程的所有日期
                    IList<DateTime> livingTimes = ADOTKS_LiveTelecast.GetLiveDate();
                    // Captured once so every date in the loop is compared against the same day.
                    DateTime now = DateTime.Now;
                    foreach (var item in livingTimes)
                    {
                        // {0} is the date in the localized "Date" format and {1} is the weekday
                        // name. {2} is the "today" label when the date is today, otherwise the
                        // date in the live_data format. {3} adds the dateActive class only for
                        // today.
                        dateHtml.AppendFormat("<li class='dateItem {3}' data='{0}'>" +
                            "<div class='dateLine'></div><div class='dateWeekDay'>{1}</div><div class='dateDay'>{2}</div></li>",
                            item.ToString(LanguageHelper.GetKey("Date")),
                            GetWeekDay(item), now.Date==item.Date?LanguageHelper.GetKey("live_jinri"):item.ToString(LanguageHelper.GetKey("live_data")),now.Date==item.Date? "dateActive":string.Empty);
                        dateHtml.AppendLine();
                    }
                }
            }
            catch (Exception ee)
            {
                // The replacements below still run after an exception, using whatever markup was
                // built before it.
                htmls.Append(ee.ToString());
            }
            htmls = htmls.Replace("<$typeHtml $>", typeHtml.ToString());
            htmls = htmls.Replace("<$dateHtml $>", dateHtml.ToString());

            // Exposed to the template as DistributedUrl.
            string distributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");//分布式地址
            html.Add("DistributedUrl", distributedUrl);
        }
        /// <summary>
        /// 返回指定日期的星期几
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string GetWeekDay(DateTime item)
        {
            // Maps the day of the week to a localized full weekday name through the live_*
            // language keys. The default branch returns the live_weizhi key.
            switch (item.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    return LanguageHelper.GetKey("live_Friday");
                case DayOfWeek.Monday:
                    return LanguageHelper.GetKey("live_Monday");
                case DayOfWeek.Saturday:
                    return LanguageHelper.GetKey("live_Saturday");
                case DayOfWeek.Sunday:
                    return LanguageHelper.GetKey("live_Sunday");
                case DayOfWeek.Thursday:
                    return LanguageHelper.GetKey("live_Thursday");
                case DayOfWeek.Tuesday:
                    return LanguageHelper.GetKey("live_Tuesday");
                case DayOfWeek.Wednesday:
                    return LanguageHelper.GetKey("live_Wednesday");
                default:
                    return LanguageHelper.GetKey("live_weizhi");

            }
        }
        /// <summary>
        /// 返回指定日期的星期几
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private string GetWeekDay_(DateTime item)
        {
            // Same mapping as GetWeekDay but with the live_Zhou* key set, used by the banner date
            // navigation.
            switch (item.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    return LanguageHelper.GetKey("live_Zhouwu");
                case DayOfWeek.Monday:
                    return LanguageHelper.GetKey("live_Zhouyi");
                case DayOfWeek.Saturday:
                    return LanguageHelper.GetKey("live_Zhouliu");
                case DayOfWeek.Sunday:
                    return LanguageHelper.GetKey("live_Zhouri");
                case DayOfWeek.Thursday:
                    return LanguageHelper.GetKey("live_Zhousi");
                case DayOfWeek.Tuesday:
                    return LanguageHelper.GetKey("live_Zhouer");
                case DayOfWeek.Wednesday:
                    return LanguageHelper.GetKey("live_Zhousan");
                default:
                    return LanguageHelper.GetKey("live_weizhi");

            }
        }

        /// <summary>
        /// 利用新后台配置信息
        /// </summary>
        /// <param name="html"></param>
        /// <param name="htmls"></param>
        public void NewPRINOVIO5(Templates html, StringBuilder htmls)
        {

            // Collects SQL condition fragments, each starting with "and", that are passed to
            // GetListDataByPage.
            string controlTerms = "";
            //每页记录数
            int pageSize = Convert.ToInt32(Request["PageSize"]);
            //当前页
            int pageIndex = Request.QueryString["page"] != null ? Convert.ToInt32(Request.QueryString["page"].ToString()) : 1;

            // A missing PageSize converts to 0, so it falls back to 8 rows per page. A non-numeric
            // "page" value throws during conversion.
            if (pageSize == 0)
            {
                pageSize = 8;
            }

            #region 请求参数
            string typeid = Request["typeid"];
            // The type and state parameters are HTML-encoded before being written into the $typeid
            // and $zt placeholders.
            htmls.Replace("$typeid", Server.HtmlEncode(typeid));

            string zt = Request["zt"];
            htmls.Replace("$zt", Server.HtmlEncode(zt));

            // The "data" parameter holds the selected date string.
            string time = Request["data"];
            #endregion

            #region 自定义文件分类

            // With a type selected, the list is limited to that type's tree. Without one, the
            // template gets only the root-level types, those with parent id 0.
            if (!string.IsNullOrEmpty(typeid))
            {
                GetTypeChild(html, htmls, typeid);
                //课程分类及其下两级子分类
                string safeTypeid = typeid.Replace("'", "''");
                // Matches the type itself, its children, and its grandchildren (children of rows
                // whose parent is typeid). Single quotes are doubled before the id is
                // concatenated.
                controlTerms = controlTerms + "and LiveTelecast_InType IN(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType WHERE deletemark=1 AND CoursewareType_CtId='" + safeTypeid + "' or CoursewareType_ParentId='" + safeTypeid + "' or CoursewareType_ParentId in(SELECT CoursewareType_CtId FROM PRINOVIO_CoursewareType  WHERE CoursewareType_ParentId='" + safeTypeid + "'))";

            }
            else
            {
                ADOTKS_CoursewareType tdao = new ADOTKS_CoursewareType();
                IList<PRINOVIO_CoursewareType> list = tdao.GetAll("  and CoursewareType_ParentId='" + 0 + "'");
                html.Add("typelist", list);
            }
            #endregion

            #region 检索字段
            ////快速检索、自定义检索、搜索引擎检索

            //检索
            string keywork = Server.HtmlEncode(Request["keywork"]);
            // The keyword is HTML-encoded first and then matched as a substring of
            // LiveTelecast_Name.
            if (keywork != null && keywork != "")
            {
                controlTerms += " and LiveTelecast_Name like '%" + keywork + "%'";
            }
            // zt "0" and "1" select those states exactly. Any other non-empty value selects rows
            // whose state is neither.
            if (!string.IsNullOrEmpty(zt))
            {
                if (zt == "0")
                {
                    controlTerms += " and LiveTelecast_State='0'";
                }
                else if (zt == "1")
                {
                    controlTerms += " and LiveTelecast_State='1'";//当前状态为：直播中
                }
                else
                {
                    //无需判断时间，过期录播
                    controlTerms += " and LiveTelecast_State !='0' and LiveTelecast_State !='1' ";
                }
            }
            // Without a date, the list defaults to today, formatted with the "Date" app setting.
            if (string.IsNullOrEmpty(time))
            {
                //如果没有选择日期，则直播页面跳转到当天的直播页面上
                time = DateTime.Now.ToString(ConfigHelper.GetAppSettings("Date"));
            }

            int recordCount = 0;
            // recordCount is filled by reference with the total number of matching rows, which the
            // pager needs. Rows are ordered by LiveTelecast_CreateDate.
            var dataSource = ADOTKS_LiveTelecast.GetListDataByPage(keywork, time, controlTerms, pageIndex, ref recordCount, pageSize, "LiveTelecast_CreateDate");
            html.Add("list", dataSource);
            #endregion

            #region banner
            //加载banner图下的日期导航
            IList<DateTime> livingTimes = ADOTKS_LiveTelecast.GetLiveDate();
            DateTime now = DateTime.Now;
            StringBuilder dateHtml = new StringBuilder();
            // Each banner link keeps the current typeid and zt and sets data to the item's date,
            // so clicking it reloads the list for that day. Today's item gets the dateActive
            // class.
            foreach (var item in livingTimes)
            {
                dateHtml.AppendFormat("<li class=\"dateItem {3}\" data='{0}'><a href=\"/LiveTelecast/Live_TelecastList.aspx?typeid={5}&zt={6}&data={0}\" onclick=\"#\">{2}<br />"
                    + "<span class=\"zhiboriqi-time fsize18\">{4}</span><br />{1}</a></li>",
                    item.ToString(LanguageHelper.GetKey("Date")),
                    GetWeekDay_(item), item.ToString(LanguageHelper.GetKey("live_datayue")), now.Date==item.Date?"dateActive":string.Empty,
                    item.ToString(LanguageHelper.GetKey("live_datari")), Server.UrlEncode(typeid), Server.UrlEncode(zt));
                dateHtml.AppendLine();
            }
            htmls.Replace("<$datestr $>", dateHtml.ToString());

            #endregion

            // The marker is only handled when found after position 0. The text between "<$Page("
            // (7 characters) and ") Page$>" is the pager argument. For example, "<$Page(abc)
            // Page$>" starting at 100, with ") Page$>" at 110, gives length 110-100-7 = 3, which
            // is "abc".
            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {

                string str = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                // Pager markup is built only when rows were returned; otherwise the marker is
                // removed.
                if (dataSource != null && dataSource.Count > 0)
                {

                    RM.Common.DotNetUI.NewPageDown fy = new RM.Common.DotNetUI.NewPageDown();
                    htmls.Replace("<$Page(" + str + ") Page$>", fy.getfanye(pageSize, recordCount, str));
                }
                else
                {
                    htmls.Replace("<$Page(" + str + ") Page$>", "");
                }

            }
        }

        /// <summary>
        /// 获取typeid下面的子元素
        /// </summary>
        /// <param name="html"></param>
        /// <param name="htmls"></param>
        /// <param name="typeid"></param>
        public void GetTypeChild(Templates html, StringBuilder htmls, string typeid)
        {

            // Loads the type whose id equals typeid together with its direct children and exposes
            // them as typelist. A null typeid is treated as an empty string.
            ADOTKS_CoursewareType tdaotype = new ADOTKS_CoursewareType();
            string safeTypeid = (typeid ?? "").Replace("'", "''");
            IList<PRINOVIO_CoursewareType> listtype = tdaotype.GetAll("  and CoursewareType_CtId='" + safeTypeid + "' or  CoursewareType_ParentId='" + safeTypeid + "'");
            html.Add("typelist", listtype);
        }

    }
}
