/*
 * Inserts, updates, deletes and looks up jb_config rows keyed by cid. Each method builds its SQL
 * text and passes it with named parameters to an IDbHelper owned by the instance. Reads return a
 * Jb_config, an IList of them or a DataTable, and every read adds DeleteMark=1 to its filter.
 */
using System.Data;
using System.Text;
using RM.Common.DotNetCode;
using System.Collections;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
namespace CalroTra.Dal
{
    public class ADOJb_config
    {

        private IDbHelper idb = new SqlServerHelper("");
		

		///<summary>
		///增加一条数据
		///</summary>
        public int Add(CalroTra.Models.Jb_config jb_config)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("INSERT INTO jb_config (cid,exam_time,zbNum,jbNum,DeleteMark,con_Remarks,StartTime,EndTime) VALUES (@cid,@exam_time,@zbNum,@jbNum,@DeleteMark,@con_Remarks,@StartTime,@EndTime)");
			// Parameters are matched by name, so the array order, with EndTime before StartTime,
			// need not follow the column list.
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@cid",jb_config.Cid),
				new SqlParam("@exam_time",jb_config.Exam_time),
				new SqlParam("@zbNum",jb_config.ZbNum),
				new SqlParam("@jbNum",jb_config.JbNum),
				new SqlParam("@DeleteMark",jb_config.DeleteMark),
                 new SqlParam("@EndTime",jb_config.EndTime),
                  new SqlParam("@StartTime",jb_config.StartTime),
                  new SqlParam("@con_Remarks",jb_config.Con_Remarks)};
			return idb.ExecuteBySql(strSql, param);
		}
		///<summary>
		///修改一条数据
		///</summary>
		public int Update(CalroTra.Models.Jb_config jb_config)
		{
			StringBuilder strSql=new StringBuilder();
			// cid appears only in WHERE, so an update cannot change the key. Every other column,
			// DeleteMark included, is overwritten from the model.
			strSql.Append("UPDATE jb_config SET exam_time=@exam_time,zbNum=@zbNum,jbNum=@jbNum,DeleteMark=@DeleteMark,con_Remarks=@con_Remarks,StartTime=@StartTime,EndTime=@EndTime WHERE cid=@cid ");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@cid",jb_config.Cid),
				new SqlParam("@exam_time",jb_config.Exam_time),
				new SqlParam("@zbNum",jb_config.ZbNum),
				new SqlParam("@jbNum",jb_config.JbNum),
				new SqlParam("@DeleteMark",jb_config.DeleteMark),
                 new SqlParam("@EndTime",jb_config.EndTime),
                  new SqlParam("@StartTime",jb_config.StartTime),
                  new SqlParam("@con_Remarks",jb_config.Con_Remarks)};
			return idb.ExecuteBySql(strSql, param);
		}
		///<summary>
		///删除一条数据
		///</summary>
		public int Delete(string cid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE jb_config WHERE 1=1 "+ 
" AND cid=@cid ");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@cid",cid)};
			return idb.ExecuteBySql(strSql, param);
		}
		///<summary>
		///得到一个对象实体
		///</summary>
		public CalroTra.Models.Jb_config GetByKey(string cid)
		{
			StringBuilder strSql=new StringBuilder();
			// SELECT * maps whatever columns the table has onto Jb_config. The first match is
			// returned, or null if there is none.
			strSql.Append("SELECT * FROM jb_config WHERE DeleteMark=1 "+ 
" AND cid=@cid ");
			SqlParam[] param = new SqlParam[]{
				new SqlParam("@cid",cid)			};
			IList list = idb.GetDataListBySQL<CalroTra.Models.Jb_config>(strSql, param, "", "");
			if (list.Count >0)
			{
				return (CalroTra.Models.Jb_config)list[0];
			}
			else
			{
				return null;
			}
		}
		///<summary>
		///得到一个对象实体
		///</summary>
		public IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT  * FROM jb_config WHERE DeleteMark=1 " );
			return idb.GetDataListBySQL<CalroTra.Models.Jb_config>(strSql, "", "");
		}
        /// <summary>
        /// 得到一个实体的集合
        /// </summary>
        public DataTable GetDataTable(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is appended right after 'DeleteMark=1 ', so a condition must start with
            // AND. An empty string returns all rows with DeleteMark=1, and the result comes back
            // as a raw DataTable instead of models.
            strSql.Append("SELECT  * FROM jb_config WHERE DeleteMark=1 " +  sqlwhere);
           return idb.GetDataTableBySQL(strSql, "", "");
        }
    }
}
