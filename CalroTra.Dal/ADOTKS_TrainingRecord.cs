/*
 * Reads and writes rows of the PRINOVIO_TrainingRecord table as PRINOVIO_TrainingRecord entities.
 * Each method builds its SQL in a StringBuilder, binds entity values as named SqlParam objects and
 * runs it through the IDbHelper owned by the instance. Writes return the helper's int result, and
 * reads return mapped entities. Reads see only rows whose DeleteMark is 1, while Delete removes a
 * row whatever its DeleteMark.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Text;
using CalroTra.Models;

	/// <summary> 
	/// PRINOVIO_TrainingRecord ADO.NET数据层 
	/// </summary>	
	public class ADOTKS_TrainingRecord
	{
		/// <summary>
        /// 数据库操作类，这里你可以修改连接其他数据库
		/// </summary>
		private IDbHelper idb = new SqlServerHelper("");

		/// <summary>
		/// 添加TKS_TrainingRecord
		/// </summary>
		/// <param name="prinoVio_TrainingRecord">PRINOVIO_TrainingRecord实体类</param>
		/// <returns>增加的结果(int类型)：增加成功返回 1 否则返回 0</returns>
		public int Add(PRINOVIO_TrainingRecord prinoVio_TrainingRecord)
		{
            // All seven columns are inserted, so the caller must set TR_ID and DeleteMark on the
            // entity, because nothing here assigns them.
            StringBuilder strSql= new StringBuilder(); 
			strSql.Append("INSERT INTO PRINOVIO_TrainingRecord (TR_ID,Courseware_CsID,User_ID,TR_CreateTime,DeleteMark,TR_LearningTime,TR_Remark) VALUES (@TR_ID,@Courseware_CsID,@User_ID,@TR_CreateTime,@DeleteMark,@TR_LearningTime,@TR_Remark)");
            
			SqlParam[] parameters = {
					new SqlParam("@TR_ID", prinoVio_TrainingRecord.TR_ID),									
					new SqlParam("@Courseware_CsID", prinoVio_TrainingRecord.Courseware_CsID),									
					new SqlParam("@User_ID", prinoVio_TrainingRecord.User_ID),									
					new SqlParam("@TR_CreateTime", prinoVio_TrainingRecord.TR_CreateTime),									
					new SqlParam("@DeleteMark", prinoVio_TrainingRecord.DeleteMark),									
					new SqlParam("@TR_LearningTime", prinoVio_TrainingRecord.TR_LearningTime),									
					new SqlParam("@TR_Remark", prinoVio_TrainingRecord.TR_Remark)				};
            return idb.ExecuteBySql(strSql,parameters);
        }


		/// <summary>
		/// 修改TKS_TrainingRecord
		/// </summary>
		/// <param name="prinoVio_TrainingRecord">PRINOVIO_TrainingRecord实体类</param>
		/// <returns>修改的结果(int类型)：修改成功返回 1 否则返回 0</returns>
		public int Update(PRINOVIO_TrainingRecord prinoVio_TrainingRecord)
		{
            StringBuilder strSql= new StringBuilder(); 
			// TR_ID is set to itself and used as the match, so the key cannot be changed through
			// Update. Every other column, TR_CreateTime included, is replaced by the entity's
			// value.
			strSql.Append("UPDATE PRINOVIO_TrainingRecord SET TR_ID=@TR_ID,Courseware_CsID=@Courseware_CsID,User_ID=@User_ID,TR_CreateTime=@TR_CreateTime,DeleteMark=@DeleteMark,TR_LearningTime=@TR_LearningTime,TR_Remark=@TR_Remark WHERE 1=1 "
						+"  AND TR_ID=@TR_ID ");
            
			SqlParam[] parameters = {
					new SqlParam("@TR_ID", prinoVio_TrainingRecord.TR_ID),									
					new SqlParam("@Courseware_CsID", prinoVio_TrainingRecord.Courseware_CsID),									
					new SqlParam("@User_ID", prinoVio_TrainingRecord.User_ID),									
					new SqlParam("@TR_CreateTime", prinoVio_TrainingRecord.TR_CreateTime),									
					new SqlParam("@DeleteMark", prinoVio_TrainingRecord.DeleteMark),									
					new SqlParam("@TR_LearningTime", prinoVio_TrainingRecord.TR_LearningTime),									
					new SqlParam("@TR_Remark", prinoVio_TrainingRecord.TR_Remark)				};
            return idb.ExecuteBySql(strSql,parameters);
        }

		/// <summary>
		/// 删除TKS_TrainingRecord
		/// </summary>
		/// <param name="tR_ID">
		/// </param>
		/// <returns>删除的结果(int类型)：删除成功返回 1 否则返回 0</returns>
		public int Delete(string tR_ID)
		{
            StringBuilder strSql = new StringBuilder();
            // Deletes the row outright instead of changing DeleteMark, so it also removes rows
            // already hidden from GetByKey and GetAll.
            strSql.Append("DELETE PRINOVIO_TrainingRecord WHERE 1=1 "
						+"  AND TR_ID=@TR_ID ");

			SqlParam[] parameters = {
					new SqlParam("@TR_ID",tR_ID)			};
			return idb.ExecuteBySql(strSql,parameters);
        }


		/// <summary>
		/// 按照主键查询TKS_TrainingRecord
		/// </summary>
		/// <param name="tR_ID">
		/// </param>
		/// <returns>PRINOVIO_TrainingRecord实体类信息</returns>
        public PRINOVIO_TrainingRecord GetByKey(string tR_ID)
        {
            StringBuilder strSql = new StringBuilder();
			// A record whose DeleteMark is not 1 is treated as absent and gives null.
			strSql.Append("SELECT "
						+ " TR_ID,Courseware_CsID,User_ID,TR_CreateTime,DeleteMark,TR_LearningTime,TR_Remark FROM PRINOVIO_TrainingRecord WHERE DeleteMark=1 "
						+ "  AND TR_ID=@TR_ID ");
            
			SqlParam[] parameters = {
					new SqlParam("@TR_ID",tR_ID)			};

			// If more than one row matched, only the first mapped one is returned.
			IList list = idb.GetDataListBySQL<PRINOVIO_TrainingRecord>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_TrainingRecord)list[0];
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// 查询TKS_TrainingRecord所有数据
		/// </summary>
		/// <returns>PRINOVIO_TrainingRecord实体类信息</returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT "
						+ " TR_ID,Courseware_CsID,User_ID,TR_CreateTime,DeleteMark,TR_LearningTime,TR_Remark FROM PRINOVIO_TrainingRecord WHERE DeleteMark=1 ");

            // This overload takes no SqlParam array because the query has no placeholders.
            return idb.GetDataListBySQL<PRINOVIO_TrainingRecord>(strSql, "", "", 300);
        }

		/// <summary>
		/// 按条件查询TKS_TrainingRecord数据
		/// </summary>
		/// <returns>PRINOVIO_TrainingRecord实体类信息</returns>
        public IList GetAll(string strwhere)
        {
            StringBuilder strSql = new StringBuilder();
			// strwhere is appended directly after "WHERE DeleteMark=1 ", so it must be empty or
			// start with AND, OR or ORDER BY. For example, " AND User_ID='u1'" limits the list to
			// that user's visible records. No parameters are bound, so any values must already be
			// written into the text.
			strSql.Append("SELECT "
						+ " TR_ID,Courseware_CsID,User_ID,TR_CreateTime,DeleteMark,TR_LearningTime,TR_Remark FROM PRINOVIO_TrainingRecord WHERE DeleteMark=1 "+strwhere);

            return idb.GetDataListBySQL<PRINOVIO_TrainingRecord>(strSql, "", "", 300);
        }



	}
