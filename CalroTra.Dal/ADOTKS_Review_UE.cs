/*
 * Stores and queries reviews in the PRINOVIO_Review_UE table. Each review holds content, a score,
 * a vote count, a date, and the author's User_ID and User_Name. Writes bind every listed column
 * from a PRINOVIO_Review_UE model. Reads apply DeleteMark=1 and return mapped models, a Hashtable
 * or a paged list. Several reads narrow the reviews to one PRINOVIO_Review_UploadID. GetZige
 * combines Base_UserInfo with this table to work out how many votes a user still has for a given
 * upload.
 */
using System;
using System.Data;
using System.Text;
using RM.Common.DotNetCode;
using System.Collections;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase;
using System.Collections.Generic;
namespace CalroTra.Dal
{
    public class ADOTKS_Review_UE
    {

        private IDbHelper idb = new SqlServerHelper("");


        ///<summary>
        ///增加一条数据
        ///</summary>
        public int Add(CalroTra.Models.PRINOVIO_Review_UE prinoVio_Review_UE)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_Review_UE (PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate,User_ID,User_Name,DeleteMark) VALUES (@PRINOVIO_Review_UEID,@PRINOVIO_Review_UEContent,@PRINOVIO_Review_UEScore,@PRINOVIO_Review_UEVote,@PRINOVIO_Review_UEDate,@User_ID,@User_Name,@DeleteMark)");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PRINOVIO_Review_UEID",prinoVio_Review_UE.PRINOVIO_Review_UEID),
				new SqlParam("@PRINOVIO_Review_UEContent",prinoVio_Review_UE.PRINOVIO_Review_UEContent),
				new SqlParam("@PRINOVIO_Review_UEScore",prinoVio_Review_UE.PRINOVIO_Review_UEScore),
				new SqlParam("@PRINOVIO_Review_UEVote",prinoVio_Review_UE.PRINOVIO_Review_UEVote),
				new SqlParam("@PRINOVIO_Review_UEDate",prinoVio_Review_UE.PRINOVIO_Review_UEDate),
				new SqlParam("@User_ID",prinoVio_Review_UE.User_ID),
				new SqlParam("@User_Name",prinoVio_Review_UE.User_Name),
				new SqlParam("@DeleteMark",prinoVio_Review_UE.DeleteMark)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///修改一条数据
        ///</summary>
        public int Update(CalroTra.Models.PRINOVIO_Review_UE prinoVio_Review_UE)
        {
            StringBuilder strSql = new StringBuilder();
            // The ID is set to its own value in SET and matched in WHERE, so the key stays fixed
            // while the other seven columns, DeleteMark included, are replaced.
            strSql.Append("UPDATE PRINOVIO_Review_UE SET PRINOVIO_Review_UEID=@PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent=@PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore=@PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote=@PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate=@PRINOVIO_Review_UEDate,User_ID=@User_ID,User_Name=@User_Name,DeleteMark=@DeleteMark WHERE PRINOVIO_Review_UEID=@PRINOVIO_Review_UEID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PRINOVIO_Review_UEID",prinoVio_Review_UE.PRINOVIO_Review_UEID),
				new SqlParam("@PRINOVIO_Review_UEContent",prinoVio_Review_UE.PRINOVIO_Review_UEContent),
				new SqlParam("@PRINOVIO_Review_UEScore",prinoVio_Review_UE.PRINOVIO_Review_UEScore),
				new SqlParam("@PRINOVIO_Review_UEVote",prinoVio_Review_UE.PRINOVIO_Review_UEVote),
				new SqlParam("@PRINOVIO_Review_UEDate",prinoVio_Review_UE.PRINOVIO_Review_UEDate),
				new SqlParam("@User_ID",prinoVio_Review_UE.User_ID),
				new SqlParam("@User_Name",prinoVio_Review_UE.User_Name),
				new SqlParam("@DeleteMark",prinoVio_Review_UE.DeleteMark)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///删除一条数据
        ///</summary>
        public int Delete(string prinoVio_Review_UEID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright rather than changing DeleteMark, so it also deletes rows
            // the reads already hide.
            strSql.Append("DELETE PRINOVIO_Review_UE WHERE 1=1 " +
" AND PRINOVIO_Review_UEID=@PRINOVIO_Review_UEID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PRINOVIO_Review_UEID",prinoVio_Review_UEID)};
            return idb.ExecuteBySql(strSql, param);
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public CalroTra.Models.PRINOVIO_Review_UE GetByKey(string prinoVio_Review_UEID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review_UE WHERE DeleteMark=1 " +
" AND PRINOVIO_Review_UEID=@PRINOVIO_Review_UEID ");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PRINOVIO_Review_UEID",prinoVio_Review_UEID)			};
            IList list = idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Review_UE>(strSql, param, "", "");
            if (list.Count > 0)
            {
                return (CalroTra.Models.PRINOVIO_Review_UE)list[0];
            }
            else
            {
                return null;
            }
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public Hashtable GetByKey(string User_ID, string PRINOVIO_Review_UploadID)
        {
            StringBuilder strSql = new StringBuilder();
            // Matches one user's review of one upload. The parameter array lists the two values in
            // the opposite order to the text, which works because binding is by name.
            strSql.Append("SELECT  PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review_UE WHERE DeleteMark=1 " +
" AND User_ID=@User_ID AND  PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID");
            SqlParam[] param = new SqlParam[]{
				new SqlParam("@PRINOVIO_Review_UploadID",PRINOVIO_Review_UploadID),
				new SqlParam("@User_ID",User_ID)	
                };
            DataTable list = idb.GetDataTableBySQL(strSql,param,"","");
            // The table goes through DataTableToHashtable instead of being mapped onto a
            // PRINOVIO_Review_UE model.
            return RM.Common.DotNetData.DataTableHelper.DataTableToHashtable(list);
                
        }
        ///<summary>
        ///得到一个对象实体
        ///</summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review_UE WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Review_UE>(strSql, "", "");
        }
        /// <summary>
        /// 获取查询数据
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public IList GetAll(string whereStr,int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // whereStr is appended after 'DeleteMark=1 ', so it must be empty or begin with AND.
            // orderkey and Sort are handed to GetPageList, which does the ordering and page cut
            // and receives count by ref.
            strSql.Append("SELECT  PRINOVIO_Review_UEID,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEScore,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review_UE WHERE DeleteMark=1 ");
            strSql.Append(whereStr);
            return idb.GetPageList<CalroTra.Models.PRINOVIO_Review_UE>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count, "", "");
        }
        /// <summary>
        /// 获取课件所有评论
        /// </summary>
        /// <param name="PRINOVIO_Review_UploadID"></param>
        /// <returns></returns>
        public IList GetAll(string PRINOVIO_Review_UploadID)
        {
            StringBuilder strSql = new StringBuilder();
            // Orders an upload's reviews by vote count, with the newest first among equal votes.
            // For example, votes 5, 5 and 2 list the two 5s by date descending, then the 2. Only
            // four columns are selected, so the other fields are not read from the database.
            strSql.Append("SELECT User_Name,PRINOVIO_Review_UEContent,PRINOVIO_Review_UEVote,PRINOVIO_Review_UEDate FROM PRINOVIO_Review_UE WHERE DeleteMark=1 AND PRINOVIO_Review_UploadID=@PRINOVIO_Review_UploadID " +
"ORDER BY PRINOVIO_Review_UEVote DESC,PRINOVIO_Review_UEDate DESC");
            SqlParam[] param = new SqlParam[] { new SqlParam("@PRINOVIO_Review_UploadID", PRINOVIO_Review_UploadID) };
            return idb.GetDataListBySQL<CalroTra.Models.PRINOVIO_Review_UE>(strSql, param, "", "");
        }
        /// <summary>
        /// 获取用户资格数
        /// </summary>
        public int GetZige(string userid,string PRINOVIO_Review_UploadID) {
            StringBuilder strSql = new StringBuilder();
            // Remaining votes are User_vote from Base_UserInfo minus the votes this user has cast
            // on all other uploads. For example, User_vote 10 with 3 and 4 votes on two other
            // uploads gives 10 - 7 = 3. The current upload is excluded, so votes already placed on
            // it do not lower the result. ISNULL turns a null User_vote or an empty SUM into 0.
            strSql.Append(@"SELECT (SELECT ISNULL(User_vote,0) FROM Base_UserInfo WHERE User_ID=@User_ID)
- (SELECT ISNULL(SUM(PRINOVIO_Review_UEVote),0) FROM PRINOVIO_Review_UE WHERE User_ID=@User_ID AND PRINOVIO_Review_UploadID <> @PRINOVIO_Review_UploadID)");
            SqlParam[] param = new SqlParam[] { new SqlParam("@User_ID",userid), new SqlParam("@PRINOVIO_Review_UploadID", PRINOVIO_Review_UploadID) };
            return Convert.ToInt32(idb.GetObjectValue(strSql, param, "", ""));
        }


    }
}
