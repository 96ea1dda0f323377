/*
 * Serves a mobile course page whose action query parameter picks what is written back.
 * action=mycourse returns HTML cards for the signed-in user's courses with progress bars, and
 * action=courselist returns cards for all courseware, optionally narrowed to one courseware type
 * and its descendants. Page_Load first sends users without a session to /Index.htm with the
 * current URL, then loads the whole courseware-type table into dtMenu and serializes every type to
 * JSON in kemuStr. Type filters come from recursing over parent links in that one table, and each
 * action branch writes its HTML and ends the response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using RM.Common.DotNetJson;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using CalroTra.Models;
using System.Web.Script.Serialization;
namespace GARMEREL.Web.Training.Learn
{
    public class Learn_ListMoblie : System.Web.UI.Page
    {
        /// <summary>
        /// Whole courseware-type table; reloaded in Page_Load and, for courselist, replaced by the
        /// cached copy when one exists.
        /// </summary>
        private DataTable dtMenu = new DataTable();
        public string kemuStr = "";
        /// <summary>
        /// Learning type taken from the lt query parameter; stays "1" when lt is missing or empty.
        /// </summary>
        public string learnType = "1";
        /// <summary>
        /// Collects the tree rows built by GetTreeTable; the recursive helper uses its own local
        /// builder of the same name.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        /// <summary>
        /// Base address from app settings, prefixed to every cover image as DistributedUrl +
        /// /Resources/{course id}/Video/fengmian.jpg.
        /// </summary>
        string DistributedUrl = ConfigHelper.GetAppSettings("DistributedUrl");
        protected GARMEREL.Web.UserControl.mobile_head Head1;
        /// <summary>
        /// Builds the type tree as table rows: one row per root type (parent id '0'), each followed
        /// by all its descendants in depth-first order.
        /// </summary>
        void GetTreeTable()
        {
            bool changOne = false;
            dtMenu = new ADOTKS_CoursewareType().GetAllTable();
            // Same cache key the courselist branch reads, so this refreshes the copy it uses.
            SystemCacheHelper.Insert("ADOTKS_CoursewareType().GetAllTable()", dtMenu);
            var dv = new DataView(dtMenu);
            dv.RowFilter = " CoursewareType_ParentId = '0'";
            int icount = 0;
            foreach (DataRowView dr in dv)
            {
                // Root rows are numbered from 0 (node-0, node-1), while child rows in
                // GetTableTreeNode are numbered from 1.
                string menuID = "node-" + icount.ToString();
                TableTree_CoursewareType.Append("<tr id='" + menuID + "'><td><span onclick=\"OnType('" + dr["CoursewareType_CtId"] + "');\">" + dr["CoursewareType_CtName"].ToString() + "</span></td></tr>");
                TableTree_CoursewareType.Append(GetTableTreeNode(dr["CoursewareType_CtId"].ToString(), dtMenu, menuID));
                icount++;
            }
        }
        /// <summary>
        /// 递归获取课程树
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        /// <returns></returns>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID)
        {
            StringBuilder TableTree_CoursewareType = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            int i = 1;
            foreach (DataRowView dr in dv)
            {
                // Child ids extend the parent's id, so the second child of node-0 is node-0-2 with
                // class child-of-node-0, and its first child becomes node-0-2-1.
                string menuID = parentTRID + "-" + i.ToString();
                TableTree_CoursewareType.Append("<tr id='" + menuID + "' class='child-of-" + parentTRID + "'><td><span onclick=\"OnType('" + dr["CoursewareType_CtId"] + "');\">" + dr["CoursewareType_CtName"].ToString() + "</span></td></tr>");
                // Recursing before moving to the next sibling places every subtree directly under
                // its parent row.
                TableTree_CoursewareType.Append(GetTableTreeNode(dr["CoursewareType_CtId"].ToString(), dtMenu, menuID));
                i++;
            }
            // A type without children yields an empty string, which ends the recursion.
            string dd = TableTree_CoursewareType.ToString();
            return dd;
        }
       /// <summary>
        /// 递归获取分类树条件
       /// </summary>
       /// <param name="parentID"></param>
       /// <param name="dtMenu"></param>
       /// <returns></returns>
        public string GetTableTreeNodeSQL(string parentID, DataTable dtMenu)
        {
            StringBuilder TableTree_CoursewareType = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            // Each child adds ,'id' and then its own descendants, depth first; the leading comma
            // expects the caller to have written the starting id already. For root A with children
            // B (which has child D) and C the result is ,'B','D','C'.
            dv.RowFilter = "CoursewareType_ParentId = '" + parentID + "'";
            foreach (DataRowView dr in dv)
            {
                // menuCode is computed but not used in the output.
                string menuCode = string.IsNullOrEmpty(dr["CoursewareType_SortCode"].ToString()) ? "0" : dr["CoursewareType_SortCode"].ToString();
                TableTree_CoursewareType.Append(",'" + dr["CoursewareType_CtId"].ToString()+ "'");
                TableTree_CoursewareType.Append(GetTableTreeNodeSQL(dr["CoursewareType_CtId"].ToString(),dtMenu));
            }
            // Empty for a type with no children.
            return TableTree_CoursewareType.ToString();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 检查用户是否登录
            // A request without a session user clears the session and goes to /Index.htm, with the
            // current script URL in the url parameter.
            if (RequestSession.GetSessionUser() == null)
            {
                Session.Abandon();
                Session.Clear();
                Response.Redirect("/Index.htm?url=" + RequestHelper.GetScriptUrl);
            }
            #endregion
            if (!string.IsNullOrEmpty(Request["lt"]))
            {
                learnType = Request["lt"];
            }
            // Read from the database on every request; the mycourse branch uses this copy.
            dtMenu = new ADOTKS_CoursewareType().GetAllTable();
            IList kemu = new ADOTKS_CoursewareType().GetAll();
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Every courseware type serialized to JSON for use by the page.
            kemuStr = js.Serialize(kemu);
            StringBuilder str = new StringBuilder();
            string uesrid = RequestSession.GetSessionUser().UserId.ToString();
            string open = RequestSession.GetSessionUser().Open.ToString();
            #region 获取我的课程

            // Lists the user's courses with progress from GetUserCSProcess, limited to the first
            // page of 100.
            if (Request["action"] == "mycourse")
            {
                string WHERETYPE = "";
                /// 分类查询
                if (Request.QueryString["typeid"] != null && Request.QueryString["typeid"].ToString() != "")
                {
                    string TYPEID = Request.QueryString["typeid"];
                    StringBuilder treestr = new StringBuilder();
                    var dv = new DataView(dtMenu);
                    // Only a root type (parent '0') matches here; single quotes are doubled so the
                    // id stays one RowFilter literal.
                    dv.RowFilter = " CoursewareType_ParentId = '0' and  CoursewareType_CtId='" + TYPEID.Replace("'", "''") + "'";
                    foreach (DataRowView dr in dv)
                    {
                        treestr.Append("'" + dr["CoursewareType_CtId"].ToString() + "'");
                        treestr.Append(GetTableTreeNodeSQL(dr["CoursewareType_CtId"].ToString(), dtMenu));
                    }
                    // For root A above this gives " and Courseware_CtId in ('A','B','D','C')". If
                    // typeid is not a root type, treestr stays empty and the in ('') clause
                    // matches no course instead of producing an empty list.
                    WHERETYPE = " and Courseware_CtId in  (" + (treestr.Length > 0 ? treestr.ToString() : "''") + ")";
                }
                int total = 0;
                DataTable collist = new ADOTKS_Courseware().GetUserCSProcess(uesrid, System.DateTime.Now, 1, 100, WHERETYPE, ref total);
                if (collist != null && collist.Rows.Count > 0)
                {
                    foreach (DataRow dr in collist.Rows)
                    {
                        // Schedule_Process goes to getprogress as it is; when it is null or DBNull
                        // the bar falls back to 0 out of Courseware_SumDate.
                        object process = dr["Schedule_Process"];
                        str.Append("<div class=\"aaaa\"><a class=\"cont_ke on clear\" href=\"/Training/Learn/LearnMoblie.aspx?key=" + dr["Courseware_CsID"]
                            + "\"><ul class=\"clear m5\"><div class=\"aaaa-left\" style=\"float: left; width: 140px;\"><img class=\"fl\" width='131' src='" + DistributedUrl + "/Resources/" + dr["Courseware_CsID"] + "/Video/fengmian.jpg'/></div>"
                            + "<div class=\"aaaa-right\" style=\"float: left; text-align: left;margin-left:10px;width:40%\"><li class=\"fwb2\"> " + dr["Courseware_CsName"]
                            + "</li><li><li class=\"glyphicon glyphicon-heart\"></li>" + dr["Courseware_CsTeachingCount"]
                            + "<li style=\"margin-left:20px;\" class=\"glyphicon glyphicon-user\"></li>" + dr["Courseware_CsInteractCount"]
                            + "</li><li  class=\"pxsc\"  style='display:none;'>" + LanguageHelper.GetKey("Learn_peixunsc","") + "：" + dr["Courseware_CsTeachingDate"]
                            + "</li><li  class=\"fwb1\"  style='display:none;'>" + LanguageHelper.GetKey("Courseware_Form_jj","") + "：" + dr["Courseware_CsDiscription"]
                            + "</li><li>" + getprogress(process == null || process == DBNull.Value ? "0," + dr["Courseware_SumDate"].ToString() : process.ToString())
                            + "</li></div></ul></a></div>");
                    }
                }
                else
                {
                    // Placeholder image when the user has no courses in the chosen type.
                    str.Append("<center><img style=\"width:320px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                }
                // Response.End stops the page here, so only the card HTML reaches the client.
                Response.Write(str);
                Response.End();
            }
            #endregion
            #region 获取分类课程
            else if (Request["action"] == "courselist")
            {
                // typeid may be missing here; then no type condition is added and all courseware
                // is listed.
                string typeId = Request.QueryString["typeid"];
                string csProcess = "";
                string sortField = "Courseware_CsUploadDate";
                string sortType = "desc";
                string keyword = "";
                int total = 0;
                int page = 1;
                int rows = 100;
                string wherestr = "";
                IList<PRINOVIO_Courseware> collist = null;
                #region 获取查询条件
                if (typeId != "" && typeId != null)
                {
                    StringBuilder treestr = new StringBuilder();
                    // Uses the cached type table when present and refills the cache from the
                    // database otherwise, so this copy can be older than the one loaded at the
                    // start of Page_Load.
                    if (SystemCacheHelper.GetCache("ADOTKS_CoursewareType().GetAllTable()") == null)
                    {
                        dtMenu = new ADOTKS_CoursewareType().GetAllTable();
                        SystemCacheHelper.Insert("ADOTKS_CoursewareType().GetAllTable()", dtMenu);
                    }
                    else
                    {
                        dtMenu = (DataTable)SystemCacheHelper.GetCache("ADOTKS_CoursewareType().GetAllTable()");
                    }
                    var dv = new DataView(dtMenu);
                    // Unlike mycourse, any type, not only a root, can start the filter, and its
                    // descendants are added through GetTableTreeNodeSQL.
                    dv.RowFilter = "  CoursewareType_CtId='" + typeId.Replace("'", "''") + "'";
                    foreach (DataRowView dr in dv)
                    {
                        treestr.Append("'" + dr["CoursewareType_CtId"].ToString() + "'");
                        treestr.Append(GetTableTreeNodeSQL(dr["CoursewareType_CtId"].ToString(), dtMenu));
                    }
                    wherestr = "  and Courseware_CtId in  (" + treestr.ToString() + ")";


                    IList<PRINOVIO_CoursewareType> typeList = new ADOTKS_CoursewareType().GetByKey(typeId);
                    // csProcess is set to an empty string above, so this replacement condition is
                    // not applied with the shown values.
                    if (csProcess != "" && csProcess != null)
                    {
                        wherestr = " and Courseware_CtId in (select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_CtId='" + csProcess + "')";
                    }
                }
                #endregion

                // Newest uploads first, first page of 100 courses.
                collist = (IList<PRINOVIO_Courseware>)new ADOTKS_Courseware().GetUserCSList(page, rows, wherestr, ref total, sortField, sortType);//获取课件
                if (collist != null && collist.Count > 0)
                {
                    #region 获取课程信息
                    int total2 = 0;
                    // The user's in-progress courses, also limited to 100, used only to mark cards
                    // as already chosen.
                    DataTable pro = new ADOTKS_Courseware().GetUserCSProcess(uesrid, System.DateTime.Now, 1,100, "", ref total2);
                    foreach (PRINOVIO_Courseware dr in collist)
                    {
                        #region 处理是否已选（在学课程）
                        string isPXlist = "";
                        // A course gets the already-chosen label when it appears among those rows.
                        if (pro.Select(" Courseware_CsID='" + dr.Courseware_CsID + "' ").Length > 0)
                        {
                            isPXlist = "<span>" + LanguageHelper.GetKey("Mall_Info_PeiXunYixuan", "") + "</span>";
                        }
                        #endregion
                        // Free courses (price 0) show only the description; others add a price
                        // line with its unit before the description.
                        if (dr.Courseware_Price == 0)
                        {
                            str.Append("<div class=\"aaaa\"><a class=\"cont_ke on clear\" href=\"/Training/Learn/LearnMoblie.aspx?key=" + dr.Courseware_CsID
                                + "\"><ul class=\"clear m5\" style=\" position:relative\"><div class=\"aaaa-left\" style=\"float: left; width: 140px;\"><img class=\"fl\" width='131' src='" + DistributedUrl + "/Resources/" + dr.Courseware_CsID + "/Video/fengmian.jpg'/></div>"
                                + "<div class=\"aaaa-right\" style=\"float: left; text-align: left;margin-left:10px;width:40%\">" + isPXlist
                                + "<li class=\"fwb2\">" + dr.Courseware_CsName
                                + "</li><li><li class=\"glyphicon glyphicon-heart\"></li>" + dr.Courseware_CsTeachingCount
                                + "</li><li style=\"margin-left:20px;\" class=\"glyphicon glyphicon-user\"></li>" + dr.Courseware_CsInteractCount
                                + "<li  class=\"pxsc\"  style='display:none;'>" + LanguageHelper.GetKey("Learn_peixunsc","") + "：" + dr.Courseware_CsTeachingDate
                                + "</li><li class=\"fwb1\">" + LanguageHelper.GetKey("Courseware_Form_jj","") + "：" + dr.Courseware_CsDiscription
                                + "</li></div></ul></a></div>");
                        }
                        else
                        {
                            str.Append("<div class=\"aaaa\"><a class=\"cont_ke on clear\" href=\"/Training/Learn/LearnMoblie.aspx?key=" + dr.Courseware_CsID
                                + "\"><ul class=\"clear m5\" style=\" position:relative\"><div class=\"aaaa-left\" style=\"float: left; width: 140px;\"><img class=\"fl\" width='131' src='" + DistributedUrl + "/Resources/" + dr.Courseware_CsID + "/Video/fengmian.jpg'/></div>"
                                + "<div class=\"aaaa-right\" style=\"float: left; text-align: left;margin-left:10px;width:40%\">" + isPXlist
                                + "<li class=\"fwb2\">" + dr.Courseware_CsName
                                + "</li><li><li class=\"glyphicon glyphicon-heart\"></li>" + dr.Courseware_CsTeachingCount
                                + "</li><li style=\"margin-left:20px;\" class=\"glyphicon glyphicon-user\"></li>" + dr.Courseware_CsInteractCount
                                + "<li  class=\"pxsc\"  style='display:none;'>" + LanguageHelper.GetKey("Learn_peixunsc","") + "：" + dr.Courseware_CsTeachingDate
                                + "</li><li id='Price'>" + LanguageHelper.GetKey("Mall_AppendShopInfo_Price","") + "：" + dr.Courseware_Price + " " + dr.Courseware_Unit
                                + "</li><li class=\"fwb1\">" + LanguageHelper.GetKey("Courseware_Form_jj","") + "：" + dr.Courseware_CsDiscription
                                + "</li></div></ul></a></div>");
                        }
                    }
                    #endregion
                }
                else
                {
                    // Placeholder image when no course matches the filter.
                    str.Append("<center><img style=\"width:320px;\"  src=\"/Template/default/Images/nodata.gif\"/></center>");
                }

                // Ends the response so the normal page markup is not appended to the card HTML.
                Response.Write(str);
                Response.End();
            }
            #endregion
        }
        /// <summary>
        /// 获取进度条
        /// </summary>
        /// <param name="numStr">数值字符串，有效数据为以                 逗号为分隔符的前两个数值</param>
        /// <returns></returns>
        public string getprogress(string numStr)
        {
            // Expects at least two comma-separated integers, shown as count/total; fewer parts or
            // non-numeric values make the index or Convert.ToInt32 throw.
            if (numStr != "")
            {
                string[] nums = numStr.Split(',');
                int num1 = Convert.ToInt32(nums[0]);
                int num2 = Convert.ToInt32(nums[1]);
                string color = "";//默认黄色
                StringBuilder sb = new StringBuilder();
                int rate = 0;
                // Integer division truncates: "3,8" gives 300/8 = 37, so the bar is 37% wide with
                // text 3/8. A total of zero or less skips the division and gives 0.
                if (num2 > 0)
                {
                    rate = num1 * 100 / num2;
                }
                else
                {
                    rate = 0;
                }
                // Caps the width, so "10,8" shows 10/8 with a 100% bar.
                if (num1 > num2)
                {
                    rate = 100;
                }
                sb.Append("<div class=\"process-bar\">");
                sb.Append("     <div class=\"pb-wrapper\">");
                sb.Append("          <div class=\"pb-container\">");
                sb.Append("               <div class=\"pb-text\">");
                sb.Append("               " + num1 + "/" + num2 + "</div>");

                // color is always empty at this point, so no inline background-color is written.
                if (color == "")
                {
                    color = "";//默认黄色
                }
                else
                {
                    color = "background-color:" + color + ";";
                }
                sb.Append("               <div class=\"pb-value\" style=\"width: " + rate + "%;" + color + "\">");
                sb.Append("               </div>");
                sb.Append("         </div>");
                sb.Append("     </div>");
                sb.Append("</div>");
                return sb.ToString();
            }
            else
            {
                // Empty input produces no bar.
                return "";
            }
        }
    }
}
