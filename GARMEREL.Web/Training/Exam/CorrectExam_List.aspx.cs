/*
 * Builds the paged, localized table of exam results for this page, filtered by a pass/fail
 * dropdown, an optional name search and the signed-in user's role scope. Page load, the pager
 * event and the search click all call DataBindGrid. It joins AND-clause fragments into one string,
 * substitutes it into count and content SQL templates looked up by window name through WinForms,
 * and runs both. It then adds an organization column and extra member-property columns to the rows
 * and renders them through DataTableToHTML into TableHtml, while the count query sets the pager's
 * RecordCount.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetBean;
using GARMEREL.Web.App_Code;
using System.Collections.Generic;
using System.Linq;

namespace GARMEREL.Web.Training.Exam
{
    /// <summary>
    /// 页面功能：按是否及格查询考试用户的考试结果
    /// </summary>
    public partial class CorrectExam_List : PageBase
    {
        /// <summary>
        /// Key for looking up the SQL templates; DataBindGrid may append a language suffix to it
        /// and falls back to this plain value.
        /// </summary>
        public string TableTitle = "CorrectExam_List";
        /// <summary>
        /// Holds the rendered table HTML, or the localized empty-result text, after each
        /// DataBindGrid call.
        /// </summary>
        public string TableHtml = string.Empty;
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Attached on every request, postbacks included, so the pager's event is wired when a
            // page-change postback is processed.
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            if (!IsPostBack)
            {

                //设置下拉框内容
                this.ddl_PpType.Items.Add(new ListItem(LanguageHelper.GetKey("CorrectExam_list_yxtpg"), "0"));
                this.ddl_PpType.Items.Add(new ListItem(LanguageHelper.GetKey("CorrectExam_list_ysdpg"), "1"));
                this.ddl_PpType.Items.Add(new ListItem(LanguageHelper.GetKey("CorrectExam_list_qbsj"), "2"));
                //设置查询内容
                this.Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("DataList_ExamPlan"), "ExamPlan_Name"));
                this.Searchwhere.Items.Add(new ListItem(LanguageHelper.GetKey("MyExamPlan-sjm"), "Examination_Name"));
            }
            // Runs on every request, before any postback event handler; on a search or paging
            // postback that handler binds again with the updated control state.
            DataBindGrid(Request["isThrough"]);
        }
        #endregion
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid(Request["isThrough"]);
        }
        #region 加载数据表格
        private void DataBindGrid(string isThrough)
        {
            // Every fragment appended here starts with " AND ", and the whole string replaces the
            // @SqlWhere placeholder in the templates.
            StringBuilder strSqlWhere = new StringBuilder();
            //交卷的考试结果
            #region 权限处理
            if (RequestSession.GetSessionUser() != null)
            {
                // Role "2" limits results to members of the organizations returned by GetUserOrg;
                // role "4" limits them to members who share any organization with the current
                // user. Without a session user, no scope condition is added.
                if (RequestSession.GetSessionUser().RoleType.ToString() == "2")//部门级管理员
                {
                    strSqlWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select User_ID from  Base_StaffOrganize where Organization_ID in(" + new CalroTra.Dal.Mall_DAL().GetUserOrg(RequestSession.GetSessionUser().UserId.ToString()) + "))");
                }
                else if (RequestSession.GetSessionUser().RoleType.ToString() == "4")//小组级别管理员
                {
                    strSqlWhere.Append(" AND PRINOVIO_Result.Result_ResultToMember IN (select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ))");
                }
            }
            #endregion
            // The isThrough parameter preselects index 1 only on the first request, so later
            // postbacks keep the user's own choice.
            if (!this.Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(isThrough))
                    this.ddl_PpType.SelectedIndex = 1;
            }
            //是否合格
            if (ddl_PpType.SelectedIndex == 1)
            {
                strSqlWhere.Append(" AND [PRINOVIO_Result].[Result_IsCorrect] =1 ");
            }
            else if (ddl_PpType.SelectedIndex == 0)
            {
                strSqlWhere.Append(" AND [PRINOVIO_Result].[Result_IsCorrect] =0");
            }
            //查询
            if (this.txt_Search.Value != "" || Request.QueryString["selectname"] != null)
            {
                // Query-string values take precedence over the controls, so a link carrying
                // selectname/selectvalue keeps filtering even when the text box is empty.
                string selectname = Request.QueryString["selectname"] != null ? Request.QueryString["selectname"].ToString() : Searchwhere.Items[Searchwhere.SelectedIndex].Value;
                string selectvalue = Request.QueryString["selectvalue"] != null ? Request.QueryString["selectvalue"].ToString() : this.txt_Search.Value.Trim();
                // Doubling single quotes keeps the value inside the N'...' literal it is placed
                // in.
                selectvalue = selectvalue.Replace("'", "''");
                if (selectname == "ExamPlan_Name")//查关联表                   
                {
                    // Each plan's comma-separated ExamPlan_ExamId is turned into quoted items, for
                    // example 12,15 becomes '12','15', so the result can go straight into an IN
                    // list.
                    StringBuilder strSql2 = new StringBuilder("SELECT ''''+replace( ExamPlan_ExamId,',',''',''')+'''' FROM dbo.PRINOVIO_ExamPlan WHERE ExamPlan_Name LIKE N'%" + selectvalue + "%'");
                    DataTable dt2 = DataFactory.SqlDataBase().GetDataTableBySQL(strSql2);
                    if (dt2 != null && dt2.Rows.Count > 0)
                    {
                        string Examids = "";
                        // Rows are joined with commas: plans yielding '12','15' and '20' give
                        // '12','15','20'.
                        foreach (DataRow dr in dt2.Rows)
                        {
                            if (Examids == "")
                            {
                                Examids += dr[0].ToString();
                            }
                            else
                            {
                                Examids = Examids + "," + dr[0].ToString();
                            }
                        }
                        strSqlWhere.Append(" AND [PRINOVIO_Result].Result_ExamId IN (" + Examids + ") ");
                    }
                    else
                    {
                        // When no plan matches, the IN ('0') condition still narrows the query
                        // instead of dropping the filter, so only results with exam id '0' match.
                        strSqlWhere.Append(" AND [PRINOVIO_Result].Result_ExamId IN ('0') ");
                    }

                }
                else if (Regex.IsMatch(selectname, @"^[\w\.\[\]]+$"))
                {
                    strSqlWhere.Append(" AND (" + selectname + " like N'%" + selectvalue + "%')");
                }
            }
            int totalCount = 0;
            string Mywindows = string.Empty;
            string countsql = string.Empty;
            WinForms bll = new WinForms();
            DataTable dt = new DataTable();
            DataTable dtt = new DataTable();
            #region 优化
            string windowName = TableTitle;
            string languageName = LanguageHelper.GetIElangage();
            // When the browser language differs from the configured default, the window name
            // becomes TableTitle + "_" + language; if no template row exists under that name, the
            // plain TableTitle is used.
            if (languageName != ConfigHelper.GetAppSettings("Language"))
            {
                windowName = TableTitle + "_" + languageName;
            }
            dtt = bll.GetWindowsSQL(windowName);
            if (dtt.Rows.Count == 0)
            {
                dtt = bll.GetWindowsSQL(TableTitle);
            }
            #endregion
            string buildrow = "";
            string QueryStr = "";
            if (dtt != null && dtt.Rows.Count > 0)
            {
                // Only the first template row is used.
                int j = 0;
                Mywindows = dtt.Rows[j]["TitleKey"].ToString();
                QueryStr = dtt.Rows[j]["SqlCode"].ToString();
                // A '|' in the where string splits it into parts for numbered placeholders. Part 0
                // replaces "@SqlWhere " and part k replaces "@SqlWhere" + k + " ", so in that
                // branch the template needs the trailing space. With no '|', the whole string
                // replaces every @SqlWhere.
                string[] strSqlWheres = strSqlWhere.ToString().Split('|');
                if (dtt.Rows[j]["CountSql"] != null && dtt.Rows[j]["CountSql"].ToString() != "")
                {
                    countsql = dtt.Rows[j]["CountSql"].ToString();
                    if (strSqlWheres.Length == 1)
                    {
                        countsql = countsql.Replace("@SqlWhere", strSqlWhere.ToString());
                    }
                    else
                    {
                        for (int kk = 0; kk < strSqlWheres.Length; kk++)
                        {
                            countsql = countsql.Replace("@SqlWhere" + (kk == 0 ? "" : kk.ToString()) + " ", strSqlWheres[kk] + " ");
                        }
                    }
                    totalCount = bll.GetRowCount(countsql);
                }
                else
                {
                    // An empty CountSql leaves the total at zero, so the pager reports no records.
                    totalCount = 0;
                }
                buildrow = dtt.Rows[j]["ContentSql"].ToString();
                if (strSqlWheres.Length == 1)
                {
                    buildrow = buildrow.Replace("@SqlWhere", strSqlWhere.ToString());
                }
                else
                {
                    for (int kk = 0; kk < strSqlWheres.Length; kk++)
                    {
                        buildrow = buildrow.Replace("@SqlWhere" + (kk == 0 ? "" : kk.ToString()) + " ", strSqlWheres[kk] + " ");
                    }
                }
                // Paging values are substituted as text; the template itself decides how they map
                // to row offsets.
                buildrow = buildrow.Replace("@PageIndex", PageControl1.PageIndex.ToString());
                buildrow = buildrow.Replace("@PageSize", PageControl1.PageSize.ToString());
            }

            string tempKey = "WIN_" + windowName + "_Data" + PageControl1.PageIndex + "_" + PageControl1.PageSize;
            string htmltext = string.Empty;
            dt = bll.GetFromTable(buildrow);
            if (dt != null && dt.Rows.Count > 0)
            {
                //添加机构字段
                dt.Columns.Add(LanguageHelper.GetKey("Organization"), typeof(string));
                string value = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Builds a quoted list such as 'u1','u2', with a trailing comma that the
                    // Substring below removes.
                    value += "'" + dt.Rows[i]["Result_ResultToMember"].ToString() + "',";
                    dt.Rows[i][LanguageHelper.GetKey("Organization")] = GetOrg(new CalroTra.Dal.Mall_DAL(), dt.Rows[i]["Result_ResultToMember"].ToString());
                }
                StringBuilder sbsql1 = new StringBuilder();
                if (!string.IsNullOrEmpty(value))
                {
                    // Fetches the extra member properties (Mr_Name, in mr_order) whose instance
                    // key is one of the listed members.
                    sbsql1.Append("select bb.Mr_Name,Property_Control_ID,PropertyInstance_Value,PropertyInstance_Key from Member_Register bb left join Base_AppendPropertyInstance aa on aa.Property_Control_ID =bb.Mr_Code where  DeleteMark=1 and PropertyInstance_Key in (" + value.Substring(0, value.Length - 1) + ") order by mr_order asc ");
                }
                else
                {
                    sbsql1.Append("select bb.Mr_Name,Property_Control_ID,PropertyInstance_Value,PropertyInstance_Key from Member_Register bb left join Base_AppendPropertyInstance aa on aa.Property_Control_ID =bb.Mr_Code where  DeleteMark=1 order by mr_order asc ");
                }
                DataTable valuedt = DataFactory.SqlDataBase().GetDataTableBySQL(sbsql1);
                if (valuedt != null && valuedt.Rows.Count > 0)
                {
                    for (int i = 0; i < valuedt.Rows.Count; i++)
                    {
                        // Adds one column per distinct property name, then copies each value into
                        // every result row whose member id equals the instance key.
                        if (!string.IsNullOrEmpty(valuedt.Rows[i]["Property_Control_ID"].ToString()) && !dt.Columns.Contains(valuedt.Rows[i]["Mr_Name"].ToString()))
                        {
                            dt.Columns.Add(valuedt.Rows[i]["Mr_Name"].ToString(), typeof(string));
                        }
                        for (int ii = 0; ii < dt.Rows.Count; ii++)
                        {
                            if (dt.Rows[ii]["Result_ResultToMember"].ToString() == valuedt.Rows[i]["PropertyInstance_Key"].ToString())
                            {
                                dt.Rows[ii][valuedt.Rows[i]["Mr_Name"].ToString()] = valuedt.Rows[i]["PropertyInstance_Value"].ToString();
                            }
                        }
                    }
                }
                // The member id column is removed only after the property matching above, which
                // still needs it, so it is not rendered.
                if (dt.Columns.Contains("Result_ResultToMember"))
                {
                    dt.Columns.Remove("Result_ResultToMember");
                }
                if (dt.Columns.Contains(LanguageHelper.GetKey("USER_szSchool")))
                {
                    dt.Columns.Remove(LanguageHelper.GetKey("USER_szSchool"));
                }
                if (dt != null)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // CreateDate is shown under a localized header.
                        if (dt.Columns[i].ColumnName == "CreateDate")
                        {
                            dt.Columns[i].ColumnName = LanguageHelper.GetKey("User_CreatDate");
                        }
                    }
                }
                // Result_Id and PRINOVIO_Result are passed to the renderer, and a script defines
                // the JavaScript variable Mywindows with the template's SqlCode, not its TitleKey.
                htmltext = bll.DataTableToHTML(dt, "Result_Id", "PRINOVIO_Result", false, "") + "<script>var Mywindows = '" + QueryStr + "';</script>";
            }
            else
            {
                htmltext = LanguageHelper.GetKey("Null");
            }
            this.TableHtml = htmltext;
            // The pager's record count comes from the count query, not from the rows of the
            // current page.
            PageControl1.RecordCount = Convert.ToInt32(totalCount);
        }
        #endregion
        /// <summary>
        /// 模糊查询
        /// </summary>
        protected void lbtSearch_Click(object sender, EventArgs e)
        {
            // Rebinds with the current search text and dropdown selection.
            DataBindGrid(Request["isThrough"]);
        }

        #region 根据用户ID返回部门名称
        /// <summary>
        /// 根据用户ID返回部门名称 
        /// </summary>
        /// <param name="dal"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        private string GetOrg(CalroTra.Dal.Mall_DAL dal, string userid)
        {
            // Joins the user's Organization_Name values with commas and no trailing comma:
            // organizations A and B give "A,B". The counter detects the last row. A null table or
            // no rows gives an empty string.
            DataTable dt = dal.GetUserInfoOrg(userid);
            string id = "";
            if (dt != null)
            {
                int count = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    count += 1;
                    if (dt.Rows.Count != count)
                    {
                        id = id + dr["Organization_Name"] + ",";
                    }
                    else
                    {
                        id = id + dr["Organization_Name"];
                    }

                }
            }
            return id;
        }
        #endregion
    }
}
