/*
 * Stores per-class exam statistics in PRINOVIO_ToolClassResult and computes them from individual
 * results in PRINOVIO_ToolResuSou. GetData groups one exam's student results by class and counts
 * how many reach each of four score thresholds. It returns unsaved entities with only class,
 * headcount, total and the four counts filled, and anything else must be set before they go to Add
 * or Update. GetListByExamKey reads one exam's stored rows back, joined to the exam table and
 * ranked by teacher score. All methods are static and share one database helper.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
	/// <summary>
	/// ADOTKS_ToolClassResult
	/// </summary>
	public class ADOTKS_ToolClassResult
	{
        /// <summary>
        /// Created once for the type and shared by every call; no method here keeps state of its
        /// own beyond local variables.
        /// </summary>
        private static IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper();

		/// <summary>
		/// Has no body, and every member is static, so an instance is not needed to use this type.
		/// </summary>
		public ADOTKS_ToolClassResult()
		{
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int Add(PRINOVIO_ToolClassResult prinoVio_ToolClassResult)
		{
			StringBuilder strSql=new StringBuilder();
			// Stores all seventeen columns straight from the entity, Id and Nums included; no
			// value is computed or defaulted here.
			strSql.Append("INSERT INTO PRINOVIO_ToolClassResult (ToolClassResult_Id,ToolClassResult_Class,ToolClassResult_Count,ToolClassResult_SumScore,ToolClassResult_AvgScore,ToolClassResult_PassCount,ToolClassResult_PassRate,ToolClassResult_GoodCount,ToolClassResult_GoodRate,ToolClassResult_FineCount,ToolClassResult_FineRate,ToolClassResult_BestCount,ToolClassResult_BestRate,ToolClassResult_TeacherScore,ToolClassResult_Teacher,ToolClassResult_Nums,ToolClassResult_ExamCode_Id) VALUES (@ToolClassResult_Id,@ToolClassResult_Class,@ToolClassResult_Count,@ToolClassResult_SumScore,@ToolClassResult_AvgScore,@ToolClassResult_PassCount,@ToolClassResult_PassRate,@ToolClassResult_GoodCount,@ToolClassResult_GoodRate,@ToolClassResult_FineCount,@ToolClassResult_FineRate,@ToolClassResult_BestCount,@ToolClassResult_BestRate,@ToolClassResult_TeacherScore,@ToolClassResult_Teacher,@ToolClassResult_Nums,@ToolClassResult_ExamCode_Id)");
			// Parameters pair with the column list by name, so a column added to the SQL needs a
			// matching SqlParam here and in Update.
			SqlParam[] parameters = {
					new SqlParam("@ToolClassResult_Id", prinoVio_ToolClassResult.ToolClassResult_Id),
					new SqlParam("@ToolClassResult_Class", prinoVio_ToolClassResult.ToolClassResult_Class),
					new SqlParam("@ToolClassResult_Count", prinoVio_ToolClassResult.ToolClassResult_Count),
					new SqlParam("@ToolClassResult_SumScore", prinoVio_ToolClassResult.ToolClassResult_SumScore),
					new SqlParam("@ToolClassResult_AvgScore", prinoVio_ToolClassResult.ToolClassResult_AvgScore),
					new SqlParam("@ToolClassResult_PassCount", prinoVio_ToolClassResult.ToolClassResult_PassCount),
					new SqlParam("@ToolClassResult_PassRate", prinoVio_ToolClassResult.ToolClassResult_PassRate),
					new SqlParam("@ToolClassResult_GoodCount", prinoVio_ToolClassResult.ToolClassResult_GoodCount),
					new SqlParam("@ToolClassResult_GoodRate", prinoVio_ToolClassResult.ToolClassResult_GoodRate),
					new SqlParam("@ToolClassResult_FineCount", prinoVio_ToolClassResult.ToolClassResult_FineCount),
					new SqlParam("@ToolClassResult_FineRate", prinoVio_ToolClassResult.ToolClassResult_FineRate),
					new SqlParam("@ToolClassResult_BestCount", prinoVio_ToolClassResult.ToolClassResult_BestCount),
					new SqlParam("@ToolClassResult_BestRate", prinoVio_ToolClassResult.ToolClassResult_BestRate),
					new SqlParam("@ToolClassResult_TeacherScore", prinoVio_ToolClassResult.ToolClassResult_TeacherScore),
					new SqlParam("@ToolClassResult_Teacher", prinoVio_ToolClassResult.ToolClassResult_Teacher),
					new SqlParam("@ToolClassResult_Nums", prinoVio_ToolClassResult.ToolClassResult_Nums),
					new SqlParam("@ToolClassResult_ExamCode_Id", prinoVio_ToolClassResult.ToolClassResult_ExamCode_Id)};

			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int Update(PRINOVIO_ToolClassResult prinoVio_ToolClassResult)
		{
			StringBuilder strSql=new StringBuilder();
			// Overwrites every column of the row whose Id matches. The Id is set to itself, and
			// 1=1 filters nothing. This table's queries have no deletemark filter.
			strSql.Append("UPDATE PRINOVIO_ToolClassResult SET ToolClassResult_Id=@ToolClassResult_Id,ToolClassResult_Class=@ToolClassResult_Class,ToolClassResult_Count=@ToolClassResult_Count,ToolClassResult_SumScore=@ToolClassResult_SumScore,ToolClassResult_AvgScore=@ToolClassResult_AvgScore,ToolClassResult_PassCount=@ToolClassResult_PassCount,ToolClassResult_PassRate=@ToolClassResult_PassRate,ToolClassResult_GoodCount=@ToolClassResult_GoodCount,ToolClassResult_GoodRate=@ToolClassResult_GoodRate,ToolClassResult_FineCount=@ToolClassResult_FineCount,ToolClassResult_FineRate=@ToolClassResult_FineRate,ToolClassResult_BestCount=@ToolClassResult_BestCount,ToolClassResult_BestRate=@ToolClassResult_BestRate,ToolClassResult_TeacherScore=@ToolClassResult_TeacherScore,ToolClassResult_Teacher=@ToolClassResult_Teacher,ToolClassResult_Nums=@ToolClassResult_Nums,ToolClassResult_ExamCode_Id=@ToolClassResult_ExamCode_Id WHERE 1=1  AND ToolClassResult_Id=@ToolClassResult_Id ");
			SqlParam[] parameters = {
					new SqlParam("@ToolClassResult_Id", prinoVio_ToolClassResult.ToolClassResult_Id),
					new SqlParam("@ToolClassResult_Class", prinoVio_ToolClassResult.ToolClassResult_Class),
					new SqlParam("@ToolClassResult_Count", prinoVio_ToolClassResult.ToolClassResult_Count),
					new SqlParam("@ToolClassResult_SumScore", prinoVio_ToolClassResult.ToolClassResult_SumScore),
					new SqlParam("@ToolClassResult_AvgScore", prinoVio_ToolClassResult.ToolClassResult_AvgScore),
					new SqlParam("@ToolClassResult_PassCount", prinoVio_ToolClassResult.ToolClassResult_PassCount),
					new SqlParam("@ToolClassResult_PassRate", prinoVio_ToolClassResult.ToolClassResult_PassRate),
					new SqlParam("@ToolClassResult_GoodCount", prinoVio_ToolClassResult.ToolClassResult_GoodCount),
					new SqlParam("@ToolClassResult_GoodRate", prinoVio_ToolClassResult.ToolClassResult_GoodRate),
					new SqlParam("@ToolClassResult_FineCount", prinoVio_ToolClassResult.ToolClassResult_FineCount),
					new SqlParam("@ToolClassResult_FineRate", prinoVio_ToolClassResult.ToolClassResult_FineRate),
					new SqlParam("@ToolClassResult_BestCount", prinoVio_ToolClassResult.ToolClassResult_BestCount),
					new SqlParam("@ToolClassResult_BestRate", prinoVio_ToolClassResult.ToolClassResult_BestRate),
					new SqlParam("@ToolClassResult_TeacherScore", prinoVio_ToolClassResult.ToolClassResult_TeacherScore),
					new SqlParam("@ToolClassResult_Teacher", prinoVio_ToolClassResult.ToolClassResult_Teacher),
					new SqlParam("@ToolClassResult_Nums", prinoVio_ToolClassResult.ToolClassResult_Nums),
					new SqlParam("@ToolClassResult_ExamCode_Id", prinoVio_ToolClassResult.ToolClassResult_ExamCode_Id)};

			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int Delete(string toolClassResult_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Removes the matching row outright.
			strSql.Append("DELETE PRINOVIO_ToolClassResult WHERE 1=1  AND ToolClassResult_Id=@ToolClassResult_Id ");
			SqlParam[] parameters = {
					new SqlParam("@ToolClassResult_Id", toolClassResult_Id)			};

			return idb.ExecuteBySql(strSql,parameters);
		}
		/// <summary>
		/// 得到单个对象实体
		/// </summary>
		/// <param name="toolClassResult_Id"></param>
		/// <returns></returns>
		public static PRINOVIO_ToolClassResult GetByKey(string toolClassResult_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// No deletion filter: any row with the key is returned, and the first one is used if
			// there are several.
			strSql.Append("SELECT  ToolClassResult_Id,ToolClassResult_Class,ToolClassResult_Count,ToolClassResult_SumScore,ToolClassResult_AvgScore,ToolClassResult_PassCount,ToolClassResult_PassRate,ToolClassResult_GoodCount,ToolClassResult_GoodRate,ToolClassResult_FineCount,ToolClassResult_FineRate,ToolClassResult_BestCount,ToolClassResult_BestRate,ToolClassResult_TeacherScore,ToolClassResult_Teacher,ToolClassResult_Nums,ToolClassResult_ExamCode_Id FROM PRINOVIO_ToolClassResult WHERE 1=1  AND ToolClassResult_Id=@ToolClassResult_Id ");
			SqlParam[] parameters = {
					new SqlParam("@ToolClassResult_Id", toolClassResult_Id)			};


			IList ilist = idb.GetDataListBySQL<PRINOVIO_ToolClassResult>(strSql, parameters);
			if (ilist.Count > 0)
			{
				return (PRINOVIO_ToolClassResult)ilist[0];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		/// <returns></returns>
		public static IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
			// Loads every row in the table, across all exams, with no ordering.
			strSql.Append("SELECT  ToolClassResult_Id,ToolClassResult_Class,ToolClassResult_Count,ToolClassResult_SumScore,ToolClassResult_AvgScore,ToolClassResult_PassCount,ToolClassResult_PassRate,ToolClassResult_GoodCount,ToolClassResult_GoodRate,ToolClassResult_FineCount,ToolClassResult_FineRate,ToolClassResult_BestCount,ToolClassResult_BestRate,ToolClassResult_TeacherScore,ToolClassResult_Teacher,ToolClassResult_Nums,ToolClassResult_ExamCode_Id FROM PRINOVIO_ToolClassResult WHERE 1=1 ");
			return idb.GetDataListBySQL<PRINOVIO_ToolClassResult>(strSql);
		}

        /// <summary>
        /// 通过考试号，和分数，在TKS_ToolResuSou表里，以班级进行分组，获得该班级的统计数据
        /// </summary>
        /// <param name="passScore">及格分数</param>
        /// <param name="goodScore">良好分数</param>
        /// <param name="fineScore">优秀分数</param>
        /// <param name="bestFineScore">特优分数</param>
        /// <param name="toolResuSou_ExamCode_Id">考试号</param>
        /// <returns></returns>
        public static List<PRINOVIO_ToolClassResult> GetData(int passScore, int goodScore, int fineScore, int bestFineScore, string toolResuSou_ExamCode_Id)
        {
            // Each subquery is correlated on class and exam with the outer group, so it counts
            // that class's students in this exam whose total is at or above its threshold. The
            // unqualified ToolResuSou_SumResult inside a subquery resolves to TEMP, the nearest
            // table. The counts are cumulative, not bands: with thresholds 60, 75, 85 and 90 and
            // totals 95, 82, 70 and 55, the class gets 4 people, a sum of 302, pass 3, good 2,
            // fine 1 and best 1.
            StringBuilder strSql = new StringBuilder(@"SELECT
                                                        ToolResuSou_Class as '班级' 
                                                        ,COUNT(1) as '人数'
                                                        ,SUM(ToolResuSou_SumResult) as '班总分'
                                                        ,(
	                                                        SELECT COUNT(1) FROM PRINOVIO_ToolResuSou AS TEMP
	                                                        WHERE TEMP.ToolResuSou_Class=PRITABLE.ToolResuSou_Class AND TEMP.ToolResuSou_ExamCode_Id=PRITABLE.ToolResuSou_ExamCode_Id
	                                                        AND ToolResuSou_SumResult>=@pass
                                                        ) as '及格人数'
                                                        ,(
	                                                        SELECT COUNT(1) FROM PRINOVIO_ToolResuSou AS TEMP
	                                                        WHERE TEMP.ToolResuSou_Class=PRITABLE.ToolResuSou_Class AND TEMP.ToolResuSou_ExamCode_Id=PRITABLE.ToolResuSou_ExamCode_Id
	                                                        AND ToolResuSou_SumResult>=@good
                                                        ) as '总良好人数'
                                                        ,(
	                                                        SELECT COUNT(1) FROM PRINOVIO_ToolResuSou AS TEMP
	                                                        WHERE TEMP.ToolResuSou_Class=PRITABLE.ToolResuSou_Class AND TEMP.ToolResuSou_ExamCode_Id=PRITABLE.ToolResuSou_ExamCode_Id
	                                                        AND ToolResuSou_SumResult>=@fine
                                                        ) as '总优秀人数'
                                                        ,(
	                                                        SELECT COUNT(1) FROM PRINOVIO_ToolResuSou AS TEMP
	                                                        WHERE TEMP.ToolResuSou_Class=PRITABLE.ToolResuSou_Class AND TEMP.ToolResuSou_ExamCode_Id=PRITABLE.ToolResuSou_ExamCode_Id
	                                                        AND ToolResuSou_SumResult>=@bestFine
                                                        ) as '总特优人数'
                                                        FROM PRINOVIO_ToolResuSou AS PRITABLE
                                                        WHERE ToolResuSou_ExamCode_Id=@ToolResuSou_ExamCode_Id
                                                        GROUP BY ToolResuSou_Class,ToolResuSou_ExamCode_Id
                                                        ");
            // The thresholds are compared with >=, so a total equal to a threshold counts toward
            // it.
            SqlParam[] parameters = {
                    new SqlParam("@pass", passScore),
                    new SqlParam("@good", goodScore),
                    new SqlParam("@fine", fineScore),
                    new SqlParam("@bestFine", bestFineScore),
                    new SqlParam("@ToolResuSou_ExamCode_Id",toolResuSou_ExamCode_Id)};

            List<PRINOVIO_ToolClassResult> list = new List<PRINOVIO_ToolClassResult>();
            DataTable dataTable = idb.GetDataTableBySQL(strSql, parameters);
            // A null or empty table gives an empty list, never null.
            if (dataTable == null || dataTable.Rows.Count < 1) return list;

            // Columns are read by position, so the SELECT list must stay in this order: class,
            // headcount, total, then the pass, good, fine and best counts. The aliases play no
            // part. The list follows the query's row order, which has no ORDER BY.
            foreach (DataRow row in dataTable.Rows)
            {
                // Id, average, rates, teacher fields, Nums and exam id are not set here and keep
                // the entity's defaults.
                PRINOVIO_ToolClassResult toolClaR = new PRINOVIO_ToolClassResult();

                // GROUP BY puts all NULL classes in one group, and that row's class is left unset.
                if (row[0] != System.DBNull.Value)
                    toolClaR.ToolClassResult_Class = row[0].ToString();

                if (row[1] != System.DBNull.Value)
                    toolClaR.ToolClassResult_Count = Convert.ToInt32(row[1]);

                // SUM gives NULL when every total in the group is NULL, and SumScore is then left
                // unset. The COUNT columns are never NULL, so their checks always pass.
                if (row[2] != System.DBNull.Value)
                    toolClaR.ToolClassResult_SumScore = Convert.ToDouble(row[2]);

                if (row[3] != System.DBNull.Value)
                    toolClaR.ToolClassResult_PassCount = Convert.ToInt32(row[3]);

                if (row[4] != System.DBNull.Value)
                    toolClaR.ToolClassResult_GoodCount = Convert.ToInt32(row[4]);

                if (row[5] != System.DBNull.Value)
                    toolClaR.ToolClassResult_FineCount = Convert.ToInt32(row[5]);

                if (row[6] != System.DBNull.Value)
                    toolClaR.ToolClassResult_BestCount = Convert.ToInt32(row[6]);

                list.Add(toolClaR);
            }
            return list;
        }

        /// <summary>
        /// Returns one exam's stored class results with two fields swapped for derived values. The
        /// exam name from PRINOVIO_ToolExamCode comes back under the ToolClassResult_ExamCode_Id
        /// name, so entities from this method carry that name there rather than the id.
        /// ToolClassResult_Nums is not the stored value but a rank by teacher score, highest first,
        /// and equal scores still get distinct numbers in no set order. The inner join drops
        /// results whose exam id has no exam row.
        /// </summary>
        public static IList GetListByExamKey(string examKey)
        {
            // The final ORDER BY sorts by class, so list order and rank differ. For example, class
            // A at 80 and class B at 90 come back as A with Nums 2, then B with Nums 1.
            StringBuilder strSql=new StringBuilder(@" SELECT [ToolClassResult_Id]
                                                      ,[ToolClassResult_Class]
                                                      ,[ToolClassResult_Count]
                                                      ,[ToolClassResult_SumScore]
                                                      ,[ToolClassResult_AvgScore]
                                                      ,[ToolClassResult_PassCount]
                                                      ,[ToolClassResult_PassRate]
                                                      ,[ToolClassResult_GoodCount]
                                                      ,[ToolClassResult_GoodRate]
                                                      ,[ToolClassResult_FineCount]
                                                      ,[ToolClassResult_FineRate]
                                                      ,[ToolClassResult_BestCount]
                                                      ,[ToolClassResult_BestRate]
                                                      ,[ToolClassResult_TeacherScore]
                                                      ,[ToolClassResult_Teacher]
                                                      ,ToolExamCode_Name as  'ToolClassResult_ExamCode_Id'
	                                                  ,ROW_NUMBER() over(order by [ToolClassResult_TeacherScore] desc) as 'ToolClassResult_Nums'
		                                                FROM PRINOVIO_ToolClassResult
                                                INNER JOIN PRINOVIO_ToolExamCode ON PRINOVIO_ToolExamCode.ToolExamCode_Id=PRINOVIO_ToolClassResult.ToolClassResult_ExamCode_Id
                                                WHERE ToolClassResult_ExamCode_Id=@ToolClassResult_ExamCode_Id
                                                ORDER BY ToolClassResult_Class");
            // examKey is the exam id, matched against the stored ToolClassResult_ExamCode_Id, not
            // the exam name that the SELECT puts in that field.
            SqlParam[] parameters ={
                    new SqlParam("@ToolClassResult_ExamCode_Id",examKey)
                                  };
            return idb.GetDataListBySQL<PRINOVIO_ToolClassResult>(strSql, parameters);
        }

	}
}
