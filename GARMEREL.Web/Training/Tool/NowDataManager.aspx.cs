/*
 * Shows exam statistics per class as an HTML table held in PageHtml, filtered by the selected exam
 * and subject. Page_Load fills the exam list only on the first request and rebuilds the table on
 * every request; the selection-change handler rebuilds it once more. Consecutive rows with the
 * same subject share one subject cell spanning all of them. Each group's first row gets a
 * placeholder, which is replaced by the real cell once the group's length is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using GARMEREL.Web.App_Code;
using RM.Common.DotNetUI;

namespace GARMEREL.Web.Training.Tool
{
    public class NowDataManager : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DropDownList ddl_QueryType;
        protected DropDownList ddl_Subject;
        protected GARMEREL.Web.UserControl.LoadButton LoadButton1;

        /// <summary>
        /// Holds the generated table markup for the current request.
        /// </summary>
        public StringBuilder PageHtml = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {

            // The exam list is filled only on the first request; on postbacks the posted selection
            // is used as it stands.
            if (!IsPostBack)
                BindDropDownList();

            DataBindGrid();
        }

        /// <summary>
        ///开考信息绑定
        /// </summary>
        private void BindDropDownList()
        {
            StringBuilder strFrom = new StringBuilder("SELECT  ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode");

            DataTable dtData = DataFactory.SqlDataBase().GetDataTableBySQL(strFrom); //获取信息表信息
            ControlBindHelper.BindDropDownList(dtData, ddl_QueryType, "ToolExamCode_Name", "ToolExamCode_Id", "");
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBindGrid()
        {
            // Cleared first because a selection change runs this method twice in one postback,
            // from Page_Load and from the change handler, and the second run must replace the
            // first run's output.
            PageHtml.Clear();
            StringBuilder strWhere = new StringBuilder();
            // An empty selected value adds no condition; quotes are doubled before the value goes
            // into the SQL text.
            if (!string.IsNullOrEmpty(ddl_QueryType.SelectedValue))
                strWhere.AppendFormat(" AND ToolStaResu_ExamCode_Id='{0}'", ddl_QueryType.SelectedValue.Replace("'", "''"));

            if (!string.IsNullOrEmpty(ddl_Subject.SelectedValue))
                strWhere.AppendFormat(" AND ToolStaResu_Subject='{0}'", ddl_Subject.SelectedValue.Replace("'", "''"));

            System.Collections.IList list = CalroTra.Dal.ADOTKS_ToolStaResu.GetList(strWhere.ToString());
            //不存在时的显示提示,
            if (list == null || list.Count < 1)
            {
                // A null or empty result produces a single message row and no header.
                PageHtml.Append("<table id=\"table1\" class=\"grid\"><tr><td colspan='14' style='color:red;text-align:center'>没有找到相关考试的信息</td></tr></table>");
                return;
            }

            //表头
            PageHtml.Append(" <table id=\"table1\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\"><thead><tr>");
            PageHtml.Append("<td>科目</td><td>班级名称</td><td>人数</td><td>总分</td><td>平均分</td><td>及格人数</td><td>及格比率</td><td>良好人数</td><td>良好比率</td><td>优秀人数</td><td>优秀比率</td><td>特优人数</td><td>特优比率</td><td>隶属考试</td>");
            PageHtml.Append("</tr></thead><tbody>");

            string nameTitle = string.Empty;
            int rowSpanNums = 1;

            foreach (CalroTra.Models.PRINOVIO_ToolStaResu item in list)
            {
                // Same subject as the previous row: the row is counted into the current group and
                // emitted without a subject cell. Format slot {0} is not used here.
                if (item.ToolStaResu_Subject == nameTitle)
                {
                    rowSpanNums++;
                    PageHtml.AppendFormat("<tr><td title='班级名称' >{1}</td><td title='人数' >{2}</td><td title='总分' >{3}</td><td title='平均分' >{4}</td><td title='及格人数' >{5}</td><td  title='及格比率'  >{6}</td><td title='良好人数' >{7}</td><td title='良好比率'>{8}</td><td title='优秀人数'>{9}</td><td title='优秀比率' >{10}</td><td title='特优人数' >{11}</td><td title='特优比率' >{12}</td><td title='隶属考试' >{13}</td></tr>", item.ToolStaResu_SubjectTeacher, item.ToolStaResu_ClassName, item.ToolStaResu_Count, item.ToolStaResu_SumScore, item.ToolStaResu_AvgScore, item.ToolStaResu_PassCount, item.ToolStaResu_PassRate, item.ToolStaResu_GoodCount, item.ToolStaResu_GoodRate, item.ToolStaResu_ExcellenceCount, item.ToolStaResu__ExcellenceRate, item.ToolStaResu_BestGoodCount, item.ToolStaResu_BestGoodRate, item.ToolStaResu_ExamCode_Id);
                }
                else
                {
                    // A new subject closes the previous group: the one placeholder still in the
                    // buffer becomes a subject cell whose rowspan is the group size. On the first
                    // item the buffer holds no placeholder, so this replace changes nothing.
                    string s1 = PageHtml.ToString();
                    string s2 = "@FuckOffice";
                    string s3 = "<td title='科目' rowspan=\"" + rowSpanNums + "\">" + nameTitle + "</td>"; ;
                    string s = s1.Replace(s2, s3); ;
                    nameTitle = item.ToolStaResu_Subject;
                    PageHtml.Clear();
                    PageHtml.Append(s);
                    rowSpanNums = 1;

                    // Starts the new group's first row with the placeholder in place of the
                    // subject cell; format slots {0} and {1} are not used.
                    PageHtml.AppendFormat("<tr>@FuckOffice<td title='班级名称' >{2}</td><td title='人数' >{3}</td><td title='总分' >{4}</td><td title='平均分' >{5}</td><td title='及格人数' >{6}</td><td title='及格比率' >{7}</td><td title='良好人数' >{8}</td><td title='良好比率' >{9}</td><td title='优秀人数' >{10}</td><td title='优秀比率' >{11}</td><td title='特优人数' >{12}</td><td title='特优比率' >{13}</td><td title='隶属考试' >{14}</td></tr>", item.ToolStaResu_Subject, item.ToolStaResu_SubjectTeacher, item.ToolStaResu_ClassName, item.ToolStaResu_Count, item.ToolStaResu_SumScore, item.ToolStaResu_AvgScore, item.ToolStaResu_PassCount, item.ToolStaResu_PassRate, item.ToolStaResu_GoodCount, item.ToolStaResu_GoodRate, item.ToolStaResu_ExcellenceCount, item.ToolStaResu__ExcellenceRate, item.ToolStaResu_BestGoodCount, item.ToolStaResu_BestGoodRate, item.ToolStaResu_ExamCode_Id);

                }

            }

            // Closes the last group after the loop. Example: subjects Math, Math, English produce
            // a Math cell with rowspan 2 when English arrives, and here an English cell with
            // rowspan 1.
            string tmp1 = PageHtml.ToString();
            string tmp2 = "@FuckOffice";
            string tmp3 = "<td  title='科目' rowspan=\"" + rowSpanNums + "\">" + nameTitle + "</td>";
            string tmp = tmp1.Replace(tmp2, tmp3);
            PageHtml.Clear();
            PageHtml.Append(tmp);
            PageHtml.Append("</tbody></table>");





        }

        /// <summary>
        /// Page_Load has already rebuilt the table on this postback; this call builds it again from
        /// the same selections.
        /// </summary>
        protected void ddl_QueryType_SelectedIndexChanged(object sender, EventArgs e)
        {

            DataBindGrid();

        }
    }
}
