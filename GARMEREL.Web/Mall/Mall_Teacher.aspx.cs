/*
 * Renders the mall's teacher listing from an HTML template. It first asks Mall_Index.CreateHtml
 * for a static copy keyed by "TeacherList" plus the typeid, order and page query values, and
 * redirects when a path comes back. Otherwise it loads the template named after this page, lets
 * PRINOVIO5New handle the paged user list and the first Page tag, and then replaces each
 * placeholder tag in the StringBuilder in turn. Templates.TemplateOver produces the final HTML.
 * That HTML is cached under the same key only for anonymous visitors and is written before the
 * response is ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetConfig;
using System.Text;
using RM.Common.DotNetData;
using System.Data;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Mall
{
    public class Mall_Teacher : System.Web.UI.Page
    {
        /// <summary>
        /// Query suffix such as "&amp;typeid=5", handed to the template as type_id; it stays empty
        /// when typeid is missing or empty.
        /// </summary>
        public string type_id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string typeid = this.Context.Request.QueryString["typeid"];
            if (typeid != "" && typeid != null)
            {
                //防止UI数据不正确
                type_id = "&typeid=" + typeid;
            }

            //老师列表
            string order = this.Context.Request.QueryString["order"];
            string url = Request.Url.ToString();
            // Page number as a string, defaulting to "1"; it is parsed later with Convert.ToInt16.
            string page = this.Context.Request.QueryString["page"] != null ? this.Context.Request.QueryString["page"].ToString() : "1";
            //老师列表
            Templates html = new Templates();
            //模板代号
            string mallpath = ConfigHelper.GetAppSettings("Template");
            string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
            ////静态模板
            StringBuilder htmls = new StringBuilder();
            ////静态文件
            string obspath = Mall_Index.CreateHtml(htmls.ToString(), "Tea", "TeacherList" + typeid + order + page);
            if (string.IsNullOrEmpty(obspath))
            {
                //生成静态
                htmls.Append(html.HtmlCommon(Server.MapPath("/Template/" + mallpath + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
                {
                    html.Add("userid", RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId);

                }
                // Runs before the tag replacements below, so the first <$Page(...) Page$> tag and
                // every identical copy are already replaced when the later Page checks run. Those
                // checks can only find a Page tag with different parameters.
                PRINOVIO5New(htmls, html);
                Mall_DAL dal = new Mall_DAL();
                //每页数量
                int PageSize = 20;
                //总数量
                int count = 0;
                string sql = "";
                string FieldOrder = "";
                if (htmls.ToString().IndexOf("<$teacherlist $>") > 0)
                {
                    if (Server.HtmlEncode(Request["typeid"]) != null)
                    {
                        // Limits the list to users who appear as Courseware_CsTeacherId on
                        // courseware rows with DeleteMark=1 and the requested Courseware_CtId;
                        // single quotes in the value are doubled.
                        sql = " and user_id in (select Courseware_CsTeacherId from PRINOVIO_Courseware where DeleteMark=1 and Courseware_CtId  ='" + Server.HtmlEncode(Request["typeid"]).Replace("'", "''") + "')";
                    }
                    DataTable dt = dal.GetTeacherList(sql, Convert.ToInt16(page), PageSize, out   count, "");
                    //开始拼接
                    string pj = "";
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Each teacher becomes a list item linking to Mall_TInfo.aspx. The
                            // cover image is read from
                            // DistributedUrl/Resources/<user_id>/Img/fengmian.jpg, and the remark
                            // is shortened by CutString to 20.
                            pj += "<li><a href='/Mall/Mall_TInfo.aspx?id=" + dt.Rows[i]["user_id"] + "'> <img src='" + DistributedUrl + "/Resources/" + dt.Rows[i]["user_id"] + "/Img/fengmian.jpg' alt='' width='196' height='196' /><br />" + dt.Rows[i]["user_name"] + "<br /><span>" + StringStatic.CutString(dt.Rows[i]["user_remark"].ToString(), 20) + "</span></a></li>";
                        }
                        PageDown pg = new PageDown();
                        // Closes the list and appends the pager, built from the fixed page size of
                        // 20 and the total returned through count.
                        pj += "</ul><div class=\"clear\"></div>" + pg.getfanye(PageSize, count);
                    }
                    else
                    {
                        pj = "<center>" + LanguageHelper.GetKey("Nodata") + "</center>";
                    }
                    htmls.Replace("<$teacherlist $>", pj);

                    // The tag spelled "TercherCuont" receives the total from GetTeacherList.
                    htmls.Replace("<$TercherCuont $>", count.ToString());
                }
                //导航条
                Mall_DAL dal2 = new Mall_DAL();


                string id = this.Context.Request.QueryString["page"] != null ? this.Context.Request.QueryString["page"].ToString() : "1";
                string ssql = "";
                //标签结果集
                string resudl = "";
                // This handles the parameterised tag <$teacherlist(N,fragment) teacherlist$>. It
                // must run after the plain "<$teacherlist $>" replacement above, because that tag
                // also starts with "<$teacherlist" and has no ") teacherlist$>" end marker.
                int s = htmls.ToString().IndexOf("<$teacherlist");
                if (s > 0)
                {
                    // The offset 14 is the length of "<$teacherlist(". For
                    // "<$teacherlist(6,<li>[NAME]</li>) teacherlist$>", resudl is
                    // "6,<li>[NAME]</li>".
                    resudl = htmls.ToString().Substring(s + 14, htmls.ToString().IndexOf(") teacherlist$>") - s - 14);
                    string R_num = "";
                    string Results = "";
                    if (resudl.Split(',').Length > 1)
                    {
                        R_num = resudl.Split(',')[0];
                        // Only the first comma separates the count from the fragment, so in the
                        // example R_num is "6" and Results is "<li>[NAME]</li>". Commas inside the
                        // fragment are kept.
                        Results = resudl.Substring(resudl.IndexOf(",") + 1);
                    }
                    else
                    {
                        R_num = resudl;
                    }
                    string teacherSql = "";
                    if (Server.HtmlEncode(Request["typeid"]) != null)
                    {
                        teacherSql = " and user_id in (select Courseware_CsTeacherId from PRINOVIO_Courseware where DeleteMark=1 and Courseware_CtId  ='" + Server.HtmlEncode(Request["typeid"]).Replace("'", "''") + "')";
                    }
                    if (Server.HtmlEncode(Request["order"]) != null)
                    {
                        // learnpeople sorts by xxrs and csnum by kcs; goodpraise and any other
                        // value leave FieldOrder empty.
                        if (order == "learnpeople")
                        {
                            FieldOrder = "xxrs";
                        }
                        else if (order == "csnum")
                        {
                            FieldOrder = "kcs";
                        }
                        else if (order == "goodpraise")
                        {
                        }
                    }
                    // Rgs is passed as the page size and also receives the out count, so after the
                    // call it holds the total. The pager below re-parses R_num instead.
                    int Rgs = int.Parse(R_num);

                    DataTable usertable = dal2.GetTeacherList(teacherSql, Convert.ToInt16(id), Rgs, out Rgs, FieldOrder);
                    ADOBase_UserInfo UserinforADO = new ADOBase_UserInfo();
                    // The pager total comes from this count of users with user_roletype '2' and
                    // User_show '1'.
                    int UserinforADONUM = UserinforADO.GetAll("  and user_roletype ='2' and User_show='1'").Count;

                    if (usertable != null && usertable.Rows.Count > 0)
                    {
                        foreach (DataRow dr in usertable.Rows)//遍历数据集
                        {
                            if (Results != "")
                            {
                                // The fragment is repeated for each row: [NAME] gets column index
                                // 2, [Dis] gets user_remark and [T_uid] gets user_id. A count with
                                // no fragment yields an empty list.
                                ssql += Results.Replace("[NAME]", dr[2].ToString()).Replace("[Dis]", dr["user_remark"].ToString()).Replace("[T_uid]", dr["user_id"].ToString());
                            }
                        }
                        if (htmls.ToString().IndexOf("<$Page(") > 0)
                        {
                            // The offset 7 is the length of "<$Page("; for "<$Page(x) Page$>" msg
                            // is "x", which NewPageDown receives as its parameter.
                            string msg = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);//分页
                            if (usertable != null && usertable.Rows.Count > 0)
                            {
                                NewPageDown page1 = new NewPageDown();
                                htmls.Replace("<$Page(" + msg + ") Page$>", page1.getfanye(int.Parse(R_num), UserinforADONUM, msg));
                            }
                            else
                            {
                                htmls.Replace("<$Page(" + msg + ") Page$>", "");
                            }
                        }
                        else
                        {
                            PageDown pg = new PageDown();
                            // With no parameterised Page tag left, the classic pager is appended
                            // directly after the repeated fragments.
                            ssql += pg.getfanye(int.Parse(R_num), UserinforADONUM);
                        }

                    }
                    else
                    {
                        if (htmls.ToString().IndexOf("<$Page(") > 0)
                        {
                            string msg = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);//分页
                            htmls.Replace("<$Page(" + msg + ") Page$>", "");
                        }
                        // An empty result shows the template's nodata image, and any remaining
                        // Page tag is removed.
                        ssql += "<img src='/Template/" + mallpath + "/Images/nodata.gif'>";
                    }
                }
                // When the tag was absent, resudl is empty and this searches for "<$teacherlist()
                // teacherlist$>", so the builder normally stays unchanged.
                htmls.Replace("<$teacherlist(" + resudl + ") teacherlist$>", ssql);

                //使用此标签选中当前选项
                string tcChildList = "";
                // Category links for <$tcChildList $>: the entry whose CoursewareType_CtId equals
                // the tid query value is shown in red, and with no tid the "all" entry is shown in
                // red.
                DataTable dataTable = dal.GetTeacherCS();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    if (Server.HtmlEncode(Request["tid"]) == null)
                    {
                        tcChildList += "<strong style=\"color:red;\">" + LanguageHelper.GetKey("ExamHistory_List_All") + "</strong>";
                    }
                    else
                    {
                        tcChildList += "<a href='Mall_Teacher.aspx'>" + LanguageHelper.GetKey("ExamHistory_List_All") + "</a>";
                    }
                    string tcidhead = (Server.HtmlEncode(Request["tid"]) == null) ? "" : Server.HtmlEncode(Request["tid"]).ToString();

                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        if (dataTable.Rows[i]["CoursewareType_CtId"].ToString() == tcidhead)
                        {
                            tcChildList += " <strong style=\"color:red;\">" + dataTable.Rows[i]["CoursewareType_CtName"] + "</strong> ";
                        }
                        else
                        {
                            tcChildList += " <a href='Mall_Teacher.aspx?tid=" + dataTable.Rows[i]["CoursewareType_CtId"] + "'/>" + dataTable.Rows[i]["CoursewareType_CtName"] + "</a> ";
                        }

                    }
                }
                htmls.Replace("<$tcChildList $>", tcChildList);













                //typeid
                int typeids = htmls.ToString().IndexOf("<$CoursewareTypeList");
                if (typeids > 0)
                {
                    string typeids1 = "";
                    try
                    {
                        // The offset 21 is the length of "<$CoursewareTypeList(". For the plain
                        // "<$CoursewareTypeList $>" form the end marker is missing, so Substring
                        // throws and the empty catch leaves typeids1 empty, which selects the
                        // plain form below.
                        typeids1 = htmls.ToString().Substring(typeids + 21, htmls.ToString().IndexOf(") CoursewareTypeList$>") - typeids - 21);
                    }
                    catch
                    {

                    }
                    // Only top-level types are listed, those whose parent id is "0"; the "全部" item
                    // always comes first.
                    IList<PRINOVIO_CoursewareType> list = new ADOTKS_CoursewareType().GetByParentId("0");
                    string strHtml = "<li class=\"current\"><a onclick=\"#\" title=\"全部\" href='/Mall/Mall_Teacher.aspx?'> <strong>全部</strong></a></li>";
                    if (list != null)
                    {
                        if (string.IsNullOrEmpty(typeids1))
                        {
                            foreach (var item in list)
                            {
                                //当前选中标记
                                PRINOVIO_CoursewareType typelist = item;
                                // The current type is matched against the typeid query value,
                                // while the generated links pass the id as tid.
                                if (typeid == typelist.CoursewareType_CtId)
                                {
                                    strHtml += "<li class=\"current\"> <a href=\"#\"> " + typelist.CoursewareType_CtName + " </a> </li>";
                                }
                                else
                                {
                                    strHtml += " <li><a href='/Mall/Mall_Teacher.aspx?tid=" + typelist.CoursewareType_CtId + "'/>" + typelist.CoursewareType_CtName + "</a> </li>";
                                }

                            }
                        }
                        else
                        {
                            foreach (var item in list)
                            {
                                //当前选中标记
                                PRINOVIO_CoursewareType typelist = item;
                                if (typeid == typelist.CoursewareType_CtId)
                                {
                                    // Because the whole fragment is its own search string, the
                                    // result is just the fixed current item, and the template
                                    // fragment is not used for the selected type.
                                    strHtml += typeids1.Replace(typeids1, "<li class=\"current\"><a href=\"#\">" + typelist.CoursewareType_CtName + "</a></li>");
                                }
                                else
                                {
                                    // Non-selected types fill the fragment's [TypeName] and
                                    // [typeid] placeholders.
                                    strHtml += typeids1.Replace("[TypeName]", typelist.CoursewareType_CtName).Replace("[typeid]", typelist.CoursewareType_CtId);
                                }
                            }
                        }
                    }
                    else
                    {
                        strHtml += "<img src='/Template/default/Images/nodata.gif'>";
                    }

                    // The replacement targets whichever form was found: the plain tag when no
                    // fragment was read, otherwise the tag rebuilt around the same fragment text.
                    if (string.IsNullOrEmpty(typeids1))
                    {
                        htmls.Replace("<$CoursewareTypeList $>", strHtml);
                    }
                    else
                    {
                        htmls.Replace("<$CoursewareTypeList(" + typeids1 + ") CoursewareTypeList$>", strHtml);
                    }
                }



                //分公司路径
                html.Add("DistributedUrl", DistributedUrl);
                html.Add("type_id", type_id);
                string HTM = html.TemplateOver(htmls.ToString());
                // Signed-in renders carry the user's userid, so only anonymous output is written
                // to the static copy under the key checked at the top.
                if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
                {
                    Mall_Index.CreateHtml(HTM, "Tea", "TeacherList" + typeid + order + page);
                }
                Response.Write(HTM);
                // Ends the response here, so nothing from the page's own markup follows the
                // template output.
                Response.End();
            }
            else
            {
                Response.Redirect(obspath);
            }

        }

        /// <summary>
        /// prinovio5新方法
        /// </summary>
        /// <param name="htmls">页面HTML</param>
        /// <param name="html">模板类</param>
        public void PRINOVIO5New(StringBuilder htmls, Templates html)
        {

            //排序字段
            String Forder = Request["Forder"];
            if (string.IsNullOrEmpty(Forder))
            {
                // Without a Forder value the list sorts by CreateDate; the direction is always
                // descending.
                Forder = "CreateDate";
            }
            ADOBase_UserInfo ADO = new ADOBase_UserInfo();
            string sql = " and User_show=1";
            int page = this.Context.Request.QueryString["page"] != null ? Convert.ToInt32(this.Context.Request.QueryString["page"].ToString()) : 1;
            // Convert.ToInt32 turns a missing PageSize into 0, which selects the default of 8
            // below.
            int PageSize = Convert.ToInt32(this.Context.Request["PageSize"]);
            //分页 没有默认8
            if (PageSize == 0)
            {
                PageSize = 8;
            }
            int Count = 0;
            // Only users with User_show=1 are fetched; Count receives the total across all pages.
            IList<Base_UserInfo> list = ADO.GetTeacherPage(sql, Forder, "desc", page, PageSize, ref Count);
            // The list goes to the template as "userlist" and is expanded later by TemplateOver.
            html.Add("userlist", list);

            if (htmls.ToString().IndexOf("<$Page(") > 0)
            {
                // Takes the parameter between "<$Page(" and ") Page$>". The tag is replaced with a
                // pager built from PageSize and Count when rows exist, and with an empty string
                // otherwise.
                string canshu = htmls.ToString().Substring(htmls.ToString().IndexOf("<$Page") + 7, htmls.ToString().IndexOf(") Page$>") - htmls.ToString().IndexOf("<$Page") - 7);
                //存在返回数据
                if (list != null && list.Count > 0)
                {
                    NewPageDown fy = new NewPageDown();
                    htmls.Replace("<$Page(" + canshu + ") Page$>", fy.getfanye(PageSize, Count, canshu));
                }
                else//不存返回空
                {
                    htmls.Replace("<$Page(" + canshu + ") Page$>", "");
                }

            }
        }


    }
}
