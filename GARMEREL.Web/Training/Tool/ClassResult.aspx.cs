/*
 * Renders per-class result statistics for one tool exam as an HTML table. On the first request the
 * exam drop-down is filled from the exam code table, newest first. On every request DataBindGrid
 * rebuilds PageHtml from the class results of whichever exam the drop-down currently selects. A
 * selection change therefore builds the table twice in one postback, once from Page_Load and once
 * from the change handler.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CalroTra.Dal;
using GARMEREL.Busines;
using RM.Common.DotNetData;
using System.Text;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Tool
{
    public class ClassResult : GARMEREL.Web.App_Code.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DropDownList ddl_QueryType;

        /// <summary>
        /// Holds the table markup from the latest DataBindGrid call, and is public, so code outside
        /// the class can emit it.
        /// </summary>
        public StringBuilder PageHtml = new StringBuilder();
 
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the posted selection; rebinding would
            // replace the items before the grid reads the selected value.
            if (!IsPostBack)
                BindDropDownList();
            DataBindGrid();
        }

        private void BindDropDownList()
        {
            StringBuilder strSql = new StringBuilder("SELECT  ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode  ORDER BY ToolExamCode_Date DESC");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(strSql, "", "", 300);

            // Shows each exam's name and posts its id, which DataBindGrid passes on as the exam
            // key.
            ControlBindHelper.BindDropDownList(dt, ddl_QueryType, "ToolExamCode_Name", "ToolExamCode_Id", "");
        }


        private void DataBindGrid()
        {
            // Without this clear, a selection-change postback would append a second table after
            // the first one.
            PageHtml.Clear();
            StringBuilder strHtml = new StringBuilder();

            IList list = CalroTra.Dal.ADOTKS_ToolClassResult.GetListByExamKey(ddl_QueryType.SelectedValue);

            // Null and empty results both get a single message row, whose colspan of 14 matches
            // the header column count.
            if (list == null || list.Count < 1)
            {
                PageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='14' style='color:red;text-align:center'>" + LanguageHelper.GetKey("Null") + "</td></tr></table>");
            }
            else
            {
                PageHtml.Append(" <table id=\"table1\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
                // Fourteen header cells, in the same order as the fourteen values formatted into
                // each row below, so adding a column means changing this line, the row format and
                // the colspan.
                PageHtml.Append("<td>" + LanguageHelper.GetKey("Class_Name") + "</td><td>" + LanguageHelper.GetKey("Class_Num") + "</td><td>" + LanguageHelper.GetKey("Class_bzf") + "</td><td>" + LanguageHelper.GetKey("Class_bjf") + "</td><td>" + LanguageHelper.GetKey("Class_zjgrs") + "</td><td>" + LanguageHelper.GetKey("Class_zjgl") + "</td><td>" + LanguageHelper.GetKey("Class_zlhrs") + "</td><td>" + LanguageHelper.GetKey("Class_zlhl") + "</td><td>" + LanguageHelper.GetKey("Class_zyxrs") + "</td><td>" + LanguageHelper.GetKey("Class_zyxl") + "</td><td>" + LanguageHelper.GetKey("Class_ztyrs") + "</td><td>" + LanguageHelper.GetKey("Class_ztyl") + "</td><td>" + LanguageHelper.GetKey("Class_bzrzcj") + "</td><td>" + LanguageHelper.GetKey("Class_mc") + "</td>");
                PageHtml.Append("</tr></thead><tbody>");

                foreach (PRINOVIO_ToolClassResult model in list)
                {
                    // Values go in through their default string form, so rates and averages print
                    // however the model's types format them.
                    PageHtml.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td>{8}</td><td>{9}</td><td>{10}</td><td>{11}</td><td>{12}</td><td>{13}</td></tr>", model.ToolClassResult_Class, model.ToolClassResult_Count, model.ToolClassResult_SumScore, model.ToolClassResult_AvgScore, model.ToolClassResult_PassCount, model.ToolClassResult_PassRate, model.ToolClassResult_GoodCount, model.ToolClassResult_GoodRate, model.ToolClassResult_FineCount, model.ToolClassResult_FineRate, model.ToolClassResult_BestCount, model.ToolClassResult_BestRate, model.ToolClassResult_TeacherScore, model.ToolClassResult_Nums);
                }
                PageHtml.Append("</tbody></table>");
            }
        }


        protected void ddl_QueryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }
    }
}
