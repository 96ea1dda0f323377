using System;
using System.Data;
using System.Text;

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
            FieldName = fieldName;
            FieldValue = fieldValue;
        }

        /// <summary>
        /// 构造指定数据类型的参数
        /// </summary>
        public SqlParam(string fieldName, DbType dbType, object fieldValue)
            : this(fieldName, fieldValue)
        {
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

        /// <summary>
        /// 主键串 ("'主键1','主键2',''") 转成 IN (...) 里的参数名串 ("@key0,@key1,@key2"), 每个主键 (去掉引号) 作一个参数
        /// </summary>
        public static string InList(string keys, string name, out SqlParam[] parameters)
        {
            string[] ids = (keys ?? "").Split(',');
            parameters = new SqlParam[ids.Length];
            StringBuilder names = new StringBuilder();
            for (int i = 0; i < ids.Length; i++)
            {
                names.Append(i == 0 ? "" : ",").Append(name + i);
                parameters[i] = new SqlParam(name + i, ids[i].Trim().Trim('\''));
            }
            return names.ToString();
        }
    }
}
