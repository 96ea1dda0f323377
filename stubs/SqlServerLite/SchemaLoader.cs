// 替身 (stand-in): SQL Server 替身 SqlServerLite 的建库入口, 不是本产品的代码。
// 启动脚本用它在 SQLite 文件上执行 T-SQL 的 db/schema.sql (GO 分批), 建出数据库:
//   csharp -r:<site>/bin/Stubs.dll -r:Mono.Data.Sqlite -e 'SqlServerLite.SchemaLoader.Run("<db 文件>", "db/schema.sql");'
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerLite
{
    public static class SchemaLoader
    {
        /// <summary>在 dbPath (没有时新建) 上执行 sqlFile 的每一批 (GO 分隔), 返回批数; 出错时抛出, 消息里带批号和语句</summary>
        public static int Run(string dbPath, string sqlFile)
        {
            string text = File.ReadAllText(sqlFile, Encoding.UTF8);
            // Unlike sqlcmd, which reads "GO 5" as "run the batch five times", this pattern
            // matches only a bare GO, optionally followed by a -- comment. A line with a count
            // stays inside the batch text.
            string[] batches = Regex.Split(text, @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            using (var conn = new SqlServerLiteConnection("Data Source=" + Path.GetFullPath(dbPath)))
            {
                conn.Open();
                using (var pragma = conn.Inner.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA journal_mode = WAL;"; // 网站并发读写
                    pragma.ExecuteNonQuery();
                }
                int n = 0;
                // Unlike sqlcmd, which commits each batch on its own, every batch here runs in one
                // transaction. A failing batch leaves the using block without Commit, so the
                // batches before it are rolled back too.
                using (var tx = conn.BeginTransaction())
                {
                    foreach (string batch in batches)
                    {
                        if (batch.Trim().Length == 0) continue;
                        n++;
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = batch;
                            cmd.Transaction = tx;
                            try { cmd.ExecuteNonQuery(); }
                            catch (Exception ex) { throw new InvalidOperationException("schema 第 " + n + " 批出错: " + ex.Message + "\n" + batch.Trim(), ex); }
                        }
                    }
                    tx.Commit();
                }
                return n;
            }
        }
    }
}
