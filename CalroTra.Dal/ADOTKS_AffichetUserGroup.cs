/*
 * Inserts, updates, deletes and looks up PRINOVIO_AffichetUserGroup rows through static methods
 * that share one SQL Server helper bound to the PDA connection name. Each method builds its SQL in
 * a StringBuilder and passes named parameters, except GetAll(appendWhere), which places caller
 * text directly into the statement. Reads return only rows whose DeleteMark equals 1, while both
 * delete methods remove rows outright. DeleteByAffichet clears every group row tied to one
 * affichet id, so a whole set can be rebuilt by deleting it and then calling Add once per row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using System.Collections;
using RM.DataBase;
using CalroTra.IBLL.Base;
using CalroTra.Models;

/***********************//*
*功能摘要：PRINOVIO_AffichetUserGroup表的增删改查操作
************************/
/// <summary>
/// ADOTKS_AffichetUserGroup 的摘要说明
/// </summary>
namespace CalroTra.Dal
{
    public class ADOTKS_AffichetUserGroup
	{
        /// <summary>
        /// Because the field is static, one helper instance serves every call, from any caller or
        /// thread, for as long as the class is loaded.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper(ConstValues.Base_PDAConnectionStringName);

		public static int Add(PRINOVIO_AffichetUserGroup prinoVio_AffichetUserGroup)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_AffichetUserGroup (AffichetUserGroup_Id,AffichetUserGroup_AffichetId,AffichetUserGroup_UserClass,AffichetUserGroup_ClassId,AffichetUserGroup_ClassName,DeleteMark) ");
				strSql.Append("VALUES ");
                strSql.Append("(@AffichetUserGroup_Id,@AffichetUserGroup_AffichetId,@AffichetUserGroup_UserClass,@AffichetUserGroup_ClassId,@AffichetUserGroup_ClassName,@DeleteMark)");
            // The six parameters line up with the six VALUES placeholders; a name that differs
            // from its placeholder would leave that placeholder unbound.
            SqlParam[] prams = {					
					new SqlParam("@AffichetUserGroup_Id", prinoVio_AffichetUserGroup.AffichetUserGroup_Id),			
					new SqlParam("@AffichetUserGroup_AffichetId", prinoVio_AffichetUserGroup.AffichetUserGroup_AffichetId),			
					new SqlParam("@AffichetUserGroup_UserClass", prinoVio_AffichetUserGroup.AffichetUserGroup_UserClass),			
					new SqlParam("@AffichetUserGroup_ClassId", prinoVio_AffichetUserGroup.AffichetUserGroup_ClassId),			
					new SqlParam("@AffichetUserGroup_ClassName", prinoVio_AffichetUserGroup.AffichetUserGroup_ClassName),			
					new SqlParam("@DeleteMark", prinoVio_AffichetUserGroup.DeleteMark)			};
            return idb.ExecuteBySql(strSql, prams);
		}

		public static int Update(PRINOVIO_AffichetUserGroup prinoVio_AffichetUserGroup)
		{
            StringBuilder strSql = new StringBuilder();
            // AffichetUserGroup_Id is both matched and assigned from the same parameter, so the
            // key keeps its value, and the other five columns take the model's values.
            strSql.Append("UPDATE PRINOVIO_AffichetUserGroup SET AffichetUserGroup_Id=@AffichetUserGroup_Id,AffichetUserGroup_AffichetId=@AffichetUserGroup_AffichetId,AffichetUserGroup_UserClass=@AffichetUserGroup_UserClass,AffichetUserGroup_ClassId=@AffichetUserGroup_ClassId,AffichetUserGroup_ClassName=@AffichetUserGroup_ClassName,DeleteMark=@DeleteMark WHERE 1=1 ");
            // WHERE 1=1 lets the key condition begin with AND, the same pattern the delete methods
            // use.
            strSql.Append(" AND AffichetUserGroup_Id=@AffichetUserGroup_Id ");
            SqlParam[] prams = {					
					new SqlParam("@AffichetUserGroup_Id", prinoVio_AffichetUserGroup.AffichetUserGroup_Id),			
					new SqlParam("@AffichetUserGroup_AffichetId", prinoVio_AffichetUserGroup.AffichetUserGroup_AffichetId),			
					new SqlParam("@AffichetUserGroup_UserClass", prinoVio_AffichetUserGroup.AffichetUserGroup_UserClass),			
					new SqlParam("@AffichetUserGroup_ClassId", prinoVio_AffichetUserGroup.AffichetUserGroup_ClassId),			
					new SqlParam("@AffichetUserGroup_ClassName", prinoVio_AffichetUserGroup.AffichetUserGroup_ClassName),			
					new SqlParam("@DeleteMark", prinoVio_AffichetUserGroup.DeleteMark)
                                        };

            return idb.ExecuteBySql(strSql, prams);
		}

