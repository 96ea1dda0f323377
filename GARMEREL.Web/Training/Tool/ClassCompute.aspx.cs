/*
 * Computes per-class statistics for an exam and stores them in one batch. On first load, the
 * dropdown lists exams that have no rows yet in PRINOVIO_ToolClassResult, newest first. On submit,
 * the four threshold inputs and the chosen exam go to ADOTKS_ToolClassResult.GetData, which
 * returns per-class counts and score sums. ConvertDataTable turns these into rows with averages
 * and percentage rates, and SqlBulkCopyImport writes them. Because the dropdown excludes exams
 * that already have results, a computed exam drops out of the list on the next fresh load.
 */
namespace GARMEREL.Web.Training.Tool
{
    using GARMEREL.Busines;
    using RM.Common.DotNetCode;
    using RM.Common.DotNetConfig;
    using RM.Common.DotNetUI;
    using GARMEREL.Web.App_Code;
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Text;
    using CalroTra.Dal;
    using CalroTra.Models;



    public partial class ClassCompute : PageBase
    {





        #region 页面加载




        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps a postback from reloading the dropdown over
            // the posted selection.
            if (!IsPostBack)
            {
                this.BindTypeData();
            }
        }


        #endregion

        #region 绑定数据

        /// <summary>
        /// 绑定专业数据
        /// </summary>
        private void BindTypeData()
        {
            // The NOT IN subquery hides exams that already have computed results; GROUP BY only
            // removes duplicate exam ids.
            StringBuilder _sql = new StringBuilder(@"SELECT  ToolExamCode_Id,ToolExamCode_Name,ToolExamCode_Spell FROM PRINOVIO_ToolExamCode
                                                        WHERE ToolExamCode_Id NOT IN
                                                        (
	                                                        SELECT ToolClassResult_ExamCode_Id FROM PRINOVIO_ToolClassResult GROUP BY ToolClassResult_ExamCode_Id
                                                        )  ORDER BY ToolExamCode_Date DESC");
            DataTable dt = DataFactory.SqlDataBase().GetDataTableBySQL(_sql, "", "", 300);
            // Option text is the exam name and option value is the exam id, which later tags every
            // result row.
            ControlBindHelper.BindHtmlSelect(dt, this.ddl_byExam, "ToolExamCode_Name", "ToolExamCode_Id", string.Empty);
        }




        #endregion

        #region 统计

        /// <summary>
        /// 统计
        /// </summary>
        protected void submitBtn_Click(object sender, EventArgs e)
        {
            // This only checks that the fields are non-empty; non-numeric text such as "abc" still
            // reaches Convert.ToInt32, which throws FormatException.
            if (string.IsNullOrEmpty(this.input_Pass.Value) || string.IsNullOrEmpty(input_Good.Value)
                || string.IsNullOrEmpty(input_Fine.Value) || string.IsNullOrEmpty(input_BestFine.Value)
                || string.IsNullOrEmpty(ddl_byExam.Value) 
                )
            {
                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Compute_notnull"));
                return;
            }

            // The thresholds are passed in the order pass, good, fine, best.
            List<PRINOVIO_ToolClassResult> list = ADOTKS_ToolClassResult.GetData(Convert.ToInt32(input_Pass.Value), Convert.ToInt32(input_Good.Value),
                                            Convert.ToInt32(input_Fine.Value), Convert.ToInt32(input_BestFine.Value), ddl_byExam.Value);

            DataTable dt = this.ConvertDataTable(list, ddl_byExam.Value);//生成需要插入到表的datatable

            // The success or error alert depends only on the boolean returned by the bulk import.
            if (DataFactory.SqlDataBase().SqlBulkCopyImport(dt))
                ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("Compute_tjscu"));
            else ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Compute_excep"));
        }
        /// <summary>
        /// 将list 赋值给datatable
        /// </summary>
        /// <param name="list"></param>
        /// <param name="examKey">需要计算的考试id</param>
        /// <returns></returns>
        private DataTable ConvertDataTable(List<PRINOVIO_ToolClassResult> list,string examKey)
        {
            // The table is named PRINOVIO_ToolClassResult, the same table BindTypeData checks for
            // already computed exams.
            DataTable dt = new DataTable();
            dt.TableName = "PRINOVIO_ToolClassResult";
            dt.Columns.Add("ToolClassResult_Id",typeof(string));
            dt.Columns.Add("ToolClassResult_Class",typeof(string));
            dt.Columns.Add("ToolClassResult_Count",typeof(int));
            dt.Columns.Add("ToolClassResult_SumScore",typeof(string));
            dt.Columns.Add("ToolClassResult_AvgScore",typeof(string));
            dt.Columns.Add("ToolClassResult_PassCount",typeof(int));
            dt.Columns.Add("ToolClassResult_PassRate",typeof(string));
            dt.Columns.Add("ToolClassResult_GoodCount",typeof(int));
            dt.Columns.Add("ToolClassResult_GoodRate",typeof(string));
            dt.Columns.Add("ToolClassResult_FineCount",typeof(int));
            dt.Columns.Add("ToolClassResult_FineRate",typeof(string));
            dt.Columns.Add("ToolClassResult_BestCount",typeof(int));
            dt.Columns.Add("ToolClassResult_BestRate",typeof(string));
            dt.Columns.Add("ToolClassResult_TeacherScore",typeof(string));
            dt.Columns.Add("ToolClassResult_Teacher",typeof(string));
            dt.Columns.Add("ToolClassResult_Nums",typeof(int));
            dt.Columns.Add("ToolClassResult_ExamCode_Id",typeof(string));

            DataRow dr;
            // These values are reused on each iteration; avgscore and the rates must stay
            // unrounded for the teacher score.
            double avgscore, passrate, goodrate, finerate, bestrate;

            foreach(PRINOVIO_ToolClassResult t in list)
            {
                dr = dt.NewRow();
                // Each class row gets a new GUID as its id.
                dr["ToolClassResult_Id"] = CommonHelper.GetGuid;
                dr["ToolClassResult_Class"] =t.ToolClassResult_Class; 
                dr["ToolClassResult_Count"] =t.ToolClassResult_Count;
                dr["ToolClassResult_SumScore"] = t.ToolClassResult_SumScore;
                // The double cast avoids integer division; a count of zero yields Infinity or NaN
                // instead of an exception.
                avgscore = (double)t.ToolClassResult_SumScore / t.ToolClassResult_Count;

                dr["ToolClassResult_AvgScore"] = Math.Round(avgscore, 2);
                dr["ToolClassResult_PassCount"] = t.ToolClassResult_PassCount;

                // For example, 18 passes out of 40 students gives 45.
                passrate = (double)t.ToolClassResult_PassCount / (double)t.ToolClassResult_Count * 100d;

                dr["ToolClassResult_PassRate"] = Math.Round(passrate, 2);
                dr["ToolClassResult_GoodCount"] = t.ToolClassResult_GoodCount;

                goodrate = (double)t.ToolClassResult_GoodCount / (double)t.ToolClassResult_Count * 100d;

                dr["ToolClassResult_GoodRate"] = Math.Round(goodrate, 2);
                dr["ToolClassResult_FineCount"] = t.ToolClassResult_FineCount;

                finerate = (double)t.ToolClassResult_FineCount / (double)t.ToolClassResult_Count * 100d;

                dr["ToolClassResult_FineRate"] = Math.Round(finerate, 2);
                dr["ToolClassResult_BestCount"] = t.ToolClassResult_BestCount;

                bestrate = (double)t.ToolClassResult_BestCount / (double)t.ToolClassResult_Count * 100d;

                dr["ToolClassResult_BestRate"] = Math.Round(bestrate, 2);
                // This is the sum of the unrounded average and the four rates; for example, 72.5 +
                // 45 + 30 + 20 + 10 gives 177.5.
                dr["ToolClassResult_TeacherScore"] = Math.Round(avgscore + passrate + goodrate + finerate + bestrate, 2);
                // Teacher and Nums are stored as database nulls.
                dr["ToolClassResult_Teacher"] = DBNull.Value;
                dr["ToolClassResult_Nums"] = DBNull.Value;
                // Every row is tagged with the selected exam id, which also excludes that exam
                // from the dropdown on later loads.
                dr["ToolClassResult_ExamCode_Id"] = examKey;
                dt.Rows.Add(dr);
            }

            return dt;
            
        }
        #endregion


    }
}
