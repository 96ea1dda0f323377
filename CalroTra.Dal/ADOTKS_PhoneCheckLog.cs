/*
 * Handles rows of the PRINOVIO_PhoneCheckLog table. Each public method builds one SQL statement in
 * a StringBuilder and binds its values as named SqlParam parameters. It then passes both to the
 * idb helper, which either executes the statement and returns an int or maps the result rows onto
 * PRINOVIO_PhoneCheckLog objects. The methods share only idb and can be called in any order.
 * GetByKey, GetAll and GetByUserName return only rows whose DeleteMark is 1. Delete removes the
 * row itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using RM.DataBase;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;

using RM.Common.DotNetCode;

namespace CalroTra.Dal
{
	public  class ADOTKS_PhoneCheckLog
	{
		//数据库操作类
		private IDbHelper idb = new SqlServerHelper("");
		/// <summary>
		/// Each instance builds its own helper when its fields are initialised, and every method
		/// below sends its SQL through that helper.
		/// </summary>
		public ADOTKS_PhoneCheckLog()
		{
		}

		/// <summary>
		/// 插入数据
		/// <param name="PRINOVIO_PhoneCheckLog">PRINOVIO_PhoneCheckLog实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Add(CalroTra.Models.PRINOVIO_PhoneCheckLog prinoVio_PhoneCheckLog)
		{
			StringBuilder strSql=new StringBuilder();
			// deletemark is taken from the entity here. The three read methods return this row
			// only if that value is 1.
			strSql.Append("INSERT INTO PRINOVIO_PhoneCheckLog (ID,UserName,Createdate,CheckID,deletemark) VALUES (@ID,@UserName,@Createdate,@CheckID,@deletemark)");
			SqlParam[] parameters = {
										new SqlParam("@ID",prinoVio_PhoneCheckLog.ID),
										new SqlParam("@UserName",prinoVio_PhoneCheckLog.UserName),
										new SqlParam("@Createdate",prinoVio_PhoneCheckLog.Createdate),
										new SqlParam("@CheckID",prinoVio_PhoneCheckLog.CheckID),
										new SqlParam("@deletemark",prinoVio_PhoneCheckLog.deletemark)
										};
			
			return idb.ExecuteBySql(strSql,parameters);
		}

		/// <summary>
		/// 更新数据
		/// <param name="PRINOVIO_PhoneCheckLog">PRINOVIO_PhoneCheckLog实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Update(CalroTra.Models.PRINOVIO_PhoneCheckLog prinoVio_PhoneCheckLog)
		{
			StringBuilder strSql=new StringBuilder();
			// The row is matched on the same ID that SET assigns, so the key stays the same.
			// deletemark is not in the SET list, so Update never changes whether the read methods
			// see the row.
			strSql.Append("UPDATE PRINOVIO_PhoneCheckLog SET ID=@ID,UserName=@UserName,Createdate=@Createdate,CheckID=@CheckID WHERE 1=1  AND ID=@ID ");
			SqlParam[] parameters = {
										new SqlParam("@ID",prinoVio_PhoneCheckLog.ID),
										new SqlParam("@UserName",prinoVio_PhoneCheckLog.UserName),
										new SqlParam("@Createdate",prinoVio_PhoneCheckLog.Createdate),
										new SqlParam("@CheckID",prinoVio_PhoneCheckLog.CheckID)
										};
			
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 根据主键删除一条数据
		/// <param name="iD">主键</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Delete(string iD)
		{
			 StringBuilder strSql=new StringBuilder();
			 // This removes the row by ID rather than changing its deletemark, so no read method
			 // can return it afterwards.
			 strSql.Append("DELETE PRINOVIO_PhoneCheckLog WHERE 1=1  AND ID=@ID ");
			SqlParam[] parameters = {
										new SqlParam("@ID",iD)
										};

			return idb.ExecuteBySql(strSql,parameters);
		}
		
		/// <summary>
		/// 根据主键查询一条数据
		/// <param name="iD">主键</param> 
		/// <returns>CalroTra.Models.PRINOVIO_PhoneCheckLog</returns> 
		/// </summary>
		public CalroTra.Models.PRINOVIO_PhoneCheckLog GetByKey(string iD)
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("SELECT  ID,UserName,Createdate,CheckID FROM PRINOVIO_PhoneCheckLog WHERE DeleteMark=1  AND ID=@ID ");
			SqlParam[] parameters = {
										new SqlParam("@ID",iD)
										};

			// The helper returns a non-generic list, so the first element is cast. If the ID is
			// unknown or the row's DeleteMark is not 1, the count is 0 and the method returns
			// null.
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_PhoneCheckLog>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_PhoneCheckLog)list[0];
			}
			else 
			{
				return null;
			}
		}
		
		/// <summary>
		/// 根据条件获取查询所有的数据
		/// </summary>
		public IList GetAll()
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("SELECT  ID,UserName,Createdate,CheckID FROM PRINOVIO_PhoneCheckLog WHERE DeleteMark=1 ");
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_PhoneCheckLog>(strSql, "", "", 300);
		}

        /// <summary>
        /// 根据用户名获取最新一条验证记录
        /// </summary>
        public CalroTra.Models.PRINOVIO_PhoneCheckLog GetByUserName(string username)
        {
            StringBuilder strSql = new StringBuilder();
            // "top 1" together with "order by Createdate desc" gives at most the newest matching
            // row for the user. "select *" returns every column, deletemark included.
            strSql.Append("select top 1* from PRINOVIO_PhoneCheckLog where deletemark=1 and  UserName=@UserName order by Createdate desc" );
            SqlParam[] parameters = {
										new SqlParam("@UserName",username)
										};
            // The result is cast through object to the generic IList interface so that list[0]
            // needs no element cast. The cast throws InvalidCastException if the returned object
            // does not implement that interface.
            IList<CalroTra.Models.PRINOVIO_PhoneCheckLog> list = (IList<CalroTra.Models.PRINOVIO_PhoneCheckLog>)(object)idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_PhoneCheckLog>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }
	}
}
