using System;
using System.Data;
using System.Data.Common;
using System.IO;
using SqlServerLite;
using Xunit;

namespace GARMEREL.Tests.Stubs
{
    /// <summary>
    /// SQL Server 替身 (SqlServerLite): 每条改写规则用检出代码里的一条语句, 在临时 SQLite 文件上执行。
    /// </summary>
    public class SqlServerLiteTests : IDisposable
    {
        const string Schema = @"
CREATE TABLE [dbo].[Base_UserInfo](
	[User_ID] [nvarchar](50) NOT NULL,
	[User_Name] [nvarchar](50) NULL,
	[User_Code] [nvarchar](50) NULL,
	[User_Account] [nvarchar](50) NULL,
	[DeleteMark] [int] NULL DEFAULT ((1)),
	[CreateDate] [datetime] NULL DEFAULT (getdate()),
 CONSTRAINT [PK_Base_UserInfo] PRIMARY KEY CLUSTERED ([User_ID] ASC) WITH (PAD_INDEX = OFF) ON [PRIMARY]
) ON [PRIMARY]
GO
CREATE TABLE dbo.PRINOVIO_TrainingPlanCS (Id int IDENTITY(1,1) NOT NULL PRIMARY KEY, PlanID nvarchar(50), Courseware_CsID nvarchar(50))
CREATE TABLE PRINOVIO_CoursewareType (CoursewareType_CtId nvarchar(50) PRIMARY KEY, CoursewareType_CtName nvarchar(100), DeleteMark int, CoursewareType_accuracy decimal(8,4))
CREATE TABLE PRINOVIO_ExamPlan (ExamPlan_Id nvarchar(50), ExamPlan_Name nvarchar(100), ExamPlan_ExamId nvarchar(max))
CREATE TABLE PRINOVIO_ExaminationPaper (Examination_EpId nvarchar(50), Examination_Name nvarchar(100), deletemark int)
CREATE TABLE PRINOVIO_Credit (User_ID nvarchar(50), Credit float, Credit_date datetime, deletemark int)
CREATE TABLE Base_Organization (Organization_ID nvarchar(50), Organization_Name nvarchar(50))
CREATE TABLE Base_StaffOrganize (User_ID nvarchar(50), Organization_ID nvarchar(50))
CREATE TABLE jb_Result (Result_Id nvarchar(50), Result_ResultToMember nvarchar(50), DeleteMark int)
CREATE TABLE PRINOVIO_TrainingPlanUser (PlanID nvarchar(50), PUSERCLASSID nvarchar(50), PUSERCLASS nvarchar(50))
CREATE TABLE Base_UserInfoUserGroup (User_ID nvarchar(50), UserGroup_ID nvarchar(50))
CREATE TABLE Base_UserGroup (UserGroup_ID nvarchar(50), UserGroup_Name nvarchar(50))
CREATE TABLE PRINOVIO_QuestionsErr (ErrCount int)
CREATE TABLE Finance_Order (Order_ID nvarchar(50), Order_MemberID nvarchar(50), Order_UserID nvarchar(50), Order_UserName nvarchar(50), Order_Date datetime,
  Order_Together nvarchar(50), Order_Complete nvarchar(10), DeleteMark int, Order_Address nvarchar(200), Order_Phone nvarchar(50))
CREATE TABLE Finance_OrderInfo (Order_ID nvarchar(50), Append_ProductID nvarchar(50))
CREATE TABLE PRINOVIO_Recorded2 (userid nvarchar(100), livetelecast_id nvarchar(50))
GO
INSERT INTO Base_UserInfo(User_ID, User_Name, User_Code, User_Account) VALUES (N'u1', N'张三', N'001', N'Admin')
INSERT INTO Base_UserInfo(User_ID, User_Name, User_Code, User_Account, CreateDate) VALUES (N'u2', N'李四', N'002', N'lisi', '2024-1-5 8:03:00')
INSERT INTO Base_Organization VALUES ('o1', '教务处'), ('o2', '学生处')
INSERT INTO Base_StaffOrganize VALUES ('u1', 'o1'), ('u1', 'o2')
";

        readonly string dbPath;
        readonly DbConnection conn;

        public SqlServerLiteTests()
        {
            dbPath = Path.Combine(Path.GetTempPath(), "sqlserverlite-" + Guid.NewGuid().ToString("N") + ".db");
            string sqlFile = dbPath + ".sql";
            File.WriteAllText(sqlFile, Schema);
            SchemaLoader.Run(dbPath, sqlFile);
            File.Delete(sqlFile);
            conn = SqlServerLiteFactory.Instance.CreateConnection();
            conn.ConnectionString = "Data Source=" + dbPath + ";Initial Catalog=GARMEREL;User ID=sa;Password=x";
            conn.Open();
        }

