/*
 * Reads and writes PRINOVIO_TrainingPlanCSType rows, each pairing a PlanID with a CSTypeID and its
 * name under the PCSTID key. Writes go through ExecuteBySql and reads through GetDataListBySQL on
 * the single helper field. Delete works on a whole plan, while Update and GetByKey work on one
 * PCSTID row.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
namespace CalroTra.Dal
{
public class ADOTKS_TrainingPlanCSType
{
 	IDbHelper idb = new SqlServerHelper("");
	//插入一条记录
	public int Add(PRINOVIO_TrainingPlanCSType prinoVio_TrainingPlanCSType)
	{
		StringBuilder strSql = new StringBuilder();
		strSql.Append("INSERT INTO PRINOVIO_TrainingPlanCSType (PCSTID,PlanID,CSTypeID,CSTypeName) VALUES (@PCSTID,@PlanID,@CSTypeID,@CSTypeName)");
		SqlParam[] parm = 	{ 
					new SqlParam("@PCSTID",prinoVio_TrainingPlanCSType.PCSTID),
					new SqlParam("@PlanID",prinoVio_TrainingPlanCSType.PlanID),
					new SqlParam("@CSTypeID",prinoVio_TrainingPlanCSType.CSTypeID),
					new SqlParam("@CSTypeName",prinoVio_TrainingPlanCSType.CSTypeName)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	
	//更新一条记录
	public int Update(PRINOVIO_TrainingPlanCSType prinoVio_TrainingPlanCSType)
	{
		StringBuilder strSql = new StringBuilder();
		// PCSTID locates the row and is rewritten with the same value, so the key stays fixed
		// while PlanID and the type columns can change.
		strSql.Append("UPDATE PRINOVIO_TrainingPlanCSType SET PCSTID=@PCSTID,PlanID=@PlanID,CSTypeID=@CSTypeID,CSTypeName=@CSTypeName WHERE 1=1 AND PCSTID=@PCSTID ");
		SqlParam[] parm = 	{ 
					new SqlParam("@PCSTID",prinoVio_TrainingPlanCSType.PCSTID),
					new SqlParam("@PlanID",prinoVio_TrainingPlanCSType.PlanID),
					new SqlParam("@CSTypeID",prinoVio_TrainingPlanCSType.CSTypeID),
					new SqlParam("@CSTypeName",prinoVio_TrainingPlanCSType.CSTypeName)
				};
		return idb.ExecuteBySql(strSql,parm);
	}
	
	//删除一条记录
	public int Delete( string PlanID)
	{
		StringBuilder strSql = new StringBuilder();
		// This deletes by PlanID, not PCSTID, so one call removes every type row of that plan; a
		// plan with three linked types loses all three.
		strSql.Append("DELETE PRINOVIO_TrainingPlanCSType WHERE 1=1  AND PlanID=@PlanID ");
		SqlParam[] parm=	{ 
				new SqlParam("@PlanID",PlanID)			};
		
			return idb.ExecuteBySql(strSql,parm);       
	}
	
	//查询主键获取一条记录
	public PRINOVIO_TrainingPlanCSType GetByKey( string pCSTID)
	{
		StringBuilder strSql = new StringBuilder();
		// Both this lookup and the parameterless GetAll return only rows with DeleteMark=1; with
		// no match this method returns null.
		strSql.Append("SELECT  PCSTID,PlanID,CSTypeID,CSTypeName FROM PRINOVIO_TrainingPlanCSType WHERE DeleteMark=1  AND PCSTID=@PCSTID ");
		SqlParam[] parm=	{ 
				new SqlParam("@PCSTID",pCSTID)			};
		IList list = idb.GetDataListBySQL<PRINOVIO_TrainingPlanCSType>(strSql, parm);
		if (list.Count > 0)
        {
            return (PRINOVIO_TrainingPlanCSType)list[0];
        }
        return null;
	}
	
	//获取所有记录列表
	public IList GetAll()
	{
	      StringBuilder strSql = new StringBuilder();
        strSql.Append("SELECT  PCSTID,PlanID,CSTypeID,CSTypeName FROM PRINOVIO_TrainingPlanCSType WHERE DeleteMark=1 ");
        return idb.GetDataListBySQL<PRINOVIO_TrainingPlanCSType>(strSql);
	}
	
	//根据条件获取列表
	public List<PRINOVIO_TrainingPlanCSType> GetAll(string sqlwhere)
	{
	      StringBuilder strSql = new StringBuilder();
        strSql.Append("select * from PRINOVIO_TrainingPlanCSType where 1=1 " + sqlwhere);
        // sqlwhere must start with a connector such as AND, since it follows "where 1=1 "
        // directly. The helper also receives a name built from "ADOTKS_TrainingPlanCSTypeGetAll"
        // plus sqlwhere.
        return idb.GetDataListBySQL<PRINOVIO_TrainingPlanCSType>(strSql,"ADOTKS_TrainingPlanCSTypeGetAll" + sqlwhere);
	}
}
}
