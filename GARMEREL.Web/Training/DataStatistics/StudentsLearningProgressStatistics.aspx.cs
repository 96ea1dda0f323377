/*
 * Builds a per-student learning-progress table for one selected organization. Each row holds the
 * user's contact and location cells, then one progress cell per training plan assigned to that
 * organization. Page_Load hooks the paging event, whose handler fills the organization dropdown as
 * an indented tree on the first request and then calls DataBindGrid. DataBindGrid loads the users,
 * then in three batched queries the plans, their courseware links and the schedule records, and
 * matches them in memory per user. Plan headers go to TitHtml and rows to TableHtml; both stay
 * empty while the dropdown is at "0".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CalroTra.Models;
using CalroTra.Dal;
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using GARMEREL.Web.App_Code;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class StudentsLearningProgressStatistics : PageBase
    {
        /// <summary>
        /// One th per plan, in the same order as the progress cells written into TableHtml.
        /// </summary>
        public StringBuilder TitHtml = new StringBuilder();
        public StringBuilder TableHtml = new StringBuilder();
        /// <summary>
        /// Data-access objects held per page instance and used by DataBindGrid.
        /// </summary>
        private ADOTKS_TrainingPlan adotp = new ADOTKS_TrainingPlan();
        private ADOTKS_TrainingPlanCS adocs = new ADOTKS_TrainingPlanCS();
        private ADOTKS_Credit adocr = new ADOTKS_Credit();
        private ADOTKS_Schedule adosch = new ADOTKS_Schedule(); 

        protected void Page_Load(object sender, EventArgs e)
        {
            PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
        }
        /// <summary>
        /// 分页控件
        /// </summary>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bindorg();
            }
            // A null argument means the paged query.
            DataBindGrid(null);
        }
        public void bindorg()
        {
            Mall_DAL dal = new Mall_DAL();
            string sql = "";
            if (RequestSession.GetSessionUser() != null)
            {
                if (RequestSession.GetSessionUser().RoleType.ToString() == "4" || RequestSession.GetSessionUser().RoleType.ToString() == "2")
                {
                    sql += "  AND Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='" + RequestSession.GetSessionUser().UserId + "' ) ";
                }
            }

            // Role types "4" and "2" are limited to the session user's organizations, as in
            // DataBindGrid.
            DataTable dtmenu = dal.GetOrganizeList(sql);
            orgid.Items.Add(new ListItem(RM.Common.DotNetConfig.LanguageHelper.GetKey("plaese_sel"), "0"));

            if (dtmenu != null && dtmenu.Rows.Count > 0)
            {
                DataView dv = new DataView(dtmenu);
                // Roots are rows whose ParentId is '0'; each root is followed by its descendants.
                // If no root is present, the list falls back to flat entries.
                dv.RowFilter = " ParentId = '0'";
                if (dv != null && dv.Count > 0)
                {
                    foreach (DataRowView row in dv)
                    {
                        string str = row["Organization_ID"].ToString();
                        orgid.Items.Add(new ListItem(row["Organization_Name"].ToString(), str));
                        GetTableTreeNode(str, dtmenu, "");
                    }
                }
                else
                {
                    foreach (DataRow row in dtmenu.Rows)
                    {
                        orgid.Items.Add(new ListItem(row["Organization_Name"] + "", row["Organization_ID"] + ""));
                    }
                }
            }
        }
        /// <summary>
        /// Adds descendants depth first, each child directly after its parent. The prefix becomes
        /// kkk + kkk + "-", so levels get 1, 3, then 7 dashes.
        /// </summary>
        public void GetTableTreeNode(string parentID, DataTable dtMenu, string kkk)
        {
            DataView dv = new DataView(dtMenu);
            dv.RowFilter = " ParentId = '" + parentID + "'";
            kkk += kkk + "-";
            if (dv != null && dv.Count > 0)
            {
                foreach (DataRowView row in dv)
                {
                    string children = row["Organization_ID"].ToString();
                    orgid.Items.Add(new ListItem(kkk + row["Organization_Name"].ToString(), children));
                    this.GetTableTreeNode(children, dtMenu, kkk);
                }
            }
        }

        /// <summary>
        /// 从数据库中查询数据
        /// </summary>
        public void DataBindGrid(string str = null)
        {
            TitHtml.Clear(); TableHtml.Clear(); // 分页控件加载时已绑定过一次, 按钮事件再绑定时不重复
            string orgdi = orgid.Value;
            IList<Base_UserInfo> list = null;
            // With the "0" sentinel, no query runs, both builders stay cleared and RecordCount is
            // left unchanged.
            if (orgdi != "0")
            {
                string where = "";
                int totalCount = 0;
                // A name search replaces the organization filter instead of adding to it, so
                // matches can come from any organization, while plan columns still come from the
                // selected one.
                if (!string.IsNullOrEmpty(name.Value))
                {
                    where = " and User_Name like N'%" + name.Value.Trim().Replace("'", "''") + "%'";
                }
                else
                {
                    where = " and User_ID in (select User_ID from Base_StaffOrganize where Organization_ID ='" + orgdi.Replace("'", "''") + "')";
                }
                if (RequestSession.GetSessionUser() != null)
                {
                    if (RequestSession.GetSessionUser().RoleType.ToString() == "4" || RequestSession.GetSessionUser().RoleType.ToString() == "2")
                    {
                        where += "  AND User_ID IN ( select user_id from Base_StaffOrganize where Organization_ID in( select Organization_ID from Base_StaffOrganize where User_ID='"
                            + RequestSession.GetSessionUser().UserId + "' )) ";
                    }
                }
                // Any non-null argument, such as ALL_Click's "all", calls the overload without a
                // page size.
                if (str == null)
                {
                    list = new ADOBase_UserInfo().GetAll(where, "User_Name", "asc", PageControl1.PageIndex, PageControl1.PageSize, ref totalCount);
                }
                else
                {
                    list = new ADOBase_UserInfo().GetAll(where, "User_Name", "asc", PageControl1.PageIndex, ref totalCount);
                }
                PageControl1.RecordCount = totalCount;

                #region 计划
                // Plans are found through PRINOVIO_TrainingPlanUser rows linking them to the
                // selected organization with the given PUserClass value.
                IList<PRINOVIO_TrainingPlan> iplanList = adotp.GetAll(" and PlanID in (select PlanID from PRINOVIO_TrainingPlanUser where PUserClassID='" + orgdi.Replace("'", "''") + "' and PUserClass='所属部门' )");

                //数列计算
                string plansqlin = "";
                if (iplanList != null && iplanList.Count > 0)
                {
                    foreach (PRINOVIO_TrainingPlan plan in iplanList)
                    {
                        TitHtml.Append("<th>" + plan.PlanAddData.Year + "-" + HttpUtility.HtmlEncode(plan.PlanName) + "</th>");
                        // Each id is quoted with a trailing comma; the closing '' added below
                        // keeps the IN list valid. E.g. P1, P2 gives in('P1','P2',''), and no
                        // plans gives in('').
                        plansqlin += "'" + plan.PlanID + "',";
                    }
                }
                #region 课件
                IList<PRINOVIO_TrainingPlanCS> iCsList = adocs.GetAll(" and PlanID in(" + plansqlin + "'')");
                string csin = "";
                if (iCsList != null)
                {
                    foreach (PRINOVIO_TrainingPlanCS Icsitem in iCsList)
                    {
                        csin += "'" + Icsitem.Courseware_CsID + "',";
                    }
                }
                // Schedules for all users are fetched in one query and filtered per user in the
                // loop below.
                IList<PRINOVIO_Schedule> iSchList = adosch.GetSchedule(" and Courseware_CsID in(" + csin + "'')");
                #endregion
                #endregion
                foreach (Base_UserInfo item in list)
                {
                    TableHtml.Append("<tr><td>" + HttpUtility.HtmlEncode(item.User_Code) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.User_Name) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.Email) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.Phone) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.province) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.city) + "</td>");
                    TableHtml.Append("<td>" + HttpUtility.HtmlEncode(item.area) + "</td>");
                    foreach (PRINOVIO_TrainingPlan plan in iplanList)
                    {
                        int sumsch = 0;
                        List<PRINOVIO_TrainingPlanCS> itcslist = iCsList.Where(p => p.PlanID == plan.PlanID).ToList();
                        if (itcslist != null)
                        {
                            int csnumber = 0;
                            try
                            {
                                // With PlanCsData "true", the denominator comes from getsumjindu;
                                // otherwise it is the plan's courseware count. Any exception here
                                // sets it to 0.
                                if (ConfigHelper.GetAppSettings("PlanCsData") == "true")
                                {
                                    csnumber = adotp.getsumjindu(plan.PlanID);
                                }
                                else
                                {
                                    csnumber = itcslist.Count();
                                }
                            }
                            catch{
                                csnumber = 0;
                            }
                            foreach (PRINOVIO_TrainingPlanCS itcsitem in itcslist)
                            {
                                // Only the first schedule record for this user and courseware is
                                // counted.
                                List<PRINOVIO_Schedule> shlist = iSchList.Where(p => p.Courseware_CsID == itcsitem.Courseware_CsID && p.USER_ID == item.User_ID).ToList();
                                if (shlist != null && shlist.Count > 0)
                                {
                                    try
                                    {
                                        if (ConfigHelper.GetAppSettings("PlanCsData") == "true")
                                        {
                                            // The summed Schedule_Time is capped at csnumber, so
                                            // the numerator never exceeds the denominator.
                                            sumsch += shlist[0].Schedule_Time;
                                            if (sumsch > csnumber)
                                                sumsch = csnumber;
                                        }
                                        else
                                        {
                                            // An item counts as finished when Schedule_Time
                                            // reaches the second comma-separated field of
                                            // Schedule_Process; e.g. "a,30" with time 30 adds 1.
                                            if (shlist[0].Schedule_Time >= Convert.ToInt32(shlist[0].Schedule_Process.Split(',')[1]))
                                            {
                                                sumsch++;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // If the first attempt throws, the count-mode check is
                                        // tried again; a second failure propagates.
                                        if (shlist[0].Schedule_Time >= Convert.ToInt32(shlist[0].Schedule_Process.Split(',')[1]))
                                        {
                                            sumsch++;
                                        }
                                    }
                                }
                            }
                            // Progress is rendered on the client by getprogress(done, total); e.g.
                            // 3 of 5 emits getprogress(3,5).
                            TableHtml.Append("<td><script>getprogress(" + sumsch + "," + csnumber + ")</script></td>");
                        }
                        else
                        {
                            TableHtml.Append("<td>无</td>");
                        }
                    }
                    TableHtml.Append("</tr>");
                }
            }
        }
        /// <summary>
        /// 点击查询事件
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            // Rebinds the current page with the current filters.
            DataBindGrid(null);
        }
        /// <summary>
        /// 全部导出Excel事件
        /// </summary>
        protected void ALL_Click(object sender, EventArgs e)
        {
            // The non-null argument selects the unpaged user query.
            DataBindGrid("all");
        }
    }
}
