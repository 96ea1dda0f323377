/*
 * Stores PRINOVIO_LearningModel rows in SQL Server and reads them through a Redis hash cache
 * first. Add, Update and Delete go only to the database through the shared IDbHelper. GetByKey and
 * GetAll ask the HashOperator under fixed keys and query SQL only when the cache gives nothing
 * usable. Rows read from SQL are not written back to the cache, and nothing here updates or clears
 * cached entries after a write. GetLearningModelByModelName always queries the database directly.
 */
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase;
using GARMEREL.Busines;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using CalroTra.Models;
using RM.Common.DotNetCode;
using System.Data.SqlClient;
using RM.Common.DotNetRedis;
namespace CalroTra.Dal
{
    /// <summary>
    /// @数据操作类
    /// </summary>
    public class ADOTKS_LearningModel
    {
        /// <summary>
        /// Shared by every method in the instance; it is the only path for writes.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper(DBSection.DataBaseConfig.LocalDBConn);
        /// <summary>
        /// Used only by GetByKey and GetAll, and only for reads.
        /// </summary>
        private HashOperator adoredis = new HashOperator();
        #region 增删改查方法
        /// <summary>
        /// 增加方法
        /// </summary>
        /// <returns></returns>
        public int Add(PRINOVIO_LearningModel prinoVio_LearningModel)
        {
            StringBuilder strSql = new StringBuilder();
            // deletemark is stored exactly as the caller set it. The readers return only rows with
            // DeleteMark=1, so other values make a row invisible to them.
            strSql.Append("INSERT INTO PRINOVIO_LearningModel (Learning_ID,Learning_Name,Learning_DataJson,deletemark) VALUES (@Learning_ID,@Learning_Name,@Learning_DataJson,@deletemark)");
            SqlParam[] parameters = { 
                                    new SqlParam("@Learning_ID",prinoVio_LearningModel.Learning_ID),
                                    new SqlParam("@Learning_Name",prinoVio_LearningModel.Learning_Name),
                                    new SqlParam("@Learning_DataJson",prinoVio_LearningModel.Learning_DataJson),
                                    new SqlParam("@deletemark",prinoVio_LearningModel.Deletemark),
                                            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <returns></returns>
        public int Update(PRINOVIO_LearningModel prinoVio_LearningModel)
        {
            StringBuilder strSql = new StringBuilder();
            // Learning_ID is written back with its own value, so the key stays the same. Cached
            // copies under the GetByKey key keep their old content.
            strSql.Append("UPDATE PRINOVIO_LearningModel SET Learning_ID=@Learning_ID,Learning_Name=@Learning_Name,Learning_DataJson=@Learning_DataJson,deletemark=@deletemark WHERE 1=1 AND Learning_ID=@Learning_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Learning_ID",prinoVio_LearningModel.Learning_ID),
                                    new SqlParam("@Learning_Name",prinoVio_LearningModel.Learning_Name),
                                    new SqlParam("@Learning_DataJson",prinoVio_LearningModel.Learning_DataJson),
                                    new SqlParam("@deletemark",prinoVio_LearningModel.Deletemark),
                                            };           
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <returns></returns>
        public int Delete(string learning_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Hard delete by key. A copy already in the Redis hash can still be returned by
            // GetByKey.
            strSql.Append("DELETE PRINOVIO_LearningModel WHERE 1=1  AND Learning_ID=@Learning_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Learning_ID",learning_ID),
                                            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 根据实体得到对象
        /// </summary>
        /// <returns></returns>
        public PRINOVIO_LearningModel GetByKey(string learning_ID)
        {
            // The new instance is replaced at once by the cache result.
            PRINOVIO_LearningModel rehtm = new PRINOVIO_LearningModel();
            // The hash key and the field are the same string. For example, ID "7" uses
            // "ADOTKS_LearningModelGetByKey7" for both.
            rehtm = adoredis.Get<PRINOVIO_LearningModel>("ADOTKS_LearningModelGetByKey" + learning_ID, "ADOTKS_LearningModelGetByKey" + learning_ID);
            // Only a null from the cache leads to SQL. A cached object is returned as it is, even
            // if its row has since changed or been deleted.
            if (rehtm == null)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT  * FROM PRINOVIO_LearningModel WHERE DeleteMark=1  AND Learning_ID=@Learning_ID ");
                SqlParam[] parameters = { 
                                    new SqlParam("@Learning_ID",learning_ID),
                                            };
                IList DataList = idb.GetDataListBySQL<PRINOVIO_LearningModel>(strSql, parameters, "", "", 300);
                // When no row matches, rehtm stays null from the cache step, so the method returns
                // null.
                if (DataList.Count > 0)
                {
                    rehtm = (PRINOVIO_LearningModel)DataList[0];
                }

            }
            return rehtm;

        }

        /// <summary>
        /// 根据Sql取得记录条数和ILIST
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            IList rehtm = new List<PRINOVIO_LearningModel>();
            // A single fixed key and field hold the whole cached list.
            rehtm = adoredis.Get<List<PRINOVIO_LearningModel>>("ADOTKS_LearningModelGetAll", "ADOTKS_LearningModelGetAll");
            // An empty cached list counts as a miss, so while the table has no active rows every
            // call goes to SQL.
            if (rehtm == null || rehtm.Count <= 0)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT  Learning_ID,Learning_Name,Learning_DataJson,deletemark FROM PRINOVIO_LearningModel WHERE DeleteMark=1 ");
                // The list read from the database is returned without being cached.
                rehtm = idb.GetDataListBySQL<PRINOVIO_LearningModel>(strSql, "", "", 300);
            }
            return rehtm;

        }
        /// <summary>
        /// Finds the first active model that has the given name and a different ID. For example,
        /// with name "A" and key "3", a row with ID 5 named A is returned; if only ID 3 has that
        /// name, the result is null.
        /// </summary>
        public PRINOVIO_LearningModel GetLearningModelByModelName(string name, string modelkey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Learning_ID,Learning_Name,Learning_DataJson,deletemark FROM PRINOVIO_LearningModel WHERE DeleteMark=1 and Learning_Name=@Learning_Name and Learning_ID <>@Learning_ID ");
            SqlParam[] parameters = { 
                                    new SqlParam("@Learning_Name",name),
                                     new SqlParam("@Learning_ID",modelkey),
                                            };
            IList DataList = idb.GetDataListBySQL<PRINOVIO_LearningModel>(strSql, parameters, "", "", 300);
            if (DataList.Count > 0)
            {
                return (PRINOVIO_LearningModel)DataList[0];
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
