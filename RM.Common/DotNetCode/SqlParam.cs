using System;
using System.Data;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// SQL 参数: 参数名 ("@Name") 和值。
    /// 由数据库帮助类 (IDbHelper) 转成所用提供程序的 DbParameter。
    /// </summary>
    [Serializable]
    public class SqlParam
    {
        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="fieldName">参数名, 如 "@User_ID"</param>
        /// <param name="fieldValue">参数值 (null 作 DBNull)</param>
        public SqlParam(string fieldName, object fieldValue)
        {
            // The value is stored exactly as given, null included. No check is made on the name or
            // its "@" prefix.
            FieldName = fieldName;
            FieldValue = fieldValue;
        }

        /// <summary>
        /// 构造指定数据类型的参数
        /// </summary>
        public SqlParam(string fieldName, DbType dbType, object fieldValue)
            : this(fieldName, fieldValue)
        {
            // Only this constructor sets DbType. With the two-argument constructor it stays null.
            DbType = dbType;
        }

        /// <summary>
        /// 参数名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public object FieldValue { get; set; }

        /// <summary>
        /// 数据类型 (不指定时由提供程序按值推断)
        /// </summary>
        public DbType? DbType { get; set; }
    }
}
