/*
 * Reads and writes rows of the PRINOVIO_ExaminationType table of exam types through a per-instance
 * SqlServerHelper, and copies the returned DataTable rows into typed entities. Rows with
 * DeleteMark=1 are treated as live by GetAll and GetExamTypeId. GetByKey does not apply that
 * filter, and Delete removes rows physically. One method reads PRINOVIO_QuestionTypes instead,
 * returning the raw DataTable. GetExamTypeId gives callers either any live exam type or one
 * specific type picked by name or id.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetUI;
using RM.Common.DotNetBean;

/// <summary>
/// PRINOVIO_ExaminationType 数据访问类。
/// 完成对表(PRINOVIO_ExaminationType)的数据访问，包括：增加记录、修改记录、删除记录、查询记录
/// </summary>
namespace CalroTra.Dal
{
    /// <summary>
    /// All methods share the helper held in idb and keep no other state between calls.
    /// </summary>
    public class ADOTKS_ExaminationType
    {

        /// <summary>
        /// 定义内部IDbHelper
        /// </summary>
        private RM.DataBase.IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// PRINOVIO_ExaminationType表 新增
        /// </summary>
        /// <param name="prinoVio_ExaminationType">PRINOVIO_ExaminationTypeEntity数据模型</param>
        /// <returns>int</returns>
        public int Add(PRINOVIO_ExaminationType prinoVio_ExaminationType)
        {
            // The five columns and parameters must stay aligned in name and order. DeleteMark
            // comes from the entity, so it has to be 1 for the new type to appear in GetAll or
            // GetExamTypeId.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExaminationType (");
            strSql.Append("ExaminationType_EtId,ExaminationType_Name,ExaminationType_Discription,ExaminationType_SortCode,DeleteMark");
            strSql.Append(") VALUES (");
            strSql.Append("@ExaminationType_EtId,@ExaminationType_Name,@ExaminationType_Discription,@ExaminationType_SortCode,@DeleteMark");
            strSql.Append(")");
            SqlParam[] parameters = {
					new SqlParam("@ExaminationType_EtId",prinoVio_ExaminationType.ExaminationType_EtId),
					new SqlParam("@ExaminationType_Name",prinoVio_ExaminationType.ExaminationType_Name),
					new SqlParam("@ExaminationType_Discription",prinoVio_ExaminationType.ExaminationType_Discription),
					new SqlParam("@ExaminationType_SortCode",prinoVio_ExaminationType.ExaminationType_SortCode),
					new SqlParam("@DeleteMark",prinoVio_ExaminationType.DeleteMark),			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExaminationType表 更新
        /// </summary>
        /// <param name="prinoVio_ExaminationType">PRINOVIO_ExaminationTypeEntity数据模型</param>
        /// <returns>int</returns>
        public int Update(PRINOVIO_ExaminationType prinoVio_ExaminationType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ExaminationType SET ");
            // Every column is overwritten from the entity. Properties left at their defaults
            // replace the stored values.
            strSql.Append("ExaminationType_EtId=@ExaminationType_EtId,ExaminationType_Name=@ExaminationType_Name,ExaminationType_Discription=@ExaminationType_Discription,ExaminationType_SortCode=@ExaminationType_SortCode,DeleteMark=@DeleteMark");
            strSql.Append(" WHERE 1=1 ");
            // Rows are matched by ExaminationType_EtId only, with no DeleteMark check. The id is
            // set to its own value, so it cannot be changed here.
            strSql.Append(" AND ExaminationType_EtId=@ExaminationType_EtId ");
            SqlParam[] parameters = {
					new SqlParam("@ExaminationType_EtId",prinoVio_ExaminationType.ExaminationType_EtId),
					new SqlParam("@ExaminationType_Name",prinoVio_ExaminationType.ExaminationType_Name),
					new SqlParam("@ExaminationType_Discription",prinoVio_ExaminationType.ExaminationType_Discription),
					new SqlParam("@ExaminationType_SortCode",prinoVio_ExaminationType.ExaminationType_SortCode),
					new SqlParam("@DeleteMark",prinoVio_ExaminationType.DeleteMark),			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExaminationType表 删除
        /// </summary>
        /// <param name="examinationType_EtId">当前实体EtId</param>
        /// <returns>int</returns>
        public int Delete(string examinationType_EtId)
        {
            StringBuilder strSql = new StringBuilder();
            // This is a hard delete by id, not a soft delete through DeleteMark.
            strSql.Append("DELETE PRINOVIO_ExaminationType");
            strSql.Append(" WHERE 1=1 ");
            strSql.Append(" AND ExaminationType_EtId=@ExaminationType_EtId ");
            SqlParam[] parameters = { 
					new SqlParam("@ExaminationType_EtId",examinationType_EtId),			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// PRINOVIO_ExaminationType表 根据主键获取记录
        /// </summary>
        /// <param name="examinationType_EtId">当前实体EtId</param>
        /// <returns>PRINOVIO_ExaminationTypeEntity数据模型</returns>
        public List<PRINOVIO_ExaminationType> GetByKey(string examinationType_EtId)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExaminationType> prinoVio_ExaminationType = new List<PRINOVIO_ExaminationType>();
            // There is no DeleteMark filter here, so a retired type is still returned by its id.
            // The result is a list, which is empty when the id is not found.
            strSql.Append("SELECT  ExaminationType_EtId,ExaminationType_Name,ExaminationType_Discription,ExaminationType_SortCode,DeleteMark FROM PRINOVIO_ExaminationType WHERE 1=1 ");
            strSql.Append(" AND ExaminationType_EtId=@ExaminationType_EtId ");
            SqlParam[] parameters = { 
					new SqlParam("@ExaminationType_EtId",examinationType_EtId),			};
            var list = idb.GetDataTableBySQL(strSql, parameters, "ADOTKS_ExaminationTypeGetByKey", examinationType_EtId, 300);

            // Each column is copied only when it is not DBNull, so a null column leaves the entity
            // property at its default. SortCode and DeleteMark are converted with Convert.ToInt32,
            // so they must hold numeric values.
            foreach (DataRow row in list.Rows)
            {
                var entity = new PRINOVIO_ExaminationType();
                if (row["ExaminationType_EtId"] != DBNull.Value) { entity.ExaminationType_EtId = Convert.ToString(row["ExaminationType_EtId"]); }
                if (row["ExaminationType_Name"] != DBNull.Value) { entity.ExaminationType_Name = Convert.ToString(row["ExaminationType_Name"]); }
                if (row["ExaminationType_Discription"] != DBNull.Value) { entity.ExaminationType_Discription = Convert.ToString(row["ExaminationType_Discription"]); }
                if (row["ExaminationType_SortCode"] != DBNull.Value) { entity.ExaminationType_SortCode = Convert.ToInt32(row["ExaminationType_SortCode"]); }
                if (row["DeleteMark"] != DBNull.Value) { entity.DeleteMark = Convert.ToInt32(row["DeleteMark"]); }
                prinoVio_ExaminationType.Add(entity);
            }
            return prinoVio_ExaminationType;
        }

        /// <summary>
        /// PRINOVIO_ExaminationType表 查询所有记录
        /// </summary>
        /// <returns>PRINOVIO_ExaminationTypeEntity数据模型</returns>
        public List<PRINOVIO_ExaminationType> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_ExaminationType> prinoVio_ExaminationType = new List<PRINOVIO_ExaminationType>();
            // SELECT * is mapped by column name, so the table must keep the five columns read
            // below. Extra columns are ignored.
            strSql.Append("SELECT  * FROM PRINOVIO_ExaminationType where deletemark=1 ");
            var list = idb.GetDataTableBySQL(strSql, "", "", 300);
            // The mapping is the same null-skipping copy used in GetByKey and GetExamTypeId, so
            // any change to the columns must be made in all three places.
            foreach (DataRow row in list.Rows)
            {
                var entity = new PRINOVIO_ExaminationType();
                if (row["ExaminationType_EtId"] != DBNull.Value) { entity.ExaminationType_EtId = Convert.ToString(row["ExaminationType_EtId"]); }
                if (row["ExaminationType_Name"] != DBNull.Value) { entity.ExaminationType_Name = Convert.ToString(row["ExaminationType_Name"]); }
                if (row["ExaminationType_Discription"] != DBNull.Value) { entity.ExaminationType_Discription = Convert.ToString(row["ExaminationType_Discription"]); }
                if (row["ExaminationType_SortCode"] != DBNull.Value) { entity.ExaminationType_SortCode = Convert.ToInt32(row["ExaminationType_SortCode"]); }
                if (row["DeleteMark"] != DBNull.Value) { entity.DeleteMark = Convert.ToInt32(row["DeleteMark"]); }
                prinoVio_ExaminationType.Add(entity);
            }
            return prinoVio_ExaminationType;
        }
        /// <summary>
        /// 获取所有题目类型，统一使用TKS_QuestionTypes
        /// </summary>
        /// <param name="questionTypes_QtId"></param>
        /// <returns></returns>
        public DataTable GetTypeForTable(string questionTypes_QtId)
        {
            // The query runs against the question types table, not against
            // PRINOVIO_ExaminationType. It returns only live rows matching one QuestionTypes_QtId,
            // as a raw DataTable with two columns.
            StringBuilder strSql = new StringBuilder("SELECT [QuestionTypes_QtId],[QuestionTypes_Name] FROM [PRINOVIO_QuestionTypes] WHERE [DeleteMark]=1 AND [QuestionTypes_QtId]=@QuestionTypes_QtId");
            // A null id is replaced with an empty string, so the parameter always carries a string
            // value.
            SqlParam[] parameters = { new SqlParam("@QuestionTypes_QtId", questionTypes_QtId ?? string.Empty) };
            return idb.GetDataTableBySQL(strSql, parameters, "", "", 300);
        }
        /// <summary>
        /// 获取试卷类型ID获取 试卷类型Nmae
        /// </summary>
        /// <param name="getType">false :获取类型，true:获取问卷</param>
        /// <returns></returns>
        public PRINOVIO_ExaminationType GetExamTypeId(bool getType = false)
        {
            StringBuilder strSql = new StringBuilder();
            // With false, TOP 1 has no ORDER BY, so which live type comes back is left to the
            // database. With true, the row is chosen by the literal name or by the fixed id,
            // whichever matches, and must still be live.
            if (!getType)
                strSql.Append("SELECT  TOP 1 * FROM [PRINOVIO_ExaminationType] WHERE [DeleteMark]=1");
            else
                strSql.Append(@"SELECT TOP 1 * FROM [PRINOVIO_ExaminationType] WHERE ([ExaminationType_Name]='问卷' or ExaminationType_EtId='72f6cd82-430c-493b-baf2-b3fab2ab4d62') AND  [DeleteMark]=1");

            var list = idb.GetDataTableBySQL(strSql, "", "", 300);
            List<PRINOVIO_ExaminationType> examType = new List<PRINOVIO_ExaminationType>();
            // If the helper returns null, no rows are mapped and the list stays empty.
            if (list != null)
                foreach (DataRow row in list.Rows)
                {
                    var entity = new PRINOVIO_ExaminationType();
                    if (row["ExaminationType_EtId"] != DBNull.Value) { entity.ExaminationType_EtId = Convert.ToString(row["ExaminationType_EtId"]); }
                    if (row["ExaminationType_Name"] != DBNull.Value) { entity.ExaminationType_Name = Convert.ToString(row["ExaminationType_Name"]); }
                    if (row["ExaminationType_Discription"] != DBNull.Value) { entity.ExaminationType_Discription = Convert.ToString(row["ExaminationType_Discription"]); }
                    if (row["ExaminationType_SortCode"] != DBNull.Value) { entity.ExaminationType_SortCode = Convert.ToInt32(row["ExaminationType_SortCode"]); }
                    if (row["DeleteMark"] != DBNull.Value) { entity.DeleteMark = Convert.ToInt32(row["DeleteMark"]); }
                    examType.Add(entity);
                }
            // Returns null when no live row matched. Otherwise it returns the single row that TOP
            // 1 allowed.
            return examType.Count < 1 ? null : examType[0];
        }
    }
}
