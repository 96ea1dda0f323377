/*
 * Stores and queries PRINOVIO_QAType rows, each with a name, an explanation, a parent id in
 * QAType_PrantId and a sort value in QAType_Order. Writes run through idb as non-queries. Reads
 * come back as typed lists mapped by GetDataListBySQL, or as a DataTable from DataTableGetAll.
 * Every read filters on DeleteMark=1, while Delete removes the row outright.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
    /// PRINOVIO_QAType
    /// </summary>
    public class ADOTKS_QAType
    {
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        /// <summary>
        /// Inserts one row with the QAType_Id the caller supplies; no id is generated here.
        /// </summary>
        public int Add(PRINOVIO_QAType prinoVio_QAType)
        {
                StringBuilder strSql=new StringBuilder();
                strSql.Append("INSERT INTO PRINOVIO_QAType (QAType_Id,QAType_Name,QAType_PrantId,QAType_Explain,QAType_Order,DeleteMark) VALUES (@QAType_Id,@QAType_Name,@QAType_PrantId,@QAType_Explain,@QAType_Order,@DeleteMark)");
                SqlParam[] parameters =
					{
					new SqlParam("@QAType_Id", prinoVio_QAType.QAType_Id),new SqlParam("@QAType_Name", prinoVio_QAType.QAType_Name),new SqlParam("@QAType_PrantId", prinoVio_QAType.QAType_PrantId),new SqlParam("@QAType_Explain", prinoVio_QAType.QAType_Explain),new SqlParam("@QAType_Order", prinoVio_QAType.QAType_Order),new SqlParam("@DeleteMark", prinoVio_QAType.DeleteMark)};
				return this.idb.ExecuteBySql(strSql,parameters);

        }



        /// <summary>
        /// Rewrites every non-key column of the row that matches QAType_Id. The id is used only to
        /// find the row, so an unknown id changes nothing.
        /// </summary>
        public int Update(PRINOVIO_QAType prinoVio_QAType)
        {
                StringBuilder strSql=new StringBuilder();
                strSql.Append("UPDATE PRINOVIO_QAType SET QAType_Name=@QAType_Name,QAType_PrantId=@QAType_PrantId,QAType_Explain=@QAType_Explain,QAType_Order=@QAType_Order,DeleteMark=@DeleteMark WHERE QAType_Id=@QAType_Id ");
                SqlParam[] parameters =
					{
                    new SqlParam("@QAType_Id", prinoVio_QAType.QAType_Id),new SqlParam("@QAType_Name", prinoVio_QAType.QAType_Name),new SqlParam("@QAType_PrantId", prinoVio_QAType.QAType_PrantId),new SqlParam("@QAType_Explain", prinoVio_QAType.QAType_Explain),new SqlParam("@QAType_Order", prinoVio_QAType.QAType_Order),new SqlParam("@DeleteMark", prinoVio_QAType.DeleteMark)};
				return this.idb.ExecuteBySql(strSql,parameters);

        }
        /// <summary>
        /// Physical delete by id with no DeleteMark check. Rows whose QAType_PrantId points to this
        /// id are left as they are.
        /// </summary>
        public int Delete(string qAType_Id)
		{
				StringBuilder strSql=new StringBuilder();
                strSql.Append("DELETE PRINOVIO_QAType WHERE 1=1  AND QAType_Id=@QAType_Id ");
                SqlParam[] parameters =
					{
                    new SqlParam("@QAType_Id", qAType_Id)};
                return this.idb.ExecuteBySql(strSql,parameters);
		}
		/// <summary>
		/// Returns the first match that has DeleteMark=1, or null when none matches, so a row with
		/// any other DeleteMark reads as missing.
		/// </summary>
		public PRINOVIO_QAType GetByKey(string qAType_Id)
		{
				StringBuilder strSql=new StringBuilder();
                strSql.Append("SELECT  QAType_Id,QAType_Name,QAType_PrantId,QAType_Explain,QAType_Order,DeleteMark FROM PRINOVIO_QAType WHERE DeleteMark=1  AND QAType_Id=@QAType_Id ");
                SqlParam[] parameters =
					{
                    new SqlParam("@QAType_Id", qAType_Id)};
                IList list= idb.GetDataListBySQL<PRINOVIO_QAType>(strSql, parameters, "", "", 300);
                if (list.Count > 0)
                {
                    return (PRINOVIO_QAType)list[0];
                }
                else
                {
                    return null;
                }
		}
		/// <summary>
		/// Returns rows in no set order, unlike DataTableGetAll, which sorts by QAType_Order
		/// ascending.
		/// </summary>
		public IList GetAll()
		{
				StringBuilder strSql=new StringBuilder();
                strSql.Append("SELECT  QAType_Id,QAType_Name,QAType_PrantId,QAType_Explain,QAType_Order,DeleteMark FROM PRINOVIO_QAType WHERE DeleteMark=1 ");
                return idb.GetDataListBySQL<PRINOVIO_QAType>(strSql, "", "",300);
		}

        public System.Data.DataTable DataTableGetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  QAType_Id,QAType_Name,QAType_PrantId,QAType_Explain,QAType_Order,DeleteMark FROM PRINOVIO_QAType WHERE DeleteMark=1 order by QAType_Order asc ");
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        /// 返回Tsize
        /// </summary>
        public IList GetAll(int size,string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // size goes straight into the TOP clause. With size 5 and sqlwhere " order by
            // QAType_Order", this returns the five live types with the lowest order. Without an
            // ORDER BY in sqlwhere, which rows come back is not fixed.
            strSql.Append("select top "+size+" * from PRINOVIO_QAType where deletemark=1 "+sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_QAType>(strSql, "", "", 300);
        }
        public List<PRINOVIO_QAType> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
             // sqlwhere is appended right after "deletemark=1" with no space between, so it must
             // begin with a space, as in " and QAType_PrantId=@x", or the words run together.
             strSql.Append("select * from PRINOVIO_QAType where deletemark=1" + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_QAType>(strSql, "", "", 300);
        }
    
    
    
    }
	
	
	
	
}
