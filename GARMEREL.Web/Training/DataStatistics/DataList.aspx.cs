/*
 * Builds an exam-plan statistics grid. Each user row shows their best score on each paper of the
 * plan, their review score for each live session tied to the plan, their rank inside their
 * department and a rank from the plan's department marker table. The plan id comes from the "key"
 * request value or, failing that, the ExamPlanKey dropdown. ClassInfo lists the plan's departments
 * as an indented tree, and the region and name inputs become SQL filter fragments. DataBindGrid
 * uses HtmlTitle for the header cells (Titile) and writes the body rows into TableHtml, with
 * PageControl1 driving paging. Export either renders every matching row and sets script to post
 * the table HTML out, or shows a tip when there are too many rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using RM.Common.DotNetUI;
using CalroTra.Dal;
using System.Data;
using System.Text;
using RM.Common.DotNetCode;
using CalroTra.Models;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using RM.Common.DotNetData;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class DataList : PageBase
    {

        /// <summary>
        /// Header cells written by HtmlTitle: one per paper, then one per live session that has
        /// rows.
        /// </summary>
        public string Titile = string.Empty;
        /// <summary>
        /// Body rows produced by DataBindGrid; left untouched when no plan is selected.
        /// </summary>
        public string TableHtml = "";
        /// <summary>
        /// Client script set only by daochu_Click; empty on every other request.
        /// </summary>
        public string script = "";

        /// <summary>
        /// 考试计划DAO
        /// </summary>
        ADOTKS_ExamPlan epado = new ADOTKS_ExamPlan();
        /// <summary>
        /// Holds extra WHERE fragments, each starting with " and ". Handlers reset it before
        /// rebuilding it, except Unnamed1_Click, which appends to it.
        /// </summary>
        string sqlstr = "";//搜索条件
        /// <summary>
        /// Receives the names of the live sessions that get a header cell in HtmlTitle.
        /// </summary>
        string titstr = "";//题目条件
        ADOTKS_ExaminationPaper perdao = new ADOTKS_ExaminationPaper();//试卷
        ADOTKS_ExamPlanUsers epu = new ADOTKS_ExamPlanUsers();
        /// <summary>
        /// The request value wins over the dropdown selection.
        /// </summary>
        string key = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            key = Request["key"];
            if (string.IsNullOrEmpty(key))
            {
                key = ExamPlanKey.SelectedValue;
            }
            // Event delegates are not kept across postbacks, so the paging handler must be
            // attached on every load.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }

        /// <summary>
        /// 分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            // Repopulates the plan dropdown, adds the department placeholder and sets the button
            // texts from language resources. It then clears sqlstr and reruns the search through
            // Unnamed1_Click, so the current region inputs still apply to the new page.
            BindSelect();
            ClassInfo.Items.Add(new ListItem(LanguageHelper.GetKey("datalist_xzbm"), ""));
            this.Unnamed1.Text = LanguageHelper.GetKey("GetButton");
            this.daochu.Text = LanguageHelper.GetKey("DaoChu");
            sqlstr = "";
            Unnamed1_Click(sender, e);
        }
        /// <summary>
        /// 部门
        /// </summary>
        /// <param name="_key"></param>
        public void Bingorg(string _key)
        {
            // Fills ClassInfo with the plan's departments. If any rows have ParentId '0', only
            // those roots and their indented descendants are added; otherwise every row is added
            // flat.
            PRINOVIO_ExamPlan epmodel = epado.GetByKey(_key);
            DataTable uglist = epu.GetAlldata(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_PlanId='" + epmodel.ExamPlan_Id + "'");//根据id
            if (uglist != null && uglist.Rows.Count > 0)
            {
                DataView dv = new DataView(uglist);
                // Root departments, whose subtrees GetTableTreeNode then adds beneath each root.
                dv.RowFilter = " ParentId = '0'";
                if (dv != null && dv.Count > 0)
                {
                    foreach (DataRowView row in dv)
                    {
                        var id = (row["ExamPlanUsers_ClassId"]).ToString();
                        ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem((row["ExamPlanUsers_ClassName"]).ToString(), id));
                        GetTableTreeNode(id, uglist, "");
                    }
                }
                else
                {
                    foreach (DataRow row in uglist.Rows)
                    {
                        ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem(row["ExamPlanUsers_ClassName"] + "", row["ExamPlanUsers_ClassId"] + ""));
                    }
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// 绑定考试计划
        /// </summary>
        private void BindSelect()
        {
            // Role "2" sees only plans it owns, and role "4" sees plans owned by anyone who shares
            // an organization with the current user. Other roles, or no session user, get no
            // restriction.
            string sql = "";
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sql += " AND ExamPlan_UserId IN ('" + RequestSession.GetSessionUser().UserId + "')";
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")
                {
                    sql += "  AND ExamPlan_UserId IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' )) ";
                }
            }
            IList list = epado.GetAll(sql);
            // The placeholder has an empty value; selecting it leaves key empty, so DataBindGrid
            // renders nothing.
            ExamPlanKey.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("datalist_xzksjh"), ""));
            if (list != null && list.Count > 0)
            {
                foreach (PRINOVIO_ExamPlan plan in list)
                {
                    ExamPlanKey.Items.Add(new ListItem(plan.ExamPlan_Name, plan.ExamPlan_Id));
                }
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(string value)
        {
            // Doubles single quotes so a value stays inside a quoted SQL literal: O'Brien becomes
            // O''Brien. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 数据列表
        /// </summary>
        public void DataBindGrid(DataTable uilist)
        {
            // With uilist null, one page of users is fetched through PageControl1's index and
            // size; a supplied table (the export path) is rendered as given. Each row gets a
            // checkbox, group names, encoded contact fields, year and plan name, one cell per
            // paper, one per non-empty live table, the department name and rank, and the marker
            // rank.
            string str = "";
            StringBuilder sb = new StringBuilder();
            string key = Request["key"];
            if (string.IsNullOrEmpty(key))
            {
                key = ExamPlanKey.SelectedValue;
            }
            if (!string.IsNullOrEmpty(Uname.Value.Trim()))
            {
                // A contains match on the trimmed name, written as an N'' Unicode literal.
                str += " and User_Name like N'%" + SqlEscape(Uname.Value.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(sqlstr))
            {
                str += sqlstr;
            }
            // With no plan selected, TableHtml and RecordCount keep their earlier values.
            if (string.IsNullOrEmpty(key))
            { }
            else
            {
                PRINOVIO_ExamPlan emodel = epado.GetByKey(key);
                IList perlist = perdao.GetExamPlan(key);
                IList epllist = new ADOTKS_ExamPlanLive().GetAll(" and EPL_PlanID='" + SqlEscape(key) + "'");
                //生成HTML的头

                StringBuilder sbtitle = new StringBuilder();
                // Writes the header cells and returns the live-review DataSet that the per-user
                // live cells below read.
                DataSet liveds = HtmlTitle(sb, perlist, epllist, sbtitle);
                string org = ClassInfo.SelectedValue;
                IList exampaultuslist = null;
                string orgs = "";
                // A selected department is widened to itself plus every descendant, as a quoted
                // comma list. For A with child B and grandchild C, this gives 'A','C','B'.
                if (!string.IsNullOrEmpty(org))
                {
                    DataTable orglist = new RM_UserInfo_Dal().GetOrganizeList();
                    if (DataTableHelper.IsExistRows(orglist))
                    {
                        DataView orgdv = new DataView(orglist);
                        orgdv.RowFilter = "Organization_ID = '" + SqlEscape(org) + "'";

                        if (orgdv != null && orgdv.Count > 0)
                        {
                            foreach (DataRowView drv in orgdv)
                            {
                                orgs += "'" + drv["Organization_ID"].ToString() + "'";
                                var resultstr = GetTreeNodeOrg(drv["Organization_ID"].ToString(), orglist);
                                if (!string.IsNullOrEmpty(resultstr))
                                {
                                    orgs += resultstr;
                                }
                            }
                        }
                    }
                    // Only the plan's department entries inside that list are kept.
                    exampaultuslist = epu.GetAll(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_ClassId in (" + orgs + ") and ExamPlanUsers_PlanId='" + emodel.ExamPlan_Id + "'");
                }
                else
                {
                    exampaultuslist = epu.GetAll(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_PlanId='" + emodel.ExamPlan_Id + "'");
                }

                // Adds one semicolon-terminated statement per department to a single batch. Each
                // ranks that department's active users by row_number over their total, which sums
                // each paper's best accuracy: 80 and 90 give 170. Papers are those whose id occurs
                // inside the plan's ExamPlan_ExamId text.
                StringBuilder orgsql = new StringBuilder();
                foreach (PRINOVIO_ExamPlanUsers org1 in exampaultuslist)
                {
                    orgsql.Append(@"select distinct( b3.user_id),row_number() over(order by result desc) as row,b1.Organization_ID,b1.organization_name,b3.user_name,cc.result from dbo.Base_Organization b1
left join Base_StaffOrganize b2 on b1.Organization_ID=b2.Organization_ID 
left join Base_UserInfo b3 on b2.User_ID=b3.user_id
left join (select User_ID,result from Base_UserInfo 
left join (
select sum(result_accuracy) as result ,Result_ResultToMember from (select  max(Result_accuracy) Result_accuracy ,Result_ResultToMember,result_examid from PRINOVIO_Result group by result_examid,Result_ResultToMember ) b
 where result_examid in(
select eper.Examination_EpId from PRINOVIO_ExamPlan as eplan  left join PRINOVIO_ExaminationPaper as eper 
 on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0 where ExamPlan_Id='" + emodel.ExamPlan_Id + @"')
group by Result_ResultToMember
)as r on Result_ResultToMember=Base_UserInfo.user_id where Base_UserInfo.deletemark=1 and  User_ID in(select User_ID from Base_StaffOrganize where  Organization_ID in(select ExamPlanUsers_ClassId from PRINOVIO_ExamPlanUsers where ExamPlanUsers_PlanId='" + emodel.ExamPlan_Id + @"') )
) cc on cc.user_id= b3.user_id
where b1.Organization_ID ='" + org1.ExamPlanUsers_ClassId + @"' and b3.user_name is not null  and b3.deletemark=1 order by cc.result desc ;");
                }
                DataSet orgds = new ADOTKS_Result().GetUserByOrgPm(orgsql);//分组排名


                // Filled by ref from the paged query and then used as RecordCount; on the export
                // path it stays 0.
                int toalPage = 0;
                string order = "desc";
                StringBuilder contentHtml = new StringBuilder();
                if (uilist == null)
                {
                    uilist = new ADOBase_UserInfo().GetUserExamPlan(orgs, key, str, order, PageControl1.PageIndex, PageControl1.PageSize, ref toalPage);
                }
                // One row per user in the plan's departments; its row column feeds the final cell.
                DataTable biaoji = new ADOBase_UserInfo().GetUserExamOrg(emodel.ExamPlan_Id);//考试部门中用户的标记
                foreach (DataRow dr in uilist.Rows)
                {
                    contentHtml.Append("<tr>");//tr+arc
                    contentHtml.Append("<td><input type=\"checkbox\" name=\"checkbox\" value='" + dr["User_ID"] + "'></td>");
                    //用户组
                    DataTable usergrouplist = perdao.GetUGN(dr["User_ID"].ToString());
                    // The user's group names joined with commas, or an empty cell.
                    if (usergrouplist != null && usergrouplist.Rows.Count > 0)
                    {
                        string ugnstr = "";
                        foreach (DataRow ugndr in usergrouplist.Rows)
                        {
                            if (ugnstr == "")
                            {
                                ugnstr += ugndr["UserGroup_Name"].ToString();
                            }
                            else
                            {
                                ugnstr += "," + ugndr["UserGroup_Name"].ToString();
                            }
                        }
                        contentHtml.Append("<td>" + ugnstr + "</td>");
                    }
                    else
                    {
                        contentHtml.Append("<td></td>");
                    }
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["User_Code"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["User_Name"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Email"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Phone"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["province"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["city"].ToString()) + "</td>");
                    contentHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["area"].ToString()) + "</td>");

                    contentHtml.Append("<td>" + emodel.ExamPlan_PlanDate.Year + "</td>");//年度
                    contentHtml.Append("<td>" + emodel.ExamPlan_Name + "</td>");//计分规则
                    //碧１、碧２。。。的成绩或是排名
                    DataTable ueslist = new ADOTKS_Result().GetUserMaxResult(dr["User_ID"] + "", emodel.ExamPlan_Id);
                    // Papers are walked in perlist order, the same order HtmlTitle used for the
                    // headers. A matching result gives name--score with the accuracy as tooltip
                    // data; no match gives the not-taken text.
                    if (ueslist.Rows.Count > 0)
                    {
                        foreach (PRINOVIO_ExaminationPaper model in perlist)
                        {

                            bool f = true;
                            foreach (DataRow e in ueslist.Rows)
                            {

                                if (model.Examination_EpId.Trim().Equals(e["result_examid"].ToString().Trim()))
                                {
                                    f = false;
                                    contentHtml.Append("<td><lable class='examname' onMouseOver='mouover(this)' onMouseOut='mouout(this)' data='" + LanguageHelper.GetKey("ChapterList_dqzql") + "：" + e["result_accuracy"] + "%'>" + e["examname"] + "--" + e["result_sumscore"] + "</lable></td>");
                                }
                            }

                            if (f)
                            {
                                contentHtml.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks") + "</td>");
                            }
                        }
                    }
                    else
                    {
                        foreach (PRINOVIO_ExaminationPaper model in perlist)
                        {
                            contentHtml.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks") + "</td>");
                        }
                    }
                    //查讲师测评是否存在
                    if (liveds != null)
                    {
                        // Student_id holds "<LiveTelecast_ID>-<user id>", so removing that prefix
                        // leaves the user id: "L1-U9" becomes "U9". The last matching row wins. An
                        // empty table adds no cell, matching HtmlTitle, which adds no header for
                        // it.
                        foreach (DataTable startTable in liveds.Tables)//start
                        {
                            string titlstr = "0";
                            foreach (DataRow startR in startTable.Rows)
                            {
                                if (startR["Student_id"] != null && startR["Student_id"].ToString() != "")
                                {
                                    if ((startR["Student_id"].ToString().Replace(startR["LiveTelecast_ID"].ToString() + "-", "") != dr["User_ID"].ToString()))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        titlstr = "<td><lable class='examname' onMouseOver='mouover(this)' onMouseOut='mouout(this)' data='" + HttpUtility.HtmlEncode(startR["Review"].ToString()) + "'>" + HttpUtility.HtmlEncode(startR["LiveTelecast_Name"].ToString()) + "--" + startR["score"] + "</td>";
                                    }
                                }
                            }
                            if (titlstr != "0")
                            {
                                contentHtml.Append(titlstr);
                            }
                            else
                            {
                                if (startTable.Rows.Count > 0)
                                {
                                    contentHtml.Append("<td>" + LanguageHelper.GetKey("DataList_wcyks") + "</td>");
                                }
                            }
                        }//stop
                    }

                    // Looks up the user's row for their organization in each department table.
                    // With results, it shows the department name and rank; without results, the
                    // rank is "-". No match in any table gives two dashes.
                    string mess = "";
                    if (orgds != null)
                    {
                        foreach (DataTable tab in orgds.Tables)
                        {
                            if (tab.Select("User_ID='" + dr["User_ID"] + "' and Organization_ID='" + dr["Organization_ID"] + "' ").Length > 0)
                            {

                                mess = "1";
                                foreach (DataRow dtr in tab.Select("User_ID='" + dr["User_ID"] + "' and Organization_ID='" + dr["Organization_ID"] + "' "))
                                {
                                    if (ueslist.Rows.Count > 0)
                                    {
                                        contentHtml.Append("<td>" + dtr["organization_name"] + "</td><td>" + dtr["row"] + "</td>");
                                    }
                                    else
                                    {
                                        contentHtml.Append("<td>" + dtr["organization_name"] + "</td><td>-</td>");
                                    }
                                }
                            }
                        }

                    }
                    if (mess == "")
                    {
                        contentHtml.Append("<td>-</td><td>-</td>");
                    }


                    // A user missing from biaoji gets 0, one with results gets the row value of
                    // their first match, and one without results gets "-".
                    if(biaoji.Select("User_ID='"+dr["User_ID"]+"'").Count() <1)
                    {
                        contentHtml.Append("<td>0</td>");  
                    }
                    else {
                        if (ueslist.Rows.Count > 0)
                        {
                            contentHtml.Append("<td>" + biaoji.Select("User_ID='" + dr["User_ID"] + "'")[0]["row"] + "</td>");
                        }
                        else { contentHtml.Append("<td>-</td>"); }
                    }

                    contentHtml.Append("</tr>");//tr+arc

                }
                TableHtml = contentHtml.ToString();
                PageControl1.RecordCount = toalPage;
            }
        }

        /// <summary>
        /// 递归部门下级
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtNode"></param>
        private string GetTreeNodeOrg(string parentID, DataTable dtNode)
        {
            // Returns every descendant of parentID as ",'id'" pieces, with grandchildren before
            // their parent, or an empty string when there are none. For A→B→C, the result for A is
            // ",'C','B'".
            StringBuilder sb = new StringBuilder();
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "ParentId = '" + parentID + "'";
            if (dv.Count > 0)
            {
                foreach (DataRowView row in dv)
                {
                    var plid = row["Organization_ID"].ToString();
                    var result = GetTreeNodeOrg(plid, dtNode);
                    if (!string.IsNullOrEmpty(result))
                    {
                        sb.Append(result);
                    }
                    sb.Append(",'" + row["Organization_ID"].ToString() + "'");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// HTML的头
        /// </summary>
        /// <param name="sbtitile"></param>
        /// <param name="perlist"></param>
        /// <param name="epl"></param>
        /// <param name="stusql"></param>
        /// <returns></returns>
        private DataSet HtmlTitle(StringBuilder sbtitile, IList perlist, IList epl, StringBuilder stusql)
        {

            // Every paper gets a header with the same caption.
            foreach (PRINOVIO_ExaminationPaper model in perlist)
            {
                sbtitile.Append("<th data-graph-hidden='1' title='" + LanguageHelper.GetKey("MyExamPlan-sjm") + "'>" + LanguageHelper.GetKey("MyExamPlan-sjm") + "</th>");
            }
            foreach (PRINOVIO_ExamPlanLive model in epl)
            {
                // One SELECT per live session tied to the plan, all appended to the caller's
                // builder and run as one batch.
                stusql.Append(" select  PRINOVIO_LiveTelecast.LiveTelecast_ID,LiveTelecast_Name,kemu,LiveTelecast_Teacher,Student_id,score,Review from PRINOVIO_LiveTelecast " +
                    " left join PRINOVIO_StuReview on PRINOVIO_LiveTelecast.LiveTelecast_Id=PRINOVIO_StuReview.LiveTelecast_ID " +
                    " left join PRINOVIO_CoursewareType on LiveTelecast_InType=CoursewareType_CtId" +
                    " where PRINOVIO_LiveTelecast.deletemark=1 and PRINOVIO_LiveTelecast.LiveTelecast_Id='" + model.EPL_LiveID + "'");

            }
            DataSet ds = new ADOTKS_StuReview().GetAllBySql(stusql);
            // Live headers are added only when the first result table has rows. Each table then
            // contributes one header, taken from its first row's name.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataTable datatable in ds.Tables)
                {
                    foreach (DataRow dr in datatable.Rows)
                    {
                        titstr += dr["LiveTelecast_Name"];
                        sbtitile.Append("<th data-graph-hidden='1' title='" + dr["LiveTelecast_Name"] + "'>" + dr["LiveTelecast_Name"] + "</th>");
                        break;
                    }
                }
            }
            Titile = sbtitile.ToString();
            return ds;
        }

        /// <summary>
        /// 考试计划的改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ExamPlanKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the region filters and lets the request key override the dropdown selection.
            sqlstr = "";
            string key = ExamPlanKey.SelectedValue;
            if (!string.IsNullOrEmpty(Request["key"]))
            {
                key = Request["key"];
            }
            if (!string.IsNullOrEmpty(key))
            {
                PRINOVIO_ExamPlan modelp = epado.GetByKey(key);
                // The department list is rebuilt from scratch with its placeholder first, using
                // the same root-or-flat logic as Bingorg.
                ClassInfo.Items.Clear();
                ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("datalist_xzbm"), ""));
                DataTable uglist = epu.GetAlldata(" and ExamPlanUsers_UserClass='所属部门' and ExamPlanUsers_PlanId='" + modelp.ExamPlan_Id + "'");//根据id
                if (uglist != null && uglist.Rows.Count > 0)
                {
                    DataView dv = new DataView(uglist);
                    dv.RowFilter = " ParentId = '0'";
                    if (dv != null && dv.Count > 0)
                    {
                        foreach (DataRowView row in dv)
                        {
                            var id = (row["ExamPlanUsers_ClassId"]).ToString();
                            ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem((row["ExamPlanUsers_ClassName"]).ToString(), id));
                            GetTableTreeNode(id, uglist, "");
                        }
                    }
                    else
                    {
                        foreach (DataRow row in uglist.Rows)
                        {
                            ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem(row["ExamPlanUsers_ClassName"] + "", row["ExamPlanUsers_ClassId"] + ""));
                        }
                    }
                }
                else
                {
                    ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem(LanguageHelper.GetKey("datalist_xzbm"), ""));
                }
            }
            // Rebinds page data even when no plan is selected; DataBindGrid then leaves the grid
            // as it was.
            DataBindGrid(null);
        }

        /// <summary>
        /// 递归部门下级
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="dtMenu"></param>
        public void GetTableTreeNode(string parentID, DataTable dtMenu, string kkk)
        {
            // Adds each descendant of parentID to ClassInfo, prefixed by a marker that grows with
            // depth.
            StringBuilder stringBuilder = new StringBuilder();
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = " ParentId = '" + parentID + "'";
            // The prefix doubles and gains one more " — " at each level, so depth 1 shows one
            // dash, depth 2 three and depth 3 seven.
            kkk = kkk + kkk + " — ";
            if (dv != null && dv.Count > 0)
            {
                foreach (DataRowView row in dv)
                {
                    string id = row["ExamPlanUsers_ClassId"].ToString();
                    ClassInfo.Items.Add(new System.Web.UI.WebControls.ListItem(kkk + row["ExamPlanUsers_ClassName"].ToString(), id));
                    GetTableTreeNode(id, dtMenu, kkk);
                }
            }
        }
        /// <summary>
        /// 搜索的查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ClassInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the department drops the region filters and rebinds.
            sqlstr = "";
            DataBindGrid(null);
        }

        /// <summary>
        /// 搜索的查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            // Each region field filters only when it differs from its fixed default text; the
            // fragments are appended to sqlstr.
            if (txtProvince.Value != "选项省")
            {
                sqlstr += " and province=N'" + SqlEscape(txtProvince.Value) + "'";
            }
            if (txtCity.Value != "选项市")
            {
                sqlstr += " and city=N'" + SqlEscape(txtCity.Value) + "'";
            }
            if (txtArea.Value != "选项区")
            {
                sqlstr += " and area=N'" + SqlEscape(txtArea.Value) + "'";
            }
            DataBindGrid(null);
        }

        protected void daochu_Click(object sender, EventArgs e)
        {
            // Export builds its own filters: region, the exact selected department (without
            // descendants) and the user name.
            sqlstr = "";
            if (txtProvince.Value != "选项省")
            {
                sqlstr += " and province=N'" + SqlEscape(txtProvince.Value) + "'";
            }
            if (txtCity.Value != "选项市")
            {
                sqlstr += " and city=N'" + SqlEscape(txtCity.Value) + "'";
            }
            if (txtArea.Value != "选项区")
            {
                sqlstr += " and area=N'" + SqlEscape(txtArea.Value) + "'";
            }
            string key = Request["key"];
            if (string.IsNullOrEmpty(key))
            {
                key = ExamPlanKey.SelectedValue;
            }
            if (!string.IsNullOrEmpty(ClassInfo.SelectedValue))
            {
                sqlstr += " and Base_StaffOrganize.organization_id='" + SqlEscape(ClassInfo.SelectedValue.Trim()) + "'";
            }
            if (!string.IsNullOrEmpty(Uname.Value))
            {
                sqlstr += " and base_userinfo.user_name like N'%" + SqlEscape(Uname.Value.Trim()) + "%'";
            }
            DataTable dt = new ADOBase_UserInfo().GetUserExamPlanAll(key, sqlstr);
            script = "";
            // The PageSize app setting caps export size; a missing setting converts to 0, so any
            // non-empty result takes the tip branch.
            int pageszie = Convert.ToInt32(ConfigHelper.GetAppSettings("PageSize"));
            // Too many rows: the normal paged grid is rebuilt and a tip message script is set.
            // Otherwise every row is rendered, and the script wraps #table1 and posts it to the
            // export handler.
            if (dt.Rows.Count > pageszie)
            {
                DataBindGrid(null);
                script = "showTipsMsg('" + LanguageHelper.GetKey("ExportTitle") + "', 3000, 3);";
            }
            else
            {
                DataBindGrid(dt);
                script = " var html =\"<table border=1>\"+ $(\"#table1\").html()+\"</table>\"; post('/RMBase/SysWindows/WindowsExport.ashx', { ExportType: \"not\", ExportHTML: html, TableName: \"result\" });";
            }
        }
    }
}
