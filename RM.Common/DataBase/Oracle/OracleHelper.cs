using System.Text.RegularExpressions;
using RM.DataBase.Base.Factory;

namespace RM.DataBase.DataBase.Oracle
{
    /// <summary>
    /// Oracle 数据库操作: 与 SqlServerHelper 同一实现, SQL 里的 "@参数" 改为 ":参数", 名称不加 []。
    /// 提供程序: appSettings "OracleProviderName" (默认 System.Data.OracleClient); 连接字符串: 构造参数, 为空时取 appSettings "Oacle_RM_DB"。
    /// </summary>
    public class OracleHelper : DbHelper
    {
        /// <summary>
        /// The connection-string key "Oacle_RM_DB" is used exactly as spelled. If the
        /// "OracleProviderName" setting is missing, System.Data.OracleClient is used.
        /// </summary>
        public OracleHelper(string connection)
            : base(DbFactory.GetConnectionString(connection, "Oacle_RM_DB"), DbFactory.AppSetting("OracleProviderName") ?? "System.Data.OracleClient")
        {
        }

        protected override string ParamName(string name)
        {
            // Strips a leading '@' or ':' so callers can pass either form, e.g. "@id" or ":id"
            // both become "id".
            return (name ?? "").Trim().TrimStart('@', ':');
        }

        protected override string PrepareSql(string sql)
        {
            // 跳过字符串常量, 只改参数
            return Regex.Replace(sql ?? "", @"'(?:[^']|'')*'|(?<![\w@])@(\w+)",
                m => m.Groups[1].Success ? ":" + m.Groups[1].Value : m.Value);
        }

        protected override string QuoteName(string name)
        {
            // No quoting is added. Names only go through CheckName.
            return CheckName(name);
        }

        protected override string RowNumAlias
        {
            // Quoted so the alias keeps its case and does not clash with Oracle's ROWNUM
            // pseudocolumn.
            get { return "\"rowNum\""; }
        }
    }
}
