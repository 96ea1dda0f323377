/*
 * Stores and loads rows of PRINOVIO_ToolStaResu through one static IDbHelper. Each row holds a
 * subject, teacher, class name, score sum and average, several counts with matching rates, and an
 * exam code id. Add, Update and Delete return what ExecuteBySql reports; this table has no
 * DeleteMark, so GetByKey, GetAll and both GetList overloads see every row. The paged GetList
 * returns plain rows sorted by class name, while the unpaged one joins PRINOVIO_ToolExamCode and
 * puts the exam code's name into the ToolStaResu_ExamCode_Id property. GetByKey is the only
 * instance method; the others are static and share idb.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Text;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADO:PRINOVIO_ToolStaResu
    /// </summary>
	public class ADOTKS_ToolStaResu
	{
	    /// <summary>
        /// 添加一条数据
        /// </summary>
        /// <param name="prinoVio_ToolStaResu">PRINOVIO_ToolStaResu</param>
        /// <returns>int</returns>
        public static int Add(PRINOVIO_ToolStaResu prinoVio_ToolStaResu)
        {
          // All sixteen columns are inserted, ToolStaResu_Id included, so the caller supplies the
          // key; the counts, rates and averages are stored as given, with nothing computed here.
          StringBuilder strSql=new StringBuilder();
          strSql .Append("INSERT INTO PRINOVIO_ToolStaResu (");  
            strSql .Append("ToolStaResu_Id,ToolStaResu_Subject,ToolStaResu_SubjectTeacher,ToolStaResu_ClassName,ToolStaResu_Count,ToolStaResu_SumScore,ToolStaResu_AvgScore,ToolStaResu_PassCount,ToolStaResu_PassRate,ToolStaResu_GoodCount,ToolStaResu_GoodRate,ToolStaResu_ExcellenceCount,ToolStaResu__ExcellenceRate,ToolStaResu_BestGoodCount,ToolStaResu_BestGoodRate,ToolStaResu_ExamCode_Id");
            strSql.Append(") VALUES (");
			strSql.Append("@ToolStaResu_Id,@ToolStaResu_Subject,@ToolStaResu_SubjectTeacher,@ToolStaResu_ClassName,@ToolStaResu_Count,@ToolStaResu_SumScore,@ToolStaResu_AvgScore,@ToolStaResu_PassCount,@ToolStaResu_PassRate,@ToolStaResu_GoodCount,@ToolStaResu_GoodRate,@ToolStaResu_ExcellenceCount,@ToolStaResu__ExcellenceRate,@ToolStaResu_BestGoodCount,@ToolStaResu_BestGoodRate,@ToolStaResu_ExamCode_Id)");
            // ToolStaResu__ExcellenceRate has a double underscore in the column, placeholder,
            // parameter and property alike, and changing one without the others breaks the
            // binding.
            SqlParam[] parameters = {
					new SqlParam("@ToolStaResu_Id", prinoVio_ToolStaResu.ToolStaResu_Id) ,            
                    new SqlParam("@ToolStaResu_Subject", prinoVio_ToolStaResu.ToolStaResu_Subject) ,            
                    new SqlParam("@ToolStaResu_SubjectTeacher", prinoVio_ToolStaResu.ToolStaResu_SubjectTeacher) ,            
                    new SqlParam("@ToolStaResu_ClassName", prinoVio_ToolStaResu.ToolStaResu_ClassName) ,            
                    new SqlParam("@ToolStaResu_Count", prinoVio_ToolStaResu.ToolStaResu_Count) ,            
                    new SqlParam("@ToolStaResu_SumScore", prinoVio_ToolStaResu.ToolStaResu_SumScore) ,            
                    new SqlParam("@ToolStaResu_AvgScore", prinoVio_ToolStaResu.ToolStaResu_AvgScore) ,            
                    new SqlParam("@ToolStaResu_PassCount", prinoVio_ToolStaResu.ToolStaResu_PassCount) ,            
                    new SqlParam("@ToolStaResu_PassRate", prinoVio_ToolStaResu.ToolStaResu_PassRate) ,            
                    new SqlParam("@ToolStaResu_GoodCount", prinoVio_ToolStaResu.ToolStaResu_GoodCount) ,            
                    new SqlParam("@ToolStaResu_GoodRate", prinoVio_ToolStaResu.ToolStaResu_GoodRate) ,            
                    new SqlParam("@ToolStaResu_ExcellenceCount", prinoVio_ToolStaResu.ToolStaResu_ExcellenceCount) ,            
                    new SqlParam("@ToolStaResu__ExcellenceRate", prinoVio_ToolStaResu.ToolStaResu__ExcellenceRate) ,            
                    new SqlParam("@ToolStaResu_BestGoodCount", prinoVio_ToolStaResu.ToolStaResu_BestGoodCount) ,            
                    new SqlParam("@ToolStaResu_BestGoodRate", prinoVio_ToolStaResu.ToolStaResu_BestGoodRate) ,            
                    new SqlParam("@ToolStaResu_ExamCode_Id", prinoVio_ToolStaResu.ToolStaResu_ExamCode_Id)             };
		  return idb.ExecuteBySql(strSql, parameters);
		 }
	    /// <summary>
        /// 修改一条数据
        /// </summary>
        /// <param name="prinoVio_ToolStaResu">PRINOVIO_ToolStaResu</param>
        /// <returns>int</returns>
        public static int Update(PRINOVIO_ToolStaResu prinoVio_ToolStaResu)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ToolStaResu SET ");
            // Unlike the other Update methods in this document, the id is not in the SET list;
            // fifteen columns are overwritten from the object, so it should carry every value, not
            // only the changed ones.
            strSql .Append("ToolStaResu_Subject=@ToolStaResu_Subject,ToolStaResu_SubjectTeacher=@ToolStaResu_SubjectTeacher,ToolStaResu_ClassName=@ToolStaResu_ClassName,ToolStaResu_Count=@ToolStaResu_Count,ToolStaResu_SumScore=@ToolStaResu_SumScore,ToolStaResu_AvgScore=@ToolStaResu_AvgScore,ToolStaResu_PassCount=@ToolStaResu_PassCount,ToolStaResu_PassRate=@ToolStaResu_PassRate,ToolStaResu_GoodCount=@ToolStaResu_GoodCount,ToolStaResu_GoodRate=@ToolStaResu_GoodRate,ToolStaResu_ExcellenceCount=@ToolStaResu_ExcellenceCount,ToolStaResu__ExcellenceRate=@ToolStaResu__ExcellenceRate,ToolStaResu_BestGoodCount=@ToolStaResu_BestGoodCount,ToolStaResu_BestGoodRate=@ToolStaResu_BestGoodRate,ToolStaResu_ExamCode_Id=@ToolStaResu_ExamCode_Id ");  
            // ToolStaResu_Id selects the row; an unknown id changes nothing.
            strSql.Append("WHERE ToolStaResu_Id=@ToolStaResu_Id ");
            SqlParam[] parameters = {
					new SqlParam("@ToolStaResu_Id", prinoVio_ToolStaResu.ToolStaResu_Id) ,            
                    new SqlParam("@ToolStaResu_Subject", prinoVio_ToolStaResu.ToolStaResu_Subject) ,            
                    new SqlParam("@ToolStaResu_SubjectTeacher", prinoVio_ToolStaResu.ToolStaResu_SubjectTeacher) ,            
                    new SqlParam("@ToolStaResu_ClassName", prinoVio_ToolStaResu.ToolStaResu_ClassName) ,            
                    new SqlParam("@ToolStaResu_Count", prinoVio_ToolStaResu.ToolStaResu_Count) ,            
                    new SqlParam("@ToolStaResu_SumScore", prinoVio_ToolStaResu.ToolStaResu_SumScore) ,            
                    new SqlParam("@ToolStaResu_AvgScore", prinoVio_ToolStaResu.ToolStaResu_AvgScore) ,            
                    new SqlParam("@ToolStaResu_PassCount", prinoVio_ToolStaResu.ToolStaResu_PassCount) ,            
                    new SqlParam("@ToolStaResu_PassRate", prinoVio_ToolStaResu.ToolStaResu_PassRate) ,            
                    new SqlParam("@ToolStaResu_GoodCount", prinoVio_ToolStaResu.ToolStaResu_GoodCount) ,            
                    new SqlParam("@ToolStaResu_GoodRate", prinoVio_ToolStaResu.ToolStaResu_GoodRate) ,            
                    new SqlParam("@ToolStaResu_ExcellenceCount", prinoVio_ToolStaResu.ToolStaResu_ExcellenceCount) ,            
                    new SqlParam("@ToolStaResu__ExcellenceRate", prinoVio_ToolStaResu.ToolStaResu__ExcellenceRate) ,            
                    new SqlParam("@ToolStaResu_BestGoodCount", prinoVio_ToolStaResu.ToolStaResu_BestGoodCount) ,            
                    new SqlParam("@ToolStaResu_BestGoodRate", prinoVio_ToolStaResu.ToolStaResu_BestGoodRate) ,            
                    new SqlParam("@ToolStaResu_ExamCode_Id", prinoVio_ToolStaResu.ToolStaResu_ExamCode_Id)             };
		  return idb.ExecuteBySql(strSql, parameters);
		}
		/// <summary>
        /// 删除一条数据
        /// </summary>
        /// <returns>int</returns>
		public static int Delete(string toolStaResu_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_ToolStaResu ");
            // Physical delete; 1=1 is always true, so the id alone decides which row goes.
            strSql.Append("WHERE 1=1 "); 
            strSql.Append(" AND ToolStaResu_Id=@ToolStaResu_Id ");
			SqlParam[] parameters = {
					new SqlParam("@ToolStaResu_Id",toolStaResu_Id)			};
		   return idb.ExecuteBySql(strSql, parameters);
		}
		 	 	   
        /// <summary>
        /// 获得一个实体
        /// </summary>
        /// <returns>PRINOVIO_ToolStaResu</returns>
        public PRINOVIO_ToolStaResu GetByKey(string toolStaResu_Id)
		{
		    
			// An instance method, so callers need an ADOTKS_ToolStaResu object even though it only
			// uses the static idb; it returns the first matching row or null, with no other
			// filter.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  ToolStaResu_Id,ToolStaResu_Subject,ToolStaResu_SubjectTeacher,ToolStaResu_ClassName,ToolStaResu_Count,ToolStaResu_SumScore,ToolStaResu_AvgScore,ToolStaResu_PassCount,ToolStaResu_PassRate,ToolStaResu_GoodCount,ToolStaResu_GoodRate,ToolStaResu_ExcellenceCount,ToolStaResu__ExcellenceRate,ToolStaResu_BestGoodCount,ToolStaResu_BestGoodRate,ToolStaResu_ExamCode_Id FROM PRINOVIO_ToolStaResu ");
            strSql.Append(" WHERE ToolStaResu_Id=@ToolStaResu_Id ");  
			SqlParam[] parameters = {
					new SqlParam("@ToolStaResu_Id",toolStaResu_Id)			};
			IList list= idb.GetDataListBySQL<PRINOVIO_ToolStaResu>(strSql,parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_ToolStaResu)list[0];
            }
            else
            {
                return null;
            }
		}
		  
	
		/// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>PRINOVIO_ToolStaResu</returns>
        public static IList GetAll()
        {
            // Returns every row of the table, with no filter and no ORDER BY, so row order is not
            // defined.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  ToolStaResu_Id,ToolStaResu_Subject,ToolStaResu_SubjectTeacher,ToolStaResu_ClassName,ToolStaResu_Count,ToolStaResu_SumScore,ToolStaResu_AvgScore,ToolStaResu_PassCount,ToolStaResu_PassRate,ToolStaResu_GoodCount,ToolStaResu_GoodRate,ToolStaResu_ExcellenceCount,ToolStaResu__ExcellenceRate,ToolStaResu_BestGoodCount,ToolStaResu_BestGoodRate,ToolStaResu_ExamCode_Id FROM PRINOVIO_ToolStaResu ");
            
            return idb.GetDataListBySQL<PRINOVIO_ToolStaResu>(strSql);
        }
        /// <summary>
        /// 获得分页数据列表
        /// </summary>
        /// <returns>PRINOVIO_ToolStaResu</returns>
        public static IList GetList(string whereSql, int pageIndex, int pageSize, ref int dataCount)
		{
			// WHERE 1=1 lets whereSql be appended as it is when it starts with AND, e.g. " AND
			// ToolStaResu_Subject='Math'"; a null or empty whereSql returns all rows.
			StringBuilder  strSql=new StringBuilder("SELECT  ToolStaResu_Id,ToolStaResu_Subject,ToolStaResu_SubjectTeacher,ToolStaResu_ClassName,ToolStaResu_Count,ToolStaResu_SumScore,ToolStaResu_AvgScore,ToolStaResu_PassCount,ToolStaResu_PassRate,ToolStaResu_GoodCount,ToolStaResu_GoodRate,ToolStaResu_ExcellenceCount,ToolStaResu__ExcellenceRate,ToolStaResu_BestGoodCount,ToolStaResu_BestGoodRate,ToolStaResu_ExamCode_Id FROM PRINOVIO_ToolStaResu WHERE 1=1 ");
            // AppendFormat is called with no arguments, so whereSql is parsed as a format string:
            // doubled braces become single ones, and an item such as {0} throws FormatException.
            if(!string.IsNullOrEmpty(whereSql))  strSql.AppendFormat(whereSql);
            // No parameters are passed, so whereSql must carry its values inline; rows are ordered
            // by ToolStaResu_ClassName with an empty direction string, and dataCount is passed by
            // ref to GetPageList.
            return idb.GetPageList<PRINOVIO_ToolStaResu>(strSql.ToString(), null, "ToolStaResu_ClassName", string.Empty, pageIndex, pageSize, ref dataCount);              		
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>PRINOVIO_ToolStaResu</returns>
        public static IList GetList(string whereSql)
        {
            // The inner join drops any row whose ToolStaResu_ExamCode_Id has no match in
            // PRINOVIO_ToolExamCode. The result's ToolStaResu_ExamCode_Id column carries
            // ToolExamCode_Name, so objects from here hold the name in that property, not the id,
            // and Update would write that name back unless the id is restored.
            StringBuilder strSql = new StringBuilder(@"SELECT [ToolStaResu_Id],[ToolStaResu_Subject],[ToolStaResu_SubjectTeacher],[ToolStaResu_ClassName],[ToolStaResu_Count],[ToolStaResu_SumScore],[ToolStaResu_AvgScore],[ToolStaResu_PassCount],[ToolStaResu_PassRate],[ToolStaResu_GoodCount],[ToolStaResu_GoodRate],[ToolStaResu_ExcellenceCount],[ToolStaResu__ExcellenceRate],[ToolStaResu_BestGoodCount],[ToolStaResu_BestGoodRate],ToolExamCode_Name AS 'ToolStaResu_ExamCode_Id'
                                                        FROM [PRINOVIO_ToolStaResu]
                                                        INNER JOIN PRINOVIO_ToolExamCode ON  PRINOVIO_ToolExamCode.ToolExamCode_Id =PRINOVIO_ToolStaResu.ToolStaResu_ExamCode_Id
                                                        WHERE 1=1 ");
            // Plain Append here, so braces in whereSql pass through unchanged; columns of both
            // joined tables may be used in it.
            if (!string.IsNullOrEmpty(whereSql)) strSql.Append(whereSql);
            // Sorted by teacher, then subject, then class name, so each teacher's subjects come
            // grouped together.
            strSql.Append(" ORDER BY [ToolStaResu_SubjectTeacher],[ToolStaResu_Subject],[ToolStaResu_ClassName] ");
            return idb.GetDataListBySQL<PRINOVIO_ToolStaResu>(strSql);
        }

        /// <summary>
        /// Static helper shared by every method, including the instance GetByKey; it is initialized
        /// before any static member is used.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");
	}
}
