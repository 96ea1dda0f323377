/*
 * Builds an HTML score table for one exam plan, with one row per user who matches the province,
 * city, area, class and name filters, and writes it to the response. HtmlTitle first produces the
 * dynamic header cells for each exam paper and each linked live course, and returns the
 * live-course review data. ProcessRequest then gathers department rankings, each user's best
 * results and a final per-user value, and emits each user row's cells in the same order as the
 * headers assembled at the end. The header text waits in the Titile and titstr fields between
 * these steps, so HtmlTitle must run before the rows are built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Text;
using RM.Common.DotNetData;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetBean;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetUI;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training.DataStatistics
{
    /// <summary>
    /// ExportExcel 的摘要说明
    /// </summary>
    public class ExportExcel : IHttpHandler
    {

        /// <summary>
        /// Header HTML for the dynamic columns. HtmlTitle fills it, and it is appended after the
        /// plan-name header.
        /// </summary>
        public string Titile = "";
        /// <summary>
        /// The concatenated names of live courses that received a header. Non-empty means at least
        /// one live-course column exists, which decides whether a user with no review tables still
        /// gets a placeholder cell.
        /// </summary>
        public string titstr = "";
       
        #region 表头列

        /// <summary>
        /// Appends one header per exam paper in perlist and one per live course that has review
        /// rows, then returns the live-course DataSet the row loop reads. Every paper header
        /// carries the same localized label, so papers are told apart only by position. stusql
        /// collects one SELECT per live course, joining the course with its student reviews and its
        /// course type.
        /// </summary>
        private DataSet HtmlTitle(StringBuilder sbtitile, IList perlist, IList epl, StringBuilder stusql)
        {

            foreach (PRINOVIO_ExaminationPaper etPaper in perlist)
            {
                sbtitile.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("MyExamPlan-sjm", "") + "'>" + LanguageHelper.GetKey("MyExamPlan-sjm", "") + "</th>");
            }

            foreach (PRINOVIO_ExamPlanLive epLive in epl)
            {
                stusql.Append(" select  PRINOVIO_LiveTelecast.LiveTelecast_ID,LiveTelecast_Name,kemu,LiveTelecast_Teacher,Student_id,score,Review from PRINOVIO_LiveTelecast  left join PRINOVIO_StuReview on PRINOVIO_LiveTelecast.LiveTelecast_Id=PRINOVIO_StuReview.LiveTelecast_ID left join PRINOVIO_CoursewareType on LiveTelecast_InType=CoursewareType_CtId where PRINOVIO_LiveTelecast.deletemark=1 and PRINOVIO_LiveTelecast.LiveTelecast_Id='" + epLive.EPL_LiveID + "'");
            }

            DataSet dAlive = new ADOTKS_StuReview().GetAllBySql(stusql);
            // Headers are added only when the first result table has rows. From each table only
            // the first row is used, because each query is filtered to a single course and its
            // rows share that course's name.
            if (dAlive != null && dAlive.Tables[0].Rows.Count > 0)
            {
                foreach (DataTable dtalive in dAlive.Tables)
                {
                    foreach (DataRow dralive in dtalive.Rows)
                    {
                        titstr += dralive["LiveTelecast_Name"];
                        sbtitile.Append("<th data-graph-hidden='1' title='" + dralive["LiveTelecast_Name"] + "'>" + dralive["LiveTelecast_Name"] + "</th>");
                        break;
                    }
                }
            }
            // Titile is set here and read in ProcessRequest after all rows are built.
            Titile = sbtitile.ToString();
            return dAlive;
        }
        #endregion

        public void ProcessRequest(HttpContext context)
        {

            context.Response.ContentType = "text/plain";
            string result = "";
            StringBuilder sbtitile = new StringBuilder();
            ADOTKS_ExamPlan etp = new ADOTKS_ExamPlan();
            ADOTKS_ExaminationPaper etPaper = new ADOTKS_ExaminationPaper();
            ADOTKS_ExamPlanUsers pu = new ADOTKS_ExamPlanUsers();
            // exam is the exam plan ID that keys every lookup below.
            string paramKey = context.Request["exam"];
            string org = context.Request["ClassInfo"];//班级查询
            string Username = context.Request["name"];//查询人名
            string provname = context.Request["Province"];//全局查询特殊筛选
            string cinam = context.Request["City"];
            string ename = context.Request["Area"];
            // A missing plan ID answers 0, and Response.End stops the request by throwing
            // ThreadAbortException, so the code below does not run.
            if (string.IsNullOrEmpty(paramKey))
            {
                context.Response.Write(0);
                context.Response.End();
            }
            PRINOVIO_ExamPlan etplan = etp.GetByKey(paramKey);
            IList perlist = etPaper.GetExamPlan(paramKey);
            // epl lists the live courses linked to the plan; SqlValue doubles any quotes before
            // the ID goes into the filter string.
            IList epl = new ADOTKS_ExamPlanLive().GetAll(" and EPL_PlanID='" + SqlValue(paramKey) + "'");//考试计划ID是否有课程

            StringBuilder stusql = new StringBuilder();
            // This must run before the rows: it fills Titile and titstr and returns the review
            // data used for the live-course cells.
            DataSet dlive = HtmlTitle(sbtitile, perlist, epl, stusql);//数据处理

            #region 获取考试计划中组织机构
            IList userorgType = null;
            string orgIds = "";
            // With a class filter, orgIds becomes a quoted, comma-separated list of that
            // organization and all its descendants; e.g. A with child B and grandchild C gives
            // "'A','C','B'".
            if (!string.IsNullOrEmpty(org))
            {
                DataTable dtOrg = new RM_UserInfo_Dal().GetOrganizeList();
                if (DataTableHelper.IsExistRows(dtOrg))
                {
                    DataView dvOrg = new DataView(dtOrg);
                    dvOrg.RowFilter = "Organization_ID = '" + SqlValue(org) + "'";
                    if (dvOrg != null && dvOrg.Count > 0)
                    {
                        foreach (DataRowView drv in dvOrg)
                        {
                            // The selected ID is written without a leading comma, and
                            // GetTreeNodeOrg puts one before each descendant, so the pieces join
                            // into one IN list.
                            orgIds += "'" + drv["Organization_ID"].ToString() + "'";
                            string subOrgIds = GetTreeNodeOrg(drv["Organization_ID"].ToString(), dtOrg);
                            if (!string.IsNullOrEmpty(subOrgIds))
                            {
                                orgIds += subOrgIds;
                            }
                        }
                    }
                }
                // Only plan-user entries whose class type is the department value are kept, and
                // each entry drives one ranking query.
                userorgType = pu.GetAll(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_ClassId in (" + orgIds + ") and ExamPlanUsers_PlanId='" + etplan.ExamPlan_Id + "'");
            }
            else
            {
                userorgType = pu.GetAll(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_PlanId='" + etplan.ExamPlan_Id + "'");
            }
            #endregion

            #region 获取用户考试排名
            StringBuilder uorgstr = new StringBuilder();
            foreach (PRINOVIO_ExamPlanUsers userorgTypeitem in userorgType)
            {
                // Within each department, a user's result is the sum over the plan's papers of
                // their best accuracy on each paper. row_number over that sum, descending, gives
                // the user's rank in the department; e.g. best accuracies of 80 and 90 on two
                // papers give 170. Each query ends with a semicolon, so the batch yields one query
                // per department.
                uorgstr.Append("select distinct( b3.user_id),row_number() over(order by result desc) as row,b1.Organization_ID,b1.organization_name,b3.user_name,cc.result from dbo.Base_Organization b1 left join Base_StaffOrganize b2 on b1.Organization_ID=b2.Organization_ID " +
               "left join Base_UserInfo b3 on b2.User_ID=b3.user_id left join (select User_ID,result from Base_UserInfo  left join ( select sum(result_accuracy) as result ,Result_ResultToMember from " +
               "(select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid from PRINOVIO_Result group by result_examid,Result_ResultToMember ) b where result_examid in( select" +
               " eper.Examination_EpId from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0 where ExamPlan_Id='" + etplan.ExamPlan_Id + "') group by Result_ResultToMember )as r " +
               "on Result_ResultToMember=Base_UserInfo.user_id where Base_UserInfo.deletemark=1 and " +
               " User_ID in(select User_ID from Base_StaffOrganize where Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId='" + etplan.ExamPlan_Id + "') ) ) " +
               "cc on cc.user_id= b3.user_id where b1.Organization_ID ='" + userorgTypeitem.ExamPlanUsers_ClassId + "' and b3.user_name is not null and b3.deletemark=1 order by cc.result desc ;");
            }
            // userranking holds the per-department results, and the row loop searches every table
            // in it.
            DataSet userranking = new ADOTKS_Result().GetUserByOrgPm(uorgstr);
            #endregion

            #region 根据考试计划编号获取考试用户及所属班级
            StringBuilder html = new StringBuilder(); //呈现
            // userOrgList1 supplies the last column: the row field of the user's first matching
            // row.
            DataTable userOrgList1 = new ADOBase_UserInfo().GetUserExamOrg(etplan.ExamPlan_Id);
            #endregion

            string sqltwo = "";
            // A location filter is skipped only when its value is the dropdown's placeholder text.
            // A missing parameter is not the placeholder, so it adds a filter against an empty
            // string.
            if (provname != "选项省")
            {
                sqltwo += " and province='" + SqlValue(provname) + "'";
            }
            if (cinam != "选项市")
            {
                sqltwo += " and city='" + SqlValue(cinam) + "'";
            }
            if (ename != "选项区")
            {
                sqltwo += " and area='" + SqlValue(ename) + "'";
            }

            if (!string.IsNullOrEmpty(org))//班级查询
            {
                sqltwo += " and Base_StaffOrganize.organization_id='" + SqlValue(org.Trim()) + "'";
            }

            if (!string.IsNullOrEmpty(Username))//姓名查询
            {
                // The name filter is a substring match using LIKE '%…%'.
                sqltwo += " and base_userinfo.user_name like '%" + SqlValue(Username.Trim()) + "%'";
            }

            DataTable dtUserExam = new ADOBase_UserInfo().GetUserExamPlanAll(paramKey, sqltwo);
            // Each user row must emit exactly the cells the headers at the end describe, in this
            // order: checkbox, groups, code, name, email, phone, province, city, area, year, plan
            // name, one cell per paper, live courses, department, department rank, last value.
            foreach (DataRow dr in dtUserExam.Rows)
            {
                html.Append("<tr>");
                html.Append("<td><input type=\"checkbox\" name=\"checkbox\" value='" + dr["User_ID"] + "'></td>");

                // Group names are joined with commas in row order; a user with no groups gets an
                // empty cell.
                DataTable dtUserGroup = etPaper.GetUGN(dr["User_ID"].ToString());
                //班级//组名//
                if (dtUserGroup != null && dtUserGroup.Rows.Count > 0)
                {
                    string userGroupName = "";
                    foreach (DataRow dri in dtUserGroup.Rows)
                    {
                        if (userGroupName == "")
                        {
                            userGroupName += dri["UserGroup_Name"].ToString();
                        }
                        else
                        {
                            userGroupName += "," + dri["UserGroup_Name"].ToString();
                        }

                    }

                    html.Append("<td>" + userGroupName + "</td>");
                }
                else
                {
                    html.Append("<td></td>");
                }
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["User_Code"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["User_Name"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["Email"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["Phone"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["province"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["city"].ToString()) + "</td>");
                html.Append("<td>" + HttpUtility.HtmlEncode(dr["area"].ToString()) + "</td>");
                html.Append("<td>" + etplan.ExamPlan_PlanDate.Year + "</td>");
                html.Append("<td>" + etplan.ExamPlan_Name + "</td>");
                // dtExam holds the user's best results in this plan. Its row count also decides
                // later whether ranks are shown or replaced by '-'.
                DataTable dtExam = new ADOTKS_Result().GetUserMaxResult(dr["User_ID"] + "", etplan.ExamPlan_Id);
                if (dtExam.Rows.Count > 0)
                {

                    // Cells follow perlist order so they line up with the paper headers. A paper
                    // with no matching result_examid gets the localized not-taken text. Each
                    // matching row adds its own cell with the exam name and total score, and
                    // carries the accuracy percentage in the data attribute.
                    foreach (PRINOVIO_ExaminationPaper pItem in perlist)
                    {
                        bool istrue = true;
                        foreach (DataRow item in dtExam.Rows)
                        {
                            if (pItem.Examination_EpId.Trim().Equals(item["result_examid"].ToString().Trim()))
                            {
                                istrue = false;
                                html.Append("<td><lable class='examname' onMouseOver='mouover(this)' onMouseOut='mouout(this)' data='" + LanguageHelper.GetKey("ChapterList_dqzql", "") + "：" + item["result_accuracy"] + "%'>" + item["examname"] + "--" + item["result_sumscore"] + "</lable></td>"); 
                             }
                            
                          }

                          if (istrue)
                          {
                              html.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks", "") + "</td>");//展现值
                          }
                    }
                }
                else
                {
                    // A user with no results at all gets the not-taken text for every paper.
                    foreach (PRINOVIO_ExaminationPaper pItem in perlist)
                    {
                           html.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks", "")+ "</td>");//展现值
                    }
                }
               //输出课程信息
                if (dlive != null)
                {
                    // stut starts as the sentinel "0", meaning no review table has been processed
                    // yet; the first table replaces it with an empty string before adding cells.
                    string stut = "0";
                    foreach (DataTable dd in dlive.Tables)
                    {
                        DataTable d = dd as DataTable;
                        string cell = "";
                        // A review row belongs to this user when Student_id, with its
                        // "LiveTelecast_ID-" prefix removed, equals the user ID; e.g. "L1-U7" for
                        // course L1 matches user U7. Rows with a blank Student_id are skipped, and
                        // the last matching row wins.
                        foreach (DataRow dr1 in d.Rows)
                        {
                            if (dr1["Student_id"]==null||dr1["Student_id"].ToString()=="")
                            {
                            }
                            else if (dr1["Student_id"].ToString().Replace(dr1["LiveTelecast_ID"].ToString()+"-", "")!=dr["User_ID"].ToString()) {
                            }
                            else
                            {
                                cell = "<td><lable class='examname' onMouseOver='mouover(this)' onMouseOut='mouout(this)' data='" + dr1["Review"] + "'>" + dr1["LiveTelecast_Name"] + "--" + dr1["score"] + "</td>";

                            }
                        }
                        // Each table contributes the matched cell if there is one. Otherwise it
                        // adds the not-taken text when the table has rows, and nothing when the
                        // table is empty, since an empty table also got no header.
                        stut = (stut == "0" ? "" : stut) + (cell != "" ? cell : (d.Rows.Count == 0 ? "" : "<td>" + LanguageHelper.GetKey("DataList_wcyks", "") + "</td>"));
                    }
                    // stut stays "0" only when dlive has no tables; then a single placeholder is
                    // added if any live-course header exists.
                    if (stut != "0" )
                    { html.Append(stut); }
                    else
                    {
                        if (!string.IsNullOrEmpty(titstr))
                        {
                            html.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks", "")+ "</td>"); 
                                
                        }
                      
                    }
                }
                
                // iss records that a ranking row was found for this user in the same organization
                // as the user row.
                string iss = "";
                if (userranking != null)
                {

                    foreach (DataTable item in userranking.Tables)
                    {
                        DataTable d = item as DataTable;
                        // Rows must match on both User_ID and Organization_ID. The rank cell shows
                        // row only when the user has results, and '-' otherwise.
                        if (d.Select("User_ID='" + dr["User_ID"] + "' and Organization_ID='" + dr["Organization_ID"] + "' ").Length > 0)
                        {
                            iss = "1";
                            foreach (DataRow rd in d.Select("User_ID='" + dr["User_ID"] + "' and Organization_ID='" + dr["Organization_ID"] + "' "))
                            {
                                DataRow datars = rd as DataRow;
                                if (dtExam.Rows.Count > 0)
                                {
                                    html.Append("<td>" + datars["organization_name"].ToString() + "</td><td>" + datars["row"].ToString() + "</td>");
                                }
                                else
                                {
                                    html.Append("<td>" + datars["organization_name"].ToString() + "</td><td>-</td>");
                                }
                            }
                        }
                    }

                }
                // With no ranking match, both the department cell and the rank cell get '-'.
                if (iss == "")
                {
                    html.Append("<td>-</td><td>-</td>");
                }

                // Users absent from userOrgList1 show 0; users present show the first match's row
                // when they have results, and '-' otherwise.
                if (userOrgList1.Select("User_ID='" + dr["User_ID"] + "'").Count() < 1)
                {
                    html.Append("<td>0</td>");
                }
                else
                {
                    if (dtExam.Rows.Count > 0)
                    {
                        html.Append("<td>" + userOrgList1.Select("User_ID='" + dr["User_ID"] + "'")[0]["row"] + "</td>");
                    }
                    else
                    {
                        html.Append("<td>-</td>");
                    }

                }
                html.Append("</tr>");
            }
            var desc = html.ToString();
            StringBuilder sbhtml = new StringBuilder();
            // The header order here must match the cell order in the row loop; the second header
            // is hidden and sits over the group-name cells.
            sbhtml.Append("<table class='grid' id='table1' cellspacing='0' cellpadding='0' border='0' data-graph-type='column' data-graph-container='#container'>");
            sbhtml.Append("<thead><th></th><th style='display:none;'>事业部</th><th data-graph-hidden='1' title='" + LanguageHelper.GetKey("User_Code", "") + "'>" + LanguageHelper.GetKey("User_Code", "") + "</th><th data-graph-hidden='1' title='" + LanguageHelper.GetKey("User_Name", "") + "'> " + LanguageHelper.GetKey("User_Name", "") + "</th>");
            sbhtml.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("mail_emailname", "") + "'>" + LanguageHelper.GetKey("mail_emailname", "") + "</th>");
            sbhtml.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("Phone", "") + "'>" + LanguageHelper.GetKey("Phone", "") + "</th>");
            sbhtml.Append("<th>" + LanguageHelper.GetKey("user_prov", "") + "</th>");
            sbhtml.Append("<th>" + LanguageHelper.GetKey("user_city", "") + "</th>");
            sbhtml.Append("<th>" + LanguageHelper.GetKey("user_area", "") + "</th>");
            sbhtml.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("DataList_YNian", "") + "'> " + LanguageHelper.GetKey("DataList_YNian", "") + "</th>");
            sbhtml.Append(" <th data-graph-hidden='1' title='" + LanguageHelper.GetKey("DataList_QiZhi", "") + "'>" + LanguageHelper.GetKey("DataList_ExamPlan", "") + "</th>");
            // These are the dynamic paper and live-course headers built by HtmlTitle.
            sbhtml.Append(Titile);//动态生成列
            sbhtml.Append("<th>" + LanguageHelper.GetKey("Role_Form_ssbm", "") + "</th>");
            sbhtml.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("DataList_org", "") + "'>" + LanguageHelper.GetKey("DataList_org", "") + "</th>");
            sbhtml.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("DataList_All", "") + "'>" + LanguageHelper.GetKey("DataList_All", "") + "</th></thead>");
            sbhtml.Append("<tbody>" + html.ToString() + "</tbody></table>");
            context.Response.Write(sbhtml.ToString());
            context.Response.End();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 根据父节点编号获取子节点编号
    

    /// <summary>
    /// 根据父节点编号获取子节点编号
    /// </summary>
    /// <param name="parentID">父节点编号</param>
    /// <param name="dtNode">数据源</param>
    /// <returns>父节点编号+子节点编号</returns>
    private string GetTreeNodeOrg(string parentID, DataTable dtNode)
    {
        StringBuilder strNode = new StringBuilder();
        DataView dv = new DataView(dtNode);
        dv.RowFilter = "ParentId = '" + parentID + "'";
        if (dv.Count > 0)
        {
            foreach (DataRowView dr in dv)
            {
                string subStrNode = GetTreeNodeOrg(dr["Organization_ID"].ToString(), dtNode);
                if (!String.IsNullOrEmpty(subStrNode))
                {
                    strNode.Append(subStrNode);
                }
                strNode.Append(",'" + dr["Organization_ID"].ToString() + "'");
            }
        }
        return strNode.ToString();
    }
    #endregion 


        /// <summary>
        /// A new handler per request also gives each request fresh Titile and titstr fields.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
