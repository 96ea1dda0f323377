/*
 * Maps DataTable rows onto new instances of an entity type. Each column whose name matches a
 * public writable field or non-indexed property, ignoring case, is converted with ChangeType and
 * assigned; a FieldNameAttribute name replaces the member name. GetMembers builds the
 * name-to-member map once per type and keeps it in a static dictionary under a lock, so later
 * calls reuse it. ToList pairs columns with members once per table, then creates and fills one
 * instance per row. Columns with no matching member are ignored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using RM.DataBase.DataBase.Attribute;

namespace RM.DataBase.Model
{
    /// <summary>
    /// 把查询结果 (DataTable) 按列名转成实体类: 列名与属性名相同 (不分大小写) 即赋值, 类型自动转换。
    /// </summary>
    public static class ModelConvert
    {
        /// <summary>
        /// Cache keyed by entity type, where each map uses a case-insensitive comparer. It is only
        /// read and written inside GetMembers while holding a lock on this dictionary.
        /// </summary>
        private static readonly Dictionary<Type, Dictionary<string, MemberInfo>> members = new Dictionary<Type, Dictionary<string, MemberInfo>>();

        /// <summary>
        /// DataTable 转实体列表
        /// </summary>
        public static List<T> ToList<T>(DataTable dt)
        {
            List<T> list = new List<T>();
            // A null table gives an empty list, not null.
            if (dt == null) return list;
            Dictionary<string, MemberInfo> map = GetMembers(typeof(T));
            List<KeyValuePair<DataColumn, MemberInfo>> pairs = new List<KeyValuePair<DataColumn, MemberInfo>>();
            foreach (DataColumn col in dt.Columns)
            {
                MemberInfo m;
                // Column lookup ignores case only, so column "userid" matches property UserId but
                // "USER_ID" does not.
                if (map.TryGetValue(col.ColumnName, out m)) pairs.Add(new KeyValuePair<DataColumn, MemberInfo>(col, m));
            }
            foreach (DataRow row in dt.Rows)
            {
                T model = Activator.CreateInstance<T>();
                // Values are set on the boxed object and unboxed at the end, so a struct T keeps
                // them; setting on model would change a copy.
                object boxed = model;
                foreach (KeyValuePair<DataColumn, MemberInfo> p in pairs)
                {
                    PropertyInfo prop = p.Value as PropertyInfo;
                    if (prop != null)
                        prop.SetValue(boxed, ChangeType(row[p.Key], prop.PropertyType), null);
                    else
                    {
                        // The map holds only fields and properties, so anything that isn't a
                        // PropertyInfo is a FieldInfo.
                        FieldInfo field = (FieldInfo)p.Value;
                        field.SetValue(boxed, ChangeType(row[p.Key], field.FieldType));
                    }
                }
                list.Add((T)boxed);
            }
            return list;
        }

        private static Dictionary<string, MemberInfo> GetMembers(Type type)
        {
            lock (members)
            {
                Dictionary<string, MemberInfo> map;
                if (members.TryGetValue(type, out map)) return map;
                // Fields are added before properties, so when both resolve to one column name the
                // property wins.
                map = new Dictionary<string, MemberInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // readonly fields are skipped because they can't be set.
                    if (!f.IsInitOnly) map[ColumnName(f)] = f;
                }
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Read-only properties and indexers are skipped; SetValue is called without
                    // index arguments.
                    if (p.CanWrite && p.GetIndexParameters().Length == 0) map[ColumnName(p)] = p;
                }
                members[type] = map;
                return map;
            }
        }

        private static string ColumnName(MemberInfo m)
        {
            FieldNameAttribute attr = (FieldNameAttribute)System.Attribute.GetCustomAttribute(m, typeof(FieldNameAttribute));
            return attr != null ? attr.Name : m.Name;
        }

        /// <summary>
        /// 把数据库值转成目标类型: DBNull/null 取默认值; 转不了时取默认值。
        /// </summary>
        public static object ChangeType(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            // nullable covers reference types and Nullable<T>, which get null; other value types
            // get their default, e.g. 0 for int, false for bool.
            bool nullable = !type.IsValueType || target != type;
            object empty = nullable ? null : Activator.CreateInstance(type);
            if (value == null || value is DBNull) return empty;
            if (type.IsInstanceOfType(value)) return value;
            try
            {
                if (target == typeof(string)) return Convert.ToString(value);
                string text = value as string;
                if (text != null)
                {
                    text = text.Trim();
                    // Text is trimmed and blank text gives the empty value, e.g. "  " for an int
                    // gives 0.
                    if (text.Length == 0) return empty;
                    if (target == typeof(Guid)) return new Guid(text);
                    if (target.IsEnum) return Enum.Parse(target, text, true);
                    if (target == typeof(bool))
                    {
                        // "1" and "0" are accepted for bool besides what bool.Parse takes, such as
                        // "True".
                        if (text == "1") return true;
                        if (text == "0") return false;
                        return bool.Parse(text);
                    }
                    if (target == typeof(DateTime))
                    {
                        DateTime d;
                        // Invariant culture is tried first, then the current culture.
                        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                        return DateTime.Parse(text);
                    }
                    return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
                }
                // Non-string enum sources go through Int64, e.g. a decimal 2 becomes the member
                // whose value is 2.
                if (target.IsEnum) return Enum.ToObject(target, Convert.ToInt64(value));
                if (target == typeof(Guid)) return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any failure, such as "abc" for an int or a byte array that isn't 16 bytes for a
                // Guid, gives the empty value instead of throwing.
                return empty;
            }
        }
    }
}
