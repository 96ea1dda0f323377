/*
 * Assigns courseware to custom groups for the signed-in user. On a first load it fills
 * TableTree_CoursewareType with tree rows of the groups the user may see. Administrators (RoleType
 * 1) get every group from the roots down; other users get groups whose CustomGroup_Organize text
 * contains one of their user-group, role or organization ids, each with its subtree. With
 * action=getcourseware the page returns one 12-row page of courseware as checkbox rows, ticked
 * when already assigned to the group for this user. With action=savecustom it replaces the user's
 * assignments for the group with the posted csid list and writes 1, 2 or -1. Both actions end the
 * response.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetBean;
using CalroTra.Dal;
using System.Text;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetUI;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;

namespace GARMEREL.Web.Training.CustomGroup
{
    public partial class CustomDist : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A session user is required; userid scopes both the lookup and the saved rows.
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            if (!IsPostBack)
            {
                // This runs before the action checks, so an action request that is not a postback
                // also builds the tree before its response ends.
                GetTreeTable();
            }
            if (Request["action"] != null)
            {
                if (Request["action"] == "getcourseware")
                {
                    // page defaults to 1 when absent and is raised to 1 below if smaller.
                    int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                    string Key = Request["cgid"];
                    DataTable dtCS = null;
                    if (!string.IsNullOrEmpty(Key))
                    {
                        // Courseware already assigned to this group for this user; it stays null
                        // when no cgid is given, so no box is ticked.
                        dtCS = adoCD.GetAll(" and CGID='" + Key.Replace("'", "''") + "' and userid='" + userid + "' ");
                    }
                    //获得课程信息
                    if (page < 1)
                    {
                        page = 1;
                    }
                    int Count = 0;
                    string strCondition = "";
                    StringBuilder strdt = new StringBuilder();
                    if (Request["ctid"] != null && Request["ctid"].ToString() != "")
                    {
                        // Optional filter on one courseware type, with apostrophes doubled.
                        strCondition = strCondition + " and courseware_ctid = '" + Request["ctid"].Replace("'", "''") + "'";
                    }
                    // Fetches page page of 12 rows in descending order, and Count receives the
                    // total matching rows.
                    IList list = new ADOTKS_Courseware().GetAllNewId(strCondition, page, 12, ref Count, "", "desc");
                    if (list != null)
                    {
                        foreach (PRINOVIO_Courseware model in list)
                        {
                            if (dtCS != null && dtCS.Rows.Count > 0)
                            {
                                // A row is ticked when its CSID appears among the assigned rows.
                                if (dtCS.Select("CSID='" + model.Courseware_CsID + "'").Length > 0)
                                {
                                    strdt.Append("<tr><td ><input type=\"checkbox\" value=\"" + model.Courseware_CsID + "\" name=\"courseName\" checked=\"checked\" /></td><td>" + Server.HtmlEncode(model.Courseware_CsName) + "</td><td>" + Server.HtmlEncode(model.CoursewareType_CtName) + "</td></tr>");
                                }
                                else
                                {
                                    strdt.Append("<tr><td ><input type=\"checkbox\" value=\"" + model.Courseware_CsID + "\" name=\"courseName\"  /></td><td>" + Server.HtmlEncode(model.Courseware_CsName) + "</td><td>" + Server.HtmlEncode(model.CoursewareType_CtName) + "</td></tr>");
                                }
                            }
                            else
                            {
                                strdt.Append("<tr><td ><input type=\"checkbox\" value=\"" + model.Courseware_CsID + "\" name=\"courseName\"  /></td><td>" + Server.HtmlEncode(model.Courseware_CsName) + "</td><td>" + Server.HtmlEncode(model.CoursewareType_CtName) + "</td></tr>");
                            }
                        }
                        // Total pages round up, e.g. Count 25 gives 3 pages and Count 24 gives 2.
                        int totelPage = 1;
                        if (Count % 12 != 0)
                        {
                            totelPage = Count / 12 + 1;
                        }
                        else
                        {
                            totelPage = Count / 12;
                        }
                        // Previous is disabled on page 1 and Next on the last page; each button
                        // calls CowTabPage with the neighbouring page number.
                        strdt.Append("<tr ><td style=\"border:0px;\"></td><td style=\"border:0px;\"><div class=\"Page\"><input type=\"button\" class=\"button\" value=\"<- " + LanguageHelper.GetKey("Page_UpPage") + " \" " + (page == 1 ? "disabled=true" : "") + " onclick=\"CowTabPage('" + (page - 1) + "')\"/> <input type=\"button\" class=\"button\" " + (page == totelPage ? "disabled=true" : "") + " value=\" " + LanguageHelper.GetKey("Page_DownPage") + " ->\" onclick=\"CowTabPage('" + (page + 1) + "')\"/></div></td>");
                        Response.Write(strdt.ToString());
                    }
                    else
                    {
                        Response.Write("<center>" + LanguageHelper.GetKey("Nodata") + "</center>");
                    }
                    // Ending here sends only the fragment, without the page markup.
                    Response.End();
                }
                else if (Request["action"] == "savecustom")
                {
                    try
                    {
                        bool strbool = false;
                        string Key = Request["cgid"];
                        string csid = Request["csid"];
                        // A missing csid makes Split throw, which the catch turns into -1.
                        string[] courseNo = csid.Split(',');
                        // One slot for the delete plus one per piece. Empty pieces are skipped, so
                        // e.g. "a,,b" sizes 4 slots and fills 3.
                        StringBuilder[] sqlList = new StringBuilder[courseNo.Length + 1];
                        object[] obj = new object[courseNo.Length + 1];
                        // The delete comes first, so the posted list replaces the group's rows for
                        // this user instead of adding to them.
                        sqlList[0] = new StringBuilder("DELETE PRINOVIO_CustomDetail WHERE CGID=@CGID and userid=@userid");
                        SqlParam[] parm = { new SqlParam("@userid", userid), new SqlParam("@CGID", Key) };
                        obj[0] = parm;
                        int num = 1;
                        if (courseNo.Length > 0)
                        {
                            string[] temp = courseNo;
                            foreach (string course in temp)
                            {
                                if (!string.IsNullOrEmpty(course))
                                {
                                    StringBuilder strSQL = new StringBuilder("INSERT INTO PRINOVIO_CustomDetail (userid,CGID,CSID) VALUES (@userid,@CGID,@CSID)");
                                    SqlParam[] parm1 = { new SqlParam("@userid", userid), new SqlParam("@CGID", Key), new SqlParam("@CSID", course) };
                                    sqlList[num] = strSQL;
                                    obj[num] = parm1;
                                    num++;
                                }
                            }
                        }
                        // A batch result of zero or more counts as success and writes 1; otherwise
                        // 2 is written.
                        strbool = DataFactory.SqlDataBase().BatchExecuteBySql(sqlList, obj) >= 0 ? true : false;
                        if (strbool)
                        {

                            Response.Write("1");
                        }
                        else
                        {
                            Response.Write("2");
                        }
                    }
                    catch
                    {
                        Response.Write("-1");
                    }
                    Response.End();
                }
            }
        }
        private ADOTKS_CustomGroup adoPrinovioType = new ADOTKS_CustomGroup();
        private ADOTKS_CustomDetail adoCD = new ADOTKS_CustomDetail();
        #region 表格
        /// <summary>
        /// Tree rows built on first load for output on the page.
        /// </summary>
        public StringBuilder TableTree_CoursewareType = new StringBuilder();
        private void GetTreeTable()
        {
            string userid = RequestSession.GetSessionUser().UserId.ToString();
            DataTable dt = adoPrinovioType.GetAllTable();
            if (RequestSession.GetSessionUser().RoleType.ToString() != ("1"))//当前登陆角色为 非管理员
            {
                StringBuilder strsql = new StringBuilder();
                // Collects every user-group, role and organization id linked to the user into one
                // column.
                strsql.Append("select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID\r\nunion\r\nselect Roles_ID from Base_UserRole where user_id =@UserID\r\nunion\r\nselect Organization_ID from Base_StaffOrganize where user_id =@UserID");
                SqlParam[] param = { new SqlParam("@UserID", userid) };
                DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(strsql, param);
                DataTable dtUser = new DataTable();
                if (ds != null && ds.Tables.Count > 0)
                {
                    int o = 0;
                    dtUser = ds.Tables[0];
                    foreach (DataRow dr in dtUser.Rows)
                    {
                        DataView dvType = new DataView(dt);
                        // A group is listed when its CustomGroup_Organize text contains the id
                        // anywhere.
                        dvType.RowFilter = " CustomGroup_Organize like '%" + dr[0].ToString() + "%'";
                        if (dvType.Count > 0)
                        {
                            foreach (var item in dvType)
                            {
                                DataRowView dr1 = (DataRowView)item;
                                // Top rows are numbered node-0, node-1 and so on; GetTableTreeNode
                                // extends these ids for each level.
                                string parentTRID = "node-" + o.ToString();
                                TableTree_CoursewareType.Append("<tr id='" + parentTRID + "'>");
                                TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + System.Web.HttpUtility.HtmlEncode(dr1["CGName"].ToString()) + "</span></td>");
                                // The group id sits in a hidden cell so client code can read it
                                // from the row.
                                TableTree_CoursewareType.Append("<td style='display:none'>" + dr1["CGID"].ToString() + "</td>");
                                TableTree_CoursewareType.Append("</tr>");
                                TableTree_CoursewareType.Append(GetTableTreeNode(dr1["CGID"].ToString(), dt, parentTRID, ""));
                                o++;
                            }

                        }
                    }
                }
            }
            else
            {
                DataView dvType1 = new DataView(dt);
                // Administrators start from the root groups, whose CGFID is '0'.
                dvType1.RowFilter = " CGFID = '0'";
                int o = 0;
                foreach (var item in dvType1)
                {
                    DataRowView dr1 = (DataRowView)item;
                    string parentTRID = "node-" + o.ToString();
                    TableTree_CoursewareType.Append("<tr id='" + parentTRID + "'>");
                    TableTree_CoursewareType.Append("<td style='padding-left:20px;'><span class=\"folder\">" + System.Web.HttpUtility.HtmlEncode(dr1["CGName"].ToString()) + "</span></td>");
                    TableTree_CoursewareType.Append("<td style='display:none'>" + dr1["CGID"].ToString() + "</td>");
                    TableTree_CoursewareType.Append("</tr>");
                    TableTree_CoursewareType.Append(GetTableTreeNode(dr1["CGID"].ToString(), dt, parentTRID, ""));
                    o++;
                }
            }
        }
        /// <summary>
        /// Recursively emits the children of parentID as rows marked with class
        /// child-of-parentTRID. Each child gets the id parentTRID-n, counting from 1, e.g. node-0-1
        /// and then its own child node-0-1-1. Recursion stops at groups with no children.
        /// </summary>
        public string GetTableTreeNode(string parentID, DataTable dtMenu, string parentTRID, string sort)
        {
            StringBuilder strBulid = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = "CGFID = '" + parentID + "'";
            int o = 1;
            foreach (var item in dv)
            {
                DataRowView dr = (DataRowView)item;
                string ptID = parentTRID + "-" + o.ToString();
                strBulid.Append("<tr id='" + ptID + "' class='child-of-" + parentTRID + "'>");
                strBulid.Append("<td style='padding-left:20px;'><span class=\"folder\">" + System.Web.HttpUtility.HtmlEncode(dr["CGName"].ToString()) + "</span></td>");
                strBulid.Append("<td style='display:none'>" + dr["CGID"].ToString() + "</td>");
                strBulid.Append("</tr>");
                strBulid.Append(GetTableTreeNode(dr["CGID"].ToString(), dtMenu, ptID, ""));
                o++;
            }
            return strBulid.ToString();
        }
        #endregion
    }
}
