/*
 * Reads and writes rows of the PRINOVIO_ExamCompetUsers table as models of the same name, with
 * every statement going through the shared idb helper. Add and Update copy all nine columns from
 * the model, and Update and GetByKey find a row by ExamCompetUsers_Id. Delete filters on
 * ExamCompetUsers_PlanId instead, so a single call can remove several rows. Reads return only rows
 * with DeleteMark=1, and one GetAll overload lets callers append their own SQL to that condition.
 */
using System.Text;
using RM.DataBase;
 

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOTKS_ExamCompetUsers
    /// 请在此类中增加自定义方法
    /// </summary>
    public class ADOTKS_ExamCompetUsers
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(CalroTra.Models.PRINOVIO_ExamCompetUsers prinoVio_ExamCompetUsers)
        {
            // ExamCompetUsers_Id is part of the insert, so the caller must fill it in the model
            // before calling Add.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_ExamCompetUsers (");
            strSql.Append("ExamCompetUsers_Id,ExamCompetUsers_PlanId,ExamCompetUsers_UserName,ExamCompetUsers_UserId,ExamCompetUsers_UserClass,ExamCompetUsers_ClassId,ExamCompetUsers_ClassName,ExamCompetUsers_ExamState,DeleteMark) VALUES (");
            strSql.Append("@ExamCompetUsers_Id,@ExamCompetUsers_PlanId,@ExamCompetUsers_UserName,@ExamCompetUsers_UserId,@ExamCompetUsers_UserClass,@ExamCompetUsers_ClassId,@ExamCompetUsers_ClassName,@ExamCompetUsers_ExamState,@DeleteMark)");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_Id", prinoVio_ExamCompetUsers.ExamCompetUsers_Id),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_PlanId", prinoVio_ExamCompetUsers.ExamCompetUsers_PlanId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserName", prinoVio_ExamCompetUsers.ExamCompetUsers_UserName),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserId", prinoVio_ExamCompetUsers.ExamCompetUsers_UserId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserClass", prinoVio_ExamCompetUsers.ExamCompetUsers_UserClass),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ClassId", prinoVio_ExamCompetUsers.ExamCompetUsers_ClassId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ClassName", prinoVio_ExamCompetUsers.ExamCompetUsers_ClassName),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ExamState", prinoVio_ExamCompetUsers.ExamCompetUsers_ExamState),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", prinoVio_ExamCompetUsers.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public int Update(CalroTra.Models.PRINOVIO_ExamCompetUsers prinoVio_ExamCompetUsers)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_ExamCompetUsers SET ");
            // ExamCompetUsers_Id appears in both SET and WHERE with the same parameter, so the key
            // is rewritten unchanged. All other columns, including DeleteMark, take the model's
            // values, so a model whose DeleteMark is not 1 makes the row invisible to every read
            // in this class.
            strSql.Append("ExamCompetUsers_Id=@ExamCompetUsers_Id,ExamCompetUsers_PlanId=@ExamCompetUsers_PlanId,ExamCompetUsers_UserName=@ExamCompetUsers_UserName,ExamCompetUsers_UserId=@ExamCompetUsers_UserId,ExamCompetUsers_UserClass=@ExamCompetUsers_UserClass,ExamCompetUsers_ClassId=@ExamCompetUsers_ClassId,ExamCompetUsers_ClassName=@ExamCompetUsers_ClassName,ExamCompetUsers_ExamState=@ExamCompetUsers_ExamState,DeleteMark=@DeleteMark");
            strSql.Append(" WHERE 1=1 AND ExamCompetUsers_Id=@ExamCompetUsers_Id ");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_Id", prinoVio_ExamCompetUsers.ExamCompetUsers_Id),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_PlanId", prinoVio_ExamCompetUsers.ExamCompetUsers_PlanId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserName", prinoVio_ExamCompetUsers.ExamCompetUsers_UserName),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserId", prinoVio_ExamCompetUsers.ExamCompetUsers_UserId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_UserClass", prinoVio_ExamCompetUsers.ExamCompetUsers_UserClass),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ClassId", prinoVio_ExamCompetUsers.ExamCompetUsers_ClassId),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ClassName", prinoVio_ExamCompetUsers.ExamCompetUsers_ClassName),
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_ExamState", prinoVio_ExamCompetUsers.ExamCompetUsers_ExamState),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", prinoVio_ExamCompetUsers.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string ExamCompetUsers_PlanId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_ExamCompetUsers ");
            // The filter is the plan id, not the row key, so every row sharing that
            // ExamCompetUsers_PlanId is deleted outright, whatever its DeleteMark. For a plan with
            // 30 rows, one call removes all 30.
            strSql.Append(" WHERE 1=1  AND ExamCompetUsers_PlanId=@ExamCompetUsers_PlanId ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_PlanId", ExamCompetUsers_PlanId)			};

            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CalroTra.Models.PRINOVIO_ExamCompetUsers GetByKey(string examCompetUsers_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" ExamCompetUsers_Id,ExamCompetUsers_PlanId,ExamCompetUsers_UserName,ExamCompetUsers_UserId,ExamCompetUsers_UserClass,ExamCompetUsers_ClassId,ExamCompetUsers_ClassName,ExamCompetUsers_ExamState,DeleteMark ");
            strSql.Append("  FROM PRINOVIO_ExamCompetUsers ");
            // A row is only found while its DeleteMark is 1. Otherwise, or when no id matches,
            // GetByKey returns null.
            strSql.Append(" WHERE DeleteMark=1  AND ExamCompetUsers_Id=@ExamCompetUsers_Id ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@ExamCompetUsers_Id", examCompetUsers_Id)			};

            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ExamCompetUsers>(strSql, parameters, "", "", 300);
            // If more than one row matches, only the first one in the list is returned.
            if (list.Count > 0)
            {
                return (CalroTra.Models.PRINOVIO_ExamCompetUsers)list[0];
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
            strSql.Append(" ExamCompetUsers_Id,ExamCompetUsers_PlanId,ExamCompetUsers_UserName,ExamCompetUsers_UserId,ExamCompetUsers_UserClass,ExamCompetUsers_ClassId,ExamCompetUsers_ClassName,ExamCompetUsers_ExamState,DeleteMark ");
            strSql.Append(" FROM PRINOVIO_ExamCompetUsers ");
            strSql.Append(" WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ExamCompetUsers>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll(string strwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" ExamCompetUsers_Id,ExamCompetUsers_PlanId,ExamCompetUsers_UserName,ExamCompetUsers_UserId,ExamCompetUsers_UserClass,ExamCompetUsers_ClassId,ExamCompetUsers_ClassName,ExamCompetUsers_ExamState,DeleteMark ");
            strSql.Append(" FROM PRINOVIO_ExamCompetUsers ");
            // strwhere is added after "DeleteMark=1 " with no connector, so it must begin with AND
            // or ORDER BY, for example "AND ExamCompetUsers_PlanId='p1'". An empty strwhere
            // returns the same rows as GetAll().
            strSql.Append(" WHERE DeleteMark=1 "+strwhere);
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_ExamCompetUsers>(strSql, "", "", 300);
        }

        /// <summary>
        /// Every method here sends its SQL through this one helper, created once for each
        /// ADOTKS_ExamCompetUsers instance.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
    }

}
