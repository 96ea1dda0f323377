/*
 * For the plan id in the "id" query value, builds a Highcharts column-and-spline chart of the
 * plan's roles. It also builds a table of users whose progress cells are filled later by client
 * script. bindgraph writes the chart markup into Graph, and bindList writes the table into
 * cstable. Both are filled only when an id is present; otherwise a "Null" message ends the
 * response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using CalroTra.Dal;
using System.Data;
using RM.Common.DotNetConfig;

namespace GARMEREL.Web.Training
{
    /// <summary>
    /// 管理员查看员工实际成长状态
    /// </summary>
    public partial class GrowthPlan_List : System.Web.UI.Page
    {
        /// <summary>
        /// Data access shared by bindgraph and bindList.
        /// </summary>
        ADOTKS_TrainingPlan tp = new ADOTKS_TrainingPlan();
        /// <summary>
        /// 图表脚本
        /// </summary>
        public string Graph = "";
        public string hid = "";
        /// <summary>
        /// Name taken from the first role row's Fname column, empty if there are no rows. It
        /// prefixes the chart title.
        /// </summary>
        public string fname = "";
        /// <summary>
        /// 拼接员工列表表格
        /// </summary>
        public StringBuilder cstable = new StringBuilder();
        #region 页面初始化事件
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request["id"];
            if (id != null && id != "")
            {
                hid = id;
                bindgraph(id);
                bindList("", id);
            }
            else
            {
                Response.Write("<div><center>" + LanguageHelper.GetKey("Null", "") + "</center></div>");
                // Response.End stops page processing right after the message, so no chart or table
                // is built.
                Response.End();
            }
        }
        #endregion

        #region 绑定事件

        /// <summary>
        ///绑定图表类
        /// </summary>
        /// <param name="PlanId"></param>
        public void bindgraph(string PlanId)
        {
            DataTable dt = tp.GetRolesType(PlanId);
            //序列类型
            string serlil = "";
            //序列计划数量
            string seriesArrayPlan = "";
            //序列类型的实际数量
            string seriesArray = "";
            // The planned series uses each role's position (1, 2, 3…) as its value rather than a
            // column from the table. Three roles give "{ y:1, },{ y:2, },{ y:3, },".
            int num = 1;
            //岗位名称
            fname = dt.Rows.Count > 0 ? dt.Rows[0]["Fname"].ToString() : "";
            foreach (DataRow dr in dt.Rows)
            {
                // Role names are JavaScript-encoded and single-quoted to form the x-axis
                // categories, one per row, in the same order as both series.
                serlil += "'" + HttpUtility.JavaScriptStringEncode(dr["Roles_Name"].ToString()) + "',";//序列岗位
                seriesArrayPlan += "{ y:" + num + ",  },";//计划数量
                // ManCont is appended unquoted as the actual count for the role on the same row.
                seriesArray += dr["ManCont"] + ",";//实际数量
                num = num + 1;
            }
            //头文件
            Graph += "  <div id='Graph'  style=\"width:100%;height:250px;\"></div>";
            // The chart is drawn into the #Graph div once the document is ready.
            Graph += "<script type=\"text/javascript\"> $(function () {$('#Graph').highcharts({ chart: { type: 'column'}, title: { text: '" + HttpUtility.JavaScriptStringEncode(fname) + LanguageHelper.GetKey("GrowthPlan_czMap", "") + "' }, xAxis: { categories: [" + serlil + "] },";
            Graph += " yAxis: {min: 0,title: {text: '" + LanguageHelper.GetKey("GrowthPlan_czzhiwei", "") + "' }},";
            Graph += " series: [{name: '" + LanguageHelper.GetKey("GrowthPlan_zhiweijinji", "") + "',data: [" + seriesArrayPlan + "] }";
            // The actual-count series is drawn as a spline over the planned columns.
            Graph += " ,{name: '" + LanguageHelper.GetKey("GrowthPlan_dqrNum", "") + "',color: '#89A54E',type: 'spline',data: [" + seriesArray + "]}";
            Graph += "]}); });</script>";


        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void bindList(string type, string id)
        {
            DataTable dt_user = new DataTable();
            DataTable dt_roles = new DataTable();
            int i = 0;
            cstable.Append(" <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>"); ;
            cstable.Append("<td>" + LanguageHelper.GetKey("User_Name", "") + "</td><td>" + LanguageHelper.GetKey("GrowthPlan_dangqianjs", "") + "</td><td>" + LanguageHelper.GetKey("Learn_jindu", "") + "</td>");
            cstable.Append("</tr></thead><tbody>");
            int count = 0;

            // Users and their current roles for the plan, one table row each.
            dt_user = tp.GetPRINOVIO_Juese(id);
            ///绑定初始化数据

            if (dt_user != null)
            {
                foreach (DataRow row1 in dt_user.Rows)
                {
                    // The progress cell, with id "JD_<User_id>", starts with the Loading text. An
                    // inline call to Getjindu with the user and role ids fills it.
                    cstable.Append("<tr><td>" + HttpUtility.HtmlEncode(row1["user_name"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(row1["Roles_Name"].ToString()) + "</td><td id='JD_" + row1["User_id"] + "'>" + LanguageHelper.GetKey("Loading", "") + "<script  type=\"text/javascript\">Getjindu('" + row1["User_id"] + "','" + row1["Roles_ID"] + "')</script></td></tr>");
                }
                count = dt_user.Rows.Count;
            }


            // With no users, a message row is added before the closing tags. Otherwise the tags
            // just close the table.
            if (count > 0)
            {
                cstable.Append("</tbody></table>");
            }
            else
            {
                cstable.Append("<tr><td colspan='5' style='color:red;text-align:center'>" + LanguageHelper.GetKey("GrowthPlan_notUser", "") + "</td></tr></tbody></table>");
            }
        }
        #endregion

    }
}
