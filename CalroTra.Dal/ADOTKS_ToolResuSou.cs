/*
 * Reads and writes rows of the PRINOVIO_ToolResuSou table, where each row holds one name's scores
 * in nine subjects plus class, teacher, total, exam and ranking columns. Every method builds its
 * SQL in a StringBuilder, binds values as SqlParam objects, and hands both to the one static
 * IDbHelper, so the class keeps no state beyond that helper. Add, Update and Delete return the
 * helper's integer result unchanged. GetByKey, GetAll and GetList map rows to PRINOVIO_ToolResuSou
 * through GetDataListBySQL or GetPageList. The two exam-id queries join PRINOVIO_ToolExamCode, and
 * GetDataListByExamId maps its DataTable by hand, putting -1.0 in subject scores that are NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetBean;
using System.Collections;
using System.Data;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase.DataBase;
using CalroTra.Models;
using GARMEREL.Busines;
namespace CalroTra.Dal
{
	/// <summary>
	/// All members are static, so callers use the class without creating an instance, and every
	/// call goes through the same idb.
	/// </summary>
	public class ADOTKS_ToolResuSou
	{
        /// <summary>
        /// One SqlServerHelper is created when the class is first used and is shared by every
        /// method and every caller. Each call passes it a fresh StringBuilder and parameter array,
        /// so nothing from one call carries over to the next.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper();

        /// <summary>
        /// 增
        /// </summary>
        /// <param name="prinoVio_ToolResuSou"></param>
        /// <returns></returns>
		public static int Add(PRINOVIO_ToolResuSou prinoVio_ToolResuSou)
		{
            StringBuilder strSql = new StringBuilder();
            // Inserts all twenty columns, including ToolResuSou_Id. Whatever the object holds in
            // ToolResuSou_Id is written as the key, because this method does not create one.
            strSql.Append("INSERT INTO PRINOVIO_ToolResuSou (ToolResuSou_Id,ToolResuSou_ExamId,ToolResuSou_Name,ToolResuSou_Chinese,ToolResuSou_Math,ToolResuSou_English,ToolResuSou_Physics,ToolResuSou_Chem,ToolResuSou_Politics,ToolResuSou_History,ToolResuSou_Organism,ToolResuSou_Geography,ToolResuSou_Class,ToolResuSou_ClassTeacher,ToolResuSou_SumResult,ToolResuSou_ExamCode_Id,ToolResuSou_ClassRanking,ToolResuSou_SchoolRanking,ToolResuSou_Former,ToolResuSou_Compare) VALUES (@ToolResuSou_Id,@ToolResuSou_ExamId,@ToolResuSou_Name,@ToolResuSou_Chinese,@ToolResuSou_Math,@ToolResuSou_English,@ToolResuSou_Physics,@ToolResuSou_Chem,@ToolResuSou_Politics,@ToolResuSou_History,@ToolResuSou_Organism,@ToolResuSou_Geography,@ToolResuSou_Class,@ToolResuSou_ClassTeacher,@ToolResuSou_SumResult,@ToolResuSou_ExamCode_Id,@ToolResuSou_ClassRanking,@ToolResuSou_SchoolRanking,@ToolResuSou_Former,@ToolResuSou_Compare)");

            // The array lists Organism and Geography first, unlike the column list. Each value
            // reaches the statement through its @name in the SQL text, so the array order does not
            // need to match the column order. Each of the twenty placeholders needs exactly one
            // SqlParam here.
            SqlParam[] parameters = {
                        new SqlParam("@ToolResuSou_Organism",prinoVio_ToolResuSou.ToolResuSou_Organism),
                        new SqlParam("@ToolResuSou_Geography",prinoVio_ToolResuSou.ToolResuSou_Geography),
			            new SqlParam("@ToolResuSou_Id",prinoVio_ToolResuSou.ToolResuSou_Id),            
                        new SqlParam("@ToolResuSou_ExamId",prinoVio_ToolResuSou.ToolResuSou_ExamId),            
                        new SqlParam("@ToolResuSou_Name",prinoVio_ToolResuSou.ToolResuSou_Name),            
                        new SqlParam("@ToolResuSou_Chinese",prinoVio_ToolResuSou.ToolResuSou_Chinese),            
                        new SqlParam("@ToolResuSou_Math",prinoVio_ToolResuSou.ToolResuSou_Math),            
                        new SqlParam("@ToolResuSou_English",prinoVio_ToolResuSou.ToolResuSou_English),            
                        new SqlParam("@ToolResuSou_Physics",prinoVio_ToolResuSou.ToolResuSou_Physics),            
                        new SqlParam("@ToolResuSou_Chem",prinoVio_ToolResuSou.ToolResuSou_Chem),            
                        new SqlParam("@ToolResuSou_Politics",prinoVio_ToolResuSou.ToolResuSou_Politics),            
                        new SqlParam("@ToolResuSou_History",prinoVio_ToolResuSou.ToolResuSou_History),            
                        new SqlParam("@ToolResuSou_Class",prinoVio_ToolResuSou.ToolResuSou_Class),            
                        new SqlParam("@ToolResuSou_ClassTeacher",prinoVio_ToolResuSou.ToolResuSou_ClassTeacher),            
                        new SqlParam("@ToolResuSou_SumResult",prinoVio_ToolResuSou.ToolResuSou_SumResult),            
                        new SqlParam("@ToolResuSou_ExamCode_Id",prinoVio_ToolResuSou.ToolResuSou_ExamCode_Id),            
                        new SqlParam("@ToolResuSou_ClassRanking",prinoVio_ToolResuSou.ToolResuSou_ClassRanking),            
                        new SqlParam("@ToolResuSou_SchoolRanking",prinoVio_ToolResuSou.ToolResuSou_SchoolRanking),            
                        new SqlParam("@ToolResuSou_Former",prinoVio_ToolResuSou.ToolResuSou_Former),
                        new SqlParam("@ToolResuSou_Compare",prinoVio_ToolResuSou.ToolResuSou_Compare)
		              };

            // Returns the integer from ExecuteBySql as is. There is no check or exception handling
            // in this method, so a failure in the helper or the database reaches the caller
            // however the helper reports it.
            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 改
        /// </summary>
        /// <param name="prinoVio_ToolResuSou"></param>
        /// <returns></returns>
		public static int Update(PRINOVIO_ToolResuSou prinoVio_ToolResuSou)
		{
            StringBuilder strSql = new StringBuilder();

            // Sets every column except ToolResuSou_Id, which is used only in WHERE to pick the
            // row. All nineteen other columns are overwritten from the object, so a property the
            // caller left unset also replaces the stored value. If no row has that id, nothing
            // changes.
            strSql.Append("UPDATE PRINOVIO_ToolResuSou SET ToolResuSou_ExamId=@ToolResuSou_ExamId,ToolResuSou_Name=@ToolResuSou_Name,ToolResuSou_Chinese=@ToolResuSou_Chinese,ToolResuSou_Math=@ToolResuSou_Math,ToolResuSou_English=@ToolResuSou_English,ToolResuSou_Physics=@ToolResuSou_Physics,ToolResuSou_Chem=@ToolResuSou_Chem,ToolResuSou_Politics=@ToolResuSou_Politics,ToolResuSou_History=@ToolResuSou_History,ToolResuSou_Organism=@ToolResuSou_Organism,ToolResuSou_Geography=@ToolResuSou_Geography,ToolResuSou_Class=@ToolResuSou_Class,ToolResuSou_ClassTeacher=@ToolResuSou_ClassTeacher,ToolResuSou_SumResult=@ToolResuSou_SumResult,ToolResuSou_ExamCode_Id=@ToolResuSou_ExamCode_Id,ToolResuSou_ClassRanking=@ToolResuSou_ClassRanking,ToolResuSou_SchoolRanking=@ToolResuSou_SchoolRanking,ToolResuSou_Former=@ToolResuSou_Former,ToolResuSou_Compare=@ToolResuSou_Compare WHERE ToolResuSou_Id=@ToolResuSou_Id ");

            // These are the same twenty parameters as in Add. Here @ToolResuSou_Id feeds only the
            // WHERE clause.
            SqlParam[] parameters = {
                        new SqlParam("@ToolResuSou_Organism",prinoVio_ToolResuSou.ToolResuSou_Organism),
                        new SqlParam("@ToolResuSou_Geography",prinoVio_ToolResuSou.ToolResuSou_Geography),
			            new SqlParam("@ToolResuSou_Id",prinoVio_ToolResuSou.ToolResuSou_Id),            
                        new SqlParam("@ToolResuSou_ExamId",prinoVio_ToolResuSou.ToolResuSou_ExamId),            
                        new SqlParam("@ToolResuSou_Name",prinoVio_ToolResuSou.ToolResuSou_Name),            
                        new SqlParam("@ToolResuSou_Chinese",prinoVio_ToolResuSou.ToolResuSou_Chinese),            
                        new SqlParam("@ToolResuSou_Math",prinoVio_ToolResuSou.ToolResuSou_Math),            
                        new SqlParam("@ToolResuSou_English",prinoVio_ToolResuSou.ToolResuSou_English),            
                        new SqlParam("@ToolResuSou_Physics",prinoVio_ToolResuSou.ToolResuSou_Physics),            
                        new SqlParam("@ToolResuSou_Chem",prinoVio_ToolResuSou.ToolResuSou_Chem),            
                        new SqlParam("@ToolResuSou_Politics",prinoVio_ToolResuSou.ToolResuSou_Politics),            
                        new SqlParam("@ToolResuSou_History",prinoVio_ToolResuSou.ToolResuSou_History),            
                        new SqlParam("@ToolResuSou_Class",prinoVio_ToolResuSou.ToolResuSou_Class),            
                        new SqlParam("@ToolResuSou_ClassTeacher",prinoVio_ToolResuSou.ToolResuSou_ClassTeacher),            
                        new SqlParam("@ToolResuSou_SumResult",prinoVio_ToolResuSou.ToolResuSou_SumResult),            
                        new SqlParam("@ToolResuSou_ExamCode_Id",prinoVio_ToolResuSou.ToolResuSou_ExamCode_Id),            
                        new SqlParam("@ToolResuSou_ClassRanking",prinoVio_ToolResuSou.ToolResuSou_ClassRanking),            
                        new SqlParam("@ToolResuSou_SchoolRanking",prinoVio_ToolResuSou.ToolResuSou_SchoolRanking),            
                        new SqlParam("@ToolResuSou_Former",prinoVio_ToolResuSou.ToolResuSou_Former),
                        new SqlParam("@ToolResuSou_Compare",prinoVio_ToolResuSou.ToolResuSou_Compare)
		              };

            // Returns ExecuteBySql's result with no check, so an update that matched no row is
            // handed back the same way as one that matched.
            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 删
        /// </summary>
        /// <param name="toolResuSou_Id"></param>
        /// <returns></returns>
		public static int Delete(string toolResuSou_Id)
		{
            StringBuilder strSql = new StringBuilder();
            // T-SQL accepts DELETE without FROM. The 1=1 is always true, so only the id comparison
            // decides which rows are removed, and an id that matches nothing deletes nothing.
            strSql.Append("DELETE PRINOVIO_ToolResuSou WHERE 1=1  AND ToolResuSou_Id=@ToolResuSou_Id ");
            SqlParam[] parameters = {
			            new SqlParam("@ToolResuSou_Id",toolResuSou_Id)			};

            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 通过主键获得实体对象
        /// </summary>
        /// <param name="toolResuSou_Id"></param>
        /// <returns></returns>
		public static PRINOVIO_ToolResuSou GetByKey(string toolResuSou_Id)
		{
		    StringBuilder strSql=new StringBuilder();
            // Reads eighteen columns by key, the same column list that GetAll and GetList use.
            strSql.Append("SELECT  ToolResuSou_Id,ToolResuSou_ExamId,ToolResuSou_Name,ToolResuSou_Chinese,ToolResuSou_Math,ToolResuSou_English,ToolResuSou_Physics,ToolResuSou_Chem,ToolResuSou_Politics,ToolResuSou_History,ToolResuSou_Class,ToolResuSou_ClassTeacher,ToolResuSou_SumResult,ToolResuSou_ExamCode_Id,ToolResuSou_ClassRanking,ToolResuSou_SchoolRanking,ToolResuSou_Former,ToolResuSou_Compare FROM PRINOVIO_ToolResuSou WHERE ToolResuSou_Id=@ToolResuSou_Id ");
            SqlParam[] parameters = {
			            new SqlParam("@ToolResuSou_Id", toolResuSou_Id)			};

            // GetDataListBySQL maps each result row to a PRINOVIO_ToolResuSou. There is no ORDER
            // BY, so if two rows shared the id, which one lands at list[0] is up to the server.
            IList list = idb.GetDataListBySQL<PRINOVIO_ToolResuSou>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_ToolResuSou)list[0];
            }
            else
            {
                // A key with no matching row yields null rather than an exception, so callers must
                // test for null before using the result.
                return null;
            }
		}
        /// <summary>
        /// 获取全部数据集合
        /// </summary>
        /// <returns></returns>
		public static IList GetAll()
		{
		    StringBuilder strSql=new StringBuilder();
            // There is no WHERE clause, so every row of the table comes back in one list, with no
            // paging and in server order.
            strSql.Append("SELECT  ToolResuSou_Id,ToolResuSou_ExamId,ToolResuSou_Name,ToolResuSou_Chinese,ToolResuSou_Math,ToolResuSou_English,ToolResuSou_Physics,ToolResuSou_Chem,ToolResuSou_Politics,ToolResuSou_History,ToolResuSou_Class,ToolResuSou_ClassTeacher,ToolResuSou_SumResult,ToolResuSou_ExamCode_Id,ToolResuSou_ClassRanking,ToolResuSou_SchoolRanking,ToolResuSou_Former,ToolResuSou_Compare FROM PRINOVIO_ToolResuSou  ");
            return idb.GetDataListBySQL<PRINOVIO_ToolResuSou>(strSql);
		}
        /// <summary>
        /// 分页返回List集合
        /// </summary>
        /// <param name="whereSql"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="dataCount"></param>
        /// <returns></returns>
        public static IList GetList(string whereSql, int pageIndex, int pageSize, ref int dataCount)
        {
            // WHERE 1=1 lets whereSql be appended as it stands. The text must therefore begin with
            // AND (or another continuation of a condition) and be complete SQL, because no
            // parameters are bound for it.
            StringBuilder strSql = new StringBuilder("SELECT  ToolResuSou_Id,ToolResuSou_ExamId,ToolResuSou_Name,ToolResuSou_Chinese,ToolResuSou_Math,ToolResuSou_English,ToolResuSou_Physics,ToolResuSou_Chem,ToolResuSou_Politics,ToolResuSou_History,ToolResuSou_Class,ToolResuSou_ClassTeacher,ToolResuSou_SumResult,ToolResuSou_ExamCode_Id,ToolResuSou_ClassRanking,ToolResuSou_SchoolRanking,ToolResuSou_Former,ToolResuSou_Compare FROM PRINOVIO_ToolResuSou  WHERE 1=1 ");
            // A null or empty whereSql adds nothing, and the query then covers the whole table.
            // For example, whereSql " AND ToolResuSou_Class='3'" produces "...WHERE 1=1 AND
            // ToolResuSou_Class='3'".
            if (!string.IsNullOrEmpty(whereSql)) strSql.AppendFormat(whereSql);
            // Hands GetPageList the finished SQL, null in place of parameters, the column name
            // ToolResuSou_Name, an empty string, and the page index and size. dataCount is passed
            // by ref, so any value GetPageList writes there reaches the caller.
            return idb.GetPageList<PRINOVIO_ToolResuSou>(strSql.ToString(), null, "ToolResuSou_Name", string.Empty, pageIndex, pageSize, ref dataCount);
        }
        /// <summary>
        /// 获取class集
        /// </summary>
        /// <returns></returns>
        public static string[] GetClassList()
        {
            // arr stays null unless rows come back, so an empty table yields null, not an empty
            // array.
            string[] arr = null;
            // GROUP BY yields one row per distinct class value, so duplicates collapse. For
            // example, classes 1, 1 and 2 across three rows give two entries. There is no ORDER
            // BY, so the array follows whatever order the server returns.
            StringBuilder strSql = new StringBuilder("SELECT ToolResuSou_Class FROM PRINOVIO_ToolResuSou GROUP BY ToolResuSou_Class");
            DataTable dt = idb.GetDataTableBySQL(strSql);
            if (dt != null && dt.Rows.Count > 0)
            {
                arr = new string[dt.Rows.Count];
                // Column 0 is the only column selected. A NULL class forms its own group, and
                // DBNull.ToString() turns it into an empty string in the array.
                for (int i = 0; i < dt.Rows.Count;i++ )
                    arr[i] =dt.Rows[i][0].ToString();
            }
            return arr;
        }

        /// <summary>
        /// 获取根据考试id获得考试结果
        /// </summary>
        /// <returns></returns>
        public static IList GetListByExamId(string examId)
        {
            // Selects the nineteen stored columns, Organism and Geography included, plus
            // ToolExamCode_Name aliased as ToolResuSou_ExamCode_Id. In these results that property
            // therefore holds the exam code's name rather than its id. The INNER JOIN drops any
            // row whose ToolResuSou_ExamCode_Id has no match in PRINOVIO_ToolExamCode.
            StringBuilder strSql = new StringBuilder(
                                    @" SELECT [ToolResuSou_Id],[ToolResuSou_ExamId],[ToolResuSou_Name],[ToolResuSou_Chinese],[ToolResuSou_Math],[ToolResuSou_English],[ToolResuSou_Physics],[ToolResuSou_Chem],[ToolResuSou_Politics],[ToolResuSou_History],[ToolResuSou_Organism],[ToolResuSou_Geography],[ToolResuSou_Class],[ToolResuSou_ClassTeacher],[ToolResuSou_SumResult],[ToolResuSou_ClassRanking],[ToolResuSou_SchoolRanking],[ToolResuSou_Former],[ToolResuSou_Compare],ToolExamCode_Name as 'ToolResuSou_ExamCode_Id'
                                                        FROM [PRINOVIO_ToolResuSou]
                                                        INNER JOIN PRINOVIO_ToolExamCode ON PRINOVIO_ToolExamCode.ToolExamCode_Id=[PRINOVIO_ToolResuSou].[ToolResuSou_ExamCode_Id]
                                                        WHERE ToolResuSou_ExamId=@ToolResuSou_ExamId");
            SqlParam[] parameters = {
			            new SqlParam("@ToolResuSou_ExamId", examId)			};
            // Mapping is left to GetDataListBySQL, so NULL columns end up however that helper
            // treats them. In GetDataListByExamId the mapping and its NULL defaults are written
            // out in the method itself.
            return idb.GetDataListBySQL<PRINOVIO_ToolResuSou>(strSql, parameters);
        }
        /// <summary>
        /// Runs the same join and filter as GetListByExamId, but builds a typed List from a
        /// DataTable field by field, so the defaults for NULL columns are decided here.
        /// </summary>
        public static List<PRINOVIO_ToolResuSou> GetDataListByExamId(string examId)
        {
            StringBuilder strSql = new StringBuilder(
                                    @" SELECT [ToolResuSou_Id],[ToolResuSou_ExamId],[ToolResuSou_Name],[ToolResuSou_Chinese],[ToolResuSou_Math],[ToolResuSou_English],[ToolResuSou_Physics],[ToolResuSou_Chem],[ToolResuSou_Politics],[ToolResuSou_History],[ToolResuSou_Organism],[ToolResuSou_Geography],[ToolResuSou_Class],[ToolResuSou_ClassTeacher],[ToolResuSou_SumResult],[ToolResuSou_ClassRanking],[ToolResuSou_SchoolRanking],[ToolResuSou_Former],[ToolResuSou_Compare],ToolExamCode_Name as 'ToolResuSou_ExamCode_Id'
                                                        FROM [PRINOVIO_ToolResuSou]
                                                        INNER JOIN PRINOVIO_ToolExamCode ON PRINOVIO_ToolExamCode.ToolExamCode_Id=[PRINOVIO_ToolResuSou].[ToolResuSou_ExamCode_Id]
                                                        WHERE ToolResuSou_ExamId=@ToolResuSou_ExamId");
            SqlParam[] parameters = {
			            new SqlParam("@ToolResuSou_ExamId", examId)			};
            List<PRINOVIO_ToolResuSou> list = new List<PRINOVIO_ToolResuSou>();
            DataTable d = idb.GetDataTableBySQL(strSql, parameters);
            // A null table or zero rows returns null instead of an empty list, so callers must
            // test for null before iterating.
            if (d == null || d.Rows.Count < 1) return null;
            foreach (DataRow r in d.Rows)
            {
                // Each row gets a new object. Strings are copied only when the column is not NULL;
                // otherwise they keep whatever the new object starts with.
                PRINOVIO_ToolResuSou sou = new PRINOVIO_ToolResuSou();
                if (r["ToolResuSou_Id"] != DBNull.Value) sou.ToolResuSou_Id = Convert.ToString(r["ToolResuSou_Id"]);
                if (r["ToolResuSou_ExamId"] != DBNull.Value) sou.ToolResuSou_ExamId = Convert.ToString(r["ToolResuSou_ExamId"]);
                if (r["ToolResuSou_Name"] != DBNull.Value) sou.ToolResuSou_Name = Convert.ToString(r["ToolResuSou_Name"]);
                // A NULL subject score becomes -1.0, so a missing score can be told apart from a
                // stored 0. For example, a row with Math NULL and English 0 gives Math -1.0 and
                // English 0.0. The same rule covers all nine subjects.
                if (r["ToolResuSou_Chinese"] != DBNull.Value) sou.ToolResuSou_Chinese = Convert.ToDouble(r["ToolResuSou_Chinese"]); else sou.ToolResuSou_Chinese = -1.0;
                if (r["ToolResuSou_Math"] != DBNull.Value) sou.ToolResuSou_Math = Convert.ToDouble(r["ToolResuSou_Math"]); else sou.ToolResuSou_Math = -1.0;
                if (r["ToolResuSou_English"] != DBNull.Value) sou.ToolResuSou_English = Convert.ToDouble(r["ToolResuSou_English"]); else sou.ToolResuSou_English = -1.0;
                if (r["ToolResuSou_Physics"] != DBNull.Value) sou.ToolResuSou_Physics = Convert.ToDouble(r["ToolResuSou_Physics"]); else sou.ToolResuSou_Physics = -1.0;
                if (r["ToolResuSou_Chem"] != DBNull.Value) sou.ToolResuSou_Chem = Convert.ToDouble(r["ToolResuSou_Chem"]); else sou.ToolResuSou_Chem = -1.0;
                if (r["ToolResuSou_Politics"] != DBNull.Value) sou.ToolResuSou_Politics = Convert.ToDouble(r["ToolResuSou_Politics"]); else sou.ToolResuSou_Politics = -1.0;
                if (r["ToolResuSou_History"] != DBNull.Value) sou.ToolResuSou_History = Convert.ToDouble(r["ToolResuSou_History"]); else sou.ToolResuSou_History = -1.0;
                if (r["ToolResuSou_Organism"] != DBNull.Value) sou.ToolResuSou_Organism = Convert.ToDouble(r["ToolResuSou_Organism"]); else sou.ToolResuSou_Organism = -1.0;
                if (r["ToolResuSou_Geography"] != DBNull.Value) sou.ToolResuSou_Geography = Convert.ToDouble(r["ToolResuSou_Geography"]); else sou.ToolResuSou_Geography = -1.0;
                if (r["ToolResuSou_Class"] != DBNull.Value) sou.ToolResuSou_Class = Convert.ToString(r["ToolResuSou_Class"]);
                if (r["ToolResuSou_ClassTeacher"] != DBNull.Value) sou.ToolResuSou_ClassTeacher = Convert.ToString(r["ToolResuSou_ClassTeacher"]);
                // SumResult, the two rankings, Former and Compare get no fallback. When NULL, they
                // keep the value a new PRINOVIO_ToolResuSou starts with, not -1.
                if (r["ToolResuSou_SumResult"] != DBNull.Value) sou.ToolResuSou_SumResult = Convert.ToDouble(r["ToolResuSou_SumResult"]);
                if (r["ToolResuSou_ClassRanking"] != DBNull.Value) sou.ToolResuSou_ClassRanking = Convert.ToInt32(r["ToolResuSou_ClassRanking"]);
                if (r["ToolResuSou_SchoolRanking"] != DBNull.Value) sou.ToolResuSou_SchoolRanking = Convert.ToInt32(r["ToolResuSou_SchoolRanking"]);
                if (r["ToolResuSou_Former"] != DBNull.Value) sou.ToolResuSou_Former = Convert.ToInt32(r["ToolResuSou_Former"]);
                if (r["ToolResuSou_Compare"] != DBNull.Value) sou.ToolResuSou_Compare = Convert.ToInt32(r["ToolResuSou_Compare"]);
                // This reads the aliased ToolExamCode_Name, so the property receives the exam
                // code's name.
                if (r["ToolResuSou_ExamCode_Id"] != DBNull.Value) sou.ToolResuSou_ExamCode_Id = Convert.ToString(r["ToolResuSou_ExamCode_Id"]);
                list.Add(sou);
            }
                // Rows are added in the order the server returned them; the query has no ORDER BY.
                return list;

        }
	}
}
