/*
 * Maintains jb_Result rows holding a score, a pass flag, a creation date and the user they belong
 * to, with DeleteMark as a soft-delete flag where 1 means live. Add stores DeleteMark 1, and the
 * readers return only rows still marked 1. Update2 soft-deletes by setting DeleteMark to 0, while
 * Delete and DeleteList remove rows outright. Update2 and DeleteList take a comma-separated id
 * string that BuildIdList turns into one parameter per id. The paging methods hand a filtered
 * query to the helper's GetPageList, newest Result_CreateDate first, and report the total match
 * count through count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADOJb_Result
    /// </summary>
    public class ADOJb_Result
    {
        private IDbHelper idb = new SqlServerHelper("");
        public int Add(Jb_Result jb_Result)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO jb_Result (Result_Id,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_ToUserName,DeleteMark) VALUES (@Result_Id,@Result_SumScore,@Result_IsThrough,@Result_CreateDate,@Result_ResultToMember,@Result_ToUserName,@DeleteMark)");
            SqlParam[] parameters =
            {
				new SqlParam("@Result_Id", jb_Result.Result_Id),
				new SqlParam("@Result_SumScore", jb_Result.Result_SumScore),
				new SqlParam("@Result_IsThrough", jb_Result.Result_IsThrough),
				new SqlParam("@Result_CreateDate", jb_Result.Result_CreateDate),
				new SqlParam("@Result_ResultToMember", jb_Result.Result_ResultToMember),
				new SqlParam("@Result_ToUserName", jb_Result.Result_ToUserName),
				new SqlParam("@DeleteMark",1)
            };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Update(Jb_Result jb_Result)
        {
            StringBuilder strSql = new StringBuilder();
            // Result_Id is both set and matched, so the key never changes. DeleteMark is not
            // written, so an update leaves a soft-deleted row deleted while still changing its
            // other columns.
            strSql.Append("UPDATE jb_Result SET Result_Id=@Result_Id,Result_SumScore=@Result_SumScore,Result_IsThrough=@Result_IsThrough,Result_CreateDate=@Result_CreateDate,Result_ResultToMember=@Result_ResultToMember,Result_ToUserName=@Result_ToUserName WHERE Result_Id=@Result_Id ");
            SqlParam[] parameters =
            {
				new SqlParam("@Result_Id", jb_Result.Result_Id),
				new SqlParam("@Result_SumScore", jb_Result.Result_SumScore),
				new SqlParam("@Result_IsThrough", jb_Result.Result_IsThrough),
				new SqlParam("@Result_CreateDate", jb_Result.Result_CreateDate),
				new SqlParam("@Result_ResultToMember", jb_Result.Result_ResultToMember),
				new SqlParam("@Result_ToUserName", jb_Result.Result_ToUserName)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int Update2(string Result_Id)
        {
            StringBuilder strSql = new StringBuilder();
            List<SqlParam> parameters = new List<SqlParam>();
            // Soft delete. "a,b" becomes IN (@Result_Id0,@Result_Id1), and BuildIdList fills
            // parameters while the string is built, so the array passed below matches the
            // placeholders.
            strSql.Append("UPDATE jb_Result SET DeleteMark=0 WHERE Result_Id in ("+ BuildIdList(Result_Id, parameters) + ") ");
            return idb.ExecuteBySql(strSql, parameters.ToArray());
        }
        public int Delete(string Result_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Physical delete that ignores DeleteMark, so it also removes rows that Update2
            // already marked 0.
            strSql.Append("DELETE jb_Result WHERE 1=1  AND Result_Id=@Result_Id ");
            SqlParam[] parameters = { new SqlParam("@Result_Id", Result_Id) };
            return idb.ExecuteBySql(strSql, parameters);
        }
        public int DeleteList(string Result_Id)
        {
            StringBuilder strSql = new StringBuilder();
            List<SqlParam> parameters = new List<SqlParam>();
            // Same id expansion as Update2, but each listed row is removed physically.
            strSql.Append("DELETE jb_Result WHERE 1=1  AND Result_Id in(" + BuildIdList(Result_Id, parameters) + ") ");
            return idb.ExecuteBySql(strSql, parameters.ToArray());
        }

        /// <summary>
        /// 将逗号分隔的编号列表转换为参数占位符
        /// </summary>
        private static string BuildIdList(string ids, List<SqlParam> parameters)
        {
            // Split keeps empty pieces, so "a,,b" yields three placeholders with an empty middle
            // value. Null is treated like an empty string and still yields one placeholder.
            string[] items = (ids ?? "").Split(',');
            List<string> names = new List<string>();
            for (int i = 0; i < items.Length; i++)
            {
                // Names are numbered by position, so they are unique within the call. Both callers
                // pass a fresh list, so no earlier names clash.
                string name = "@Result_Id" + i;
                names.Add(name);
                // Spaces are trimmed first and then single quotes, so " 'x' " is bound as x. This
                // lets callers pass quoted lists such as "'a','b'".
                parameters.Add(new SqlParam(name, items[i].Trim().Trim('\'')));
            }
            return string.Join(",", names);
        }

        public Jb_Result GetByKey(string Result_Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Result_Id,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_ToUserName FROM jb_Result WHERE DeleteMark=1  AND Result_Id=@Result_Id ");
            SqlParam[] parameters = { new SqlParam("@Result_Id", Result_Id) };
            IList result = idb.GetDataListBySQL<Jb_Result>(strSql, parameters);
            // Only the first match is returned; null means no live row has that id.
            if (result.Count > 0) return (Jb_Result)result[0];
            return null;
        }

        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Result_Id,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_ToUserName FROM jb_Result WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Jb_Result>(strSql);
        }

        public IList GetAll(String sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  Result_Id,Result_SumScore,Result_IsThrough,Result_CreateDate,Result_ResultToMember,Result_ToUserName FROM jb_Result WHERE DeleteMark=1 " + sqlwhere);
            return idb.GetDataListBySQL<Jb_Result>(strSql);
        }

        #region 分页
        /// <summary>
        /// 返回分页记录列表
        /// </summary> 
        /// <param name="SqlWhere">条件</param>
        /// <param name="pageIndex">当前索引</param>
        /// <param name="pageSize">每页记录</param> 
        /// <param name="count">总计录</param> 
        /// <returns></returns>
        public DataTable GetCurrencyPage(StringBuilder SqlWhere, IList<SqlParam> IList_param, Int32 pageIndex, Int32 pageSize, ref Int32 count)
        {
            StringBuilder strSql = new StringBuilder();
            // SqlWhere must bring its own leading AND, and any placeholders it uses are bound from
            // IList_param, which must not be null because ToArray is called on it.
            strSql.Append(" select * from  jb_Result where DeleteMark=1 " + SqlWhere );
            return idb.GetPageList(strSql.ToString(), IList_param.ToArray(), "Result_CreateDate", "Desc", pageIndex, pageSize, ref count);
        }
        public DataTable GetCurrencyPage2(StringBuilder SqlWhere, IList<SqlParam> IList_param, Int32 pageIndex, Int32 pageSize, ref Int32 count)
        {
            StringBuilder strSql = new StringBuilder();
            // Adds each result's user account and one string of that user's organization names.
            // FOR XML PATH('') builds ",A,B", and STUFF(...,1,1,'') drops the first comma to give
            // "A,B". The WHERE clause requires Base_UserInfo.DeleteMark=1, so results without a
            // live matching user are excluded despite the LEFT JOIN.
            strSql.Append("select jb_Result.*,Base_UserInfo.User_Account,Base_StaffOrganize.name from  jb_Result  left join Base_UserInfo on jb_Result.Result_ResultToMember=Base_UserInfo.User_ID left join (select user_id,name=stuff((select ','+Organization_Name from Base_Organization where Organization_ID in ( select Organization_ID from Base_StaffOrganize  where a.user_id=user_id )for xml path('')),1,1,'') from Base_StaffOrganize a group by user_id) Base_StaffOrganize on Base_StaffOrganize.user_id=Base_UserInfo.User_ID where Base_UserInfo.DeleteMark=1 and jb_Result.DeleteMark=1  " + SqlWhere);
            return idb.GetPageList(strSql.ToString(), IList_param.ToArray(), "Result_CreateDate", "Desc", pageIndex, pageSize, ref count);
        }

        #endregion

    }
}
