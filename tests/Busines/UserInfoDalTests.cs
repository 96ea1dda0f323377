using System;
using System.Data;
using System.IO;
using System.Text;
using GARMEREL.Busines;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using Xunit;

namespace GARMEREL.Tests.Busines
{
    /// <summary>
    /// 登录检查 (RM_UserInfo_Dal) 经 DataFactory 的默认连接 (测试的 App.config: SqlServer_RM_DB, DbProviderName = SQL Server 替身),
    /// 库由 db/schema.sql 建出 (含管理员 admin / 123456)
    /// </summary>
    public class UserInfoDalTests
    {
        private static readonly object SyncRoot = new object();
        private static bool created;

        public UserInfoDalTests()
        {
            lock (SyncRoot)
            {
                if (created) return;
                string file = ConfigHelper.GetAppSettings("SqlServer_RM_DB").Replace("Data Source=", "").Trim();
                if (File.Exists(file)) File.Delete(file);
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !File.Exists(Path.Combine(dir, "db", "schema.sql"))) dir = Path.GetDirectoryName(dir);
                SqlServerLite.SchemaLoader.Run(file, Path.Combine(dir, "db", "schema.sql"));
                created = true;
            }
        }

        [Fact]
        public void UserLogin_ChecksThePassword_AndSysLoginLogWritesARow()
        {
            RM_UserInfo_Dal dal = new RM_UserInfo_Dal();
            DataTable ok = dal.UserLogin("admin", "123456");
            Assert.Equal(1, ok.Rows.Count);
            Assert.Equal("1", ok.Rows[0]["DeleteMark"].ToString());
            Assert.Equal(0, dal.UserLogin("admin", "wrong").Rows.Count);
            Assert.Equal(1, dal.UserLogin2("admin", ok.Rows[0]["User_Pwd"].ToString()).Rows.Count);

            Assert.Equal(1, dal.SysLoginLog("admin", "1", "本机"));
            object last = DataFactory.SqlDataBase().GetObjectValue(new StringBuilder("SELECT COUNT(1) FROM Base_SysLoginlog WHERE User_Account='admin' AND SYS_LOGINLOG_STATUS='1'"));
            Assert.Equal(1, Convert.ToInt32(last));
        }
    }
}
