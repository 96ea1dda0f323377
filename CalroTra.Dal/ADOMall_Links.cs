/*
 * Stores Mall_Links rows (title, link, Sort, Deletemark) through the shared idb helper, with the
 * id column as the key for Update, Delete and GetByKey. The write methods take a Mall_Links model
 * and bind its values as named parameters. The read methods return Mall_Links objects built by
 * GetDataListBySQL and keep only rows whose DeleteMark is 1. The GetAll overload that takes
 * sqlwhere lets callers extend that fixed WHERE clause with their own SQL text.
 */
using System;
using System.Text;
using RM.DataBase;
 

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOMall_Links
    /// 请在此类中增加自定义方法
    /// </summary>
    public class ADOMall_Links
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(CalroTra.Models.Mall_Links mall_Links)
        {
            // id is left out of the column list, so the model's id is ignored on insert and the
            // column's value comes from the table itself.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Mall_Links (");
            strSql.Append("title,link,Sort,Deletemark) VALUES (");
            strSql.Append("@title,@link,@Sort,@Deletemark)");

            // In this array @Deletemark comes before @Sort, which differs from the column order.
            // Each SqlParam name must stay identical to its placeholder in the SQL text.
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@title", mall_Links.Title),
					new RM.Common.DotNetCode.SqlParam("@link", mall_Links.Link),
					new RM.Common.DotNetCode.SqlParam("@Deletemark", mall_Links.DeleteMark),
                    new RM.Common.DotNetCode.SqlParam("@Sort", mall_Links.Sort)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public int Update(CalroTra.Models.Mall_Links mall_Links)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE Mall_Links SET ");
            strSql.Append("title=@title,link=@link,Sort=@Sort,Deletemark=@Deletemark");
            // The key is taken from mall_Links.id and used only in WHERE, so title, link, Sort and
            // Deletemark change while id stays fixed.
            strSql.Append(" WHERE id=@id ");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@title", mall_Links.Title),
					new RM.Common.DotNetCode.SqlParam("@link", mall_Links.Link),
					new RM.Common.DotNetCode.SqlParam("@Deletemark", mall_Links.DeleteMark),
                    new RM.Common.DotNetCode.SqlParam("@Sort", mall_Links.Sort),
                    new RM.Common.DotNetCode.SqlParam("@id", mall_Links.id)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright, whatever its Deletemark holds; the reads below only see
            // rows whose Deletemark is 1.
            strSql.Append("delete Mall_Links ");
            strSql.Append(" where  id=@id ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@id", id)			};

            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CalroTra.Models.Mall_Links GetByKey(string id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" id,title,link,Sort,Deletemark ");
            strSql.Append("  FROM Mall_Links ");
            strSql.Append(" WHERE DeleteMark=1  AND id=@id ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@id", id)			};

            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.Mall_Links>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (CalroTra.Models.Mall_Links)list[0];
            }
            return null;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" id,title,link,Sort,Deletemark ");
            strSql.Append(" FROM Mall_Links ");
            strSql.Append(" WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.Mall_Links>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" id,title,link,Sort,Deletemark ");
            strSql.Append(" FROM Mall_Links ");
            // sqlwhere is pasted after the fixed condition with no connector, so it must start
            // with AND or ORDER BY. For example, "AND Sort>0 ORDER BY Sort" gives "WHERE
            // DeleteMark=1  AND Sort>0 ORDER BY Sort". An empty string returns the same rows as
            // GetAll().
            strSql.Append(" WHERE DeleteMark=1  " + sqlwhere);
            return idb.GetDataListBySQL<CalroTra.Models.Mall_Links>(strSql, "", "", 300);
        }

        /// <summary>
        /// Every method of the class sends its SQL through this single helper, created once for
        /// each instance.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
    }

}
