/*
 * Builds two HTML fragments for a mobile question-bank page: a heading in titleStr and a body in
 * retStr, both public strings that the page markup can read. Page_Load first ensures a session
 * user, logging one in from the uid and pwd request values if needed and otherwise redirecting to
 * /Index.htm. The "type" request value then picks what to build: chapter trees from the user's
 * completed orders or from trial chapters (1), the chapters of a plan (5), error counts grouped by
 * question type from Redis (2), a fixed selection form (3), or exam papers for a custom exam (4).
 * GetTreeNode nests child chapters recursively, and GetliStr builds the exam-paper list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines;
using System.Text;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using System.Data;
using RM.Common.DotNetConfig;
namespace GARMEREL.Web.Training.tiku
{
    public partial class chapter : System.Web.UI.Page
    {
        /// <summary>
        /// Heading text set by the chosen branch; stays empty when "type" is missing or matches no
        /// branch, and type 4 sets it inside GetliStr.
        /// </summary>
        public string titleStr = "";
        /// <summary>
        /// Body HTML, built up with += inside loops; several no-data paths replace the whole value
        /// with the nodata image instead of appending to it.
        /// </summary>
        public string retStr = "";
        /// <summary>
        /// Used only by the type 2 branch to read the user's error list out of a Redis hash.
        /// </summary>
        RM.Common.DotNetRedis.HashOperator adoredis = new RM.Common.DotNetRedis.HashOperator();
        /// <summary>
        /// Reads the session on every access, so it only gives a value once a session user exists.
        /// </summary>
        public string userid { get { return RequestSession.GetSessionUser().UserId.ToString(); } }
        /// <summary>
        /// Shared courseware-type accessor; only the type 2 branch uses it, to turn type ids into
        /// names.
        /// </summary>
        ADOTKS_CoursewareType ado_cwtype = new ADOTKS_CoursewareType();
        /// <summary>
        /// Runs the login check first and then fills titleStr and retStr for one "type"; with no
        /// "type" value both strings stay empty.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Auto-login is tried only when there is no session user and both uid and pwd are
            // non-empty; the values are trimmed before UserLogin2 is called.
            if (RequestSession.GetSessionUser() == null && !string.IsNullOrEmpty(Request["uid"]) && !string.IsNullOrEmpty(Request["pwd"]))
            {
                string n = Request["uid"];
                string p = Request["pwd"];
                DataTable dt = new RM_UserInfo_Dal().UserLogin2(n.Trim(), p.Trim());

                // The user object is always created, but it is stored in the session only when the
                // login query returns at least one row.
                SessionUser user = new SessionUser();
                if (dt != null && dt.Rows.Count > 0)
                {
                    user.UserId = dt.Rows[0]["User_ID"].ToString();
                    user.UserAccount = dt.Rows[0]["User_Account"].ToString();
                    // The display name puts the account in parentheses after the name, so name X
                    // with account x1 gives "X(x1)".
                    user.UserName = dt.Rows[0]["User_Name"].ToString() + "(" + dt.Rows[0]["User_Account"].ToString() + ")";
                    user.RoleType = dt.Rows[0]["User_RoleType"].ToString();
                    user.UserPwd = dt.Rows[0]["User_Pwd"].ToString();
                    // Open is set to an empty string here; GetliStr later calls ToString on it and
                    // passes it to GetUserCourseTypeName.
                    user.Open = "";
                    RequestSession.AddSessionUser(user);
                }
            }
            // Covers both a failed auto-login and a request without credentials; the return stops
            // any HTML from being built for a user who is being redirected.
            if (RequestSession.GetSessionUser() == null)
            {
                Response.Redirect("/Index.htm?url=" + RM.Common.DotNetCode.RequestHelper.GetScriptUrl);
                return;
            }
            if (!string.IsNullOrEmpty(Request["type"]))
            {
                if (!string.IsNullOrEmpty(Request["type"]))
                {
                    if (Request["type"] == "1")
                    {
                        titleStr = LanguageHelper.GetKey("ChapterIndex_zjlx");
                        // Joins the user's orders and order lines to courseware types through
                        // product_id, keeping only completed orders, lines with deletemark 1, and
                        // lines that match a type, sorted by CoursewareType_SortCode.
                        StringBuilder strSql = new StringBuilder(" select distinct(d.coursewaretype_ctid),d.* from Finance_Order a left join Finance_OrderInfo b on a.order_id=b.order_id left join PRINOVIO_CoursewareType d on d.coursewaretype_ctid=b.product_id where a.order_userid='" + RequestSession.GetSessionUser().UserId + "'  and b.deletemark=1 and a.order_complete=1 and d.coursewaretype_ctid is not null order by  CoursewareType_SortCode asc ");
                        DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(strSql);
                        if(ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count>0)
                        {
                            DataTable dtTmp = ds.Tables[0];
                            // Top-level chapters are rows whose parent id is '0'; when none of the
                            // purchased rows are top-level, the else branch lists every purchased
                            // row flat.
                            DataRow[] drs = dtTmp.Select("CoursewareType_ParentId = '0'");
                            if (drs != null && drs.Length > 0)
                            {
                                foreach (DataRow row in drs)
                                {
                                    DataRow drTmp = row;
                                    // Each chapter's question count comes from a separate Redis
                                    // lookup by its CoursewareType_CtId.
                                    var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());

                                    // The tree is built only from the purchased rows, so a child
                                    // chapter that is not in this result set does not appear under
                                    // its parent.
                                    string Tstr = GetTreeNode(drTmp["CoursewareType_CtId"].ToString(), ds.Tables[0]);
                                    // When the count prints as an empty string, 0 is shown, so the
                                    // link reads "( 0 … )" instead of "(  … )"; the onclick passes
                                    // the name and id to questionNum.
                                    retStr += "<div class=\"mb10 fs14 ml10\"><p><img src=\"/Themes/Images/mobile/bookmark.png\"/><a href=\"#\" onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\" class=\"#\">" + drTmp["CoursewareType_CtName"].ToString() + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                    retStr += Tstr;
                                    retStr += "</div>";
                                }
                            }
                            else
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    retStr += "<div class=\"mb10 fs14 ml10\">";
                                    foreach (DataRow drTmp in ds.Tables[0].Rows)
                                    {
                                        var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());
                                        // The flat list uses the play icon and puts all rows in
                                        // one div; the tree form uses the bookmark icon and gives
                                        // each top-level chapter its own div.
                                        retStr += "<p><img src=\"/Themes/Images/mobile/play.png\"/><a href=\"#\"  onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\"  class=\"#\">" + drTmp["CoursewareType_CtName"] + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                    }
                                    retStr += "</div>";
                                }
                                else
                                {
                                    this.retStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                                }
                            }
                        }
                        else
                        {
                            // This path is taken when the user has no completed order that matches
                            // a courseware type: it falls back to the full courseware-type table
                            // and shows trial chapters.
                            DataTable dt = new ADOTKS_CoursewareType().GetAllTable();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                DataView dv = new DataView(dt);
                                // Tries top-level trial chapters first; when there are none, the
                                // filter below drops the parent condition.
                                dv.RowFilter = " isTrial= '1' and CoursewareType_ParentId = '0' and isChapter=1 ";
                                if (dv.Count > 0)
                                {
                                    foreach (DataRowView drTmp in dv)
                                    {
                                        var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());

                                        // Children are looked up in the full table, and
                                        // GetTreeNode filters only on isChapter, so a non-trial
                                        // child still appears under a trial parent.
                                        string Tstr = GetTreeNode(drTmp["CoursewareType_CtId"].ToString(), dt);
                                        retStr += "<div class=\"mb10 fs14 ml10\"><p><img src=\"/Themes/Images/mobile/bookmark.png\"/><a href=\"#\" onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\" class=\"#\">" + drTmp["CoursewareType_CtName"].ToString() + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                        retStr += Tstr;
                                        retStr += "</div>";
                                    }
                                }
                                else
                                {
                                    // Relaxed filter: every trial chapter at any level is listed
                                    // flat, each in its own div, with no tree beneath it.
                                    dv.RowFilter = " isTrial= '1' and isChapter=1 ";
                                    if (dv.Count > 0)
                                    {
                                        foreach (DataRowView drTmp in dv)
                                        {
                                            var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());
                                             retStr += "<div class=\"mb10 fs14 ml10\">";
                                            retStr += "<p><img src=\"/Themes/Images/mobile/play.png\"/><a href=\"#\"  onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\"  class=\"#\">" + drTmp["CoursewareType_CtName"] + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                            retStr += "</div>";
                                        }
                                    }
                                    else
                                    {
                                        // Neither filter matched any row, so the nodata image is
                                        // shown.
                                        this.retStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                                    }
                                }
                            }
                        }
                    }
                    else if (Request["type"] == "5")
                    {
                        try
                        {
                            // The plan name becomes the heading; any exception, for example when
                            // the key finds no plan, falls back to the fixed heading in the catch.
                            PRINOVIO_ChapterPlan cp = new ADOTKS_ChapterPlan().GetByKey(Request["key"]);
                            titleStr = cp.CP_name;
                        }
                        catch
                        {
                            titleStr = "学习计划";
                        }
                        DataTable dt = new ADOTKS_CoursewareType().GetAllTable();
                        // Gets the chapter rows linked to the plan given by "key"; each row's
                        // coursewaretype_ctid is then matched against the full courseware-type
                        // table.
                        DataTable dal = new ADOTKS_ChapterPlanChap().GeybyCpid(Request["key"]);
                        if (DataTableHelper.IsExistRows(dal))
                        {
                            // Set to true once any plan chapter renders, so a plan whose ids match
                            // no chapter row still ends with the nodata image.
                            Boolean b = false;
                            foreach (DataRow r in dal.Rows)
                            {
                                DataView dv = new DataView(dt);
                                // First tries to treat the plan's id as a top-level chapter and
                                // shows it with its subtree.
                                dv.RowFilter = "  CoursewareType_ParentId = '0' and isChapter=1 and CoursewareType_CtId= '" + r["coursewaretype_ctid"].ToString() + "'";
                                if (dv.Count > 0)
                                {
                                    foreach (DataRowView drTmp in dv)
                                    {
                                        b = true;
                                        var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());

                                        string Tstr = GetTreeNode(drTmp["CoursewareType_CtId"].ToString(), dt);
                                        retStr += "<div class=\"mb10 fs14 ml10\"><p><img src=\"/Themes/Images/mobile/bookmark.png\"/><a href=\"#\" onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\" class=\"#\">" + drTmp["CoursewareType_CtName"].ToString() + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                        retStr += Tstr;
                                        retStr += "</div>";
                                    }
                                }
                                else
                                {
                                    // When the id is not top-level, it is shown flat if it is a
                                    // chapter at any level; ids that are not chapters add nothing.
                                    dv.RowFilter = " isChapter=1 and CoursewareType_CtId= '" + r["coursewaretype_ctid"].ToString() + "'";
                                    if (dv.Count > 0)
                                    {
                                        retStr += "<div class=\"mb10 fs14 ml10\">";
                                        foreach (DataRowView drTmp in dv)
                                        {
                                            b = true;
                                            var questype = new ADOTKS_QuestionspartRedis().GetType(drTmp["CoursewareType_CtId"].ToString());
                                            retStr += "<p><img src=\"/Themes/Images/mobile/play.png\"/><a onclick=\"javascript:questionNum('" + drTmp["CoursewareType_CtName"] + "','" + drTmp["CoursewareType_CtId"] + "');\" class=\"#\">" + drTmp["CoursewareType_CtName"].ToString() + " ( " + (questype.CoursewareType_QuestionsCount.ToString() == "" ? 0 : questype.CoursewareType_QuestionsCount).ToString() + " " + LanguageHelper.GetKey("ChapterList_ti") + " )</a></p>";
                                        }
                                        retStr += "</div>";
                                    }
                                }
                            }
                            // Replaces retStr only when nothing was rendered; partial output from
                            // matched chapters is kept.
                            if (!b)
                            {
                                this.retStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                            }
                        }
                        else
                        {
                            this.retStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                        }
                    }
                    else if (Request["type"] == "2")
                    {
                        // The error list is read from the Redis hash named
                        // "ADOTKS_QuestionsErrList" plus the user id, filled in just below from
                        // the session.
                        titleStr = LanguageHelper.GetKey("ChapterIndex_ctlx");
                        string user_id = "";
                        if (string.IsNullOrEmpty(user_id))
                        {
                            user_id = RequestSession.GetSessionUser().UserId.ToString();
                        }
                        Hashtable ht = new Hashtable();
                        try
                        {
                            // Only entries with ErrCount above zero are kept, so a question whose
                            // count is zero is not counted for its type.
                            List<CalroTra.Models.PRINOVIO_QuestionsErr> dtlist = adoredis.GetAll<CalroTra.Models.PRINOVIO_QuestionsErr>("ADOTKS_QuestionsErrList" + user_id).Where(p => p.ErrCount > 0).ToList();
                            DataTable dt = ado_cwtype.GetAllTable();
                            List<string> _mydata = new List<string>();
                            foreach (var row in dtlist)
                            {
                                var dr = row;
                                _mydata.Add(dr.quesTypeId);
                            }
                            // Removes duplicate type ids through a HashSet; the list order then
                            // follows the set's enumeration, which is not guaranteed to match the
                            // order of first appearance.
                            HashSet<string> set = new HashSet<string>(_mydata);
                            _mydata = set.ToList<string>();
                            foreach (string cutid in _mydata)
                            {
                                // Counts the kept entries of each type by scanning the whole list,
                                // so entries of types A, A, B give A: 2 and B: 1.
                                int ces = 0;

                                foreach (var row in dtlist)
                                {
                                    var dr = row; if (cutid == dr.quesTypeId)
                                    {
                                        ces++;
                                    }
                                }
                                // The type name is taken from the first matching row in the
                                // courseware-type table; a type id with no row there throws an
                                // IndexOutOfRangeException, which the catch handles.
                                retStr += "<a href=\"javascript:void(0);\" onclick=\"javascript:cishu('" + cutid + "');\"><li class=\"backgorund3 mt3\"><p class=\"fr\">" + ces + " " + LanguageHelper.GetKey("ChapterList_ti") + "</p><p> " + dt.Select("coursewaretype_ctid='" + cutid + "'")[0]["CoursewareType_CtName"].ToString() + " </p></li></a>";
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception replaces retStr with the nodata image and drops items
                            // that were already built.
                            this.retStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
                        }
                        // Runs after both success and failure, so the nodata image is also wrapped
                        // in the ul.
                        retStr = "<ul>" + retStr + "</ul>";
                    }
                    else if (Request["type"] == "3")
                    {
                        titleStr = LanguageHelper.GetKey("ChapterIndex_znxt");
                        // Builds a fixed form; the button at the end calls znxt() on the client,
                        // and the form's inputs are the radio groups plan_type, items_type and
                        // rank plus the queNum text box.
                        retStr += "<div class=\"tilu_pumping\"><table style=\"width:100%;\">";
                        // The plan_type option with value -1 is checked by default, so no plan is
                        // preselected.
                        retStr += "<tr><td colspan=\"3\"><b>学习计划：</b></td></tr><tr><td colspan=\"3\"><label for=\"suiji\" class=\"plan_type\"><input name=\"plan_type\"  type=\"RADIO\" value=\"-1\" checked=\"checked\" id=\"suiji\">无</label></td></tr>";
                        ADOTKS_ChapterPlanChap ado = new ADOTKS_ChapterPlanChap();
                        // Each plan returned by getuserplan becomes a plan_type radio button whose
                        // value and id suffix are its CP_id.
                        DataTable dt = ado.getuserplan();
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                retStr += "<tr><td colspan=\"3\"><label for=\"plan_" + dr["CP_id"] + "\" class=\"plan_type\"><input name=\"plan_type\"  type=\"RADIO\" value=\"" + dr["CP_id"] + "\" id=\"plan_" + dr["CP_id"] + "\">" + dr["CP_name"] + "</label></td></tr>";
                            }
                        }
                        retStr += "<tr><td colspan=\"3\"><b>" + LanguageHelper.GetKey("Ques_tixing") + "：</b></td></tr>";
                        // The items_type values are not in display order: 0 (checked), 1 and 2
                        // here, then 4, 3 and 5, then 6, 7 and 8.
                        retStr += "<tr><td><label for=\"suiji\"><input name=\"items_type\" type=\"RADIO\" value=\"0\" checked=\"checked\" id=\"suiji\">" + LanguageHelper.GetKey("SmartQuestion_suiji") + "</label></td><td><label for=\"danxuan\"><input name=\"items_type\"  value=\"1\" type=\"RADIO\" id=\"danxuan\">" + LanguageHelper.GetKey("SmartQuestion_danxuan") + "</label></td><td><label for=\"duoxuan\"><input name=\"items_type\"  value=\"2\" type=\"RADIO\" id=\"duoxuan\">" + LanguageHelper.GetKey("SmartQuestion_duoxuan") + "</label></td></tr>";
                        retStr += "<tr><td><label for=\"panduan\"><input name=\"items_type\"  value=\"4\" type=\"RADIO\" id=\"panduan\">" + LanguageHelper.GetKey("SmartQuestion_panduan") + "</label></td><td><label for=\"wenda\"><input name=\"items_type\"  value=\"3\" type=\"RADIO\" id=\"wenda\">" + LanguageHelper.GetKey("SmartQuestion_wenda") + "</label></td><td><label for=\"paixu\"><input name=\"items_type\" type=\"RADIO\"  value=\"5\" id=\"paixu\">" + LanguageHelper.GetKey("SmartQuestion_paixun") + "</label></td></tr>";
                        retStr += "<tr><td><label for=\"yuedu\"><input name=\"items_type\" type=\"RADIO\" value=\"6\" id=\"yuedu\">" + LanguageHelper.GetKey("SmartQuestion_tiankong") + "</label></td><td><label for=\"zonghe\"><input name=\"items_type\" type=\"RADIO\" value=\"7\" id=\"zonghe\">" + LanguageHelper.GetKey("SmartQuestion_zonghe") + "</label></td><td><label for=\"btype\"><input name=\"items_type\" type=\"RADIO\" value=\"8\" id=\"btype\">" + LanguageHelper.GetKey("BType_questions") + "</label>  </td></tr>";
                        retStr += "<tr><td colspan=\"3\"><b>" + LanguageHelper.GetKey("SmartQuestion_stnandu") + "：</b></td></tr>";
                        // The rank radio values run from 0 to 2, with 0 checked by default.
                        retStr += "<tr><td><label for=\"jiandan\"><input name=\"rank\" type=\"RADIO\" value=\"0\" checked=\"checked\" id=\"jiandan\">" + LanguageHelper.GetKey("SmartQuestion_easy") + "</label></td><td><label for=\"rongyi\"><input name=\"rank\" type=\"RADIO\" value=\"1\" id=\"rongyi\">" + LanguageHelper.GetKey("SmartQuestion_yiban") + "</label></td><td><label for=\"nan\"><input name=\"rank\" type=\"RADIO\" value=\"2\" id=\"nan\">" + LanguageHelper.GetKey("SmartQuestion_kunnan") + "</label></td></tr>";
                        retStr += "<tr><td><b>" + LanguageHelper.GetKey("Chapter_qxsrcts") + "：</b></td><td colspan=\"2\"><input type=\"text\" class=\"txt\" style=\"width:50px\" id=\"queNum\"/></td></tr></table>";
                        retStr += "<div class=\"tc mt20\"><a onclick=\"javascript:znxt();\" class=\"white fs14 background2 tilu_pumpinga\">" + LanguageHelper.GetKey("Chapter_chouti") + "</a></div></div>";
                    }
                    else if (Request["type"] == "4")//考卷
                    {
                        // The "key" value is passed on to GetliStr unchanged; quote escaping
                        // happens inside that method.
                        string _key = Request["key"];
                        retStr = GetliStr(_key);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the children of parentID that have isChapter=1, each wrapped in one ml20 div
        /// with its own children nested after it; with no children it returns an empty string, so
        /// no empty div is written. For example, parent P with child C and grandchild G gives a div
        /// holding C's line and then a nested div holding G's line. Unlike the top-level links,
        /// child links show no question count.
        /// </summary>
        public string GetTreeNode(string parentID, DataTable dtNode)
        {
            StringBuilder sb = new StringBuilder();

            DataView dv = new DataView(dtNode);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'  and isChapter=1 ";
            if (dv.Count > 0)
            {
                sb.Append("<div class=\"ml20\">");
                foreach (DataRowView drv in dv)
                {
                    // The subtree is built before this row's line is appended, but it is appended
                    // after it, so each parent line is followed directly by its descendants.
                    string childStr = GetTreeNode(drv["CoursewareType_CtId"].ToString(), dtNode);
                    sb.Append("<p><img src=\"/Themes/Images/mobile/play.png\"/><a href=\"#\"  onclick=\"javascript:questionNum('" + drv["CoursewareType_CtName"] + "','" + drv["CoursewareType_CtId"] + "');\"  class=\"#\">" + drv["CoursewareType_CtName"] + "</a></p>");
                    sb.Append(childStr);
                }
                sb.Append("</div>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lists the exam papers of custom exam _key whose exam type is in the user's course types,
        /// sets titleStr to the custom exam name, and returns dl blocks or the nodata image.
        /// </summary>
        private string GetliStr(string _key)
        {
            String userid = RequestSession.GetSessionUser().UserId.ToString();
            string readact = RequestSession.GetSessionUser().Open.ToString();
            // Gets the user's course types using the session's Open value; an auto-logged-in user
            // passes an empty string here.
            DataTable dtcwt = new ADOTKS_ChapterPlanChap().GetUserCourseTypeName(userid, readact);
            string cwtid = "";

            if (dtcwt != null && dtcwt.Rows.Count > 0)
            {
                foreach (DataRow rowtmp in dtcwt.Rows)
                {
                    DataRow rows = rowtmp;
                    // Builds a quoted, comma-separated list for the SQL IN clause, so ids x and y
                    // give 'x','y'.
                    if (cwtid == "")
                    {
                        cwtid = cwtid + "'" + rows["coursewaretype_ctid"] + "'";
                    }
                    else
                    {
                        cwtid = cwtid + ",'" + rows["coursewaretype_ctid"] + "'";
                    }
                }
            }

            // "''" is what one row with an empty id produces; in either case the IN list becomes a
            // subquery of trial chapter ids.
            if (cwtid == "" || cwtid == "''")
            { 
              cwtid = " select coursewaretype_ctid from  dbo.PRINOVIO_CoursewareType where deletemark=1 and istrial=1 and ischapter=1 ";
            }

            string backStr = "";
            // Doubles each single quote so that the key stays inside its SQL string literal; a
            // null key becomes an empty string.
            string safeKey = (_key ?? "").Replace("'", "''");

            // Keeps papers with DELETEMARK 1 for this custom exam and course-type list. The OR of
            // two inequalities excludes a paper only when both its type name and its type id equal
            // the fixed values. Rows are sorted by last update date, then by creation date
            // descending.
            StringBuilder strSql = new StringBuilder(" SELECT Examination_QuestionDate,CustomName,PRINOVIO_Exam_Custom.CustomExam_ID,PRINOVIO_ExaminationPaper.Examination_EpId,Examination_ExamTypeId,Examination_Name,Examination_TypeName FROM PRINOVIO_Exam_Custom  left join  PRINOVIO_ExaminationPaper on PRINOVIO_ExaminationPaper.examination_epid=PRINOVIO_Exam_Custom.examination_epid left join PRINOVIO_CustomExam on PRINOVIO_CustomExam.customexam_id=PRINOVIO_Exam_Custom.customexam_id WHERE PRINOVIO_ExaminationPaper.DELETEMARK=1 AND (Examination_TypeName<>'问卷' or Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62')AND PRINOVIO_Exam_Custom.CustomExam_ID='" + safeKey + "' AND PRINOVIO_ExaminationPaper.EXAMINATION_EXAMTYPE IN (" + cwtid + ")  ORDER BY Examination_LastUpdateDate,Examination_CreateDate DESC ");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql,"","",300);

            if (dt != null && dt.Rows.Count > 0)
            {
                // The title comes from the first row's CustomName; every row shares the same
                // CustomExam_ID, so each row carries that exam's name.
                this.titleStr = dt.Rows[0]["CustomName"].ToString();
                foreach (DataRow r in dt.Rows)
                {
                    var confuse = "";
                    // A paper whose type name or type id equals the fixed values gets a Golianxi
                    // button; every other paper gets getExamList, called with its id and the
                    // custom exam name.
                    if (r["Examination_TypeName"].ToString() == "练习" || r["Examination_ExamTypeId"].ToString() == "bafd1a75-5143-4210-acb5-2072002820e2")
                    {
                        confuse = "<a class=\"fr white background2\" href='javascript:void(0);' " +
                            "onclick=\"Golianxi('" + r["Examination_EpId"] + "')" +
                            "\">&nbsp;&nbsp;&nbsp;&nbsp;" + LanguageHelper.GetKey("ExamIntroduce_kjsm") +
                            "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                    }
                    else
                    {
                        confuse = "<a class=\"fr white background2\" href='javascript:void(0);' " +
                            "onclick=\"getExamList('" + r["Examination_EpId"] + "','" + r["CustomName"] + "')" +
                            "\">&nbsp;&nbsp;&nbsp;&nbsp;" + LanguageHelper.GetKey("ExamIntroduce_kjsm") +
                            "&nbsp;&nbsp;&nbsp;&nbsp;</a>";
                    }

                    // Each paper becomes one dl showing its name, type name, and
                    // Examination_QuestionDate followed by the minute label, with the button
                    // placed inside the last line.
                    backStr = backStr + "<dl class=\"m5 mr10 p10 moni\"><dt class=\"fwb\">" + r["Examination_Name"] +
                        "</dd><dd>" + LanguageHelper.GetKey("MyExamPlan-sjlx") + "：" + r["Examination_TypeName"] +
                        "</dd><dd>" + LanguageHelper.GetKey("MyExamPlan-kssj") + "：" + r["Examination_QuestionDate"] +
                        LanguageHelper.GetKey("Courseware_Minute") + confuse +
                        "</dd></dl>";
                }
            }
            else
            {
                // No paper matched, or the query returned no table, so the nodata image is
                // returned.
                backStr = "<center><img style=\"width:300px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>";
            }
            return backStr;
        }
    }
}