		public static int Delete(string affichetUserGroup_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Deletes by AffichetUserGroup_Id regardless of DeleteMark; an unknown id affects no
            // row.
            strSql.Append("DELETE PRINOVIO_AffichetUserGroup WHERE 1=1 ");
            strSql.Append(" AND AffichetUserGroup_Id=@AffichetUserGroup_Id ");
			SqlParam[] prams={ new SqlParam("@AffichetUserGroup_Id",affichetUserGroup_Id)};
            return idb.ExecuteBySql(strSql, prams);
		}

        public static int DeleteByAffichet(string affichetId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_AffichetUserGroup WHERE 1=1 ");
            // Matches on the affichet id column instead of the row id, so one call can remove many
            // rows, e.g. all five groups attached to one affichet.
            strSql.Append(" AND AffichetUserGroup_AffichetId=@AffichetUserGroup_AffichetId ");
            SqlParam[] prams = { new SqlParam("@AffichetUserGroup_AffichetId", affichetId) };
            return idb.ExecuteBySql(strSql, prams);
        }

		public static PRINOVIO_AffichetUserGroup GetByKey(string affichetUserGroup_Id)
		{
            StringBuilder strSql = new StringBuilder();
            // Rows whose DeleteMark is not 1 are skipped, so such a row returns null exactly as a
            // missing id does.
            strSql.Append("SELECT  AffichetUserGroup_Id,AffichetUserGroup_AffichetId,AffichetUserGroup_UserClass,AffichetUserGroup_ClassId,AffichetUserGroup_ClassName,DeleteMark FROM PRINOVIO_AffichetUserGroup WHERE DeleteMark=1 ");
            strSql.Append(" AND AffichetUserGroup_Id=@AffichetUserGroup_Id ");
			SqlParam[] prams={ new SqlParam("@AffichetUserGroup_Id",affichetUserGroup_Id)};
            IList lst = idb.GetDataListBySQL<PRINOVIO_AffichetUserGroup>(strSql, prams);
			// Only the first match is returned, and no match gives null.
			if (lst.Count > 0)
			{
				return (PRINOVIO_AffichetUserGroup)lst[0];
			}
			return null;
		}

		public static IList GetAll()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  AffichetUserGroup_Id,AffichetUserGroup_AffichetId,AffichetUserGroup_UserClass,AffichetUserGroup_ClassId,AffichetUserGroup_ClassName,DeleteMark FROM PRINOVIO_AffichetUserGroup WHERE DeleteMark=1 ");
			
            return idb.GetDataListBySQL<PRINOVIO_AffichetUserGroup>(strSql);
		}

        public static IList GetAll(string appendWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // appendWhere is a format argument, not part of the format string, so any braces in it
            // are copied as plain text; it must continue the WHERE clause, e.g. " AND
            // AffichetUserGroup_AffichetId='7'".
            strSql.AppendFormat("SELECT  AffichetUserGroup_Id,AffichetUserGroup_AffichetId,AffichetUserGroup_UserClass,AffichetUserGroup_ClassId,AffichetUserGroup_ClassName,DeleteMark FROM PRINOVIO_AffichetUserGroup WHERE DeleteMark=1 {0}",appendWhere);

            return idb.GetDataListBySQL<PRINOVIO_AffichetUserGroup>(strSql);
        }

    }
}
