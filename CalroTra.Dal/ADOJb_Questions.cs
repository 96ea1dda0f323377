/*
 * Reads and writes rows of the jb_Questions table as Jb_Questions objects, with one parameterized
 * SQL statement per method, each run through the idb helper. Add and Update bind the same eight
 * properties to parameters of the same names, and Update finds the row by Questions_Id. Both
 * deletes remove rows outright, one by Questions_Id and the other by info_id. Both reads return
 * only rows whose DeleteMark is 1, so a row saved with any other DeleteMark stays in the table but
 * GetByKey and GetAll never see it.
 */
namespace CalroTra.Dal
{
    using RM.Common.DotNetCode;
    using RM.DataBase;
    using System.Collections;
    using System.Data.Common;
    using System.Text;
    using CalroTra.Models;
   public class ADOJb_Questions
    {
       /// <summary>
       /// Each instance builds its own helper, and every method of this class sends its SQL through
       /// it.
       /// </summary>
       private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
		#region 方法

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Jb_Questions jb_Questions)
		{

            StringBuilder strSql = new StringBuilder();
            // The column list and the VALUES list must stay in the same order, because each column
            // takes the value at its position.
            strSql.Append("INSERT INTO jb_Questions (Questions_Id,info_id,option_ID,Questions_answer,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,DeleteMark) VALUES (@Questions_Id,@info_id,@option_ID,@Questions_answer,@Questions_DefaultScore,@Questions_SourceToMember,@Questions_SourceToDate,@DeleteMark)");
            SqlParam[] parameters = { new SqlParam("@Questions_Id", jb_Questions.Questions_Id), new SqlParam("@info_id", jb_Questions.Info_id), new SqlParam("@option_ID", jb_Questions.Option_ID), new SqlParam("@Questions_answer", jb_Questions.Questions_answer), new SqlParam("@Questions_DefaultScore", jb_Questions.Questions_DefaultScore), new SqlParam("@Questions_SourceToMember", jb_Questions.Questions_SourceToMember), new SqlParam("@Questions_SourceToDate", jb_Questions.Questions_SourceToDate), new SqlParam("@DeleteMark", jb_Questions.DeleteMark) };
            return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public  int Update(Jb_Questions jb_Questions)
		{

            StringBuilder strSql = new StringBuilder();
            // Questions_Id appears only in the WHERE clause, so an update never changes a row's
            // key. If no row has that id, nothing is written.
            strSql.Append("UPDATE jb_Questions SET info_id=@info_id,option_ID=@option_ID,Questions_answer=@Questions_answer,Questions_DefaultScore=@Questions_DefaultScore,Questions_SourceToMember=@Questions_SourceToMember,Questions_SourceToDate=@Questions_SourceToDate,DeleteMark=@DeleteMark WHERE Questions_Id=@Questions_Id ");
            SqlParam[] parameters = { new SqlParam("@Questions_Id", jb_Questions.Questions_Id), new SqlParam("@info_id", jb_Questions.Info_id), new SqlParam("@option_ID", jb_Questions.Option_ID), new SqlParam("@Questions_answer", jb_Questions.Questions_answer), new SqlParam("@Questions_DefaultScore", jb_Questions.Questions_DefaultScore), new SqlParam("@Questions_SourceToMember", jb_Questions.Questions_SourceToMember), new SqlParam("@Questions_SourceToDate", jb_Questions.Questions_SourceToDate), new SqlParam("@DeleteMark", jb_Questions.DeleteMark) };
            return idb.ExecuteBySql(strSql, parameters);
		}
	
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public  int Delete(string questions_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// This removes the row whatever its DeleteMark is, while the reads below filter on
			// DeleteMark=1.
			strSql.Append("DELETE jb_Questions WHERE Questions_Id=@Questions_Id ");
            SqlParam[] parameters = { new SqlParam("@Questions_Id", questions_Id) };
            return idb.ExecuteBySql(strSql, parameters);
		}	
		/// <summary>
		/// 删除 根据试卷id
		/// </summary>
		public  int DeleteByinfoid(string info_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Removes every question row that carries the given info_id in one statement, so one
			// call can remove many rows.
			strSql.Append("DELETE jb_Questions WHERE info_id=@info_id ");
            SqlParam[] parameters = { new SqlParam("@info_id", info_Id) };
            return idb.ExecuteBySql(strSql, parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public  Jb_Questions GetByKey(string questions_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT  Questions_Id,info_id,option_ID,Questions_answer,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,DeleteMark FROM jb_Questions WHERE DeleteMark=1  AND Questions_Id=@Questions_Id ");
            SqlParam[] parameters = { new SqlParam("@Questions_Id", questions_Id) };
            IList list = idb.GetDataListBySQL<Jb_Questions>(strSql, parameters);
			// An id with no row whose DeleteMark is 1 gives an empty list, and the method then
			// returns null, so callers must check for null.
			if(list.Count > 0)
			{
				return (Jb_Questions)list[0];
			}
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public  IList GetAll()
		{
			
			StringBuilder strSql=new StringBuilder();
			// The query has no ORDER BY, so the order of the rows is whatever the database
			// returns.
			strSql.Append("SELECT  Questions_Id,info_id,option_ID,Questions_answer,Questions_DefaultScore,Questions_SourceToMember,Questions_SourceToDate,DeleteMark FROM jb_Questions WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Jb_Questions>(strSql);
        }
        #endregion
    }
}
