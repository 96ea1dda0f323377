/*
 * Lists one page of users for a chosen training plan, showing credit, exam count, phone and
 * region, and marks each user as passed or not passed. On first load Page_Load fills the Planlist
 * dropdown from all training plans. The query button and the pager both reload the plans into
 * modellist and then call init. init builds SQL filter fragments from the date range and region
 * boxes, fetches the requested page with GetPlanExamList, and appends HTML-encoded rows to
 * TableHtml. For each row, GetResultIsThrough reads modellist to find the plan's assessment exam,
 * so modellist must be filled before init runs.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.DataStatistics
{
    public partial class GetPlanUserStatistics : System.Web.UI.Page
    {
        /// <summary>
        /// Table body markup built by init and output by the page; stays empty until a plan has
        /// been selected and queried.
        /// </summary>
        public string TableHtml = "";
        private ADOTKS_TrainingPlan ado = new ADOTKS_TrainingPlan();
        /// <summary>
        /// Fields are recreated on every request, so this is null on postbacks until
        /// pager_PageChanged or planbutton_Click loads it; GetResultIsThrough depends on it.
        /// </summary>
        private IList<PRINOVIO_TrainingPlan> modellist = null;
        private ADOTKS_Result adores = new ADOTKS_Result();
        /// <summary>
        /// These placeholder texts match the literals init compares against, so a region box still
        /// showing its placeholder adds no filter.
        /// </summary>
        public string ProvinceStr = "选项省";
        public string CityStr = "选项市";
        public string AreaStr = "选项区";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The handler is attached on every request, postbacks included, so page changes raised
            // by PageControl1 reach pager_PageChanged.
            PageControl1.pageHandler += new EventHandler(pager_PageChanged);
            if (!IsPostBack)
            {
                modellist = ado.GetAll();
                foreach (PRINOVIO_TrainingPlan item in modellist)
                {
                    // The item's text is the plan name and its value is PlanID, which init and
                    // GetResultIsThrough read back as Planlist.Value.
                    Planlist.Items.Add(new ListItem(item.PlanName,item.PlanID));
                }
            }
        }
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
        }

        protected void pager_PageChanged(object sender, EventArgs e)
        {
            // Page_Load only fills modellist on a first load, so on a pager postback it is null
            // here and gets loaded.
            if (modellist == null) modellist = ado.GetAll();
            init();
        }


        private void init()
        {
            TableHtml = ""; // 分页控件加载时已绑定过一次, 查询按钮再绑定时不重复
            GARMEREL.Busines.DAL.WinForms bll = new GARMEREL.Busines.DAL.WinForms();
            // With no plan selected nothing is queried, TableHtml stays empty and the pager's
            // record count is left as it was.
            if (!string.IsNullOrEmpty(Planlist.Value))
            {
                string planid = Planlist.Value;
                int recordcount = 0;
                string where = "";
                string whereFilter = "";
                #region --构造查询条件--
                // Date conditions go into where and region conditions into whereFilter, passed
                // separately to GetPlanExamList; doubling single quotes keeps each value inside
                // its SQL string literal, and the strict > and < leave out rows falling exactly on
                // either bound.
                if (!string.IsNullOrEmpty(start.Value))
                {
                    where = where + " and Credit_date > '" + start.Value.Replace("'", "''") + "'";
                }
                if (!string.IsNullOrEmpty(end.Value))
                {
                    where = where + " and Credit_date < '" + end.Value.Replace("'", "''") + "'";
                }
                // City and area are applied only when a province is chosen, so a city entered with
                // no province adds no region filter at all.
                if (txtProvince.Value != "选项省" && txtProvince.Value != "")
                {
                    whereFilter = whereFilter + " and province=N'" + txtProvince.Value.Replace("'", "''") + "'";
                    if (!string.IsNullOrEmpty(txtCity.Value) && txtCity.Value != "选项市")
                        whereFilter = whereFilter + " and city=N'" + txtCity.Value.Replace("'", "''") + "'";
                    if (!string.IsNullOrEmpty(txtArea.Value) && txtArea.Value != "选项区")
                        whereFilter = whereFilter + " and area=N'" + txtArea.Value.Replace("'", "''") + "'";
                }
                #endregion
                // recordcount is passed by ref and receives the total count of matching rows,
                // which later sizes the pager.
                DataTable dt = ado.GetPlanExamList(planid, PageControl1.PageIndex, PageControl1.PageSize, ref recordcount, where, whereFilter);
                dt.Columns.Remove("rowNum");            
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        TableHtml += "<tr>";
                        // Appending "" turns a null or DBNull column into an empty string before
                        // encoding, so missing values give empty cells.
                        TableHtml += "<td>" + Server.HtmlEncode(item["User_Name"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["User_Account"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["credit"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["examcount"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["Phone"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["province"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["city"] + "") + "</td>";
                        TableHtml += "<td>" + Server.HtmlEncode(item["area"] + "") + "</td>";
                        // Runs one result query per displayed user.
                        if (GetResultIsThrough(item["User_ID"] + ""))
                        {
                            TableHtml += "<td>通过</td>";
                        }
                        else
                        {
                            TableHtml += "<td>未通过</td>";
                        }
                        TableHtml += "</tr>";
                    }
                }
                PageControl1.RecordCount = recordcount;
            }
        }

        /// <summary>
        /// Returns true when any result for this user on the selected plan's assessment exam,
        /// within the same date range, has Result_IsThrough equal to 1; any exception, such as
        /// modellist being null, results in false.
        /// </summary>
        public bool GetResultIsThrough(string userid)
        {
            try
            {
                string planlist = "";
                try
                {
                    planlist = Planlist.Value.ToString();
                }
                catch (Exception)
                {
                }
                // If no loaded plan has the selected id, ToList()[0] throws and the outer catch
                // reports the user as not passed.
                var ExamID = modellist.Where(p => p.PlanID == planlist).ToList()[0].PlanAssessment;
                string where = " and Result_ResultToMember='" + userid + "' and Result_ExamId='" + ExamID + "'";
                #region --构造查询条件--
                // Uses the same start and end boxes as init, but applied here to
                // Result_CreateDate.
                if (!string.IsNullOrEmpty(start.Value))
                {
                    where = where + " and Result_CreateDate > '" + start.Value.Replace("'", "''") + "'";
                }
                if (!string.IsNullOrEmpty(end.Value))
                {
                    where = where + " and Result_CreateDate < '" + end.Value.Replace("'", "''") + "'";
                }
                #endregion
                IList<PRINOVIO_Result> resultModel = adores.GetAll(where);//考试结果

                foreach (PRINOVIO_Result item in resultModel)
                {
                    if (item.Result_IsThrough == 1)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reloads the plan list and rebinds at the pager's current page index.
        /// </summary>
        protected void planbutton_Click(object sender, EventArgs e)
        {
            modellist = ado.GetAll();
            init();
        }
    }
}
