/*
 * Shows the results of one review, chosen in a dropdown, as a paged HTML table sorted by vote
 * count, and exports the same data to Excel. The first load fills the dropdown with every review.
 * Later selection changes and pager events both call DataBindGrid, which appends table markup to
 * strhtml and reports the total to the pager. The export button runs Daochu, which fetches up to
 * 5000 rows, renames the columns to localized headers, drops the two id columns and writes the
 * workbook.
 */
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Review
{
    public partial class PRINOVIO_Review_UE_List : Page
    {

        public string TableTitle = "PRINOVIO_Review";

        public string TableHtml = string.Empty;

        public StringBuilder strhtml = new StringBuilder();

        /// <summary>
        /// Shared by the grid and the export. Both ask it for rows of the selected review, ordered
        /// by PRINOVIO_Review_UEVote descending.
        /// </summary>
        private ADOTKS_Review_Upload DAL = new ADOTKS_Review_Upload();

        #region  加载页面

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The button caption is set on every request, postbacks included.
            daochu.Text = LanguageHelper.GetKey("DaoChu");
            // Reviews are added only on the first load, so a postback does not append a second
            // copy of every review.
            if (!IsPostBack)
            {
                ADOTKS_Review Review_idao = new ADOTKS_Review();
                IList list = Review_idao.GetAll();

                foreach (PRINOVIO_Review item in list)
                {
                    PRINOVIO_Reviewlist.Items.Add(new ListItem(item.PRINOVIO_Review_Name, item.PRINOVIO_Review_ID));
                }
            }

            // Hooked on every request, because handlers attached in code are not kept between
            // requests.
            PageControl1.pageHandler += new EventHandler(this.PageControl1_pageHandler);
        }

        #endregion

        /// <summary>
        /// Review选择框搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PRINOVIO_Review_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageControl1_pageHandler(object sender, EventArgs e)
        {
            DataBindGrid();
        }

        /// <summary>
        /// 导出成绩
        /// </summary>
        protected void Daochu()
        {
            int RecordCount = 0;
            // Page 1 with size 5000 fetches the top 5000 rows by vote in a single call;
            // RecordCount is filled but not used by the export.
            DataTable dt = DAL.GetAll(PRINOVIO_Reviewlist.SelectedValue, 1, 5000, "PRINOVIO_Review_UEVote", "DESC", ref RecordCount);
            // Each renamed column must exist in the result. Columns[name] returns null for a
            // missing column, and setting ColumnName on null throws.
            dt.Columns["rowNum"].ColumnName = LanguageHelper.GetKey("Upgrade_Info6"); //"序号";
            dt.Columns["User_Code"].ColumnName = LanguageHelper.GetKey("User_code"); //"编号";
            dt.Columns["Title"].ColumnName = LanguageHelper.GetKey("User_Title"); //"职称";
            dt.Columns["kemu"].ColumnName = LanguageHelper.GetKey("Mall_zhuanye"); //"专业科目";
            dt.Columns["PRINOVIO_Review_UploadUser"].ColumnName = LanguageHelper.GetKey("Student_name"); //"姓名";
            dt.Columns["Email"].ColumnName = LanguageHelper.GetKey("mail_emailname"); //"邮箱";
            dt.Columns["Phone"].ColumnName = LanguageHelper.GetKey("Phone"); //"手机";
            dt.Columns["PRINOVIO_Review_UploadNmae"].ColumnName = LanguageHelper.GetKey("StuReview_zpm"); //"作品名字";
            dt.Columns["PRINOVIO_Review_UEVote"].ColumnName = LanguageHelper.GetKey("PRINOVIO_Review_UE_cjcs"); //"成绩次数";
            // The id columns are removed after renaming, so the sheet holds only the localized
            // columns.
            dt.Columns.Remove("PRINOVIO_Review_UploadID");
            dt.Columns.Remove("PRINOVIO_Review_ID");

            // The workbook is named from the selected review's text plus the localized report
            // suffix.
            ExcelHelper.ExportExcel(dt, PRINOVIO_Reviewlist.SelectedItem.Text + LanguageHelper.GetKey("PRINOVIO_Review_UE_Report"));

        }

        #region  数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void DataBindGrid()
        {
            int RecordCount = 0;
            string strColumns = string.Empty;
            string _ids = string.Empty;
            StringBuilder strWhere = new StringBuilder("");
            WinForms dal = new WinForms();
            DataTable dt = DAL.GetAll(PRINOVIO_Reviewlist.SelectedValue, PageControl1.PageIndex, PageControl1.PageSize, "PRINOVIO_Review_UEVote", "DESC", ref RecordCount);


            if (dt != null && dt.Rows.Count > 0)
            {
                // Markup is written only when rows exist. With no rows strhtml stays empty, but
                // the pager still receives the total below.
                this.strhtml.Append("<div id=\"container\"></div> <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"grid\" id =\"table1\" data-graph-container=\"#container\" data-graph-type=\"column\">");
                this.strhtml.Append("<thead><tr>");
                this.strhtml.Append("<th>" + LanguageHelper.GetKey("Upgrade_Info6") + "</th>");
                this.strhtml.Append("<th>" + LanguageHelper.GetKey("Student_name") + "</th><th>" +
                                    LanguageHelper.GetKey("User_Title") + "</th><th>" + LanguageHelper.GetKey("Mall_zhuanye")
                                    + "</th><th>" + LanguageHelper.GetKey("User_code") + "</th><th>" + LanguageHelper.GetKey("Phone") + "</th><th>" +
                                    LanguageHelper.GetKey("mail_emailname") + "</th><th>" + LanguageHelper.GetKey("StuReview_zpm") + "</th><th>" +
                                    LanguageHelper.GetKey("PRINOVIO_Review_UE_cjcs") + "</th></tr></thead><tbody>");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The row number restarts at 1 on each page, so the first row of page 2 also
                    // shows 1. Every cell goes through Enc. The upload id is first escaped for a
                    // JavaScript string and then HTML-encoded, because it sits inside a quoted
                    // script argument within an HTML attribute.
                    this.strhtml.Append(" <tr><td style=\"width: 35px; text-align: right;\">" + (i + 1).ToString() +
                        "</td><td>" + Enc(dt.Rows[i]["PRINOVIO_Review_UploadUser"]) + "</td><td>" + Enc(dt.Rows[i]["Title"]) +
                        "</td><td>" + Enc(dt.Rows[i]["kemu"]) + "</td><td>" + Enc(dt.Rows[i]["User_Code"]) +
                        "</td><td>" + Enc(dt.Rows[i]["Phone"]) + "</td><td>" +
                        Enc(dt.Rows[i]["Email"]) + "</td><td>" + Enc(dt.Rows[i]["PRINOVIO_Review_UploadNmae"]) +
                        "</td><td><a href='#' onclick=\"mingxi('" + Enc(HttpUtility.JavaScriptStringEncode(Convert.ToString(dt.Rows[i]["PRINOVIO_Review_UploadID"]))) + "')\">" +
                        Enc(dt.Rows[i]["PRINOVIO_Review_UEVote"]) + "</a></td></tr>");
                }
                strhtml.Append("</tbody></table>");
            }
            PageControl1.RecordCount = Convert.ToInt32(RecordCount);
        }

        /// <summary>
        /// Convert.ToString turns null and DBNull into an empty string, and HtmlEncode then escapes
        /// markup characters, so a&lt;b becomes a&amp;lt;b.
        /// </summary>
        private string Enc(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value));
        }
        #endregion

        #region 97导出

        /// <summary>
        /// Export button handler. The export uses whichever review is selected in the dropdown when
        /// the postback arrives.
        /// </summary>
        protected void Unnamed1_Click(object sender, EventArgs e)
        {
            Daochu();
        }
        #endregion

    }
}
