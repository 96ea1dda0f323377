/*
 * Handles the Mall_News table, keyed by the integer N_ID, through the shared idb helper. Add and
 * Update copy the model's columns, Delete removes a row, and UpdateUrl and UpdateDelete each
 * change a single column. Reads return Mall_News objects limited to rows with DeleteMark=1.
 * GetByKey, GetAll and GetAllSize fetch their results in one call, while GetNewsList, GetAllNewId
 * and GetAllPage ask GetPageList for one page and pass a count variable to it by ref. Several
 * reads append caller-supplied SQL text to the fixed WHERE clause, and each of them expects that
 * text to begin differently. Jiequ is a string helper that does not touch the database.
 */
using System.Text;
using RM.DataBase;
 

namespace CalroTra.Dal
{
    /// <summary>
    /// ADOMall_News
    /// 请在此类中增加自定义方法
    /// </summary>
    public class ADOMall_News
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(CalroTra.Models.Mall_News mall_News)
        {
            // N_ID is not inserted, so its value comes from the table. url is not written here
            // either; in this class, url is only set through UpdateUrl.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Mall_News (");
            strSql.Append("N_title,N_cantent,N_date,N_Author,N_Source,N_Number,N_type,N_p,N_pman,N_fj,DeleteMark) VALUES (");
            strSql.Append("@N_title,@N_cantent,@N_date,@N_Author,@N_Source,@N_Number,@N_type,@N_p,@N_pman,@N_fj,@DeleteMark)");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@N_title", mall_News.N_title),
					new RM.Common.DotNetCode.SqlParam("@N_cantent", mall_News.N_cantent),
					new RM.Common.DotNetCode.SqlParam("@N_date", mall_News.N_date),
					new RM.Common.DotNetCode.SqlParam("@N_Author", mall_News.N_Author),
					new RM.Common.DotNetCode.SqlParam("@N_Source", mall_News.N_Source),
					new RM.Common.DotNetCode.SqlParam("@N_Number", mall_News.N_Number),
					new RM.Common.DotNetCode.SqlParam("@N_type", mall_News.N_type),
					new RM.Common.DotNetCode.SqlParam("@N_p", mall_News.N_p),
					new RM.Common.DotNetCode.SqlParam("@N_pman", mall_News.N_pman),
					new RM.Common.DotNetCode.SqlParam("@N_fj", mall_News.N_fj),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", mall_News.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改一条数据
        /// </summary>
        public int Update(CalroTra.Models.Mall_News mall_News)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE Mall_News SET ");
            // N_ID is matched but not set, so it stays fixed. url is not in the SET list, so it
            // keeps its stored value across an Update.
            strSql.Append("N_title=@N_title,N_cantent=@N_cantent,N_date=@N_date,N_Author=@N_Author,N_Source=@N_Source,N_Number=@N_Number,N_type=@N_type,N_p=@N_p,N_pman=@N_pman,N_fj=@N_fj,DeleteMark=@DeleteMark");
            strSql.Append(" WHERE 1=1  AND N_ID=@N_ID ");

            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@N_ID", mall_News.N_ID),
					new RM.Common.DotNetCode.SqlParam("@N_title", mall_News.N_title),
					new RM.Common.DotNetCode.SqlParam("@N_cantent", mall_News.N_cantent),
					new RM.Common.DotNetCode.SqlParam("@N_date", mall_News.N_date),
					new RM.Common.DotNetCode.SqlParam("@N_Author", mall_News.N_Author),
					new RM.Common.DotNetCode.SqlParam("@N_Source", mall_News.N_Source),
					new RM.Common.DotNetCode.SqlParam("@N_Number", mall_News.N_Number),
					new RM.Common.DotNetCode.SqlParam("@N_type", mall_News.N_type),
					new RM.Common.DotNetCode.SqlParam("@N_p", mall_News.N_p),
					new RM.Common.DotNetCode.SqlParam("@N_pman", mall_News.N_pman),
					new RM.Common.DotNetCode.SqlParam("@N_fj", mall_News.N_fj),
					new RM.Common.DotNetCode.SqlParam("@DeleteMark", mall_News.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int n_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row physically, whereas UpdateDelete only changes the DeleteMark column.
            strSql.Append("DELETE Mall_News ");
            strSql.Append(" WHERE 1=1  AND N_ID=@N_ID ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@N_ID", n_ID)			};

            return idb.ExecuteBySql(strSql,parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public CalroTra.Models.Mall_News GetByKey(int n_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // SELECT * returns every column, including url, while GetAll() lists its columns by
            // name and leaves url out.
            strSql.Append("SELECT  * ");
            strSql.Append("  FROM Mall_News ");
            strSql.Append(" WHERE DeleteMark=1  AND N_ID=@N_ID ");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@N_ID", n_ID)			};

            System.Collections.IList list = idb.GetDataListBySQL<CalroTra.Models.Mall_News>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (CalroTra.Models.Mall_News)list[0];
            }
            return null;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ");
            strSql.Append(" N_ID,N_title,N_cantent,N_date,N_Author,N_Source,N_Number,N_type,N_p,N_pman,N_fj,DeleteMark ");
            strSql.Append(" FROM Mall_News ");
            strSql.Append(" WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<CalroTra.Models.Mall_News>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is joined with "and", so it must be a bare condition such as "N_type=1". An
            // empty sqlwhere leaves the statement ending in "and", which SQL Server rejects.
            strSql.Append("SELECT * FROM Mall_News WHERE DeleteMark=1 and  "+sqlwhere);
            
            // Unlike the parameterless GetAll, this call passes a fixed label and the filter text
            // itself as the two string arguments.
            return idb.GetDataListBySQL<CalroTra.Models.Mall_News>(strSql,
                "ADOMall_NewsGetAll", sqlwhere, 300);
        }
        /// <summary>
        /// 修改url
        /// </summary>
        public int UpdateUrl(string id, string url)
        {
            StringBuilder strSql = new StringBuilder();
            // id arrives as a string but is bound to @N_ID, which Delete and GetByKey take as an
            // int, so it must be text that SQL Server can convert to that column's type.
            strSql.Append("Update Mall_News set url=@url where N_ID=@N_ID");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@url", url),
					new RM.Common.DotNetCode.SqlParam("@N_ID", id)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 修改删除状态
        /// </summary>
        public int UpdateDelete(string n_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Writes 1 into DeleteMark for the row whose N_ID matches and leaves every other
            // column unchanged.
            strSql.Append("update mall_news SET deleteMark = 1  where n_id = @N_ID");
            RM.Common.DotNetCode.SqlParam[] parameters = {
					new RM.Common.DotNetCode.SqlParam("@N_ID", n_ID)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取最新新闻
        /// </summary>
        /// <param name="pageIndex">页码</param>
        /// <param name="sumCount">总记录数</param>
        /// <param name="pageCount">每页记录数</param>
        public System.Collections.IList GetNewsList(int pageIndex, ref int sumCount, int pageCount = 15)
        {
            // No caller filter is applied here. All DeleteMark=1 rows are paged newest first by
            // N_date, 15 per page unless pageCount says otherwise. sumCount is passed by ref so
            // that GetPageList can write back into the caller's variable.
            StringBuilder strSql = new StringBuilder("SELECT * FROM Mall_News WHERE DELETEMARK=1");
            return idb.GetPageList<CalroTra.Models.Mall_News>(strSql.ToString(), null, "N_date", "DESC", pageIndex, pageCount, ref sumCount, "", "", 300);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.IList GetAllNewId(string sqlwhere, int pageIndex, int pageSize, ref int count)
        {


            StringBuilder strSql = new StringBuilder();
            System.Collections.Generic.List<CalroTra.Models.Mall_News> list = new System.Collections.Generic.List<CalroTra.Models.Mall_News>();
            // sqlwhere follows the fixed condition with no connector, so it should start with AND,
            // as in "AND N_type=3". The rows are paged by N_date in descending order, as in
            // GetNewsList.
            strSql.Append("SELECT  * FROM Mall_News where DeleteMark=1  " + sqlwhere);
            RM.Common.DotNetCode.SqlParam[] parameters = {
					 };
            return idb.GetPageList<CalroTra.Models.Mall_News>(strSql.ToString(), null, "N_date", "DESC", pageIndex, pageSize, ref count, "", "", 300);
        }


        /// <summary>
        /// 截取
        /// </summary>
        public string Jiequ(string text, int num)
        {


            // For example, text "abcdefgh" with num 5 is longer than 5, so the result is "abcde"
            // followed by five dots; with num 8 or more the text comes back unchanged. A null text
            // throws, and any negative num makes Substring throw.
            if (text.Length > num)
            {
                return text.Substring(0,num)+ ".....";
            }
            else
            {
                return text;
            }
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.Generic.List<CalroTra.Models.Mall_News> GetAllPage(string sqlwhere,string orderFile, string ordertype,int PageIndx, int PageSize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // "DeleteMark=1" is followed directly by sqlwhere with no space, so sqlwhere must
            // begin with a space, as in " AND N_type=2". orderFile and ordertype go to GetPageList
            // in the places where GetNewsList passes "N_date" and "DESC".
            strSql.Append("select * from Mall_News where DeleteMark=1" + sqlwhere);
            return idb.GetPageList<CalroTra.Models.Mall_News>(strSql.ToString(), null, orderFile, ordertype, PageIndx, PageSize, ref count, "", "", 300);

        }

        /// <summary>
        /// 获得置顶数据列表
        /// </summary>
        public System.Collections.IList GetAllSize(int size,string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // size is turned into text, so size 5 gives "select top 5 * from Mall_News where
            // DeleteMark=1" followed by sqlwhere, which again needs a leading space. Without an
            // ORDER BY in sqlwhere, SQL Server does not define which rows TOP picks.
            strSql.Append("select top "+size+" * from Mall_News where DeleteMark=1" + sqlwhere);
            // Both string arguments carry the same fixed label joined to the filter text, so calls
            // with different sqlwhere values pass different strings.
            return idb.GetDataListBySQL<CalroTra.Models.Mall_News>(strSql,
                "ADOMall_NewsGetAllSize" + sqlwhere,"ADOMall_NewsGetAllSize" + sqlwhere, 300);
        }

        /// <summary>
        /// All queries and commands of this class go through this one helper, created once for each
        /// instance.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
    }

}
