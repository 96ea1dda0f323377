/*
 * Reads and writes Redis through one connection shared by the whole process, created on first use
 * from the "RedisServer" setting. Plain keys hold strings. Hash entries hold objects serialized to
 * JSON with type names, so values stored under a base or interface type come back as their actual
 * class. Prefix lookups and prefix deletes scan every connected primary server for matching keys,
 * with glob characters in the prefix escaped so it matches literally. Each operation fetches the
 * default database from the shared connection, and no other state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace RM.Common.DotNetRedis
{
    /// <summary>
    /// Redis 读写 (缓存和错题本等): 普通键存文字, 哈希 (hashId + key) 存 JSON 对象.
    /// 服务器地址: appSettings "RedisServer" (StackExchange.Redis 连接串), 默认 127.0.0.1:6379
    /// </summary>
    public class HashOperator
    {
        /// <summary>
        /// Guards creation of the shared connection so that concurrent first requests connect only
        /// once.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private static ConnectionMultiplexer connection;

        /// <summary>
        /// 对象的 JSON: 声明类型与实际类型不同时 (如 IList 里的实体) 记下类型名, 读回时还原.
        /// 只读本站自己写进 Redis 的数据.
        /// </summary>
        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        /// <summary>Redis 连接 (全站共用一个)</summary>
        public static ConnectionMultiplexer Connection
        {
            get
            {
                // Double-checked locking: the field is read once without the lock for the common
                // case, and checked again inside the lock before connecting.
                ConnectionMultiplexer conn = connection;
                if (conn != null) return conn;
                lock (SyncRoot)
                {
                    if (connection == null)
                    {
                        string server = RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("RedisServer");
                        if (string.IsNullOrEmpty(server)) server = "127.0.0.1:6379";
                        ConfigurationOptions options = ConfigurationOptions.Parse(server);
                        // With AbortOnConnectFail off, Connect returns even when the server is
                        // unreachable and the multiplexer keeps retrying in the background, so a
                        // down server shows up as failing commands rather than as a failed first
                        // call.
                        options.AbortOnConnectFail = false;
                        options.AllowAdmin = false;
                        connection = ConnectionMultiplexer.Connect(options);
                    }
                    return connection;
                }
            }
        }

        private static IDatabase Db
        {
            get { return Connection.GetDatabase(); }
        }

        private static TimeSpan? Expiry(int seconds)
        {
            // Zero or negative seconds mean no expiry.
            return seconds > 0 ? TimeSpan.FromSeconds(seconds) : (TimeSpan?)null;
        }

        #region 普通键 (文字)

        /// <summary>
        /// 存文字
        /// </summary>
        /// <param name="expireSeconds">有效秒数, 0 为不过期</param>
        public bool Set(string key, string value, int expireSeconds)
        {
            // A non-positive expiry writes the key without a time limit, which in Redis also drops
            // any limit the key had before.
            return Db.StringSet(key, value, Expiry(expireSeconds));
        }

        /// <summary>取文字, 没有返回 null</summary>
        public string Get(string key)
        {
            return Db.StringGet(key);
        }

        /// <summary>删除一个键 (不论类型)</summary>
        public bool Remove(string key)
        {
            return Db.KeyDelete(key);
        }

        /// <summary>删除键 key 以及所有以 key 开头的键</summary>
        public long Delekey(string key)
        {
            List<RedisKey> keys = Keys(key).Select(k => (RedisKey)k).ToList();
            // The exact key is added if the scan did not return it; the return value counts only
            // keys that actually existed and were removed.
            if (!keys.Any(k => k == key)) keys.Add(key);
            return Db.KeyDelete(keys.ToArray());
        }

        /// <summary>所有以 prefix 开头的键</summary>
        public List<string> GetOrderAll(string prefix)
        {
            return Keys(prefix);
        }

        private static List<string> Keys(string prefix)
        {
            List<string> result = new List<string>();
            // Example: the prefix "user[1]" becomes the pattern "user\[1\]*".
            string pattern = EscapePattern(prefix) + "*";
            foreach (System.Net.EndPoint ep in Connection.GetEndPoints())
            {
                IServer server = Connection.GetServer(ep);
                // Replicas and disconnected servers are skipped, and the Contains check drops keys
                // already returned by another server.
                if (!server.IsConnected || server.IsReplica) continue;
                // 500 is the page size of each scan batch, not a cap on how many keys are
                // returned.
                foreach (RedisKey k in server.Keys(Db.Database, pattern, 500))
                {
                    string s = k;
                    if (!result.Contains(s)) result.Add(s);
                }
            }
            return result;
        }

        private static string EscapePattern(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s ?? "")
            {
                if (c == '*' || c == '?' || c == '[' || c == ']' || c == '\\') sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        #endregion

        #region 哈希 (hashId + key -> 对象)

        /// <summary>
        /// 存对象到哈希 hashId 的字段 key
        /// </summary>
        /// <param name="expireSeconds">整个哈希的有效秒数, 0 为不过期</param>
        public bool Set<T>(string hashId, string key, T t, int expireSeconds)
        {
            string value = JsonConvert.SerializeObject(t, typeof(T), Json);
            Db.HashSet(hashId, key ?? "", value);
            // The expiry is set on the whole hash, so each call with seconds restarts the timer
            // for all fields; a call with 0 leaves any existing timer in place.
            if (expireSeconds > 0) Db.KeyExpire(hashId, TimeSpan.FromSeconds(expireSeconds));
            // Returns true whether the field was new or replaced.
            return true;
        }

        /// <summary>存对象到哈希 hashId 的字段 key (不过期)</summary>
        public bool Set<T>(string hashId, string key, T t)
        {
            return Set<T>(hashId, key, t, 0);
        }

        /// <summary>取对象, 没有时为 default(T)</summary>
        public T Get<T>(string hashId, string key)
        {
            RedisValue value = Db.HashGet(hashId, key ?? "");
            // A missing field, or one stored as an empty string, returns default(T) without
            // deserializing.
            if (value.IsNullOrEmpty) return default(T);
            return JsonConvert.DeserializeObject<T>(value, Json);
        }

        /// <summary>哈希 hashId 中是否有字段 key</summary>
        public bool Exist<T>(string hashId, string key)
        {
            return Db.HashExists(hashId, key ?? "");
        }

        /// <summary>删除哈希 hashId 的字段 key</summary>
        public bool Remove(string hashId, string key)
        {
            return Db.HashDelete(hashId, key ?? "");
        }

        /// <summary>哈希 hashId 中的全部对象</summary>
        public List<T> GetAll<T>(string hashId)
        {
            List<T> result = new List<T>();
            foreach (RedisValue value in Db.HashValues(hashId))
            {
                // Empty values are skipped, so the list can be shorter than the number of fields.
                if (value.IsNullOrEmpty) continue;
                result.Add(JsonConvert.DeserializeObject<T>(value, Json));
            }
            return result;
        }

        /// <summary>哈希 hashId 的全部字段名</summary>
        public List<string> GetHashKeys(string hashId)
        {
            return Db.HashKeys(hashId).Select(v => (string)v).ToList();
        }

        #endregion
    }
}
