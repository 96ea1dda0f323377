using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase.DataBase.SqlServer;
using Xunit;

namespace GARMEREL.Tests.DataBase
{
    /// <summary>SqlServerHelper 经 SQL Server 替身 (stubs/SqlServerLite) 跑 T-SQL</summary>
    public class SqlServerHelperTests
    {
        public class Item
        {
            public int Item_Id { get; set; }
            public string Item_Name { get; set; }
            public DateTime? Item_Date { get; set; }
        }

        private class LiteHelper : SqlServerHelper
        {
            public LiteHelper(string connectionString) : base(connectionString, "SqlServerLite.SqlServerLiteFactory, Stubs") { }
        }

        private static SqlServerHelper NewDb(int rows)
        {
            string file = Path.Combine(Path.GetTempPath(), "rmdb_" + Guid.NewGuid().ToString("N") + ".db");
            SqlServerHelper db = new LiteHelper("Data Source=" + file);
            db.ExecuteBySql(new StringBuilder("CREATE TABLE dbo.Item (Item_Id int NOT NULL PRIMARY KEY, Item_Name nvarchar(50) NULL, Item_Date datetime NULL)"));
            for (int i = 1; i <= rows; i++)
            {
                db.ExecuteBySql(new StringBuilder("INSERT INTO Item (Item_Id,Item_Name,Item_Date) VALUES (@Item_Id,@Item_Name,@Item_Date)"),
                    new SqlParam[] { new SqlParam("@Item_Id", i), new SqlParam("@Item_Name", "n" + i), new SqlParam("@Item_Date", i % 2 == 0 ? (object)new DateTime(2020, 1, i) : null) });
            }
            return db;
        }

        [Fact]
        public void GetPageList_ReturnsThePageAndTheTotal()
        {
            SqlServerHelper db = NewDb(25);
            int count = 0;
            DataTable page = db.GetPageList("SELECT * FROM Item WHERE Item_Id > @min ORDER BY Item_Name", new SqlParam[] { new SqlParam("@min", 3) }, "Item_Id", "DESC", 2, 10, ref count);
            Assert.Equal(22, count);
            Assert.Equal(10, page.Rows.Count);
            Assert.Equal(15, Convert.ToInt32(page.Rows[0]["Item_Id"]));
            Assert.Equal(11, Convert.ToInt32(page.Rows[0]["rowNum"]));
            List<Item> last = db.GetPageList<Item>("SELECT * FROM Item", null, "Item_Id", "ASC", 3, 10, ref count);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, last.ConvertAll(x => x.Item_Id).ToArray());
        }

        [Fact]
        public void Parameters_AreBoundAndResultsMappedByColumnName()
        {
            SqlServerHelper db = NewDb(4);
            List<Item> items = db.GetDataListBySQL<Item>(new StringBuilder("SELECT TOP 2 * FROM Item WHERE Item_Name <> @name ORDER BY Item_Id"), new SqlParam[] { new SqlParam("@name", "n1") });
            Assert.Equal(2, items.Count);
            Assert.Equal("n2", items[0].Item_Name);
            Assert.Equal(new DateTime(2020, 1, 2), items[0].Item_Date);
            Assert.Null(items[1].Item_Date);
            Assert.Equal(1, db.ExecuteBySql(new StringBuilder("UPDATE Item SET Item_Name=@n WHERE Item_Id=@id"), new SqlParam[] { new SqlParam("@n", "x'y"), new SqlParam("@id", 3) }));
            Assert.Equal("x'y", db.GetObjectValue(new StringBuilder("SELECT Item_Name FROM Item WHERE Item_Id=@id"), new SqlParam("@id", 3)));
        }
    }
}
