/*
 * Stores and queries automatic-reply rows in PRINOVIO_WeiXinAutoAnswer, mapping its eleven columns
 * to the PRINOVIO_WeiXinAutoAnswer model. Add, Update and Delete bind each model value as a named
 * parameter and run the statement through one static SQL helper. GetByKey and GetAll map rows back
 * to the model. GetAutoInfomationByContent picks the entries whose WeiXinAutoAnswer_ToContent
 * equals the text a user sent. None of the reads filter on a delete mark, so every stored row is
 * visible to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
	public class ADOTKS_WeiXinAutoAnswer
	{
		/// <summary>
		/// Built once, on first use of the class, and shared by all methods; each call creates its
		/// own statement text and parameter array.
		/// </summary>
		private static IDbHelper idb = new SqlServerHelper("");

		/// <summary>
		/// Inserts all eleven columns from the model, so the caller supplies WeiXinAutoAnswer_Id
		/// and both date columns; the int from ExecuteBySql is returned unchanged.
		/// </summary>
		public static int Add(CalroTra.Models.PRINOVIO_WeiXinAutoAnswer prinoVio_WeiXinAutoAnswer)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO PRINOVIO_WeiXinAutoAnswer (WeiXinAutoAnswer_Id,WeiXinAutoAnswer_CreateDate,WeiXinAutoAnswer_UserId,WeiXinAutoAnswer_UserName,WeiXinAutoAnswer_Update,WeiXinAutoAnswer_Type,WeiXinAutoAnswer_Context,WeiXinAutoAnswer_Title,WeiXinAutoAnswer_Url,WeiXinAutoAnswer_PicUrl,WeiXinAutoAnswer_ToContent) VALUES (@WeiXinAutoAnswer_Id,@WeiXinAutoAnswer_CreateDate,@WeiXinAutoAnswer_UserId,@WeiXinAutoAnswer_UserName,@WeiXinAutoAnswer_Update,@WeiXinAutoAnswer_Type,@WeiXinAutoAnswer_Context,@WeiXinAutoAnswer_Title,@WeiXinAutoAnswer_Url,@WeiXinAutoAnswer_PicUrl,@WeiXinAutoAnswer_ToContent)");
			SqlParam[] parameters = {
					new SqlParam("@WeiXinAutoAnswer_Id", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Id),
					new SqlParam("@WeiXinAutoAnswer_CreateDate", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_CreateDate),
					new SqlParam("@WeiXinAutoAnswer_UserId", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_UserId),
					new SqlParam("@WeiXinAutoAnswer_UserName", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_UserName),
					new SqlParam("@WeiXinAutoAnswer_Update", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Update),
					new SqlParam("@WeiXinAutoAnswer_Type", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Type),
					new SqlParam("@WeiXinAutoAnswer_Context", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Context),
					new SqlParam("@WeiXinAutoAnswer_Title", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Title),
					new SqlParam("@WeiXinAutoAnswer_Url", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Url),
					new SqlParam("@WeiXinAutoAnswer_PicUrl", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_PicUrl),
					new SqlParam("@WeiXinAutoAnswer_ToContent", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_ToContent)
			};

			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// Rewrites all eleven columns of the row with the model's id. The id is bound to the same
		/// parameter as the WHERE term, so it cannot change. Model properties left unset overwrite
		/// the stored values with their defaults, so the caller should start from a fully loaded
		/// object.
		/// </summary>
		public static int Update(CalroTra.Models.PRINOVIO_WeiXinAutoAnswer prinoVio_WeiXinAutoAnswer)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE PRINOVIO_WeiXinAutoAnswer SET WeiXinAutoAnswer_Id=@WeiXinAutoAnswer_Id,WeiXinAutoAnswer_CreateDate=@WeiXinAutoAnswer_CreateDate,WeiXinAutoAnswer_UserId=@WeiXinAutoAnswer_UserId,WeiXinAutoAnswer_UserName=@WeiXinAutoAnswer_UserName,WeiXinAutoAnswer_Update=@WeiXinAutoAnswer_Update,WeiXinAutoAnswer_Type=@WeiXinAutoAnswer_Type,WeiXinAutoAnswer_Context=@WeiXinAutoAnswer_Context,WeiXinAutoAnswer_Title=@WeiXinAutoAnswer_Title,WeiXinAutoAnswer_Url=@WeiXinAutoAnswer_Url,WeiXinAutoAnswer_PicUrl=@WeiXinAutoAnswer_PicUrl,WeiXinAutoAnswer_ToContent=@WeiXinAutoAnswer_ToContent WHERE 1=1 AND WeiXinAutoAnswer_Id=@WeiXinAutoAnswer_Id ");
			SqlParam[] parameters = {
					new SqlParam("@WeiXinAutoAnswer_Id", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Id),
					new SqlParam("@WeiXinAutoAnswer_CreateDate", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_CreateDate),
					new SqlParam("@WeiXinAutoAnswer_UserId", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_UserId),
					new SqlParam("@WeiXinAutoAnswer_UserName", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_UserName),
					new SqlParam("@WeiXinAutoAnswer_Update", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Update),
					new SqlParam("@WeiXinAutoAnswer_Type", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Type),
					new SqlParam("@WeiXinAutoAnswer_Context", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Context),
					new SqlParam("@WeiXinAutoAnswer_Title", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Title),
					new SqlParam("@WeiXinAutoAnswer_Url", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_Url),
					new SqlParam("@WeiXinAutoAnswer_PicUrl", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_PicUrl),
					new SqlParam("@WeiXinAutoAnswer_ToContent", prinoVio_WeiXinAutoAnswer.WeiXinAutoAnswer_ToContent)
			};
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// Removes the row with this id outright; an id that matches no row leaves the table
		/// unchanged.
		/// </summary>
		public static int Delete(string weiXinAutoAnswer_Id)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("DELETE PRINOVIO_WeiXinAutoAnswer WHERE 1=1  AND WeiXinAutoAnswer_Id=@WeiXinAutoAnswer_Id ");
			SqlParam[] parameters = {
					new SqlParam("@WeiXinAutoAnswer_Id", weiXinAutoAnswer_Id)			};
			return idb.ExecuteBySql(strSql, parameters);
		}


		/// <summary>
		/// Returns the row mapped to the model, or null when no row has this id; the 1=1 term does
		/// not narrow the match, so rows are returned regardless of any mark column.
		/// </summary>
		public static CalroTra.Models.PRINOVIO_WeiXinAutoAnswer GetByKey(string weiXinAutoAnswer_Id)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT  WeiXinAutoAnswer_Id,WeiXinAutoAnswer_CreateDate,WeiXinAutoAnswer_UserId,WeiXinAutoAnswer_UserName,WeiXinAutoAnswer_Update,WeiXinAutoAnswer_Type,WeiXinAutoAnswer_Context,WeiXinAutoAnswer_Title,WeiXinAutoAnswer_Url,WeiXinAutoAnswer_PicUrl,WeiXinAutoAnswer_ToContent FROM PRINOVIO_WeiXinAutoAnswer WHERE  1=1   AND WeiXinAutoAnswer_Id=@WeiXinAutoAnswer_Id ");
			SqlParam[] parameters = {
					new SqlParam("@WeiXinAutoAnswer_Id", weiXinAutoAnswer_Id)			};
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_WeiXinAutoAnswer>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_WeiXinAutoAnswer)list[0];
			}
			else { return null; }
		}

		/// <summary>
		/// Returns every row as an untyped IList of PRINOVIO_WeiXinAutoAnswer objects, in no set
		/// order since the query has no ORDER BY.
		/// </summary>
		public static IList GetAll()
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT  WeiXinAutoAnswer_Id,WeiXinAutoAnswer_CreateDate,WeiXinAutoAnswer_UserId,WeiXinAutoAnswer_UserName,WeiXinAutoAnswer_Update,WeiXinAutoAnswer_Type,WeiXinAutoAnswer_Context,WeiXinAutoAnswer_Title,WeiXinAutoAnswer_Url,WeiXinAutoAnswer_PicUrl,WeiXinAutoAnswer_ToContent FROM PRINOVIO_WeiXinAutoAnswer WHERE  1=1  ");
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_WeiXinAutoAnswer>(strSql, "", "", 300);
		}

		/// <summary>
		/// 根据用户发送回复的内容查询资讯数据
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static IList GetAutoInfomationByContent(string content)
		{
			StringBuilder strSql = new StringBuilder();
			// WeiXinAutoAnswer_ToContent is compared by equality, not LIKE, so the incoming text
			// must equal the stored trigger under the column's collation. Of the matching rows,
			// the five with the latest WeiXinAutoAnswer_CreateDate are returned, newest first. For
			// example, eight matches give the five newest, and three matches give all three.
			strSql.Append("SELECT TOP 5 * FROM PRINOVIO_WeiXinAutoAnswer WHERE WeiXinAutoAnswer_ToContent=@content ORDER BY WeiXinAutoAnswer_CreateDate DESC ");
			SqlParam[] parameters = { new SqlParam("@content", content) };
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_WeiXinAutoAnswer>(strSql, parameters, "", "", 300);
			// An empty or missing result becomes null rather than an empty list, unlike
			// GetCertByTop in the certificate class, so callers must check for null before reading
			// Count or iterating.
			if (list == null || list.Count < 1)
				return null;
			else
				return list;
		}


	}
}
