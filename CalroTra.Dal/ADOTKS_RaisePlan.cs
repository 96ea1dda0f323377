/*
 * Handles the PRINOVIO_RaisePlan table. Add and Update write all fifteen columns from a
 * PRINOVIO_RaisePlan entity, Delete removes a row by RaisePlanID, and GetByKey and GetAll read
 * rows back into entities. Each method builds its statement in a StringBuilder, binds values as
 * named SqlParam parameters, and passes both to idb. That helper is the only state the methods
 * share. The two read methods keep only rows with DeleteMark=1. Add and Update both write
 * DeleteMark from the entity, so the value set there decides whether the plan is visible to later
 * reads.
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
	public  class ADOTKS_RaisePlan
	{
		//数据库操作类
		private IDbHelper idb = new SqlServerHelper("");
		public ADOTKS_RaisePlan()
		{
		}

		/// <summary>
		/// 插入数据
		/// <param name="PRINOVIO_RaisePlan">PRINOVIO_RaisePlan实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Add(CalroTra.Models.PRINOVIO_RaisePlan prinoVio_RaisePlan)
		{
			StringBuilder strSql=new StringBuilder();
			// The column list and the VALUES list are paired by position, and each @name must have
			// a SqlParam below with exactly that name. Adding a column means changing the column
			// list, the VALUES list and the parameter array together.
			strSql.Append("INSERT INTO PRINOVIO_RaisePlan (RaisePlanID,RaisePlanName,RaisePlanAddData,RaisePlanQualified,RaisePlanStarData,RaisePlanEndData,RaisePlanState,User_ID,User_Name,DeleteMark,RaiseUserNum,RaisePlanDescribe,RaisePlanImg,RaisePlanType,Remark) VALUES (@RaisePlanID,@RaisePlanName,@RaisePlanAddData,@RaisePlanQualified,@RaisePlanStarData,@RaisePlanEndData,@RaisePlanState,@User_ID,@User_Name,@DeleteMark,@RaiseUserNum,@RaisePlanDescribe,@RaisePlanImg,@RaisePlanType,@Remark)");
			SqlParam[] parameters = {
										new SqlParam("@RaisePlanID",prinoVio_RaisePlan.RaisePlanID),
										new SqlParam("@RaisePlanName",prinoVio_RaisePlan.RaisePlanName),
										new SqlParam("@RaisePlanAddData",prinoVio_RaisePlan.RaisePlanAddData),
										new SqlParam("@RaisePlanQualified",prinoVio_RaisePlan.RaisePlanQualified),
										new SqlParam("@RaisePlanStarData",prinoVio_RaisePlan.RaisePlanStarData),
										new SqlParam("@RaisePlanEndData",prinoVio_RaisePlan.RaisePlanEndData),
										new SqlParam("@RaisePlanState",prinoVio_RaisePlan.RaisePlanState),
										new SqlParam("@User_ID",prinoVio_RaisePlan.User_ID),
										new SqlParam("@User_Name",prinoVio_RaisePlan.User_Name),
										new SqlParam("@DeleteMark",prinoVio_RaisePlan.DeleteMark),
										new SqlParam("@RaiseUserNum",prinoVio_RaisePlan.RaiseUserNum),
										new SqlParam("@RaisePlanDescribe",prinoVio_RaisePlan.RaisePlanDescribe),
										new SqlParam("@RaisePlanImg",prinoVio_RaisePlan.RaisePlanImg),
										new SqlParam("@RaisePlanType",prinoVio_RaisePlan.RaisePlanType),
										new SqlParam("@Remark",prinoVio_RaisePlan.Remark)
										};
			
			// The method returns whatever ExecuteBySql reports for the insert. Nothing is checked
			// here, so any failure reaches the caller however the helper signals it.
			return idb.ExecuteBySql(strSql,parameters);
		}

		/// <summary>
		/// 更新数据
		/// <param name="PRINOVIO_RaisePlan">PRINOVIO_RaisePlan实体类</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Update(CalroTra.Models.PRINOVIO_RaisePlan prinoVio_RaisePlan)
		{
			StringBuilder strSql=new StringBuilder();
			// RaisePlanID is both assigned and matched, so the key stays the same and every other
			// column of that one row is overwritten from the entity. A property left unset on the
			// entity replaces the stored value with the entity's value. Because DeleteMark is in
			// the SET list, Update can also hide a plan from GetByKey and GetAll, or make it
			// visible again.
			strSql.Append("UPDATE PRINOVIO_RaisePlan SET RaisePlanID=@RaisePlanID,RaisePlanName=@RaisePlanName,RaisePlanAddData=@RaisePlanAddData,RaisePlanQualified=@RaisePlanQualified,RaisePlanStarData=@RaisePlanStarData,RaisePlanEndData=@RaisePlanEndData,RaisePlanState=@RaisePlanState,User_ID=@User_ID,User_Name=@User_Name,DeleteMark=@DeleteMark,RaiseUserNum=@RaiseUserNum,RaisePlanDescribe=@RaisePlanDescribe,RaisePlanImg=@RaisePlanImg,RaisePlanType=@RaisePlanType,Remark=@Remark WHERE 1=1  AND RaisePlanID=@RaisePlanID ");
			SqlParam[] parameters = {
										new SqlParam("@RaisePlanID",prinoVio_RaisePlan.RaisePlanID),
										new SqlParam("@RaisePlanName",prinoVio_RaisePlan.RaisePlanName),
										new SqlParam("@RaisePlanAddData",prinoVio_RaisePlan.RaisePlanAddData),
										new SqlParam("@RaisePlanQualified",prinoVio_RaisePlan.RaisePlanQualified),
										new SqlParam("@RaisePlanStarData",prinoVio_RaisePlan.RaisePlanStarData),
										new SqlParam("@RaisePlanEndData",prinoVio_RaisePlan.RaisePlanEndData),
										new SqlParam("@RaisePlanState",prinoVio_RaisePlan.RaisePlanState),
										new SqlParam("@User_ID",prinoVio_RaisePlan.User_ID),
										new SqlParam("@User_Name",prinoVio_RaisePlan.User_Name),
										new SqlParam("@DeleteMark",prinoVio_RaisePlan.DeleteMark),
										new SqlParam("@RaiseUserNum",prinoVio_RaisePlan.RaiseUserNum),
										new SqlParam("@RaisePlanDescribe",prinoVio_RaisePlan.RaisePlanDescribe),
										new SqlParam("@RaisePlanImg",prinoVio_RaisePlan.RaisePlanImg),
										new SqlParam("@RaisePlanType",prinoVio_RaisePlan.RaisePlanType),
										new SqlParam("@Remark",prinoVio_RaisePlan.Remark)};
			
			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 根据主键删除一条数据
		/// <param name="raisePlanID">主键</param> 
		/// <returns>int</returns> 
		/// </summary>
		public int Delete(string raisePlanID)
		{
			 StringBuilder strSql=new StringBuilder();
			 // This removes the row rather than changing DeleteMark. Update can instead change
			 // DeleteMark to hide a plan and keep the row.
			 strSql.Append("DELETE PRINOVIO_RaisePlan WHERE 1=1  AND RaisePlanID=@RaisePlanID ");
			SqlParam[] parameters = {
										new SqlParam("@RaisePlanID",raisePlanID)
										};

			return idb.ExecuteBySql(strSql,parameters);
		}
		
		/// <summary>
		/// 根据主键查询一条数据
		/// <param name="raisePlanID">主键</param> 
		/// <returns>CalroTra.Models.PRINOVIO_RaisePlan</returns> 
		/// </summary>
		public CalroTra.Models.PRINOVIO_RaisePlan GetByKey(string raisePlanID)
		{
			 StringBuilder strSql=new StringBuilder();
			 strSql.Append("SELECT  RaisePlanID,RaisePlanName,RaisePlanAddData,RaisePlanQualified,RaisePlanStarData,RaisePlanEndData,RaisePlanState,User_ID,User_Name,DeleteMark,RaiseUserNum,RaisePlanDescribe,RaisePlanImg,RaisePlanType,Remark FROM PRINOVIO_RaisePlan WHERE DeleteMark=1  AND RaisePlanID=@RaisePlanID ");
			SqlParam[] parameters = {
										new SqlParam("@RaisePlanID",raisePlanID)
										};

			// The result is null when no row matches, either because the ID is unknown or because
			// its DeleteMark is not 1. Otherwise the first row is cast to the entity type.
			IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_RaisePlan>(strSql, parameters, "", "", 300);
			if (list.Count > 0)
			{
				return (CalroTra.Models.PRINOVIO_RaisePlan)list[0];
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
			 // There are no parameters and no filter besides DeleteMark=1, so every visible plan
			 // is loaded at once. The returned list is untyped and its elements are
			 // PRINOVIO_RaisePlan objects.
			 strSql.Append("SELECT  RaisePlanID,RaisePlanName,RaisePlanAddData,RaisePlanQualified,RaisePlanStarData,RaisePlanEndData,RaisePlanState,User_ID,User_Name,DeleteMark,RaiseUserNum,RaisePlanDescribe,RaisePlanImg,RaisePlanType,Remark FROM PRINOVIO_RaisePlan WHERE DeleteMark=1 ");
			return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_RaisePlan>(strSql, "", "", 300);
		}
	}
}
