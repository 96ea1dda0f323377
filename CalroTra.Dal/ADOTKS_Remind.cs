/*
 * Persists reminders in PRINOVIO_Remind, each addressed to a user through Rem_GetUserID and
 * classified by Rem_Type and Rem_Status. Add and Update write all eight columns from a
 * PRINOVIO_Remind object. GetByKey and GetAll read only rows with DeleteMark=1, and
 * GetTeacherCount returns per-type counts for one user in a single row. Delete works by type, not
 * by Rem_ID.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Data.SqlClient;
using CalroTra.Models;
using System.Collections;
using System.Data;

namespace CalroTra.Dal
{
    public class ADOTKS_Remind
    {
        /// <summary>
        /// Each ADOTKS_Remind instance gets its own helper.
        /// </summary>
        IDbHelper idb = new SqlServerHelper();

        public int Add(PRINOVIO_Remind prinoVio_Remind)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Remind (Rem_ID,Rem_GetUserID,Rem_ToMemberID,Rem_Status,Rem_Type,Rem_Context,Rem_Date,deletemark) VALUES (@Rem_ID,@Rem_GetUserID,@Rem_ToMemberID,@Rem_Status,@Rem_Type,@Rem_Context,@Rem_Date,@deletemark)");
            // The parameters are listed in a different order from the columns, but SQL Server
            // binds them by name, so the order does not matter.
            SqlParam[] listParam = { 
									  new SqlParam("@Rem_ID",prinoVio_Remind.Rem_ID),
									  new SqlParam("@Rem_GetUserID",prinoVio_Remind.Rem_GetUserID),
									  new SqlParam("@Rem_ToMemberID",prinoVio_Remind.Rem_ToMemberID),
									  new SqlParam("@Rem_Status",prinoVio_Remind.Rem_Status),						 
  									  new SqlParam("@Rem_Context",prinoVio_Remind.Rem_Context),
									  new SqlParam("@Rem_Date",prinoVio_Remind.Rem_Date),
                                      new SqlParam("@Rem_Type",prinoVio_Remind.Rem_Type),
									  new SqlParam("@deletemark",prinoVio_Remind.Deletemark)
                                     };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Update(PRINOVIO_Remind prinoVio_Remind)
        {
            StringBuilder strSql = new StringBuilder();
            // Rem_ID is set and matched through the same parameter, so the key stays the same
            // while every other column, deletemark included, is replaced.
            strSql.Append("UPDATE PRINOVIO_Remind SET Rem_ID=@Rem_ID,Rem_GetUserID=@Rem_GetUserID,Rem_ToMemberID=@Rem_ToMemberID,Rem_Type=@Rem_Type,Rem_Status=@Rem_Status,Rem_Context=@Rem_Context,Rem_Date=@Rem_Date,deletemark=@deletemark WHERE 1=1 AND Rem_ID=@Rem_ID ");
            SqlParam[] listParam = { 
									  new SqlParam("@Rem_ID",prinoVio_Remind.Rem_ID),
									  new SqlParam("@Rem_GetUserID",prinoVio_Remind.Rem_GetUserID),
									  new SqlParam("@Rem_ToMemberID",prinoVio_Remind.Rem_ToMemberID),
									  new SqlParam("@Rem_Status",prinoVio_Remind.Rem_Status),						 
  									  new SqlParam("@Rem_Context",prinoVio_Remind.Rem_Context),
									  new SqlParam("@Rem_Date",prinoVio_Remind.Rem_Date),
                                      new SqlParam("@Rem_Type",prinoVio_Remind.Rem_Type),
									  new SqlParam("@deletemark",prinoVio_Remind.Deletemark)
                                     };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Delete(int Rem_Type)
        {
            StringBuilder strSql = new StringBuilder();
            // Rem_Type is the only filter, so this deletes every reminder of the given type for
            // all users at once.
            strSql.Append("DELETE PRINOVIO_Remind WHERE 1=1  AND Rem_Type=@Rem_Type ");
            SqlParam[] listParam = { new SqlParam("@Rem_Type", Rem_Type) };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public PRINOVIO_Remind GetByKey(string rem_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Rem_ID,Rem_GetUserID,Rem_ToMemberID,Rem_Type,Rem_Status,Rem_Context,Rem_Date,deletemark FROM PRINOVIO_Remind WHERE DeleteMark=1  AND Rem_ID=@Rem_ID ");
            SqlParam[] listParam = { new SqlParam("@Rem_ID", rem_ID) };
            IList list = idb.GetDataListBySQL<PRINOVIO_Remind>(strSql, listParam);
            // This returns the first matching row, or null if the id is absent or its row has a
            // DeleteMark other than 1.
            if (list.Count > 0)
                return (PRINOVIO_Remind)list[0];
            else
                return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Rem_ID,Rem_GetUserID,Rem_ToMemberID,Rem_Type,Rem_Status,Rem_Context,Rem_Date,deletemark FROM PRINOVIO_Remind WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Remind>(strSql);
        }

        public DataTable GetTeacherCount(string  userid)
        {
            StringBuilder strSql = new StringBuilder();
            // Five scalar subqueries yield one row with columns count1 to count5. Each counts this
            // user's rows with deletemark=1 and Rem_Status=0 for Rem_Type 1 to 5 in turn. For
            // example, a user with three such rows of types 1, 1 and 3 gets count1=2, count3=1 and
            // 0 in the other columns. Rows of any other type or status are not counted.
            strSql.Append("select count1=(select count(*) from PRINOVIO_Remind where Rem_GetUserId =@UserID and deletemark=1 and Rem_Status=0  and Rem_Type=1), count2=(select count(*) from PRINOVIO_Remind where Rem_GetUserId =@UserID and deletemark=1 and Rem_Status=0  and Rem_Type=2), count3=(select count(*) from PRINOVIO_Remind where Rem_GetUserId =@UserID and deletemark=1 and Rem_Status=0  and Rem_Type=3), count4=(select count(*) from PRINOVIO_Remind where Rem_GetUserId =@UserID and deletemark=1 and Rem_Status=0  and Rem_Type=4), count5=(select count(*) from PRINOVIO_Remind where Rem_GetUserId =@UserID and deletemark=1 and Rem_Status=0  and Rem_Type=5)");
            // One @UserID parameter serves all five subqueries.
            SqlParam[] listParam = { new SqlParam("@UserID", userid) };
            return idb.GetDataTableBySQL(strSql, listParam);
        }
    }
}
