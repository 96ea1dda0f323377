/*
 * Turns DataTables, lists and objects into JSON strings with Json.NET through one shared settings
 * object. That object writes dates as "yyyy-MM-dd HH:mm:ss" and skips members that would loop back
 * to an object already being written. The named variants build the outer object by hand around the
 * serialized value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace RM.Common.DotNetJson
{
    /// <summary>
    /// 把 DataTable、列表、对象写成 JSON
    /// </summary>
    public static class JsonHelper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        /// <summary>
        /// DataTable 转 JSON: {"jsonName":[{"列名":值,...},...]}
        /// </summary>
        public static string DataTableToJson(DataTable dt, string jsonName)
        {
            // JsonConvert.ToString quotes and escapes the name; a null table becomes an empty one,
            // so the name "rows" with no table gives {"rows":[]}.
            return "{" + JsonConvert.ToString(jsonName ?? "") + ":" + JsonConvert.SerializeObject(dt ?? new DataTable(), Settings) + "}";
        }

        /// <summary>
        /// 列表转 JSON 数组: [{...},...]
        /// </summary>
        public static string IListToJson<T>(IList list)
        {
            // T is used only to build the empty fallback, so a null list gives "[]".
            return JsonConvert.SerializeObject(list ?? new List<T>(), Settings);
        }

        /// <summary>
        /// 列表转 JSON: {"jsonName":[{...},...]}
        /// </summary>
        public static string IListToJson<T>(IEnumerable<T> list, string jsonName)
        {
            return "{" + JsonConvert.ToString(jsonName ?? "") + ":" + JsonConvert.SerializeObject(list ?? new List<T>(), Settings) + "}";
        }

        /// <summary>
        /// 对象转 JSON
        /// </summary>
        public static string ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        /// <summary>
        /// 对象转 JSON
        /// </summary>
        public static string ObjectToJson<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, typeof(T), Settings);
        }
    }
}
