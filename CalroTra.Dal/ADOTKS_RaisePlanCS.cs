/*
 * Handles PRINOVIO_RaisePlanCS rows. Each row links a RaisePlanID to a courseware item by
 * Courseware_CsID and Courseware_CsName, together with PCScredit, PCStype, PCSperiod and
 * PCLearning values. Add, Update, Delete and GetByKey bind their values as SqlParam parameters and
 * run through the shared idb helper. GetAll instead appends the caller's condition straight into
 * its SQL text. None of the statements read or write a delete-mark column, so the reads return
 * every matching row.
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
	public  class ADOTKS_RaisePlanCS
	{
		//数据库操作类
		private IDbHelper idb = new SqlServerHelper("");
		public ADOTKS_RaisePlanCS()
		{
		}

		/// <summary>
		/// 插入数据
		/// <param name="PRINOVIO_RaisePlanCS">PRINOVIO_RaisePlanCS实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Add(CalroTra.Models.PRINOVIO_RaisePlanCS prinoVio_RaisePlanCS)
		{
			StringBuilder strSql=new StringBuilder();
			// The eight columns and eight @names are paired by position, and each @name needs a
			// SqlParam below with the same name.
			strSql.Append("INSERT INTO PRINOVIO_RaisePlanCS (RPCSID,RaisePlanID,Courseware_CsID,Courseware_CsName,PCScredit,PCStype,PCSperiod,PCLearning) VALUES (@RPCSID,@RaisePlanID,@Courseware_CsID,@Courseware_CsName,@PCScredit,@PCStype,@PCSperiod,@PCLearning)");
			SqlParam[] parameters = {
										new SqlParam("@RPCSID",prinoVio_RaisePlanCS.RPCSID),
										new SqlParam("@RaisePlanID",prinoVio_RaisePlanCS.RaisePlanID),
										new SqlParam("@Courseware_CsID",prinoVio_RaisePlanCS.Courseware_CsID),
										new SqlParam("@Courseware_CsName",prinoVio_RaisePlanCS.Courseware_CsName),
										new SqlParam("@PCScredit",prinoVio_RaisePlanCS.PCScredit),
										new SqlParam("@PCStype",prinoVio_RaisePlanCS.PCStype),
										new SqlParam("@PCSperiod",prinoVio_RaisePlanCS.PCSperiod),
										new SqlParam("@PCLearning",prinoVio_RaisePlanCS.PCLearning)
										};
			
			// The method returns whatever ExecuteBySql reports for the insert, with no check here.
			return idb.ExecuteBySql(strSql,parameters);
		}

		/// <summary>
		/// 更新数据
		/// <param name="PRINOVIO_RaisePlanCS">PRINOVIO_RaisePlanCS实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Update(CalroTra.Models.PRINOVIO_RaisePlanCS prinoVio_RaisePlanCS)
		{
			StringBuilder strSql=new StringBuilder();
			// The row is matched by RPCSID, which is assigned back to itself. Changing RaisePlanID
			// or Courseware_CsID on the entity moves that link to a different plan or courseware
			// item.
			strSql.Append("UPDATE PRINOVIO_RaisePlanCS SET RPCSID=@RPCSID,RaisePlanID=@RaisePlanID,Courseware_CsID=@Courseware_CsID,Courseware_CsName=@Courseware_CsName,PCScredit=@PCScredit,PCStype=@PCStype,PCSperiod=@PCSperiod,PCLearning=@PCLearning WHERE 1=1  AND RPCSID=@RPCSID ");
			SqlParam[] parameters = {
										new SqlParam("@RPCSID",prinoVio_RaisePlanCS.RPCSID),
										new SqlParam("@RaisePlanID",prinoVio_RaisePlanCS.RaisePlanID),
										new SqlParam("@Courseware_CsID",prinoVio_RaisePlanCS.Courseware_CsID),
										new SqlParam("@Courseware_CsName",prinoVio_RaisePlanCS.Courseware_CsName),
										new SqlParam("@PCScredit",prinoVio_RaisePlanCS.PCScredit),
										new SqlParam("@PCStype",prinoVio_RaisePlanCS.PCStype),
										new SqlParam("@PCSperiod",prinoVio_RaisePlanCS.PCSperiod),
										new SqlParam("@PCLearning",prinoVio_RaisePlanCS.PCLearning)};
			
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 根据主键删除一条数据
		/// <param name="rPCSID">主键</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Delete(string rPCSID)
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("DELETE PRINOVIO_RaisePlanCS WHERE 1=1  AND RaisePlanID=@RPCSID");
			SqlParam[] parameters = {
										new SqlParam("@RPCSID",rPCSID)
										};

			return idb.ExecuteBySql(strSql,parameters);
		}
		
		/// <summary>
		/// 根据主键查询一条数据
		/// <param name="rPCSID">主键</param> 
		/// <returns>CalroTra.Models.PRINOVIO_RaisePlanCS</returns> 
		/// </summary>
		public CalroTra.Models.PRINOVIO_RaisePlanCS GetByKey(string rPCSID)
		{
			 StringBuilder strSql=new StringBuilder();
			 // The lookup is by RPCSID alone, with no visibility filter.
			 strSql.Append("SELECT  RPCSID,RaisePlanID,Courseware_CsID,Courseware_CsName,PCScredit,PCStype,PCSperiod,PCLearning FROM PRINOVIO_RaisePlanCS WHERE 1=1  AND RPCSID=@RPCSID ");
			SqlParam[] parameters = {
										new SqlParam("@RPCSID",rPCSID)
										};

			// The method returns null when nothing matches. Otherwise it returns the first row
			// cast to the entity type.
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_RaisePlanCS>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_RaisePlanCS)list[0];
			}
			else 
			{
				return null;
			}
		}
		
		/// <summary>
		/// 根据条件获取查询所有的数据
		/// </summary>
		public IList GetAll(string sqlwhere)
		{
			 StringBuilder strSql=new StringBuilder();
			 // sqlwhere is added to the SQL text unchanged after "WHERE 1=1", so it must be empty
			 // or begin with AND. For example, " AND RaisePlanID='p1'" returns only the links of
			 // plan p1. A null sqlwhere concatenates as an empty string and returns every row.
			 strSql.Append("SELECT  RPCSID,RaisePlanID,Courseware_CsID,Courseware_CsName,PCScredit,PCStype,PCSperiod,PCLearning FROM PRINOVIO_RaisePlanCS WHERE 1=1 "+sqlwhere);
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_RaisePlanCS>(strSql, "", "", 300);
		}
	}
}
