/*
 * Reads and writes certificate type rows in PRINOVIO_CertificateType through one shared static
 * IDbHelper, and builds every statement as parameterized SQL in a StringBuilder. Add, Update,
 * Delete and UpdateCount return what ExecuteBySql reports. The readers either map rows to
 * PRINOVIO_CertificateType objects or return a DataTable. Every reader keeps only rows whose
 * DeleteMark is 1, so a row with any other mark stays in the table but is hidden from all of them,
 * while Delete removes a row outright. UpdateCount keeps CertificateType_Count in step with
 * PRINOVIO_Certificate, either from a number the caller gives or by recounting.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Text;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Collections.Generic;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADO:PRINOVIO_CertificateType
    /// </summary>
    public class ADOTKS_CertificateType
    {
        /// <summary>
        /// 添加一条数据
        /// </summary>
        /// <param name="prinoVio_CertificateType">PRINOVIO_CertificateType</param>
        /// <returns>int</returns>
        public static int Add(PRINOVIO_CertificateType prinoVio_CertificateType)
        {
          // Inserts all seven columns, with DeleteMark taken as the caller set it; a row added
          // with DeleteMark other than 1 is stored but never returned by GetByKey, GetAll or
          // GetAllCertificateType.
          StringBuilder strSql=new StringBuilder();
          strSql .Append("INSERT INTO PRINOVIO_CertificateType (");  
            strSql .Append("CertificateType_Id,CertificateType_ParentId,CertificateType_Name,CertificateType_Count,CertificateType_LastCaName,CertificateType_Discription,DeleteMark");
            strSql.Append(") VALUES (");
			strSql.Append("@CertificateType_Id,@CertificateType_ParentId,@CertificateType_Name,@CertificateType_Count,@CertificateType_LastCaName,@CertificateType_Discription,@DeleteMark)");
            // Parameter names match the placeholders above one for one, so a new column must be
            // added to the column list, the VALUES list and this array together.
            SqlParam[] parameters = {
					new SqlParam("@CertificateType_Id", prinoVio_CertificateType.CertificateType_Id) ,            
                    new SqlParam("@CertificateType_ParentId", prinoVio_CertificateType.CertificateType_ParentId) ,            
                    new SqlParam("@CertificateType_Name", prinoVio_CertificateType.CertificateType_Name) ,            
                    new SqlParam("@CertificateType_Count", prinoVio_CertificateType.CertificateType_Count) ,            
                    new SqlParam("@CertificateType_LastCaName", prinoVio_CertificateType.CertificateType_LastCaName) ,            
                    new SqlParam("@CertificateType_Discription", prinoVio_CertificateType.CertificateType_Discription) ,            
                    new SqlParam("@DeleteMark", prinoVio_CertificateType.DeleteMark)             };
		  return idb.ExecuteBySql(strSql, parameters);
		 }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        /// <param name="prinoVio_CertificateType">PRINOVIO_CertificateType</param>
        /// <returns>int</returns>
        public static int Update(PRINOVIO_CertificateType prinoVio_CertificateType)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_CertificateType SET ");
            // CertificateType_Id is assigned its own value, so the key never changes; every other
            // column, DeleteMark included, is overwritten from the object, so the caller must pass
            // a fully loaded object or unset properties replace stored values.
            strSql .Append("CertificateType_Id=@CertificateType_Id,CertificateType_ParentId=@CertificateType_ParentId,CertificateType_Name=@CertificateType_Name,CertificateType_Count=@CertificateType_Count,CertificateType_LastCaName=@CertificateType_LastCaName,CertificateType_Discription=@CertificateType_Discription,DeleteMark=@DeleteMark ");  
            // Only the row with this id is changed; an id with no row changes nothing.
            strSql.Append("WHERE CertificateType_Id=@CertificateType_Id ");
            SqlParam[] parameters = {
					new SqlParam("@CertificateType_Id", prinoVio_CertificateType.CertificateType_Id) ,            
                    new SqlParam("@CertificateType_ParentId", prinoVio_CertificateType.CertificateType_ParentId) ,            
                    new SqlParam("@CertificateType_Name", prinoVio_CertificateType.CertificateType_Name) ,            
                    new SqlParam("@CertificateType_Count", prinoVio_CertificateType.CertificateType_Count) ,            
                    new SqlParam("@CertificateType_LastCaName", prinoVio_CertificateType.CertificateType_LastCaName) ,            
                    new SqlParam("@CertificateType_Discription", prinoVio_CertificateType.CertificateType_Discription) ,            
                    new SqlParam("@DeleteMark", prinoVio_CertificateType.DeleteMark)             };
		  return idb.ExecuteBySql(strSql, parameters);
		}
		/// <summary>
        /// 删除一条数据
        /// </summary>
        /// <returns>int</returns>
		public static int Delete(string certificateType_Id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_CertificateType ");
            // 1=1 is always true, so the id test alone picks the row; the delete is physical and
            // ignores DeleteMark.
            strSql.Append("WHERE 1=1 "); 
            strSql.Append(" AND CertificateType_Id=@CertificateType_Id ");
			SqlParam[] parameters = {
					new SqlParam("@CertificateType_Id",certificateType_Id)			};
		   return idb.ExecuteBySql(strSql, parameters);
		}

		   
	
		/// <summary>
        /// 获得一个实体
        /// </summary>
        /// <returns>PRINOVIO_CertificateType</returns>
        public static PRINOVIO_CertificateType GetByKey(string certificateType_Id)
		{
		    
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  CertificateType_Id,CertificateType_ParentId,CertificateType_Name,CertificateType_Count,CertificateType_LastCaName,CertificateType_Discription,DeleteMark FROM PRINOVIO_CertificateType ");
            // Rows with DeleteMark other than 1 are filtered out, so an id that exists with
            // another mark still yields null.
            strSql.Append(" WHERE DeleteMark=1 ");  
            strSql.Append(" AND CertificateType_Id=@CertificateType_Id ");  
			SqlParam[] parameters = {
					new SqlParam("@CertificateType_Id",certificateType_Id)			};
			IList list= idb.GetDataListBySQL<PRINOVIO_CertificateType>(strSql,parameters);
            // Returns the first mapped row, or null when nothing matched, so callers must check
            // for null.
            if (list.Count > 0)
            {
                return (PRINOVIO_CertificateType)list[0];
            }
            else
            {
                return null;
            }
		}

		  
	
		/// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>PRINOVIO_CertificateType</returns>
        public static IList GetAll()
        {
            // Same query as GetAllCertificateType, mapped to entity objects; there is no ORDER BY,
            // so row order is not defined.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  CertificateType_Id,CertificateType_ParentId,CertificateType_Name,CertificateType_Count,CertificateType_LastCaName,CertificateType_Discription,DeleteMark FROM PRINOVIO_CertificateType ");
            strSql.Append("WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_CertificateType>(strSql);
        }

        /// <summary>
        /// Returns the same DeleteMark=1 rows as GetAll, as an untyped DataTable with the seven
        /// selected columns.
        /// </summary>
        public static System.Data.DataTable GetAllCertificateType()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  CertificateType_Id,CertificateType_ParentId,CertificateType_Name,CertificateType_Count,CertificateType_LastCaName,CertificateType_Discription,DeleteMark FROM PRINOVIO_CertificateType ");
            strSql.Append("WHERE DeleteMark=1 ");
            return idb.GetDataTableBySQL(strSql);
        }
        /// <summary>
        /// 更新并修改证件类型的证件数量
        /// </summary>
        /// <param name="typeId">证件类型</param>
        /// <param name="count">证件数量，大于等于0才有效，否则会重新加载一次</param>
        /// <returns></returns>
        public static int UpdateCount(string typeId, int count = -1)
        {
            StringBuilder strSql = new StringBuilder();
            List<SqlParam> parameters = new List<SqlParam>();
            // @typeId is added before the branch because both statements need it; the recount uses
            // it twice, in the subquery and in the outer WHERE.
            parameters.Add(new SqlParam("@typeId", typeId));
            // count defaults to -1, so UpdateCount(typeId) with one argument recounts, as does any
            // negative value. Example: with three PRINOVIO_Certificate rows whose
            // Certificate_TypeId is "A", UpdateCount("A") stores 3, while UpdateCount("A", 0)
            // stores 0 without looking at certificates.
            if (count < 0)
                strSql.Append("UPDATE PRINOVIO_CertificateType SET CertificateType_Count=(SELECT COUNT(1) FROM PRINOVIO_Certificate WHERE Certificate_TypeId=@typeId) WHERE CertificateType_Id=@typeId");
            else
            {
                // A count of zero or more is stored as given and not checked against the
                // certificates that exist.
                strSql.Append("UPDATE PRINOVIO_CertificateType SET CertificateType_Count=@count WHERE CertificateType_Id=@typeId");
                parameters.Add(new SqlParam("@count", count));
            }

            return idb.ExecuteBySql(strSql, parameters.ToArray());
        }

        /// <summary>
        /// Static and shared by every method here; static field initializers run before any static
        /// method, so it is ready although declared last.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");
	}
}
