/*
 * Imports an uploaded Excel workbook of exam scores and stores per-student results and per-subject
 * statistics under one new batch. The click handler checks the batch name, saves the upload into
 * an emptied temp folder, parses it into a DataSet whose tables each stand for one class, and
 * records the batch. It then opens one SQL transaction. For each class table it builds a
 * statistics row for every subject present, using the thresholds typed into the form, and
 * bulk-copies that class's student rows. The collected statistics are bulk-copied last, and the
 * transaction commits only if every copy succeeded.
 */
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotExcel;
using ExcelHelper = RM.Common.DotExcel.ExcelHelper;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.Common.DotNetFile;
using RM.Common.DotNetUI;
using GARMEREL.Web.App_Code;
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Tool
{
    public partial class ImportNowData : PageBase
    {
        /// <summary>
        /// Batch id is drawn once per page instance, so within one request the exam code, every
        /// statistics row and every student row share it.
        /// </summary>
        string typeId = CommonHelper.GetGuid;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void submitBtn_Click(object sender, EventArgs e)
        {
            // The second check rejects names made only of whitespace; the untrimmed value is the
            // one that gets stored.
            if (string.IsNullOrEmpty(statisticsName.Value) || string.IsNullOrEmpty(statisticsName.Value.Trim()))
            {
                ShowMsgHelper.Alert_Error("不允许有空项，请完整的填写数据。");
                return;
            }

            var excelFileStream = Request.Files["imgFile"];

            #region 上传文件

            string resourcePath = Server.MapPath("~/Resources/ExcelTemp/");
            if (!DirFileHelper.IsExistDirectory(resourcePath))
            {
                try
                {
                    // If the folder cannot be created, the import stops with an error message
                    // instead of throwing.
                    DirFileHelper.CreateDirectory(resourcePath);
                }
                catch (Exception)
                {
                    ShowMsgHelper.Alert_Error("服务器配置异常，请联系管理员。");
                    return;
                }
            }
            else
            {
                // An existing temp folder is emptied before each upload, so only this request's
                // file is left in it.
                DirFileHelper.ClearDirectory(resourcePath);
            }

            // Only xls and xlsx are accepted, with a size limit argument of 1000000; the helper
            // returns the saved file name, which is joined to the folder path below.
            string resultPath = UploadHelper.UploadFile(excelFileStream, resourcePath, null, "xls,xlsx", 1000000);

            // The return values 1, 2 and 3 are treated as failed uploads; any other value is used
            // as the file name.
            if (resultPath == "1" || resultPath == "2" || resultPath == "3")
            {
                ShowMsgHelper.Alert_Error("文件上传失败，请稍后重新尝试。");
                return;
            }

            #endregion 上传文件

            #region 解析文件

            ExcelHelper excelHelper = new ExcelHelper(resourcePath + resultPath);

            DataTable dTable = new DataTable();
            dTable.TableName = "PRINOVIO_ToolResuSou";
            // Reads the sheet named 大排名 into the given table; a null result means parsing failed,
            // and nothing has been written yet.
            DataSet fileData = excelHelper.ReadExcelOnUpdateDataSet(dTable, "大排名", null, 3, 4, 1, -1, -1);
            if (fileData == null)
            {
                ShowMsgHelper.Alert_Error("Excel文件解析操作异常，请稍后重新尝试。");
                return;
            }

            #endregion 解析文件

            #region 创建统计批次

            // The batch record reuses typeId, which the statistics and result rows later reference
            // through their ExamCode_Id columns.
            PRINOVIO_ToolExamCode examCodeModel = new PRINOVIO_ToolExamCode();
            examCodeModel.ToolExamCode_Id = typeId;
            examCodeModel.ToolExamCode_Name = statisticsName.Value;
            // The spell field holds the pinyin form of the batch name.
            examCodeModel.ToolExamCode_Spell = new PinyinHelper().mkPinyinString(examCodeModel.ToolExamCode_Name);
            examCodeModel.ToolExamCode_Date = DateTime.Now;

            // If Add reports fewer than one affected row, the import stops.
            if (ADOTKS_ToolExamCode.Add(examCodeModel) < 1)
            {
                ShowMsgHelper.Alert_Error("创建Excel相关信息异常，请稍后重新尝试。");
                return;
            }

            #endregion 创建统计批次

            #region 统计成绩

            // Statistics rows for all classes collect here and are bulk-copied in one go after the
            // loop, so a failure in any class leaves none of them written.
            DataTable statisticsModels = new DataTable();
            statisticsModels.TableName = "PRINOVIO_ToolStaResu";
            // GetStatisticsByColumnIndex fills these columns by name, so renaming one needs the
            // matching change there.
            statisticsModels.Columns.Add("ToolStaResu_Id", typeof(string));
            statisticsModels.Columns.Add("ToolStaResu_Subject", typeof(string));
            statisticsModels.Columns.Add("ToolStaResu_SubjectTeacher", typeof(string));
            statisticsModels.Columns.Add("ToolStaResu_ClassName", typeof(string));
            statisticsModels.Columns.Add("ToolStaResu_Count", typeof(int));
            statisticsModels.Columns.Add("ToolStaResu_SumScore", typeof(double));
            statisticsModels.Columns.Add("ToolStaResu_AvgScore", typeof(double));
            statisticsModels.Columns.Add("ToolStaResu_PassCount", typeof(int));
            statisticsModels.Columns.Add("ToolStaResu_PassRate", typeof(double));
            statisticsModels.Columns.Add("ToolStaResu_GoodCount", typeof(int));
            statisticsModels.Columns.Add("ToolStaResu_GoodRate", typeof(string));
            statisticsModels.Columns.Add("ToolStaResu_ExcellenceCount", typeof(int));
            statisticsModels.Columns.Add("ToolStaResu__ExcellenceRate", typeof(double));
            statisticsModels.Columns.Add("ToolStaResu_BestGoodCount", typeof(int));
            statisticsModels.Columns.Add("ToolStaResu_BestGoodRate", typeof(double));
            statisticsModels.Columns.Add("ToolStaResu_ExamCode_Id", typeof(string));

            // One connection and transaction cover every class's result import and the final
            // statistics copy, so they commit or roll back together.
            SqlServerHelper sqlServerHelper = new SqlServerHelper(string.Empty);
            sqlServerHelper.CreateConnTransaction();
            DataRow newRow;
            try
            {
            // Each table in the parsed DataSet is handled as one class; its TableName becomes the
            // class name in every row built from it.
            foreach (DataTable item in fileData.Tables)
            {
                #region 语文

                // Threshold text is converted with Convert.ToInt32 inside the try, so empty or
                // non-numeric input throws, rolls the transaction back and is rethrown. A null row
                // means the sheet has no column for that subject.
                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 2, "语文", item,
                    Convert.ToInt32(input_ChinesePass.Value), Convert.ToInt32(input_ChineseGood.Value), Convert.ToInt32(input_ChineseFine.Value), Convert.ToInt32(input_ChineseBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 语文

                #region 数学

                // The integer argument is not used to find the column; the column is found by the
                // subject name, and this value is written into the SubjectTeacher field of the
                // row.
                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 3, "数学", item,
                    Convert.ToInt32(input_MathPass.Value), Convert.ToInt32(input_MathGood.Value), Convert.ToInt32(input_MathFine.Value), Convert.ToInt32(input_MathBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 数学

                #region 英语

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 4, "英语", item,
                    Convert.ToInt32(input_EnglishPass.Value), Convert.ToInt32(input_EnglishGood.Value), Convert.ToInt32(input_EnglishFine.Value), Convert.ToInt32(input_EnglishBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 英语

                #region 物理

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 5, "物理", item,
                    Convert.ToInt32(input_PhysicsPass.Value), Convert.ToInt32(input_PhysicsGood.Value), Convert.ToInt32(input_PhysicsFine.Value), Convert.ToInt32(input_PhysicsBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 物理

                #region 化学

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 6, "化学", item,
                    Convert.ToInt32(input_ChemPass.Value), Convert.ToInt32(input_ChemGood.Value), Convert.ToInt32(input_ChemFine.Value), Convert.ToInt32(input_ChemBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 化学

                #region 政治

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 7, "政治", item,
                    Convert.ToInt32(input_PoliticsPass.Value), Convert.ToInt32(input_PoliticsGood.Value), Convert.ToInt32(input_PoliticsFine.Value), Convert.ToInt32(input_PoliticsBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 政治

                #region 历史

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 8, "历史", item,
                    Convert.ToInt32(input_HistoryPass.Value), Convert.ToInt32(input_HistoryGood.Value), Convert.ToInt32(input_HistoryFine.Value), Convert.ToInt32(input_HistoryBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 历史

                #region 生物

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 9, "生物", item,
                    Convert.ToInt32(input_OrganismPass.Value), Convert.ToInt32(input_OrganismGood.Value), Convert.ToInt32(input_OrganismFine.Value), Convert.ToInt32(input_OrganismBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 生物

                #region 地理

                newRow = GetStatisticsByColumnIndex(statisticsModels.NewRow(), 9, "地理", item,
                    Convert.ToInt32(input_GeographyPass.Value), Convert.ToInt32(input_GeographyGood.Value), Convert.ToInt32(input_GeographyFine.Value), Convert.ToInt32(input_GeographyBestFine.Value));
                if (newRow != null)
                    statisticsModels.Rows.Add(newRow);

                #endregion 地理

                // This class's student rows are bulk-copied inside the shared transaction; on
                // failure, everything copied so far is rolled back and the import ends with a
                // message.
                if (!ImportResultData(item, sqlServerHelper))
                {
                    sqlServerHelper.RollBackTransaction();
                    excelHelper.Dispose();
                    ShowMsgHelper.Alert_Error("导入学员成绩数据异常，请检查对应的Excel，或稍后重新尝试本操作。");
                    return;
                }
            }
            }
            catch (Exception)
            {
                // Any exception, such as bad threshold input or a missing required column, rolls
                // back and disposes the workbook before it is rethrown.
                sqlServerHelper.RollBackTransaction();
                excelHelper.Dispose();
                throw;
            }

            // Statistics go in last, and the transaction is committed only when this copy
            // succeeds.
            if (!sqlServerHelper.SqlBulkCopyImportByTransaction(statisticsModels))
            {
                sqlServerHelper.RollBackTransaction();
                ShowMsgHelper.Alert_Error("统计数据造成异常，统计数据没有正确添加到数据库，请稍后重新尝试本操作。");
            }
            else
            {
                sqlServerHelper.SubmitTransaction();
                ShowMsgHelper.AlertMsg("导入数据成功");
                excelHelper.Dispose();
            }

            #endregion 统计成绩
        }

        /// <summary>
        /// 根据列号进行数据统计
        /// </summary>
        /// <param name="columnIndex">列号</param>
        /// <param name="item">数据集</param>
        /// <param name="passScore">及格分数线</param>
        /// <param name="goodScore">良好分数线</param>
        /// <param name="fineScore">优秀分数线</param>
        /// <param name="bestFineScore">优秀分数线</param>
        /// <returns>统计结果实体类</returns>
        private PRINOVIO_ToolStaResu GetStatisticsByColumnIndex(int columnIndex, DataTable item, int passScore = 72, int goodScore = 84, int fineScore = 96, int bestFineScore = 108)
        {
            // Picks the subject column by position, so the subject name is whatever header sits at
            // that index. Thresholds here are strict: with passScore 72, a score of exactly 72
            // does not count as passing.
            string columnName = item.Columns[columnIndex].ColumnName;
            PRINOVIO_ToolStaResu scoreModel = new PRINOVIO_ToolStaResu();

            scoreModel.ToolStaResu_Id = CommonHelper.GetGuid;
            scoreModel.ToolStaResu_Subject = columnName;
            scoreModel.ToolStaResu_ClassName = item.TableName;

            // COUNT with an empty filter covers the whole table; this count is the divisor for
            // every rate and for the average below.
            scoreModel.ToolStaResu_Count = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Empty));

            scoreModel.ToolStaResu_SumScore = Convert.ToDouble(item.Compute(string.Format("SUM({0})", columnName), string.Empty));

            scoreModel.ToolStaResu_PassCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>{1}", columnName, passScore)));
            scoreModel.ToolStaResu_PassRate = Convert.ToDouble((double)scoreModel.ToolStaResu_PassCount / scoreModel.ToolStaResu_Count) * 100;

            scoreModel.ToolStaResu_GoodCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>{1}", columnName, goodScore)));
            scoreModel.ToolStaResu_GoodRate = Convert.ToDouble((double)scoreModel.ToolStaResu_GoodCount / scoreModel.ToolStaResu_Count) * 100;

            scoreModel.ToolStaResu_ExcellenceCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>{1}", columnName, fineScore)));
            scoreModel.ToolStaResu__ExcellenceRate = Convert.ToDouble((double)scoreModel.ToolStaResu_ExcellenceCount / scoreModel.ToolStaResu_Count) * 100;

            scoreModel.ToolStaResu_BestGoodCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>{1}", columnName, bestFineScore)));
            scoreModel.ToolStaResu_BestGoodRate = Convert.ToDouble((double)scoreModel.ToolStaResu_BestGoodCount / scoreModel.ToolStaResu_Count) * 100;

            // The average is the raw sum over the count, with no rounding.
            scoreModel.ToolStaResu_AvgScore = Convert.ToDouble(scoreModel.ToolStaResu_SumScore / scoreModel.ToolStaResu_Count);

            return scoreModel;
        }

        /// <summary>
        /// Fills a prepared statistics row for one subject column found by name, or returns null
        /// when the class table lacks that column, so the caller skips the subject. Thresholds here
        /// are inclusive, and the row carries the batch id.
        /// </summary>
        private DataRow GetStatisticsByColumnIndex(DataRow newRow, int columnIndex, string columnName, DataTable item, int passScore, int goodScore, int fineScore, int bestFineScore)
        {
            if (!item.Columns.Contains(columnName))
                return null;
            // Id, subject name and class name identify the row; the subject name is the sheet's
            // column header.
            newRow["ToolStaResu_Id"] = CommonHelper.GetGuid;
            newRow["ToolStaResu_Subject"] = columnName;
            newRow["ToolStaResu_ClassName"] = item.TableName;
            newRow["ToolStaResu_SubjectTeacher"] = columnIndex;

            int count = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Empty));
            newRow["ToolStaResu_Count"] = count;

            // The filter "true" selects every row. If the column has no values, SUM gives DBNull
            // and the conversion throws, which the caller's catch turns into a rollback.
            double sumScore = Convert.ToDouble(item.Compute(string.Format("SUM({0})", columnName), "true"));
            newRow["ToolStaResu_SumScore"] = Math.Round(sumScore, 2);

            // A score equal to the threshold counts: with passScore 72, a score of 72 passes.
            int passCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>={1}", columnName, passScore)));
            newRow["ToolStaResu_PassCount"] = passCount;
            // The pass rate is stored unrounded while the other rates are rounded to two places;
            // e.g. 30 of 40 gives 75, and 29 of 40 gives 72.5.
            newRow["ToolStaResu_PassRate"] = Convert.ToDouble((double)passCount / count) * 100;

            int goodCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>={1}", columnName, goodScore)));
            newRow["ToolStaResu_GoodCount"] = goodCount;
            // Example: 13 good out of 40 gives 32.5, and 1 of 3 gives 33.33.
            newRow["ToolStaResu_GoodRate"] = Math.Round(Convert.ToDouble((double)goodCount / count) * 100, 2);

            int ExcellenceCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>={1}", columnName, fineScore)));
            newRow["ToolStaResu_ExcellenceCount"] = ExcellenceCount;
            newRow["ToolStaResu__ExcellenceRate"] = Math.Round(Convert.ToDouble((double)ExcellenceCount / count) * 100, 2);

            int BestGoodCount = Convert.ToInt32(item.Compute(string.Format("COUNT({0})", columnName), string.Format("{0}>={1}", columnName, bestFineScore)));
            newRow["ToolStaResu_BestGoodCount"] = BestGoodCount;
            newRow["ToolStaResu_BestGoodRate"] = Math.Round(Convert.ToDouble((double)BestGoodCount / count) * 100, 2);

            // The average uses the unrounded sum, e.g. 2290 over 30 gives 76.333…, stored as
            // 76.33.
            newRow["ToolStaResu_AvgScore"] = Math.Round(Convert.ToDouble(sumScore / count), 2);
            newRow["ToolStaResu_ExamCode_Id"] = typeId;

            return newRow;
        }

        /// <summary>
        /// Copies each student row of one class table into a new table shaped for
        /// PRINOVIO_ToolResuSou and bulk-copies it within the caller's transaction, returning
        /// whether that copy succeeded.
        /// </summary>
        private bool ImportResultData(DataTable item, SqlServerHelper sqlServerHelper)
        {
            // A fresh table is made for each class, so each bulk copy sends only that class's
            // students.
            DataTable resultTable = new DataTable();
            resultTable.TableName = "PRINOVIO_ToolResuSou";
            resultTable.Columns.Add("ToolResuSou_Id", typeof(string));
            resultTable.Columns.Add("ToolResuSou_ExamId", typeof(string));
            resultTable.Columns.Add("ToolResuSou_Name", typeof(string));
            resultTable.Columns.Add("ToolResuSou_Chinese", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Math", typeof(double));
            resultTable.Columns.Add("ToolResuSou_English", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Physics", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Chem", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Politics", typeof(double));
            resultTable.Columns.Add("ToolResuSou_History", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Organism", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Geography", typeof(double));
            resultTable.Columns.Add("ToolResuSou_Class", typeof(string));
            resultTable.Columns.Add("ToolResuSou_ClassTeacher", typeof(string));
            resultTable.Columns.Add("ToolResuSou_SumResult", typeof(double));
            resultTable.Columns.Add("ToolResuSou_ClassRanking", typeof(int));
            resultTable.Columns.Add("ToolResuSou_SchoolRanking", typeof(int));
            resultTable.Columns.Add("ToolResuSou_Former", typeof(int));
            resultTable.Columns.Add("ToolResuSou_Compare", typeof(int));
            resultTable.Columns.Add("ToolResuSou_ExamCode_Id", typeof(string));

            DataRow newRow;
            foreach (DataRow item1 in item.Rows)
            {
                newRow = resultTable.NewRow();

                newRow["ToolResuSou_Id"] = CommonHelper.GetGuid;
                // Exam id and name are read without a presence check, so a class table missing
                // either column throws ArgumentException.
                newRow["ToolResuSou_ExamId"] = item1["ToolResuSou_ExamId"];
                newRow["ToolResuSou_Name"] = item1["ToolResuSou_Name"];
                // Subject and ranking columns are optional; when a sheet lacks one, that field
                // stays DBNull.
                if (item.Columns.Contains("语文")) newRow["ToolResuSou_Chinese"] = item1["语文"];
                if (item.Columns.Contains("数学")) newRow["ToolResuSou_Math"] = item1["数学"];
                if (item.Columns.Contains("英语")) newRow["ToolResuSou_English"] = item1["英语"];
                if (item.Columns.Contains("物理")) newRow["ToolResuSou_Physics"] = item1["物理"];
                if (item.Columns.Contains("化学")) newRow["ToolResuSou_Chem"] = item1["化学"];
                if (item.Columns.Contains("政治")) newRow["ToolResuSou_Politics"] = item1["政治"];
                if (item.Columns.Contains("历史")) newRow["ToolResuSou_History"] = item1["历史"];
                if (item.Columns.Contains("生物")) newRow["ToolResuSou_Organism"] = item1["生物"];
                if (item.Columns.Contains("地理")) newRow["ToolResuSou_Geography"] = item1["地理"];
                // The class comes from the table name and the batch id from the page field, not
                // from the sheet.
                newRow["ToolResuSou_Class"] = item.TableName;
                if (item.Columns.Contains("ToolResuSou_SumResult")) newRow["ToolResuSou_SumResult"] = item1["ToolResuSou_SumResult"];
                newRow["ToolResuSou_ExamCode_Id"] = typeId;
                if (item.Columns.Contains("ToolResuSou_ClassRanking")) newRow["ToolResuSou_ClassRanking"] = item1["ToolResuSou_ClassRanking"];
                if (item.Columns.Contains("ToolResuSou_SchoolRanking")) newRow["ToolResuSou_SchoolRanking"] = item1["ToolResuSou_SchoolRanking"];
                if (item.Columns.Contains("ToolResuSou_Former")) newRow["ToolResuSou_Former"] = item1["ToolResuSou_Former"];
                if (item.Columns.Contains("ToolResuSou_Compare")) newRow["ToolResuSou_Compare"] = item1["ToolResuSou_Compare"];

                resultTable.Rows.Add(newRow);
            }
            // A false result makes the caller roll back every class imported so far.
            return sqlServerHelper.SqlBulkCopyImportByTransaction(resultTable);
        }
    }
}
