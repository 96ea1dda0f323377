/*
 * Reads and writes certificate rows in the PRINOVIO_Certificate table through one shared SQL
 * helper, mapping each column to a property of the PRINOVIO_Certificate model. Add, Update and
 * Delete each build a fixed statement, bind every value as a named parameter and pass both to
 * ExecuteBySql. The read methods do the same through GetDataListBySQL or GetDataTableBySQL. Every
 * read returns only rows whose DeleteMark is 1, while Delete removes a row whatever its
 * DeleteMark. No state is kept between calls apart from the static helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
	public class ADOTKS_Certificate
	{
		/// <summary>
		/// Created once, when the class is first used, and shared by all methods; each call builds
		/// its own StringBuilder and parameter array, so no query text is shared between calls.
		/// </summary>
		private static IDbHelper idb = new SqlServerHelper("");

		/// <summary>
		/// Inserts one row with all seventeen columns taken from the model, key and DeleteMark
		/// included, so the caller must fill Certificate_Id and set DeleteMark to 1 for the row to
		/// show up in GetByKey, GetAll and GetCertByTop; the int from ExecuteBySql is returned
		/// unchanged.
		/// </summary>
		public static int Add(CalroTra.Models.PRINOVIO_Certificate prinoVio_Certificate)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_Certificate (Certificate_Id,Certificate_Name,Certificate_Number,Certificate_Level,Certificate_Orgran,Certificate_Where,Certificate_Icon,Certificate_Bg,Certificate_Templent,Certificate_Flag,Certificate_Remark,Certificate_CreateDate,Certificate_CreateUser,Certificate_CreateUserId,DeleteMark,Certificate_TypeId,Certificate_TypeName) VALUES (@Certificate_Id,@Certificate_Name,@Certificate_Number,@Certificate_Level,@Certificate_Orgran,@Certificate_Where,@Certificate_Icon,@Certificate_Bg,@Certificate_Templent,@Certificate_Flag,@Certificate_Remark,@Certificate_CreateDate,@Certificate_CreateUser,@Certificate_CreateUserId,@DeleteMark,@Certificate_TypeId,@Certificate_TypeName)");
			SqlParam[] parameters = {
					new SqlParam("@Certificate_Id", prinoVio_Certificate.Certificate_Id),
					new SqlParam("@Certificate_Name", prinoVio_Certificate.Certificate_Name),
					new SqlParam("@Certificate_Number", prinoVio_Certificate.Certificate_Number),
					new SqlParam("@Certificate_Level", prinoVio_Certificate.Certificate_Level),
					new SqlParam("@Certificate_Orgran", prinoVio_Certificate.Certificate_Orgran),
					new SqlParam("@Certificate_Where", prinoVio_Certificate.Certificate_Where),
					new SqlParam("@Certificate_Icon", prinoVio_Certificate.Certificate_Icon),
                    new SqlParam("@Certificate_Bg", prinoVio_Certificate.Certificate_Bg),
                    new SqlParam("@Certificate_Templent", prinoVio_Certificate.Certificate_Templent),
					new SqlParam("@Certificate_Flag", prinoVio_Certificate.Certificate_Flag),
					new SqlParam("@Certificate_Remark", prinoVio_Certificate.Certificate_Remark),
					new SqlParam("@Certificate_CreateDate", prinoVio_Certificate.Certificate_CreateDate),
					new SqlParam("@Certificate_CreateUser", prinoVio_Certificate.Certificate_CreateUser),
					new SqlParam("@Certificate_CreateUserId", prinoVio_Certificate.Certificate_CreateUserId),
					new SqlParam("@DeleteMark", prinoVio_Certificate.DeleteMark),
					new SqlParam("@Certificate_TypeId", prinoVio_Certificate.Certificate_TypeId),
					new SqlParam("@Certificate_TypeName", prinoVio_Certificate.Certificate_TypeName)
			};

			int result = idb.ExecuteBySql(strSql, parameters);

			return result;
		}

		/// <summary>
		/// Overwrites every column of the row whose Certificate_Id equals the model's key,
		/// including create date, creator and DeleteMark, so properties left unset on the model
		/// write their defaults over stored values; loading the full row with GetByKey before
		/// changing it keeps the other columns intact.
		/// </summary>
		public static int Update(CalroTra.Models.PRINOVIO_Certificate prinoVio_Certificate)
        {
            StringBuilder strSql = new StringBuilder();
            // Certificate_Id is both assigned and matched through the same parameter, so the key
            // itself never changes; the 1=1 term does not narrow the match.
            strSql.Append("UPDATE PRINOVIO_Certificate SET Certificate_Id=@Certificate_Id,Certificate_Name=@Certificate_Name,Certificate_Number=@Certificate_Number,Certificate_Level=@Certificate_Level,Certificate_Orgran=@Certificate_Orgran,Certificate_Where=@Certificate_Where,Certificate_Icon=@Certificate_Icon,Certificate_Bg=@Certificate_Bg,Certificate_Templent=@Certificate_Templent,Certificate_Flag=@Certificate_Flag,Certificate_Remark=@Certificate_Remark,Certificate_CreateDate=@Certificate_CreateDate,Certificate_CreateUser=@Certificate_CreateUser,Certificate_CreateUserId=@Certificate_CreateUserId,DeleteMark=@DeleteMark,Certificate_TypeId=@Certificate_TypeId,Certificate_TypeName=@Certificate_TypeName WHERE 1=1 AND Certificate_Id=@Certificate_Id ");
			SqlParam[] parameters = {
					new SqlParam("@Certificate_Id", prinoVio_Certificate.Certificate_Id),
					new SqlParam("@Certificate_Name", prinoVio_Certificate.Certificate_Name),
					new SqlParam("@Certificate_Number", prinoVio_Certificate.Certificate_Number),
					new SqlParam("@Certificate_Level", prinoVio_Certificate.Certificate_Level),
					new SqlParam("@Certificate_Orgran", prinoVio_Certificate.Certificate_Orgran),
					new SqlParam("@Certificate_Where", prinoVio_Certificate.Certificate_Where),
					new SqlParam("@Certificate_Icon", prinoVio_Certificate.Certificate_Icon),
                    new SqlParam("@Certificate_Bg", prinoVio_Certificate.Certificate_Bg),
                    new SqlParam("@Certificate_Templent", prinoVio_Certificate.Certificate_Templent),
					new SqlParam("@Certificate_Flag", prinoVio_Certificate.Certificate_Flag),
					new SqlParam("@Certificate_Remark", prinoVio_Certificate.Certificate_Remark),
					new SqlParam("@Certificate_CreateDate", prinoVio_Certificate.Certificate_CreateDate),
					new SqlParam("@Certificate_CreateUser", prinoVio_Certificate.Certificate_CreateUser),
					new SqlParam("@Certificate_CreateUserId", prinoVio_Certificate.Certificate_CreateUserId),
					new SqlParam("@DeleteMark", prinoVio_Certificate.DeleteMark),
					new SqlParam("@Certificate_TypeId", prinoVio_Certificate.Certificate_TypeId),
					new SqlParam("@Certificate_TypeName", prinoVio_Certificate.Certificate_TypeName)
			};
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// Removes the row by key outright rather than setting DeleteMark, and it removes rows that
		/// the reads already hide.
		/// </summary>
		public static int Delete(string certificate_Id)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_Certificate WHERE 1=1  AND Certificate_Id=@Certificate_Id ");
			SqlParam[] parameters = {
					new SqlParam("@Certificate_Id", certificate_Id)			};
			return idb.ExecuteBySql(strSql, parameters);
		}


		/// <summary>
		/// Returns the first matching row mapped to the model, or null when the key is unknown or
		/// that row's DeleteMark is not 1, so callers must check for null.
		/// </summary>
		public static CalroTra.Models.PRINOVIO_Certificate GetByKey(string certificate_Id)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  * FROM PRINOVIO_Certificate WHERE DeleteMark=1  AND Certificate_Id=@Certificate_Id ");
			SqlParam[] parameters = {
					new SqlParam("@Certificate_Id", certificate_Id)			};
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Certificate>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_Certificate)list[0];
			}
			else { return null; }
		}

		/// <summary>
		/// Returns every row with DeleteMark=1 as an untyped IList of PRINOVIO_Certificate objects,
		/// in no set order since the query has no ORDER BY.
		/// </summary>
		public static IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Certificate_Id,Certificate_Name,Certificate_Number,Certificate_Level,Certificate_Orgran,Certificate_Where,Certificate_Icon,Certificate_Bg,Certificate_Templent,Certificate_Flag,Certificate_Remark,Certificate_CreateDate,Certificate_CreateUser,Certificate_CreateUserId,DeleteMark,Certificate_TypeId,Certificate_TypeName FROM PRINOVIO_Certificate WHERE DeleteMark=1 ");
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Certificate>(strSql, "", "", 300);
		}
        /// <summary>
        /// 根据证书名称、类型名称或备注模糊查询获取Top条数据，
        /// 当top小于等于0的时候，表示查询全部，
        /// 当大于0的时候，获取对应top的条数
        /// </summary>
        /// <param name="keywords">搜索关键字</param>
        /// <param name="top">条数</param>
        /// <returns></returns>
        public static List<CalroTra.Models.PRINOVIO_Certificate> GetCertByTop(string keywords,int top=5)
        {
            StringBuilder strSql = new StringBuilder();
            // A positive top is written into the SQL text with AppendFormat; because it is an int,
            // only digits reach the query. For example, top=5 gives SELECT TOP 5, while top=0 or
            // -3 takes the else branch with no row limit. Both branches sort newest first and
            // match keywords as a substring of the name, type name or remark. An empty keywords
            // string therefore matches every row with at least one of those three columns
            // non-NULL, and % or _ inside keywords act as LIKE wildcards.
            if (top > 0)
                strSql.AppendFormat(
                   @" SELECT TOP {0} Certificate_Id,Certificate_Name,Certificate_TypeName,Certificate_Remark FROM PRINOVIO_Certificate
                                   WHERE (Certificate_Name LIKE '%'+@keywords+'%' OR Certificate_TypeName LIKE '%'+@keywords+'%' OR Certificate_Remark LIKE '%'+@keywords+'%') AND DeleteMark=1 ORDER BY Certificate_CreateDate DESC ", top);
            else
                strSql.AppendFormat(
                  @" SELECT Certificate_Id,Certificate_Name,Certificate_TypeName,Certificate_Remark FROM PRINOVIO_Certificate
                                   WHERE (Certificate_Name LIKE '%'+@keywords+'%' OR Certificate_TypeName LIKE '%'+@keywords+'%' OR Certificate_Remark LIKE '%'+@keywords+'%') AND DeleteMark=1 ORDER BY Certificate_CreateDate DESC ", keywords);
            // Both branches bind this one parameter, which the WHERE clause uses three times.
            SqlParam[] parameters = { new SqlParam("@keywords", keywords) };
            List<CalroTra.Models.PRINOVIO_Certificate> SSlist = new List<CalroTra.Models.PRINOVIO_Certificate>();
            DataTable list = idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
            // A missing table or zero rows gives an empty list, not null, so callers can iterate
            // the result directly.
            if (list == null || list.Rows.Count < 1)
                return SSlist;
            else
            {
                // Only the four selected columns are copied, and every other property keeps the
                // model's default, so these objects must not be passed to Update without first
                // loading the full row.
                foreach (DataRow r in list.Rows)
                {
                    CalroTra.Models.PRINOVIO_Certificate prinovio_wxautoans = new CalroTra.Models.PRINOVIO_Certificate();
                    // A database NULL comes back as DBNull.Value rather than null, so it passes
                    // this check and ToString() turns it into an empty string.
                    if (r["Certificate_Id"] != null)
                        prinovio_wxautoans.Certificate_Id = r["Certificate_Id"].ToString();
                    if (r["Certificate_Name"] != null)
                        prinovio_wxautoans.Certificate_Name = r["Certificate_Name"].ToString();
                    if (r["Certificate_TypeName"] != null)
                        prinovio_wxautoans.Certificate_TypeName = r["Certificate_TypeName"].ToString();
                    if (r["Certificate_Remark"] != null)
                        prinovio_wxautoans.Certificate_Remark = r["Certificate_Remark"].ToString();
                   
                    SSlist.Add(prinovio_wxautoans);
                }
                return SSlist;
            }
        }
        
	}
}
