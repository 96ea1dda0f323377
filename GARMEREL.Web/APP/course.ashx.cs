#region 令牌化课程
/* 功能：对课程操作的API
 * 内容：
 * 1：根据action 参数判断操作类型。coursewaretype：课程类别,cslist：课程列表,csinfo：课程详细信息。
 2：coursewaretype 操作中，需要传递action=coursewaretype&parentid=0。parentid为课程类别ID。默认为0。
 3：cslist操作中，需要传递参数，pagenum=5&pagesize=1&typeid=7D0AC98D9F07404C9C72093A5EA04A7D&typechildId=&keywork=&keyName=&ErCsType=。pagenum为当前页码。pagesize为每一页需要显示的记录数。typeid为父课程类型。typechildId为子课程类型。keywork为搜索关键字课程名称。keyName为搜索关键字搜索课程类型。ErCsType:判断是免费还是收费(1为免费，0为收费)为空则为全部；
 * 4：csinfo操作中，需要传递参数，id=9F2811E3EFA54D3EB1C03FC861E77D75。id为课程ID。
*/
#endregion

using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetFile;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using GARMEREL.Web.Training.Courseware.Office;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// course 的摘要说明
    /// </summary>
    public class course : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Chooses one branch by the "action" value; each branch reads its own parameters, calls
        /// the data classes, copies the rows into reply objects and writes them as JSON wrapped in
        /// DataState(payload, status). A found result is sent with status 1. An empty or missing
        /// result is also sent with status 1, but with an empty-string payload. An unknown action
        /// is sent as "-1" with status 0. Any exception is logged and sent as "error" with status
        /// 0.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            // The content type stays text/plain even though every body written below is a JSON
            // string from the serializer.
            context.Response.ContentType = "text/plain";
            //带 userid 的请求: 只取、只写 APP 登录 (userlogin.ashx) 的用户自己的数据
            if (!string.IsNullOrEmpty(context.Request["userid"]) && (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null || RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId != context.Request["userid"]))
            {
                // The check runs only when a userid is supplied. The request ends here with a bare
                // 401 and no JSON body when no session user exists or the session user's UserId
                // differs from that value. Requests without a userid skip the check and reach
                // every action.
                context.Response.StatusCode = 401;
                return;
            }
            // A single serializer instance is shared by all branches and by the error reply in the
            // catch block.
            JavaScriptSerializer json = new JavaScriptSerializer();
            // This logger is used only in the catch block, to record exceptions under the "APP"
            // log.
            LogHelper lg = new LogHelper("APP");
            // All branches run inside this try, so parse errors (Convert.ToInt32 on text) and null
            // dereferences (ToString on a missing parameter) become the "error" reply instead of
            // an unhandled exception.
            try
            {
                if (context.Request["action"] == "coursewaretype")
                {
                    #region  课程类别
                    // Top-level categories carry the parent id "0", the same value the cslist and
                    // mycs filters test. A missing or empty parentid therefore returns the root
                    // categories.
                    string parentid = "0";
                    if (!string.IsNullOrEmpty(context.Request["parentid"]))
                    {
                        parentid = context.Request["parentid"];
                    }

                    // Returns the direct children of parentid only; deeper levels need another
                    // request with a child id.
                    IList<PRINOVIO_CoursewareType> modals = new ADOTKS_CoursewareType().GetByParentId(parentid);

                    if (modals != null && modals.Count > 0)
                    {
                        // Only the id and the name of each category are copied into the reply.
                        List<CoursewareType> templs = new List<CoursewareType>();
                        foreach (PRINOVIO_CoursewareType modal in modals)
                        {
                            CoursewareType temp = new CoursewareType();
                            temp.CoursewareType_CtId = modal.CoursewareType_CtId;
                            temp.CoursewareType_CtName = modal.CoursewareType_CtName;

                            templs.Add(temp);
                        }

                        // Status 1 marks success; the payload is the list of id/name pairs.
                        DataState<List<CoursewareType>, int> ret = new DataState<List<CoursewareType>, int>(templs, 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        // No children is still treated as success (status 1), with "" in place of
                        // an array, so clients must accept both shapes.
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }

                else if (context.Request["action"] == "cslist")
                {
                    #region 课程列表
                    // The page size stays a string until the listing call, where Int32.Parse
                    // throws on a missing or non-numeric value and the catch block answers
                    // "error".
                    string pagesizes = context.Request["pagesize"];
                    // The page number defaults to 1 only when the parameter is absent; an empty or
                    // non-numeric value throws instead.
                    int pagenums = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);

                    string price = "";
                    // These filters are read from the query string only, while action, pagenum and
                    // pagesize are read through Request, which also looks in form fields and
                    // cookies.
                    string typeid = context.Request.QueryString["typeid"];//父课程类别
                    string typechildid = context.Request.QueryString["typechildId"];//子课程类别
                    string keyName1 = context.Request.QueryString["keywork"];//课程名称
                    string keyName2 = context.Request.QueryString["keyName"];//课程类别
                    string eretype = context.Request.QueryString["ErCsType"];//判断是免费还是收费(1为免费，0为收费)为空则为全部
                    // The listing is sorted by Courseware_CsPySimple in descending order.
                    string orderKey = "Courseware_CsPySimple";
                    string order = "desc";
                    string school = "";//来源学校
                    int recordCount = 0;
                    string sqlWhere = "";
                    IList<PRINOVIO_Courseware> templs = null;
                    // Maps a school code to a SQL fragment that follows "courseware_price". For
                    // example, "2" gives "courseware_price between 101 and 500", and any unlisted
                    // value gives ">= 0".
                    switch (school)
                    {
                        case "0":  price = "between 0 and 0"; break;
                        case "1":  price = "between 1 and 100"; break;
                        case "2":  price = "between 101 and 500"; break;
                        case "3":  price = "> 500"; break;
                        default: price = ">= 0"; break;
                    }
                    // Only one filter applies, in this priority: course-name keyword, then
                    // free/paid flag, then category, then price alone. The keyword branch leaves
                    // the price fragment out.
                    if (keyName1 != null && keyName1 != "")
                    {
                        // The course name matches as a substring through %…%. The type name is
                        // compared with LIKE but no wildcards, so it matches only the whole name.
                        // A missing keyName turns into an empty string in the concatenation,
                        // giving like ''.
                        sqlWhere = " and ( Courseware_CsName like '%" + EscapeQuote(keyName1) + "%' or CoursewareType_CtName like '" + EscapeQuote(keyName2) + "' )";
                    }
                    else if (eretype != null && eretype != "")
                    {
                        // ErCsType is compared with Courseware_ClassTypeTwo as text; per the
                        // header notes, "1" means free and "0" means paid.
                        sqlWhere = " and courseware_price " + price + " and Courseware_ClassTypeTwo='" + EscapeQuote(eretype) + "' ";
                    }
                    else if (typeid != "" && typeid != null)
                    {
                        //定义一个新的数据表来存放选择的类别
                        StringBuilder s = new StringBuilder();
                        // The whole category table is loaded once and filtered in memory, both
                        // here and in the recursive GetTableTreeNode.
                        DataTable dtmer = new ADOTKS_CoursewareType().GetAllTable();
                        DataView dv = new DataView(dtmer);
                        // A row passes only if typeid is itself a top-level category (parent '0').
                        // For a child id no row passes, and the IN list below stays empty.
                        dv.RowFilter = " CoursewareType_ParentId = '0' and  CoursewareType_CtId='" + EscapeQuote(typeid) + "'";
                        foreach (DataRowView rowView in dv)
                        {
                            // Builds a quoted id list: the top id first, then each descendant
                            // depth-first. For example, A with children B (which has child D) and
                            // C gives 'A','B','D','C'.
                            s.Append("'" + rowView["CoursewareType_CtId"].ToString() + "'");
                            s.Append(this.GetTableTreeNode(rowView["CoursewareType_CtId"].ToString(), dtmer));
                        }
                        // The category filter covers the chosen top category and every level
                        // beneath it.
                        sqlWhere = " and courseware_price " + price + " and Courseware_CtId in  ( " + s.ToString() + ")";
                        IList<PRINOVIO_CoursewareType> coursewaretypes = new ADOTKS_CoursewareType().GetByKey(typeid);
                        // A child category replaces the whole clause, so only courses in exactly
                        // that child id match, not its descendants.
                        if (typechildid != null && typechildid != "")
                        {
                            sqlWhere = " and courseware_price " + price + " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + EscapeQuote(typechildid) + "')";
                        }
                    }
                    else
                    {
                        // With no filter parameters, only the price fragment limits the list.
                        sqlWhere = " and courseware_price " + price;
                    }

                    // Returns one page of courses; recordCount receives the total match count
                    // across all pages, which is what clients page with.
                    templs = new ADOTKS_Courseware().GetUserCSList(pagenums, Int32.Parse(pagesizes), sqlWhere, out recordCount, orderKey, order);
                    List<Courseware> temps = new List<Courseware>();
                    foreach (PRINOVIO_Courseware m in templs)
                    {
                        Courseware temp = new Courseware();
                        // For a given userid, the user's course-progress table is fetched (first
                        // page, up to 100 rows). IsSel is set to 1 when this course appears in it,
                        // and keeps its default otherwise. The fetch repeats for every course in
                        // the page.
                        if (!string.IsNullOrEmpty(context.Request["userid"]))
                        {
                            string userid = context.Request["userid"];
                            int exacount = 0;
                            DataTable dtprocess = new ADOTKS_Courseware().GetUserCSProcess(userid, DateTime.Now, 1, 100, "", out exacount);
                            //状态为：0、未开始；1、已开始，未结训；2：已结训，未修完；3、已修完
                            if (dtprocess.Select(" Courseware_CsID='" + m.Courseware_CsID + "' ").Length > 0)
                            {
                                temp.IsSel = 1;
                            }
                        }

                        // Only these list fields are copied. The description and the update date
                        // are left for csinfo.
                        temp.Courseware_CsID = m.Courseware_CsID;
                        temp.Courseware_CsName = m.Courseware_CsName;
                        temp.CoursewareType_CtName = m.CoursewareType_CtName;
                        temp.Courseware_CsTeacher = m.Courseware_CsTeacher;
                        temp.Courseware_CsTeacherId = m.Courseware_CsTeacherId;
                        temp.Courseware_SumDate = m.Courseware_SumDate;
                        temp.Courseware_Price = m.Courseware_Price;
                        temp.Courseware_Unit = m.Courseware_Unit;
                        temp.Courseware_Pattern = m.Courseware_Pattern;
                        temps.Add(temp);
                    }

                    if (templs != null && templs.Count > 0)
                    {
                        // ListCount pairs the page's items with the overall total from the listing
                        // call.
                        DataState<ListCount<List<Courseware>, int>, int> ret = new DataState<ListCount<List<Courseware>, int>, int>(new ListCount<List<Courseware>, int>(temps, recordCount), 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        // An empty page is reported as success with "" rather than an empty list
                        // and a count.
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }

                else if (context.Request["action"] == "csinfo")
                {
                    #region 课程信息
                    // The course id comes from the query string only; a missing id is handed to
                    // GetByKey as null.
                    string id = context.Request.QueryString["id"];

                    // No matching course gives the empty-string payload with status 1, not an
                    // error status.
                    PRINOVIO_Courseware m = new ADOTKS_Courseware().GetByKey(id);
                    if (m != null)
                    {
                        Courseware temp = new Courseware();
                        temp.Courseware_CsID = m.Courseware_CsID;
                        temp.Courseware_CsName = m.Courseware_CsName;
                        temp.CoursewareType_CtName = m.CoursewareType_CtName;
                        temp.Courseware_CsTeacher = m.Courseware_CsTeacher;
                        temp.Courseware_CsTeacherId = m.Courseware_CsTeacherId;
                        temp.Courseware_SumDate = m.Courseware_SumDate;
                        temp.Courseware_Price = m.Courseware_Price;
                        temp.Courseware_Unit = m.Courseware_Unit;
                        temp.Courseware_Pattern = m.Courseware_Pattern;
                        // Beyond the list fields, the detail reply adds the description and the
                        // last-update date.
                        temp.Courseware_CsDiscription = m.Courseware_CsDiscription;
                        temp.Courseware_CsLastUpdateDate = m.Courseware_CsLastUpdateDate;
                        int exacount = 0;
                        // Same selection mark as in cslist, but userid is read from the query
                        // string only, while the access check at the top reads Request["userid"].
                        if (!string.IsNullOrEmpty(context.Request.QueryString["userid"]))
                        {
                            string userid = context.Request.QueryString["userid"];
                            DataTable dtprocess = new ADOTKS_Courseware().GetUserCSProcess(userid, DateTime.Now, 1, 100, "", out exacount);
                            //状态为：0、未开始；1、已开始，未结训；2：已结训，未修完；3、已修完
                            if (dtprocess.Select(" Courseware_CsID='" + temp.Courseware_CsID + "' ").Length > 0)
                            {
                                temp.IsSel = 1;
                            }
                        }
                        DataState<Courseware, int> ret = new DataState<Courseware, int>(temp, 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }

                else if (context.Request["action"] == "chapter")
                {
                    #region 章节信息
                    string id = context.Request.QueryString["id"];
                    // Chapters and the course's shared files are merged into one list of
                    // CoursewareDetail, chapters first and shares after.
                    IList<PRINOVIO_CoursewareDetail> modales = new ADOTKS_CoursewareDetail().GetCSDetail(id, 100);
                    IList NewsShares = new ADOTKS_Shares().GetCSshares(id);

                    List<CoursewareDetail> results = new List<CoursewareDetail>();

                    if (modales != null && modales.Count != 0)
                    {
                        foreach (PRINOVIO_CoursewareDetail model in modales)
                        {
                            PRINOVIO_CoursewareDetail m = model;
                            CoursewareDetail result = new CoursewareDetail();
                            result.Coursewaredetail_chapters = m.CoursewareDetail_Chapters;
                            result.CoursewareDetail_CdId = m.CoursewareDetail_CdId;
                            result.CoursewareDetail_Name = m.CoursewareDetail_Name;
                            result.CoursewareDetail_Context = m.CoursewareDetail_Context;
                            result.CoursewareDetail_TrySess = m.CoursewareDetail_TrySess;
                            result.CoursewareDetail_FileResource = m.CoursewareDetail_FileResource.IndexOf("http:") < 0 ? "http://" + context.Request.Url.Authority + m.CoursewareDetail_FileResource : m.CoursewareDetail_FileResource;
                            results.Add(result);
                        }
                    }

                    // Share entries are appended after the chapters and get fixed labels, because
                    // they are attached files rather than chapters.
                    if (NewsShares != null)
                    {
                        Office2pdf office2Pdf = new Office2pdf();
                        // "all" is the list of accepted extensions, and files with any other
                        // extension are skipped. "exts" is the subset that gets a PDF copy for
                        // preview.
                        string exts = "doc,docx,xls,xlsx,pdf,ppt,pptx";
                        string all = "bmp,jpg,jpge,gif,png,doc,docx,xls,xlsx,pdf,ppt,pptx,mp4,mp3";
                        foreach (PRINOVIO_Shares m in NewsShares)
                        {
                            //如果类型不支持 下个
                            if (Array.IndexOf(all.Split(new char[] { ',' }), m.Shares_FilePostfix.Substring(1).ToLower()) == -1)
                                continue;
                            CoursewareDetail result = new CoursewareDetail();
                            // A share has no chapter id or text. It is marked as a document and as
                            // open for trial viewing.
                            result.Coursewaredetail_chapters = "文档文件";
                            result.CoursewareDetail_CdId = "";
                            result.CoursewareDetail_Name = m.Shares_FileName;
                            result.CoursewareDetail_Context = "";
                            result.CoursewareDetail_TrySess = "允许";

                            //office 预览
                            if (Array.IndexOf(exts.Split(new char[] { ',' }), m.Shares_FilePostfix.Substring(1).ToLower()) != -1)
                            {
                                // The extension is swapped for .pdf: /f/a.docx becomes /f/a.pdf. A
                                // file that is already a PDF maps to its own path, so the
                                // existence check below finds it.
                                string _path = m.Shares_FilePath.Substring(0, m.Shares_FilePath.LastIndexOf(".")) + ".pdf";
                                string _allpath = HttpContext.Current.Server.MapPath(_path);

                                //如果存在则直接赋值。
                                if (DirFileHelper.IsExistFile(_allpath))
                                {
                                    m.Shares_FilePath = _path;
                                }
                                else
                                {
                                    bool isok = false;
                                    // If the conversion reports failure, the original file path is
                                    // kept and the link below points at that file.
                                    isok = office2Pdf.Cloud_OfficeToPDF(HttpContext.Current.Server.MapPath(m.Shares_FilePath), HttpContext.Current.Server.MapPath(_path), 0, 2, true);
                                    if (isok)
                                    {
                                        // The path is changed only on this in-memory share object,
                                        // so the URL built below points at the PDF.
                                        m.Shares_FilePath = _path;
                                    }
                                }
                            }
                            //视频
                            result.CoursewareDetail_FileResource = m.Shares_FilePath.IndexOf("http:") < 0 ? ((m.Shares_FilePostfix.IndexOf("mp4") < 0) ? "http://" + context.Request.Url.Authority + "/Training/Courseware/office/officeshow.aspx?p=" + m.Shares_FilePath + ".html" : "http://" + context.Request.Url.Authority + m.Shares_FilePath) : m.Shares_FilePath;
                            results.Add(result);
                        }
                    }

                    // No chapters and no accepted shares gives the empty-string payload.
                    if (results.Count > 0)
                    {
                        // ListData wraps the list without a total, since chapters are not paged.
                        DataState<ListData<List<CoursewareDetail>>, int> ret = new DataState<ListData<List<CoursewareDetail>>, int>(new ListData<List<CoursewareDetail>>(results), 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "evalu")
                {
                    #region 课程评价信息
                    // The course id is required: without cid, ToString throws and the reply is
                    // "error".
                    string tcid = context.Request["cid"].ToString();
                    int page = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    // Convert.ToInt32 turns a missing pagesize into 0, while a missing pagenum
                    // falls back to 1 on the line above.
                    int pagesize = Convert.ToInt32(context.Request["pagesize"]);
                    int records = 0;
                    string sqlwhere = " and Evaluation_TCID='" + EscapeQuote(tcid) + "' ";
                    if (context.Request["star"] != null && context.Request["star"].ToString().Trim() != "")
                    {
                        // The star value is parsed as an integer before it goes into the SQL, so
                        // it is added without quotes, and non-numeric input throws.
                        sqlwhere = sqlwhere + " and evaluation_star=" + Convert.ToInt32(context.Request["star"].ToString().Trim());
                    }
                    // Reviews are sorted newest first; records receives the total count by
                    // reference.
                    IList<PRINOVIO_Evaluation> models = new ADOTKS_Evaluation().GetAll(sqlwhere, " Evaluation_Date ", " desc ",
                        page, pagesize, ref records);
                    if (models != null && models.Count > 0)
                    {
                        List<Evaluation> TeamConnotes = new List<Evaluation>();
                        foreach (PRINOVIO_Evaluation m in models)
                        {
                            Evaluation TeamConnote = new Evaluation();
                            TeamConnote.Evaluation_Star = m.Evaluation_Star;
                            TeamConnote.Evaluation_UserID = m.Evaluation_UserID;
                            TeamConnote.Evaluation_UserName = m.Evaluation_UserName;
                            TeamConnote.Evaluation_Content = m.Evaluation_Content;
                            TeamConnote.Evaluation_TCID = m.Evaluation_TCID;
                            TeamConnote.Evaluation_ID = m.Evaluation_ID;
                            // The date is sent as text in a fixed 24-hour format, not as the
                            // serializer's own date form.
                            TeamConnote.Evaluation_Date = m.Evaluation_Date.ToString("yyyy-MM-dd HH:mm:ss");
                            TeamConnotes.Add(TeamConnote);
                        }

                        DataState<ListData<List<Evaluation>>, int> ret = new DataState<ListData<List<Evaluation>>, int>(new ListData<List<Evaluation>>(TeamConnotes), 1);
                        context.Response.Write(json.Serialize(ret));

                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "plstatistical")
                {
                    #region 统计
                    // Without cid, the clause stays empty and the statistics cover every review.
                    // With cid, they cover that course only.
                    string sqlwhere = "";
                    if (context.Request["cid"] != null)
                    {
                        sqlwhere = " and Evaluation_TCID='" + EscapeQuote(context.Request["cid"].ToString()) + "'";
                    }

                    // Each row carries a star value and its statistic; both are sent as trimmed
                    // strings.
                    DataTable dt = new ADOTKS_Evaluation().GetAllCal(sqlwhere);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        List<Cal> Cals = new List<Cal>();
                        foreach (DataRow dr in dt.Rows)
                        {
                            Cal cal = new Cal();
                            cal.Evaluation_star = dr["evaluation_star"].ToString().Trim();
                            cal.Plstatistical = dr["plstatistical"].ToString().Trim();
                            Cals.Add(cal);
                        }
                        DataState<ListData<List<Cal>>, int> ret = new DataState<ListData<List<Cal>>, int>(new ListData<List<Cal>>(Cals), 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "learnfile")
                {
                    #region 学习资料
                    string id = context.Request["cid"];
                    // Lists the course's files as Shares objects. Chapter resources keep their
                    // stored path without a host prefix. Shared files get the same type filtering,
                    // PDF conversion and URL building as in the chapter action.
                    IList<PRINOVIO_CoursewareDetail> modales = new ADOTKS_CoursewareDetail().GetCSDetail(id, 100);
                    IList NewsShares = new ADOTKS_Shares().GetCSshares(id);
                    List<Shares> results = new List<Shares>();
                    if (modales != null && modales.Count != 0)
                    {
                        foreach (PRINOVIO_CoursewareDetail model in modales)
                        {
                            PRINOVIO_CoursewareDetail m = model;
                            Shares result = new Shares();
                            result.Shares_SaId = m.CoursewareDetail_CdId;
                            // Chapter rows are mapped onto the share fields: the chapter id as the
                            // share id and the creation date as the share date.
                            result.Shares_SaShareDate = m.CoursewareDetail_CreateDate;
                            result.Shares_FilePath = m.CoursewareDetail_FileResource;
                            result.Shares_FilePostfix = m.CoursewareDetail_FilePostfix;
                            result.Shares_FileName = m.CoursewareDetail_Name;
                            results.Add(result);
                        }
                    }


                    // The list, chapter entries included, is written only when at least one share
                    // exists; otherwise the reply is the empty-string payload.
                    if (NewsShares != null && NewsShares.Count > 0)
                    {
                        Office2pdf office2Pdf = new Office2pdf();
                        string all = "bmp,jpg,jpge,gif,png,doc,docx,xls,xlsx,pdf,ppt,pptx,mp4,mp3";
                        string exts = "doc,docx,xls,xlsx,pdf,ppt,pptx";
                        foreach (PRINOVIO_Shares m in NewsShares)
                        {
                            //如果类型不支持 下个
                            if (Array.IndexOf(all.Split(new char[] { ',' }), m.Shares_FilePostfix.Substring(1).ToLower()) == -1)
                                continue;
                            Shares result = new Shares();
                            result.Shares_SaId = m.Shares_SaId;
                            result.Shares_SaShareDate = m.Shares_SaShareDate;
                            //office 预览
                            if (Array.IndexOf(exts.Split(new char[] { ',' }), m.Shares_FilePostfix.Substring(1).ToLower()) != -1)
                            {
                                // For a stored path /f/b.pptx, the PDF copy is looked for at
                                // /f/b.pdf next to it.
                                string _path = m.Shares_FilePath.Substring(0, m.Shares_FilePath.LastIndexOf(".")) + ".pdf";
                                string _allpath = HttpContext.Current.Server.MapPath(_path);

                                //如果存在则直接赋值。
                                if (DirFileHelper.IsExistFile(_allpath))
                                {
                                    m.Shares_FilePath = _path;
                                }
                                else
                                {
                                    bool isok = false;
                                    isok = office2Pdf.Cloud_OfficeToPDF(HttpContext.Current.Server.MapPath(m.Shares_FilePath), HttpContext.Current.Server.MapPath(_path), 0, 2, true);
                                    if (isok)
                                    {
                                        m.Shares_FilePath = _path;
                                    }
                                }
                            }
                            //视频预览
                            result.Shares_FilePath = m.Shares_FilePath.IndexOf("http:") < 0 ? ((m.Shares_FilePostfix.IndexOf("mp4") < 0) ? "http://" + context.Request.Url.Authority + "/Training/Courseware/office/officeshow.aspx?p=" + m.Shares_FilePath + ".html" : "http://" + context.Request.Url.Authority + m.Shares_FilePath) : m.Shares_FilePath;
                            result.Shares_FilePostfix = m.Shares_FilePostfix;
                            result.Shares_FileName = m.Shares_FileName;
                            results.Add(result);
                        }

                        DataState<ListData<List<Shares>>, int> ret = new DataState<ListData<List<Shares>>, int>(new ListData<List<Shares>>(results), 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "downfile")
                {
                    #region 判断是否有下载权限
                    string id = context.Request["cid"];
                    string user_id = context.Request["userid"];
                    ADOTKS_DownloadDermission addd = new ADOTKS_DownloadDermission();
                    // Counts the download grants for this course and user whose DD_Type is 0 or 2.
                    // The raw count is returned, and the client treats a value above zero as
                    // permission.
                    int _count = addd.GetUserDown(id, user_id, " and ( DD_Type=0 or DD_Type=2 )");
                    DataState<int, int> ret = new DataState<int, int>(_count, 1);
                    context.Response.Write(json.Serialize(ret));
                    #endregion
                }
                else if (context.Request["action"] == "mycs")
                {
                    #region 接个人所选课程 
                    // A missing pagesize becomes 0, and a missing userid makes ToString throw and
                    // answer "error".
                    int pagesizes = Convert.ToInt32(context.Request["pagesize"]);
                    string user_id = context.Request["userid"].ToString();
                    string typechildid = context.Request.QueryString["typechildId"];//子课程类别
                    int pagenums = context.Request["pagenum"] == null ? 1 : Convert.ToInt32(context.Request["pagenum"]);
                    // An empty typechildId leaves the filter empty, so the user's courses of every
                    // category are returned.
                    string rowFilter = "";
                    //如果子类为空则是不选择
                    if (typechildid != null && typechildid != "")
                    {
                        //定义一个新的数据表来存放选择的类别
                        StringBuilder s = new StringBuilder();
                        DataTable dtmer = new ADOTKS_CoursewareType().GetAllTable();
                        DataView dv = new DataView(dtmer);
                        // typechildId is matched against top-level categories (parent '0'), and
                        // the subtree of that category is expanded the same way as in cslist.
                        dv.RowFilter = " CoursewareType_ParentId = '0' and  CoursewareType_CtId='" + EscapeQuote(typechildid) + "'";
                        foreach (DataRowView rowView in dv)
                        {
                            s.Append("'" + rowView["CoursewareType_CtId"].ToString() + "'");
                            s.Append(this.GetTableTreeNode(rowView["CoursewareType_CtId"].ToString(), dtmer));
                        }
                        rowFilter = " and Courseware_CtId in (" + s.ToString() + ")";
                    }

                    //查询当前选择的行数
                    int _RecordCount = 10;
                    // Returns one page of the user's chosen courses with progress columns;
                    // _RecordCount receives the total.
                    DataTable dtNews = new ADOTKS_Courseware().GetUserCSProcess(user_id, DateTime.Now,
                        pagenums, pagesizes, rowFilter, out _RecordCount);
                    //状态为：0、未开始；1、已开始，未结训；2：已结训，未修完；3、已修完
                    if (dtNews != null && dtNews.Rows.Count > 0)
                    {
                        List<MyCourseware> results = new List<MyCourseware>();
                        foreach (DataRow dr in dtNews.Rows)
                        {
                            MyCourseware result = new MyCourseware();
                            result.Courseware_CsID = dr["Courseware_CsID"].ToString();
                            // Exacount, SumDate and UploadDate are converted directly, so a DBNull
                            // in any of them throws and answers "error".
                            result.Exacount = Convert.ToInt32(dr["Exacount"]);
                            result.Courseware_CsName = dr["Courseware_CsName"].ToString();
                            result.Courseware_SumDate = Convert.ToInt32(dr["Courseware_SumDate"]);
                            result.Courseware_Pattern = dr["Courseware_Pattern"].ToString();
                            result.Courseware_CsUploadDate = Convert.ToDateTime(dr["Courseware_CsUploadDate"]);
                            result.Courseware_CsTeacher = dr["Courseware_CsTeacher"].ToString();
                            result.CoursewareType_CtName = dr["CoursewareType_CtName"].ToString();
                            results.Add(result);
                        }
                        // The page of courses is sent together with the total for paging.
                        DataState<ListCount<List<MyCourseware>, int>, int> ret = new DataState<ListCount<List<MyCourseware>, int>, int>(new ListCount<List<MyCourseware>, int>(results, _RecordCount), 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    else
                    {
                        DataState<string, int> ret = new DataState<string, int>("", 1);
                        context.Response.Write(json.Serialize(ret));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "fayan")
                {
                    #region 课程互动
                    // userid, Key, pid and ChartText are required, and each missing one throws on
                    // ToString. A missing Time becomes 0 through Convert.ToSingle.
                    string User_ID = context.Request.QueryString["userid"].ToString();
                    string Csid = context.Request.QueryString["Key"].ToString();
                    // Stores one interaction message for chapter pid in course Key, stamped with
                    // the playback time and the poster's user id and name.
                    PRINOVIO_Interacts add = new PRINOVIO_Interacts
                    {
                        CoursewareDetail_CdId = context.Request.QueryString["pid"].ToString(),
                        Interacts_CsId = Csid,
                        Interacts_Datetime = DateTime.Now,
                        Interacts_IsRead = 1,
                        DeleteMark = 1,
                        Interacts_ItId = CommonHelper.GetGuid,
                        PlayTime = Convert.ToSingle(context.Request.QueryString["Time"]),
                        Shares_AnswerContext = context.Request.QueryString["ChartText"].ToString(),
                        Interacts_AnswerId = User_ID,
                        Interacts_AnswerName = new RM_UserInfo_Dal().GetUserName(User_ID),
                    };
                    // Add returning above zero counts as success. Only then is the course's
                    // interaction counter increased, so the counter follows only stored messages.
                    int ret = new ADOTKS_Interacts().Add(add);
                    if (ret > 0)
                    {
                        // UpSeeNumber is given the name of the counter column to raise for this
                        // course.
                        new ADOTKS_Courseware().UpSeeNumber(Csid, "Courseware_CsInteractCount");
                        DataState<string, int> retData = new DataState<string, int>("ok", 1);
                        context.Response.Write(json.Serialize(retData));
                    }
                    else
                    {
                        DataState<string, int> retData = new DataState<string, int>("no", 1);
                        context.Response.Write(json.Serialize(retData));
                    }
                    #endregion
                }
                else if (context.Request["action"] == "selcourse")
                {
                    #region 直接选课
                    // Enrols the user directly: an order header marked complete is written, then
                    // an order line for the product at price 0 that ends 100 years from now.
                    string User_ID = context.Request["userid"].ToString();
                    string Shop_ID = context.Request["shopid"];
                    string Shop_Name = context.Request["shopname"];
                    string _orderid = CommonHelper.GetGuid;
                    string User_Name = new RM_UserInfo_Dal().GetUserName(User_ID);

                    Finance_Order ODModel = new Finance_Order()
                    {
                        Order_ID = _orderid,
                        Order_MemberID = User_ID,
                        Order_UserID = User_ID,
                        Order_Date = DateTime.Now,
                        Order_Complete = 1,
                        Order_UserName = User_Name,
                        DeleteMark = 1
                    };
                    // The header is inserted at once; its result is checked only after the
                    // duplicate test below, and it stays in place even when that test answers "3".
                    int retdata = new ADOFinance_Order().AddShopCartByshopid(ODModel);
                    // The duplicate count only considers lines whose Append_ProductID is empty.
                    string sql = " and Append_ProductID=''";
                    Finance_OrderInfo IfModel = new Finance_OrderInfo()
                    {
                        Order_ID = _orderid,
                        Product_ID = Shop_ID,
                        Product_Name = Shop_Name,
                        Product_Price = 0,
                        DeleteMark = 1,
                        Append_ProductID = "",
                        Product_Type = "2",
                        Order_EndTime = DateTime.Now.AddYears(100)
                    };

                    // Reply codes: "ok" when both inserts succeed, "1" when the header insert
                    // failed, "2" when the line insert failed, "3" when a matching line already
                    // exists. "no" remains only if none of these is set.
                    DataState<string, int> retData = new DataState<string, int>("no", 1);
                    if (Convert.ToInt32(new ADOFinance_OrderInfo().GetShopCartCount(IfModel.Product_ID.ToString(), IfModel.Order_ID.ToString(), sql)) > 0)
                    {
                        retData = new DataState<string, int>("3", 1);
                    }
                    else
                    {
                        int retinfo = new ADOFinance_OrderInfo().AddByOrderXuanke(IfModel);
                        // The header result is tested first, so when both inserts fail the reply
                        // is "1".
                        if (retdata > 0 && retinfo > 0)
                        {
                            retData = new DataState<string, int>("ok", 1);
                        }
                        else if (!(retdata > 0))
                        {
                            retData = new DataState<string, int>("1", 1);
                        }
                        else if (!(retinfo > 0))
                        {
                            retData = new DataState<string, int>("2", 1);
                        }
                    }
                    context.Response.Write(json.Serialize(retData));
                    #endregion
                }
                else if (context.Request["action"] == "pinglun")
                {
                    #region 添加课程评论
                    // Instead of the session user, this action authenticates by uid and pwd
                    // through UserLogin2. The first returned row supplies the reviewer's id and
                    // name.
                    ADOTKS_Evaluation m = new ADOTKS_Evaluation();
                    string ChartText = context.Request["ChartText"];
                    string Key = context.Request["Key"];
                    int deletemark = 1;
                    string uid = context.Request["uid"];
                    string pwd = context.Request["pwd"];
                    // A missing uid or pwd throws on Trim, and a failed login returns no rows, so
                    // Rows[0] throws. Both end as "error".
                    DataTable dtit = new RM_UserInfo_Dal().UserLogin2(uid.Trim(), pwd.Trim());
                    // A new review always has 0 stars. Key is the id of the course under review.
                    PRINOVIO_Evaluation model = new PRINOVIO_Evaluation()
                    {
                        Deletemark = deletemark,
                        Evaluation_Content = ChartText,
                        Evaluation_Date = DateTime.Now,
                        Evaluation_ID = CommonHelper.GetGuid,
                        Evaluation_Star = 0,
                        Evaluation_TCID = Key,
                        Evaluation_UserID = dtit.Rows[0]["User_ID"].ToString(),
                        Evaluation_UserName = dtit.Rows[0]["User_Name"].ToString()
                    };
                    // The reply starts as "no" and becomes "ok" only when Add returns above zero.
                    DataState<string, int> retdata = new DataState<string, int>("no", 1);
                    int ret = m.Add(model);
                    if (ret > 0)
                    {
                        retdata = new DataState<string, int>("ok", 1);
                    }
                    context.Response.Write(json.Serialize(retdata));
                    #endregion
                }
                else
                {
                    // Only this reply and the error reply carry status 0; every handled action
                    // answers with status 1.
                    DataState<string, int> ret = new DataState<string, int>("-1", 0);
                    context.Response.Write(json.Serialize(ret));
                }
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes to the "APP" log.
                lg.WriteLog("-----------课程相关信息数据异常-----------\r\n" + ex.ToString() + "\r\n");

                DataState<string, int> ret = new DataState<string, int>("error", 0);
                context.Response.Write(json.Serialize(ret));
            }

            // This call sits outside the try block, so the ThreadAbortException that Response.End
            // raises is not caught and answered with "error". The 401 path returns before reaching
            // it.
            context.Response.End();
        }
        /// <summary>
        /// 递归
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        public string GetTableTreeNode(string parentID, DataTable dtMenu)
        {
            // Returns ",'id'" for every descendant of parentID, depth-first, each child followed
            // by its own subtree. For example, parent A with children B (child D) and C gives
            // ,'B','D','C'. A leaf gives "".
            StringBuilder jsb = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            // parentID comes from CoursewareType_CtId values in the table itself, and is placed in
            // the RowFilter as given.
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            foreach (DataRowView rowView in dv)
            {
                jsb.Append(",'" + rowView["CoursewareType_CtId"].ToString() + "'");
                //递归
                jsb.Append(GetTableTreeNode(rowView["CoursewareType_CtId"].ToString(), dtMenu));
            }
            return jsb.ToString();
        }
        /// <summary>
        /// 转义单引号
        /// </summary>
        private static string EscapeQuote(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL or RowFilter
            // literal: O'Neil becomes O''Neil. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET create a new handler instance for each request instead of
                // reusing one.
                return false;
            }
        }
    }
}
