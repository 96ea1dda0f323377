/*
 * Maps rows of PRINOVIO_ReviewUser, which pair a PRINOVIO_Review_ID with a user class entry, to
 * and from PRINOVIO_ReviewUser objects. Add and Update write all five columns, and Update finds
 * its row by PRINOVIO_ReviewUser_ID. Delete, GetByKey and the single-argument GetAll all match on
 * PRINOVIO_Review_ID, so they act on the rows of one review. GetAll(string) is the only read that
 * skips the DeleteMark=1 condition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;

namespace CalroTra.Dal
{
    public class ADOTKS_ReviewUser
    {
        /// <summary>
        /// Each ADOTKS_ReviewUser instance creates its own helper.
        /// </summary>
        IDbHelper idb = new SqlServerHelper();

        public int Add(PRINOVIO_ReviewUser prinoVio_ReviewUser)
        {
            StringBuilder strSql = new StringBuilder();
            // DeleteMark is not among the inserted columns, so its value comes from the table
            // definition rather than from this call.
            strSql.Append("INSERT INTO PRINOVIO_ReviewUser (PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID,UserClass,UserClassID,UserClassName) VALUES (@PRINOVIO_ReviewUser_ID,@PRINOVIO_Review_ID,@UserClass,@UserClassID,@UserClassName)");
            SqlParam[] listParam = { 
									  new SqlParam("@PRINOVIO_ReviewUser_ID",prinoVio_ReviewUser.PRINOVIO_ReviewUser_ID),
									  new SqlParam("@PRINOVIO_Review_ID",prinoVio_ReviewUser.PRINOVIO_Review_ID),
									  new SqlParam("@UserClass",prinoVio_ReviewUser.UserClass),
									  new SqlParam("@UserClassID",prinoVio_ReviewUser.UserClassID),								
  									  new SqlParam("@UserClassName",prinoVio_ReviewUser.UserClassName)};
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Update(PRINOVIO_ReviewUser prinoVio_ReviewUser)
        {
            StringBuilder strSql = new StringBuilder();
            // The row is found by PRINOVIO_ReviewUser_ID, which is also rewritten with its own
            // value, so only the other four columns can change.
            strSql.Append("UPDATE PRINOVIO_ReviewUser SET PRINOVIO_ReviewUser_ID=@PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID=@PRINOVIO_Review_ID,UserClass=@UserClass,UserClassID=@UserClassID,UserClassName=@UserClassName WHERE 1=1 AND PRINOVIO_ReviewUser_ID=@PRINOVIO_ReviewUser_ID ");
            SqlParam[] listParam = { 
									  new SqlParam("@PRINOVIO_ReviewUser_ID",prinoVio_ReviewUser.PRINOVIO_ReviewUser_ID),
									  new SqlParam("@PRINOVIO_Review_ID",prinoVio_ReviewUser.PRINOVIO_Review_ID),
									  new SqlParam("@UserClass",prinoVio_ReviewUser.UserClass),
									  new SqlParam("@UserClassID",prinoVio_ReviewUser.UserClassID),								
  									  new SqlParam("@UserClassName",prinoVio_ReviewUser.UserClassName)};
            return idb.ExecuteBySql(strSql, listParam);
        }

        public int Delete(string prinoVio_Review_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // This matches on the review id rather than the row's own id, so all user-class rows
            // of one review are removed together.
            strSql.Append("DELETE PRINOVIO_ReviewUser WHERE 1=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID");
            SqlParam[] listParam = { new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review_ID) };
            return idb.ExecuteBySql(strSql, listParam);
        }

        public PRINOVIO_ReviewUser GetByKey(string prinoVio_Review_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID,UserClass,UserClassID,UserClassName FROM PRINOVIO_ReviewUser WHERE DeleteMark=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID ");
            SqlParam[] listParam = { new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review_ID) };
            IList list = idb.GetDataListBySQL<PRINOVIO_ReviewUser>(strSql, listParam);
            // Although it is called GetByKey, it takes a review id and returns only the first of
            // that review's rows with DeleteMark=1, or null when none exist.
            if (list.Count > 0)
                return (PRINOVIO_ReviewUser)list[0];
            else
                return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID,UserClass,UserClassID,UserClassName FROM PRINOVIO_ReviewUser WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_ReviewUser>(strSql);
        }


        public IList GetAll(string PRINOVIO_Review_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetByKey, this returns every row for the review and applies no DeleteMark
            // condition.
            strSql.Append("SELECT  PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID,UserClass,UserClassID,UserClassName FROM PRINOVIO_ReviewUser WHERE PRINOVIO_Review_ID =@PRINOVIO_Review_ID");
            SqlParam[] listParam = { new SqlParam("@PRINOVIO_Review_ID", PRINOVIO_Review_ID) };
            return idb.GetDataListBySQL<PRINOVIO_ReviewUser>(strSql, listParam);
        }

        /// <summary>
        /// 获得分页数据
        /// </summary>
        public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_ReviewUser_ID,PRINOVIO_Review_ID,UserClass,UserClassID,UserClassName FROM PRINOVIO_ReviewUser WHERE DeleteMark=1 ");
            // whereStr is appended straight after DeleteMark=1, so it must be empty or start with
            // AND.
            strSql.Append(whereStr);
            // This passes null as the second argument and leaves sorting, paging and the ref count
            // to GetPageList.
            return idb.GetPageList<PRINOVIO_ReviewUser>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }

    }
}
