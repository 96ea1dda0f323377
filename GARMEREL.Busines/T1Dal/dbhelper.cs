/*
 * Runs SQL against the database named by the "T1" connection string. Each public method creates
 * its own connection through a provider factory chosen in appSettings, executes one statement or
 * procedure, and closes the connection before returning. Caller SqlParameter arrays are copied by
 * Params into provider parameters. Failures are reported differently: getdsT1 returns null, the
 * yxsqlT1 overloads return false, the scalar methods return null, ExecuteDataSet returns an empty
 * DataSet, GetTable lets exceptions propagate and GetDataSet rethrows SqlException as a plain
 * Exception. conStrT1 and the factory are read once, when the class is first used.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.Common;

namespace T1Dal
{
    /// <summary>
    /// Summary description for dbhelperT1
    /// </summary>
    public class dbhelper
    {
        //读取T1连接字符串
        public static readonly string conStrT1 = System.Configuration.ConfigurationManager.ConnectionStrings["T1"].ToString();
        //连接经 DbProviderFactories 取得 (提供程序名: appSettings "DbProviderName", 默认 System.Data.SqlClient)
        static readonly DbProviderFactory factory = RM.DataBase.Base.Factory.DbFactory.GetFactory(ConfigurationManager.AppSettings["DbProviderName"]);
        /// <summary>
        /// Connections come back unopened; each caller opens its own and disposes it through using,
        /// so no connection is shared between calls.
        /// </summary>
        static DbConnection NewConnection(string conStr) { DbConnection conn = factory.CreateConnection(); conn.ConnectionString = conStr; return conn; }
        static DbCommand NewCommand(string sql, DbConnection conn) { DbCommand cmd = conn.CreateCommand(); cmd.CommandText = sql; return cmd; }
        /// <summary>
        /// Only SelectCommand is set, which is all Fill needs.
        /// </summary>
        static DbDataAdapter NewAdapter(DbCommand cmd) { DbDataAdapter da = factory.CreateDataAdapter(); da.SelectCommand = cmd; return da; }
        static DbParameter[] Params(SqlParameter[] ps) { return Array.ConvertAll(ps ?? new SqlParameter[0], p => { DbParameter d = factory.CreateParameter(); d.ParameterName = p.ParameterName; d.Value = p.Value ?? DBNull.Value; return d; }); }

        public dbhelper()
        {
        }
        //返回dataset
        public static DataSet getdsT1(string sql)
        {
            using (DbConnection conn = NewConnection(conStrT1))
            {

                try
                {
                    DataSet ds = new DataSet();
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    DbDataAdapter da = NewAdapter(NewCommand(sql, conn));
                    da.Fill(ds);
                    return ds;
                }
                catch
                {
                    // Any failure, including bad SQL or an unreachable server, yields null rather
                    // than an empty DataSet, so callers must check for null.
                    return null;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        #region 判断是否为空值

        /// <summary>
        /// True for DBNull.Value and for any value whose ToString is empty, such as an empty
        /// string.
        /// </summary>
        private static bool IsNullOrDBNull(object obj)
        {
            return ((obj is DBNull) || string.IsNullOrEmpty(obj.ToString())) ? true : false;
        }
        #endregion

        #region 字段类型转型为空值
        /// <summary>
        /// 对字段类型转型为空值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="conversionType"></param>
        /// <returns></returns>
        private static object HackType(object value, Type conversionType)
        {
            // For a Nullable<T> target the conversion is done to T, e.g. the value "5" with
            // Nullable<int> gives the boxed int 5; a null value returns null without converting.
            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null) return null; //只要为空值则直接转型为空类型
                System.ComponentModel.NullableConverter nullableConverter = new System.ComponentModel.NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType; //可空类型取其基础类型
            }
            return Convert.ChangeType(value, conversionType); //转型为目标类型
        }
        #endregion

        #region 2T1 修改新增删除操作
        /// <summary>
        /// 2T1 修改新增删除操作
        /// </summary>
        public static bool yxsqlT1(string sql)
        {
            using (DbConnection conn = NewConnection(conStrT1))
            {
                try
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    DbCommand cmd = NewCommand(sql, conn);
                    int Result;
                    Result = cmd.ExecuteNonQuery();
                    // Success means at least one row was affected, so an UPDATE whose WHERE
                    // matches nothing returns false, just like an error does.
                    if (Result > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }


                catch
                {
                    // Exceptions are swallowed; the caller only sees false.
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        ///  2T1 修改新增删除操作，带参数
        /// </summary>
        /// <param name="sql">"Insert into TB_User (UserName,Password) values (@UserName,@Password)"</param> 
        /// <param name="parameters">all of the Parameters</param>
        public static bool yxsqlT1(string sql, params SqlParameter[] parameters)
        {
            using (DbConnection conn = NewConnection(conStrT1))
            {

                try
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    DbCommand cmd = NewCommand(sql, conn);

                    if (parameters != null) //Determining whether you need to add Parameters
                    {
                        // Parameters go through Params, so SqlParameter settings other than name
                        // and value are not carried over.
                        cmd.Parameters.AddRange(Params(parameters));
                    }
                    int Result;
                    Result = cmd.ExecuteNonQuery();
                    if (Result > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }
        }
        #endregion
        #region 3T1 返回单一值操作
        /// <summary>
        ///  3T1 返回单一值
        /// </summary>
        /// <param name="sql"></param>
        public static object yxsql2T1(string sql)
        {
            object obj = null;
            using (DbConnection conn = NewConnection(conStrT1))
            {

                try
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    DbCommand cmd = NewCommand(sql, conn);

                    // Returns the first column of the first row: null when there are no rows, and
                    // DBNull.Value when that cell is SQL NULL.
                    obj = cmd.ExecuteScalar();//通用的执行命令方法

                }


                catch
                {
                    // Errors also give null, so the caller cannot tell a failure from an empty
                    // result.
                    obj = null;
                }
                finally
                {
                    conn.Close();
                }
            }
            return obj;
        }
        #endregion
        #region 4T1 带参数返回单一值操作
        /// <summary>
        ///  4T1 返回单一多个参数值
        /// </summary>
        /// <returns>object</returns>
        public static object ExecuteScalar(string cmdText, CommandType cmdType, params SqlParameter[] parameters)
        {
            object obj = null;
            using (DbConnection conn = NewConnection(conStrT1))
            {
                try
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = cmdText;
                    // With CommandType.StoredProcedure, cmdText is a procedure name instead of
                    // SQL.
                    cmd.CommandType = cmdType;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(Params(parameters));
                    }
                    obj = cmd.ExecuteScalar();
                }
                catch
                {
                    obj = null;
                }
                finally
                {
                    conn.Close();
                }
            }
            return obj;
        }
        #endregion
        #region 返回数据集多表操作
        /// <summary>
        /// 返回数据集 
        /// </summary>
        /// <param name="cmdType">执行类型</param>
        /// <param name="cmdText">查询语句</param>
        /// <param name="parameters">参数</param>
        /// <returns>数据集</returns>
        public static DataSet ExecuteDataSet(string cmdText, CommandType cmdType, params SqlParameter[] parameters)
        {
            DataSet ds = new DataSet();
            using (DbConnection conn = NewConnection(conStrT1))
            {
                try
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = cmdText;
                    cmd.CommandType = cmdType;
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(Params(parameters));
                    }
                    DbDataAdapter da = NewAdapter(cmd);
                    da.Fill(ds);
                }
                catch
                {
                    // On failure a fresh empty DataSet replaces any tables already filled, so
                    // callers never receive null from this method.
                    ds = new DataSet();
                }
                finally
                {
                    conn.Close();
                }
            }


            return ds;
        }
        #endregion
        #region 返回单表的数据集
        /// <summary>
        /// 返回单表的数据集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="pars"></param>
        /// <returns></returns>
        public static DataTable GetTable(string sql, params SqlParameter[] pars)
        {
            using (DbConnection conn = NewConnection(conStrT1))
            {
                using (DbCommand comm = NewCommand(sql, conn))
                {
                    // Unlike the methods above there is no catch: connection, SQL and parameter
                    // errors propagate to the caller.
                    comm.Connection.Open();
                    // Params turns a null or omitted pars into an empty list, so the call works
                    // with no parameters.
                    comm.Parameters.AddRange(Params(pars));
                    DbDataAdapter da = NewAdapter(comm);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    return dt;
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// 返回一个数据集
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(string SQLString)
        {
            using (DbConnection connection = NewConnection(conStrT1))
            {
                DataSet ds = new DataSet();
                try
                {
                    // The connection is never opened here; DbDataAdapter.Fill opens a closed
                    // connection itself and closes it again afterwards.
                    DbDataAdapter command = NewAdapter(NewCommand(SQLString, connection));
                    // The first result table is named "ds"; further result sets get "ds1", "ds2"
                    // and so on.
                    command.Fill(ds, "ds");
                }
                catch (SqlException ex)
                {
                    // Only SqlException is caught, and only its message survives the rethrow;
                    // other exception types propagate unchanged.
                    throw new Exception(ex.Message);
                }
                finally
                {
                    connection.Close();
                }
                return ds;
            }
        }
        #endregion

    }
}
