// 替身 (plain stand-in): 外部 T3 教学系统 (CONS_Interface 与短信 Service1 两个 SOAP 服务) 在本机的数据。
// T3 系统不是本站: 本站只通过生成的 SOAP 客户端调用它, 这里代替那两个服务, 把收到的数据按表存在
// appSettings "T3StoreFile" (默认 ~/App_Data/T3Service.json) 里, 供以后查看。
using System;
using System.Collections.Generic;
using Stubs;

namespace GARMEREL.Web.T3Sever
{
    /// <summary>T3 系统的一行数据: 表名, 主键, 字段</summary>
    public class T3Row
    {
        public string table;
        public string key;
        public DateTime time;
        public Dictionary<string, string> fields = new Dictionary<string, string>();
    }

    public static class T3Store
    {
        private static readonly object sync = new object();

        public static string StoreFile
        {
            get
            {
                return StandInFile.FromSetting("T3StoreFile", "~/App_Data/T3Service.json");
            }
        }

        /// <summary>某表的所有行</summary>
        public static List<T3Row> Rows(string table)
        {
            return Use(rows => rows.FindAll(r => r.table == table));
        }

        internal static T Use<T>(Func<List<T3Row>, T> work)
        {
            return StandInFile.Use(sync, StoreFile, work);
        }

        /// <summary>按主键插入或更新; key 为 null 时总是插入。返回是否新插入</summary>
        internal static bool Save(string table, string key, params string[] nameValues)
        {
            return Use(rows =>
            {
                T3Row row = key == null ? null : rows.Find(r => r.table == table && r.key == key);
                bool added = row == null;
                if (added) { row = new T3Row { table = table, key = key ?? Guid.NewGuid().ToString("N") }; rows.Add(row); }
                row.time = DateTime.UtcNow;
                for (int i = 0; i + 1 < nameValues.Length; i += 2) row.fields[nameValues[i]] = nameValues[i + 1] ?? "";
                return added;
            });
        }

        internal static bool Exists(string table, string key)
        {
            return Use(rows => rows.Exists(r => r.table == table && r.key == key));
        }
    }
}
