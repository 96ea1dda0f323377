using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace RM.Common.DotNetBean
{
    /// <summary>
    /// 页面缓存 (HttpRuntime.Cache): 生成好的页面片段等, 过一段时间自动失效
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>缓存有效分钟数</summary>
        public const int ExpireMinutes = 10;

        /// <summary>
        /// 取缓存, 没有返回 null
        /// </summary>
        public static object GetCache(string key)
        {
            // An empty key is treated as a cache miss.
            if (string.IsNullOrEmpty(key)) return null;
            return HttpRuntime.Cache.Get(key);
        }

        /// <summary>
        /// 写缓存 (ExpireMinutes 分钟后失效)
        /// </summary>
        public static void Insert(string key, object value)
        {
            // The expiry is absolute, in local time, counted from the moment of writing.
            Insert(key, value, DateTime.Now.AddMinutes(ExpireMinutes));
        }

        /// <summary>
        /// 写缓存, absoluteExpiration 时失效 (Cache.NoAbsoluteExpiration: 不过期); value 为 null 时删除该键
        /// </summary>
        internal static void Insert(string key, object value, DateTime absoluteExpiration)
        {
            if (string.IsNullOrEmpty(key)) return;
            // A null value removes the key, since the cache does not store nulls.
            if (value == null)
            {
                HttpRuntime.Cache.Remove(key);
                return;
            }
            // Absolute expiry only. Sliding expiry is disabled because the two cannot be combined.
            HttpRuntime.Cache.Insert(key, value, null, absoluteExpiration, Cache.NoSlidingExpiration);
        }
    }

    /// <summary>
    /// 系统数据缓存 (HttpRuntime.Cache): 不过期, 数据改动时由调用方删除
    /// </summary>
    public static class SystemCacheHelper
    {
        /// <summary>
        /// 取缓存, 没有返回 null
        /// </summary>
        public static object GetCache(string key)
        {
            return CacheHelper.GetCache(key);
        }

        /// <summary>
        /// 写缓存 (不过期)
        /// </summary>
        public static void Insert(string key, object value)
        {
            // Entries have no time limit but can still be evicted under memory pressure, so
            // readers must handle null.
            CacheHelper.Insert(key, value, Cache.NoAbsoluteExpiration);
        }

        /// <summary>
        /// 删除键以 prefix 开头的所有缓存 (prefix 为空: 全部删除)
        /// </summary>
        public static void RemoveAllCache(string prefix)
        {
            // Keys are collected first so the cache is not changed while it is being enumerated.
            List<string> keys = new List<string>();
            IDictionaryEnumerator e = HttpRuntime.Cache.GetEnumerator();
            while (e.MoveNext())
            {
                string key = e.Key as string;
                // The prefix match is ordinal and case-sensitive.
                if (key != null && (string.IsNullOrEmpty(prefix) || key.StartsWith(prefix, StringComparison.Ordinal)))
                    keys.Add(key);
            }
            foreach (string key in keys)
                HttpRuntime.Cache.Remove(key);
        }
    }
}