        public void Dispose()
        {
            conn.Dispose();
            foreach (string f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" }) File.Delete(f);
        }

        DbCommand Cmd(string sql, object[] ps)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < ps.Length; i += 2)
            {
                var p = SqlServerLiteFactory.Instance.CreateParameter();
                p.ParameterName = (string)ps[i];
                p.Value = ps[i + 1];
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        int Exec(string sql, params object[] ps) { return Cmd(sql, ps).ExecuteNonQuery(); }
        object Scalar(string sql, params object[] ps) { return Cmd(sql, ps).ExecuteScalar(); }

        DataSet Fill(string sql, params object[] ps)
        {
            var da = SqlServerLiteFactory.Instance.CreateDataAdapter();
            da.SelectCommand = Cmd(sql, ps);
            var ds = new DataSet();
            da.Fill(ds);
            return ds;
        }

        DataTable Table(string sql, params object[] ps) { return Fill(sql, ps).Tables[0]; }

        [Fact]
        public void SchemaLoader_RunsTSqlDdl_IdentityAndDefaults()
        {
            Exec("INSERT INTO PRINOVIO_TrainingPlanCS(PlanID, Courseware_CsID) VALUES ('p1', 'c1'); INSERT INTO PRINOVIO_TrainingPlanCS(PlanID, Courseware_CsID) VALUES ('p1', 'c2')");
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT max(Id) FROM PRINOVIO_TrainingPlanCS")));
            Assert.IsType<DateTime>(Table("select CreateDate from Base_UserInfo where User_ID='u1'").Rows[0][0]);
        }

        [Fact]
        public void Top_BecomesLimit_AndStringPlusBecomesConcat()
        {
            // ADOTKS_CoursewareType.cs
            Exec("INSERT INTO PRINOVIO_CoursewareType VALUES ('a', '语文一', 1, 0), ('b', '语文二', 1, 0), ('c', '数学', 1, 0)");
            var dt = Table("SELECT TOP 1 CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_CtName like '%' + @key + '%' ORDER BY CoursewareType_CtName ASC", "@key", "语文");
            Assert.Single(dt.Rows);
            Assert.Equal("a", dt.Rows[0]["CoursewareType_CtId"]);
        }

        [Fact]
        public void DeleteWithoutFrom()
        {
            // ADOJb_Result.cs
            Exec("INSERT INTO jb_Result VALUES ('r1', 'u1', 1)");
            Assert.Equal(1, Exec("DELETE jb_Result WHERE 1=1  AND Result_Id=@Result_Id ", "@Result_Id", "r1"));
        }

        [Fact]
        public void DboPrefix_NLiterals_AndQuotedConcat()
        {
            // CorrectExam_List.aspx.cs
            Exec("INSERT INTO PRINOVIO_ExamPlan VALUES ('p1', '期中考试', 'e1,e2')");
            Assert.Equal("'e1','e2'", Scalar("SELECT ''''+replace( ExamPlan_ExamId,',',''',''')+'''' FROM dbo.PRINOVIO_ExamPlan WHERE ExamPlan_Name LIKE N'%期中%'"));
        }

        [Fact]
        public void ConvertWithStyle120_AndDateParameters()
        {
            // ADOBase_UserInfo.cs (学分按天汇总)
            Exec("INSERT INTO PRINOVIO_Credit VALUES ('u1', 1.5, @d1, 1), ('u1', 2, @d2, 1)", "@d1", new DateTime(2024, 3, 1, 9, 0, 0), "@d2", new DateTime(2024, 3, 1, 17, 30, 0));
            var dt = Table("select top 10 sum(credit) as credit,convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) as creditdate from PRINOVIO_Credit where deletemark=1 and User_ID ='u1' and Credit_date between @start and @end group by convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) order by convert(nvarchar(10),PRINOVIO_Credit.Credit_date,120) desc",
                "@start", new DateTime(2024, 3, 1), "@end", "2024-3-2");
            Assert.Equal("2024-03-01", dt.Rows[0]["creditdate"]);
            Assert.Equal(3.5, Convert.ToDouble(dt.Rows[0]["credit"]));
        }

        [Fact]
        public void DateDiffUnits()
        {
            // examplan.ashx.cs: "and datediff(day, examination_createdate,getdate())<=3"
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from Base_UserInfo where datediff(day, CreateDate,getdate())<=3")));
            Assert.Equal(2, Scalar("select datediff(month, '2024-01-31', '2024-03-01')"));
        }

        [Fact]
        public void StuffForXmlPath_BecomesGroupConcat_AndAliasAssignment()
        {
            // ADOJb_Result.cs GetCurrencyPage2
            Exec("INSERT INTO jb_Result VALUES ('r1', 'u1', 1)");
            var dt = Table("select jb_Result.*,Base_UserInfo.User_Account,Base_StaffOrganize.name from  jb_Result  left join Base_UserInfo on jb_Result.Result_ResultToMember=Base_UserInfo.User_ID left join (select user_id,name=stuff((select ','+Organization_Name from Base_Organization where Organization_ID in ( select Organization_ID from Base_StaffOrganize  where a.user_id=user_id )for xml path('')),1,1,'') from Base_StaffOrganize a group by user_id) Base_StaffOrganize on Base_StaffOrganize.user_id=Base_UserInfo.User_ID where Base_UserInfo.DeleteMark=1 and jb_Result.DeleteMark=1  ");
            Assert.Equal(new[] { "学生处", "教务处" }, Sorted(((string)dt.Rows[0]["name"]).Split(',')));
        }

        static string[] Sorted(string[] a) { Array.Sort(a, StringComparer.Ordinal); return a; }

        [Fact]
        public void TableVariable_AndStatementsWithoutSemicolons()
        {
            // ADOTKS_TrainingPlan.cs GetUserList
            Exec("INSERT INTO PRINOVIO_TrainingPlanUser VALUES ('p1', 'g1', '用户组'); INSERT INTO Base_UserInfoUserGroup VALUES ('u2', 'g1')");
            var dt = Table(@"declare @t table(id nvarchar(50) ) 
                insert into @t(id) 
                (SELECT PUSERCLASSID FROM dbo.PRINOVIO_TrainingPlanUser WHERE PUSERCLASS <>'外部用户' 
                AND PlanID=@PlanID) 
                --select * from @t 

                SELECT User_ID,User_Name,User_Code,User_Account FROM dbo.Base_UserInfo WHERE User_ID IN(
	                SELECT aa.User_ID FROM dbo.Base_UserInfo aa
	                LEFT JOIN dbo.Base_UserInfoUserGroup bb on aa.User_ID = bb.User_ID
	                where UserGroup_ID in (select id from @t)
	                GROUP BY aa.User_ID 
                )", "@PlanID", "p1");
            Assert.Single(dt.Rows);
            Assert.Equal("李四", dt.Rows[0]["User_Name"]);
        }

        [Fact]
        public void DeclareSetVariables_AndParenthesizedUnion()
        {
            // ADOTKS_QuestionsErr.cs GetErrList
            Exec("INSERT INTO PRINOVIO_QuestionsErr VALUES (1), (2), (5)");
            var dt = Table("DECLARE @count1 float,@count2 float,@count3 float;\r\nSET @count1 = (SELECT SUM(Errcount)*0.25 from PRINOVIO_QuestionsErr);\r\nSET @count3 = (SELECT SUM(Errcount)*0.75 from PRINOVIO_QuestionsErr);\r\n(select 'D相对简单' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount <= @count3\r\nUNION\r\nselect 'A最高难度' as 难度,count(*) as 数量 from dbo.PRINOVIO_QuestionsErr where ErrCount >= @count1)\r\nORDER BY  难度\r\n");
            Assert.Equal("A最高难度", dt.Rows[0]["难度"]);
            Assert.Equal(2, Convert.ToInt32(dt.Rows[0]["数量"]));
            Assert.Equal(3, Convert.ToInt32(dt.Rows[1]["数量"]));
        }

        [Fact]
        public void IfExistsElse()
        {
            const string upsert = "IF EXISTS (SELECT 1 FROM Base_UserGroup WHERE UserGroup_ID=@id) UPDATE Base_UserGroup SET UserGroup_Name=@n WHERE UserGroup_ID=@id ELSE INSERT INTO Base_UserGroup VALUES (@id, @n)";
            Exec(upsert, "@id", "g1", "@n", "一组");
            Exec(upsert, "@id", "g1", "@n", "二组");
            Assert.Equal("二组", Table("select * from Base_UserGroup").Rows[0]["UserGroup_Name"]);
        }

        [Fact]
        public void MultipleResultSets_FillDataSet()
        {
            // quanzi_Index.aspx.cs
            var ds = Fill(@"
select User_Name from Base_UserInfo  where user_id =@UserID

select UserGroup_Name from Base_UserGroup where UserGroup_ID in (
select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID)", "@UserID", "u1");
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal("张三", ds.Tables[0].Rows[0][0]);
        }

        [Fact]
        public void ColumnTypes_AndCaseInsensitiveCompare()
        {
            var dt = Table("select User_ID, DeleteMark, CreateDate from Base_UserInfo where User_Account = @a", "@a", "admin");
            Assert.Equal(typeof(int), dt.Columns["DeleteMark"].DataType);
            Assert.Equal(typeof(DateTime), dt.Columns["CreateDate"].DataType);
            Assert.Equal(new DateTime(2024, 1, 5, 8, 3, 0), Table("select CreateDate from Base_UserInfo where User_ID='u2'").Rows[0][0]);
            Assert.Equal("u1", dt.Rows[0]["User_ID"]);
        }

        [Fact]
        public void CharIndexJoin_AndNewIdOrder()
        {
            // ADOTKS_ExaminationPaper.cs ("...deletemark=1" + "and ExamPlan_Id" 连在一起也要能跑)
            Exec("INSERT INTO PRINOVIO_ExamPlan VALUES ('p1', 'x', 'E1,E2'); INSERT INTO PRINOVIO_ExaminationPaper VALUES ('e2', '卷二', 1)");
            var dt = Table("select eper.* from PRINOVIO_ExamPlan as eplan left join PRINOVIO_ExaminationPaper as eper  on CHARINDEX(Examination_EpId,ExamPlan_ExamId)>0 where eper.deletemark=1and ExamPlan_Id =@ExamPlan_Id order by newid()", "@ExamPlan_Id", "p1");
            Assert.Equal("卷二", dt.Rows[0]["Examination_Name"]);
            Assert.Matches("^[0-9A-F-]{36}$", (string)Scalar("select newid()"));
        }

        [Fact]
        public void InsertWithoutInto()
        {
            // ADOFinance_Order.cs AddOrderInfoByCart
            Exec("insert Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Date,Order_Together,Order_Complete,DeleteMark,Order_Address,Order_Phone) VALUES(@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Date,@Order_Together,@Order_Complete,'1',@Order_Address,@Order_Phone) ",
                "@Order_ID", "o1", "@Order_MemberID", "m", "@Order_UserID", "u1", "@Order_UserName", "张三", "@Order_Date", DateTime.Now,
                "@Order_Together", "1", "@Order_Complete", "3", "@Order_Address", "", "@Order_Phone", "");
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from Finance_Order where DeleteMark=1")));
        }

        [Fact]
        public void ParenthesizedUnionMember()
        {
            // ADOFinance_OrderInfo.cs GetByCartCount
            Exec("insert into Finance_Order (Order_ID, Order_UserID, Order_Complete) values ('o1', 'u1', '3'); insert into Finance_OrderInfo values ('o1', 'p1'), ('o1', 'p1'), ('o1', '')");
            object n = Scalar("select SUM(cc) from (select count(*) as cc from (select count(*) as aa from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete='3' and  Order_UserID='u1') and Append_ProductID <>''group by Append_ProductID) as bb union all (select count(*) as cc from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete='3' and  Order_UserID='u1')and Append_ProductID ='')) as bb");
            Assert.Equal(2, Convert.ToInt32(n));
        }

        [Fact]
        public void RightFunction()
        {
            // ADOTKS_Recorded2.cs
            Exec("insert into PRINOVIO_Recorded2 values ('x-u2', 'l1')");
            var dt = Table("select a.*,b.user_name from (select *,right(userid,2) usid from PRINOVIO_Recorded2) a left join Base_UserInfo b on a.usid=b.[user_id] where 1=1");
            Assert.Equal("李四", dt.Rows[0]["user_name"]);
        }

        [Fact]
        public void CastChain()
        {
            // ADOTKS_CoursewareType.cs
            Exec("INSERT INTO PRINOVIO_CoursewareType VALUES ('a', 'x', 1, 0)");
            Exec("update PRINOVIO_CoursewareType set CoursewareType_accuracy=cast(cast(@CoursewareType_Yes as float) / cast(@CoursewareType_Count as float)as decimal(8,4)) where CoursewareType_CtId='a'",
                "@CoursewareType_Yes", 2, "@CoursewareType_Count", 3);
            Assert.Equal(0.6667m, Table("select CoursewareType_accuracy from PRINOVIO_CoursewareType").Rows[0][0]);
        }
    }
}
