/*
 * Lists questions in a paged grid, optionally filtered by exam paper and by reference points, and
 * also answers an AJAX delete request. A request with action=delque ends the response with a short
 * result code before any grid setup. Otherwise the grid is built whenever PageControl1 raises its
 * page event.
 */
using System;
using GARMEREL.Web.App_Code;
using System.Text;
using CalroTra.Dal;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;

namespace GARMEREL.Web.Training.TrainingTest
{
    /// <summary>
    /// 试题管理--展示
    /// </summary>
    public partial class Question_List : PageBase
    {
        #region 属性 UI
        public string TableTitle = "Question_List2";
        public string TableHtml = string.Empty;
        #endregion

        #region 加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["action"] != null)
            {
                if (Request["action"] == "delque")
                {
                    string key = Request["keys"];
                    string rm = "";
                    ADOTKS_ExaminationPaper aep = new ADOTKS_ExaminationPaper();
                    // Questions still used by an exam paper are not deleted. The reply is then
                    // "1," followed by each blocking paper's name in 【】.
                    System.Data.DataTable dt = aep.GetExamPaperAllByQid(key);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        rm = "1,";
                        foreach (System.Data.DataRow rr in dt.Rows)
                        {
                            rm += "【" + rr["Examination_Name"].ToString() + "】 ";
                        }
                    }
                    else
                    {
                        // When no paper uses the questions, they are deleted and the reply is "2,"
                        // plus the count DelMany returns, for example "2,3".
                        rm = "2,";

                        ADOTKS_Questions aques = new ADOTKS_Questions();

                        int i=aques.DelMany(key);

                        rm += i;
                    }

                    Response.Write(rm);
                    Response.End();
                }
            }
            else
            {
                // The handler is registered only when no action is given, so a delete request
                // never builds the grid.
                PageControl1.pageHandler += new EventHandler(PageControl1_pageHandler);
            }
        }
        #endregion

        #region PageControl1_pageHandler 委托生成列表
        void PageControl1_pageHandler(object sender, EventArgs e)
        {
            this.DataBindGrid(Request["examId"],Request["rfP"]);
        }
        #endregion

        #region DataBindGrid 生成列表
        /// <summary>
        /// 生成列表
        /// examId 表示是否是选取了题目
        /// referencePoint 范围控制点
        /// </summary>
        private void DataBindGrid(string examId,string referencePoint)
        {
            StringBuilder strWhere = new StringBuilder();
            if (!string.IsNullOrEmpty(examId))
            {
                TableTitle = "Question_List";
                // Filtering by paper switches to the Question_List layout. Single quotes are
                // doubled before the id goes into the SQL text.
                strWhere.AppendFormat(" AND [PRINOVIO_ExaminationPaper].[Examination_EpId] = '{0}' ", examId.Replace("'", "''"));
            }

            // txtrfP carries the reference points across postbacks. The query value seeds it only
            // while the field is empty; after that the hidden field's value is used, even if the
            // query still has one.
            if (txtrfP.Value == "" && !string.IsNullOrEmpty(Request["rfP"]))
            {
                txtrfP.Value = referencePoint;
            }
            else
            {
                referencePoint = txtrfP.Value;
            }

            if (!string.IsNullOrEmpty(referencePoint))
            {
                TableTitle = "Question_List";
                strWhere.AppendFormat(" AND [PRINOVIO_Questions].Questions_ReferencePoint IN ({0})  ", GARMEREL.Web.Training.Courseware.CS_List.QuoteIdList(referencePoint));
            }
            int RecordCount = 0;
            string Keys = string.Empty;
            string newSqlOrder = string.Empty;
            WinForms winform = new WinForms();
            TableHtml = winform.GetListHTML(TableTitle, strWhere.ToString(), PageControl1.PageIndex, PageControl1.PageSize, out Keys, out newSqlOrder, out RecordCount, false);
            PageControl1.RecordCount = Convert.ToInt32(RecordCount);
        }
        #endregion
    }
}
