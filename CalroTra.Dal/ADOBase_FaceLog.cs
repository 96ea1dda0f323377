/*
 * Reads and writes rows of the Base_FaceLog table through one IDbHelper that every instance
 * shares, as does the static GetFaceList. Each method builds its SQL in a StringBuilder and binds
 * values as named SqlParam entries. It then hands both to idb. Writes return the ExecuteBySql
 * result, and reads map rows onto Base_FaceLog objects. The key lookup and the parameterless
 * GetAll only see rows with DeleteMark=1. The per-user list and the grouped page query do not
 * filter on that column.
 */
using System.Text;
using RM.Common.DotNetCode;
using System.Collections;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
namespace CalroTra.Dal
{
    public class ADOBase_FaceLog
    {

        /// <summary>
        /// Static, so all instances and the static GetFaceList go through this single helper
        /// object.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");

        ///<summary>
        ///增加一条数据
        ///</summary>
        public int Add(CalroTra.Models.Base_FaceLog base_FaceLog)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Base_FaceLog (Face_ID,User_ID,faceid,ImgSrc,faceDate) VALUES (@Face_ID,@User_ID,@faceid,@ImgSrc,@faceDate)");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@Face_ID",base_FaceLog.Face_ID),
				new SqlParam("@User_ID",base_FaceLog.User_ID),
				new SqlParam("@faceid",base_FaceLog.Faceid),
				new SqlParam("@ImgSrc",base_FaceLog.ImgSrc),
				new SqlParam("@faceDate",base_FaceLog.FaceDate)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///修改一条数据
        ///</summary>
        public int Update(CalroTra.Models.Base_FaceLog base_FaceLog)
        {
            StringBuilder strSql = new StringBuilder();
            // Face_ID is set to its own value and also matched in WHERE, so the key never changes
            // while the other four columns are overwritten from the model.
            strSql.Append("UPDATE Base_FaceLog SET Face_ID=@Face_ID,User_ID=@User_ID,faceid=@faceid,ImgSrc=@ImgSrc,faceDate=@faceDate WHERE Face_ID=@Face_ID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@Face_ID",base_FaceLog.Face_ID),
				new SqlParam("@User_ID",base_FaceLog.User_ID),
				new SqlParam("@faceid",base_FaceLog.Faceid),
				new SqlParam("@ImgSrc",base_FaceLog.ImgSrc),
				new SqlParam("@faceDate",base_FaceLog.FaceDate)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///删除一条数据
        ///</summary>
        public int Delete(string face_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // The '1=1' prefix lets ' AND ...' clauses be appended uniformly. Only the Face_ID
            // match decides what is removed, and the delete ignores DeleteMark.
            strSql.Append("DELETE Base_FaceLog WHERE 1=1 " +
" AND Face_ID=@Face_ID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@Face_ID",face_ID)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public CalroTra.Models.Base_FaceLog GetByKey(string face_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Face_ID,User_ID,faceid,ImgSrc,faceDate FROM Base_FaceLog WHERE DeleteMark=1 " +
" AND Face_ID=@Face_ID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@Face_ID",face_ID)			};
            IList list = idb.GetDataListBySQL<CalroTra.Models.Base_FaceLog>(strSql, param, "", "");
            // Only the first mapped row is returned, and any further rows with the same Face_ID
            // are dropped. No match gives null.
            if (list.Count > 0)
            {
                return (CalroTra.Models.Base_FaceLog)list[0];
            }
            else
            {
                return null;
            }
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Face_ID,User_ID,faceid,ImgSrc,faceDate FROM Base_FaceLog WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.Base_FaceLog>(strSql, "", "");
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public IList GetAll(int topNum, string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // topNum is written into the SQL text as TOP n rather than bound. For example, topNum
            // 5 gives 'SELECT top 5 ...', which yields that user's five newest entries by
            // faceDate.
            strSql.Append("SELECT top " + topNum + " Face_ID,User_ID,faceid,ImgSrc,faceDate FROM Base_FaceLog WHERE  User_ID=@User_ID order by faceDate desc ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@User_ID",userid)};
            return idb.GetDataListBySQL<CalroTra.Models.Base_FaceLog>(strSql, param, "", "");
        }
        public static IList GetFaceList(string strsql, int pageIndex, ref int sumCount, int pageCount = 15)
        {
            StringBuilder strSql = new StringBuilder();
            // Produces one row per user with the newest faceDate among the user's log rows, plus
            // the largest Base_UserInfo.faceImg under the ImgSrc alias. The left join keeps log
            // rows that have no user record, whose User_Name is then null. strsql goes in verbatim
            // between 'where 1=1' and GROUP BY, so it must be empty or start with AND or OR.
            strSql.Append("  select max(Base_UserInfo.faceImg) ImgSrc,Base_FaceLog.user_id,User_Name"+
                          "  ,max(faceDate) faceDate from Base_FaceLog left join Base_UserInfo on Base_FaceLog.user_id=Base_UserInfo.user_id where 1=1 " + strsql + " group by Base_FaceLog.user_id,User_Name ");

            // Paging is left to GetPageList: rows are ordered by the aliased faceDate descending
            // with pageCount rows per page (15 when omitted), and sumCount is passed through to it
            // by ref.
            return idb.GetPageList<CalroTra.Models.Base_FaceLog>(strSql.ToString(), null, "faceDate", "DESC", pageIndex, pageCount, ref sumCount, "", "");
        }
    }
}
