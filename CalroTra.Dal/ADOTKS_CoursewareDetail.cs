/*
 * Data-access layer for the PRINOVIO_CoursewareDetail table, where each row is one item of a
 * courseware. It can be found by its own CdId or by the parent courseware CsId. Every method
 * builds a SQL string in a StringBuilder and binds values through SqlParam arrays. It then runs
 * the query through the single idb helper and either returns that helper's integer result or maps
 * the rows into PRINOVIO_CoursewareDetail models or DataTables. The methods share no state besides
 * idb, so they can be called in any order. Two members reach beyond the detail table: GetMovie
 * joins PRINOVIO_Courseware, and DeleteDetailByExamKey deletes from PRINOVIO_ExamDetail.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using CalroTra.Models;
using RM.Common.DotNetCode;
using RM.Common.DotNetEncrypt;



namespace CalroTra.Dal
{
    public class ADOTKS_CoursewareDetail
    {
        /// <summary>
        /// Created once per instance and used by every method, so all queries made through one
        /// ADOTKS_CoursewareDetail instance go through the same helper object.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
        public ADOTKS_CoursewareDetail()
        { }

        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(PRINOVIO_CoursewareDetail prinoVio_CoursewareDetail)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO PRINOVIO_CoursewareDetail (");

            // The column list here and the VALUES list on the next lines must stay in the same
            // order. The SqlParam array below is matched by parameter name, not position, which is
            // why Chapters and TrySess can appear out of order there.
            sql.Append("CoursewareDetail_CdId,CoursewareDetail_Name,CoursewareDetail_FileResource,CoursewareDetail_Context,CoursewareDetail_CreateDate,CoursewareDetail_CdDate,CoursewareDetail_Discription,CoursewareDetail_FileSize,CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount,CoursewareDetail_LastMemberName,DeleteMark,CoursewareDetail_CsId,CoursewareDetail_Sort ");
            sql.Append(",CoursewareDetail_TrySess ,CoursewareDetail_Chapters");
            sql.Append(") VALUES (");
            sql.Append("@CoursewareDetail_CdId,@CoursewareDetail_Name,@CoursewareDetail_FileResource,@CoursewareDetail_Context,@CoursewareDetail_CreateDate,@CoursewareDetail_CdDate,@CoursewareDetail_Discription,@CoursewareDetail_FileSize,@CoursewareDetail_FilePostfix,@CoursewareDetail_WatchCount,@CoursewareDetail_LastMemberName,@DeleteMark,@CoursewareDetail_CsId,@CoursewareDetail_Sort ");
            sql.Append(",@CoursewareDetail_TrySess,@CoursewareDetail_Chapters");
            sql.Append(")");

            SqlParam[] sp = new SqlParam[]{
               new SqlParam("@CoursewareDetail_CdId",prinoVio_CoursewareDetail.CoursewareDetail_CdId),
               new SqlParam("@CoursewareDetail_Name",prinoVio_CoursewareDetail.CoursewareDetail_Name),
               new SqlParam("@CoursewareDetail_FileResource",prinoVio_CoursewareDetail.CoursewareDetail_FileResource),
               new SqlParam("@CoursewareDetail_Context",prinoVio_CoursewareDetail.CoursewareDetail_Context),
               new SqlParam("@CoursewareDetail_CreateDate",prinoVio_CoursewareDetail.CoursewareDetail_CreateDate),
               new SqlParam("@CoursewareDetail_CdDate",prinoVio_CoursewareDetail.CoursewareDetail_CdDate),
               new SqlParam("@CoursewareDetail_Discription",prinoVio_CoursewareDetail.CoursewareDetail_Discription),
               new SqlParam("@CoursewareDetail_FileSize",prinoVio_CoursewareDetail.CoursewareDetail_FileSize),
               new SqlParam("@CoursewareDetail_FilePostfix",prinoVio_CoursewareDetail.CoursewareDetail_FilePostfix),
               new SqlParam("@CoursewareDetail_WatchCount",prinoVio_CoursewareDetail.CoursewareDetail_WatchCount),
               new SqlParam("@CoursewareDetail_LastMemberName",prinoVio_CoursewareDetail.CoursewareDetail_LastMemberName),
                   new SqlParam("@CoursewareDetail_Chapters",prinoVio_CoursewareDetail.CoursewareDetail_Chapters),
                new SqlParam("@CoursewareDetail_TrySess",prinoVio_CoursewareDetail.CoursewareDetail_TrySess),
               new SqlParam("@DeleteMark",prinoVio_CoursewareDetail.DeleteMark),
               new SqlParam("@CoursewareDetail_CsId",prinoVio_CoursewareDetail.CoursewareDetail_CsId),
               new SqlParam("@CoursewareDetail_Sort",prinoVio_CoursewareDetail.CoursewareDetail_Sort)};
            // Returns whatever integer ExecuteBySql reports for the INSERT. No key is generated
            // here, so the caller must fill CoursewareDetail_CdId before calling Add.
            return idb.ExecuteBySql(sql, sp);

        }	/// <summary>
        		/// 更新一条数据
        		/// </summary>
        public int Update(PRINOVIO_CoursewareDetail prinoVio_CoursewareDetail)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE PRINOVIO_CoursewareDetail SET ");

            // Every non-key column is written from the model, so a model with only a few
            // properties set overwrites the other columns with whatever those properties currently
            // hold. Read the row first with GetByKey when only some fields should change.
            sql.Append("CoursewareDetail_Name=@CoursewareDetail_Name,CoursewareDetail_FileResource=@CoursewareDetail_FileResource,CoursewareDetail_Context=@CoursewareDetail_Context,CoursewareDetail_CreateDate=@CoursewareDetail_CreateDate,CoursewareDetail_CdDate=@CoursewareDetail_CdDate,CoursewareDetail_Discription=@CoursewareDetail_Discription,CoursewareDetail_FileSize=@CoursewareDetail_FileSize,CoursewareDetail_FilePostfix=@CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount=@CoursewareDetail_WatchCount,CoursewareDetail_LastMemberName=@CoursewareDetail_LastMemberName,DeleteMark=@DeleteMark,CoursewareDetail_CsId=@CoursewareDetail_CsId,CoursewareDetail_Sort=@CoursewareDetail_Sort ");
            sql.Append(",CoursewareDetail_Chapters=@CoursewareDetail_Chapters,CoursewareDetail_TrySess=@CoursewareDetail_TrySess");

            // The row is chosen by CoursewareDetail_CdId, so CdId itself is never changed. A CdId
            // that matches no row updates nothing.
            sql.Append(" WHERE CoursewareDetail_CdId=@CoursewareDetail_CdId ");
            SqlParam[] sp = new SqlParam[]{
               new SqlParam("@CoursewareDetail_CdId",prinoVio_CoursewareDetail.CoursewareDetail_CdId),
               new SqlParam("@CoursewareDetail_Name",prinoVio_CoursewareDetail.CoursewareDetail_Name),
               new SqlParam("@CoursewareDetail_FileResource",prinoVio_CoursewareDetail.CoursewareDetail_FileResource),
               new SqlParam("@CoursewareDetail_Context",prinoVio_CoursewareDetail.CoursewareDetail_Context),
               new SqlParam("@CoursewareDetail_CreateDate",prinoVio_CoursewareDetail.CoursewareDetail_CreateDate),
               new SqlParam("@CoursewareDetail_CdDate",prinoVio_CoursewareDetail.CoursewareDetail_CdDate),
               new SqlParam("@CoursewareDetail_Discription",prinoVio_CoursewareDetail.CoursewareDetail_Discription),
               new SqlParam("@CoursewareDetail_FileSize",prinoVio_CoursewareDetail.CoursewareDetail_FileSize),
               new SqlParam("@CoursewareDetail_FilePostfix",prinoVio_CoursewareDetail.CoursewareDetail_FilePostfix),
               new SqlParam("@CoursewareDetail_WatchCount",prinoVio_CoursewareDetail.CoursewareDetail_WatchCount),
               new SqlParam("@CoursewareDetail_LastMemberName",prinoVio_CoursewareDetail.CoursewareDetail_LastMemberName),
               new SqlParam("@CoursewareDetail_Chapters",prinoVio_CoursewareDetail.CoursewareDetail_Chapters),
               new SqlParam("@CoursewareDetail_TrySess",prinoVio_CoursewareDetail.CoursewareDetail_TrySess),
               new SqlParam("@DeleteMark",prinoVio_CoursewareDetail.DeleteMark),
               new SqlParam("@CoursewareDetail_CsId",prinoVio_CoursewareDetail.CoursewareDetail_CsId),
               new SqlParam("@CoursewareDetail_Sort",prinoVio_CoursewareDetail.CoursewareDetail_Sort)};
            return idb.ExecuteBySql(sql, sp);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string coursewareDetail_CdId)
        {

            StringBuilder sql = new StringBuilder();
            // Removes rows matching the single CdId, using T-SQL's form of DELETE without FROM.
            sql.Append("DELETE PRINOVIO_CoursewareDetail ");
            sql.Append(" WHERE  CoursewareDetail_CdId=@CoursewareDetail_CdId ");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CdId",coursewareDetail_CdId)			};
            return idb.ExecuteBySql(sql, sp);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public List<PRINOVIO_CoursewareDetail> GetByKey(string coursewareDetail_CdId)
        {
            StringBuilder sql = new StringBuilder();
            List<PRINOVIO_CoursewareDetail> zList = new List<PRINOVIO_CoursewareDetail>();

            sql.Append("SELECT  CoursewareDetail_CdId,CoursewareDetail_Name,CoursewareDetail_FileResource,CoursewareDetail_Context,CoursewareDetail_CreateDate,CoursewareDetail_CdDate,CoursewareDetail_Discription,CoursewareDetail_FileSize,CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount,CoursewareDetail_LastMemberName,DeleteMark,CoursewareDetail_CsId,CoursewareDetail_Sort,CoursewareDetail_TrySess,CoursewareDetail_Chapters FROM PRINOVIO_CoursewareDetail ");
            // AppendFormat treats this text as a format string. It works because the text contains
            // no braces, and adding a literal brace would throw a FormatException. The 1=1 lets
            // further AND conditions be appended uniformly.
            sql.AppendFormat(" WHERE 1=1  " + " AND CoursewareDetail_CdId=@CoursewareDetail_CdId ");
            SqlParam[] sp1 = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CdId",coursewareDetail_CdId)			};
            // The key comes from the caller and is bound as a parameter, so its text is never
            // spliced into the SQL.
            DataTable dt = idb.GetDataTableBySQL(sql, sp1);
            // Returns a list rather than a single model: an unknown key gives an empty list, and
            // callers usually take the first element.
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_CoursewareDetail model = new PRINOVIO_CoursewareDetail();
                // Each column is copied only when it is not DBNull, so a NULL column leaves the
                // model property at its default instead of throwing in Convert.
                if (dr["CoursewareDetail_CdId"] != DBNull.Value) model.CoursewareDetail_CdId = Convert.ToString(dr["CoursewareDetail_CdId"]);
                if (dr["CoursewareDetail_Name"] != DBNull.Value) model.CoursewareDetail_Name = Convert.ToString(dr["CoursewareDetail_Name"]);
                if (dr["CoursewareDetail_FileResource"] != DBNull.Value) model.CoursewareDetail_FileResource = Convert.ToString(dr["CoursewareDetail_FileResource"]);
                if (dr["CoursewareDetail_Context"] != DBNull.Value) model.CoursewareDetail_Context = Convert.ToString(dr["CoursewareDetail_Context"]);
                if (dr["CoursewareDetail_CreateDate"] != DBNull.Value) model.CoursewareDetail_CreateDate = Convert.ToDateTime(dr["CoursewareDetail_CreateDate"]);
                // CdDate is read as an integer, not a date, and must stay an int conversion to
                // match the model property.
                if (dr["CoursewareDetail_CdDate"] != DBNull.Value) model.CoursewareDetail_CdDate = Convert.ToInt32(dr["CoursewareDetail_CdDate"]);
                if (dr["CoursewareDetail_Discription"] != DBNull.Value) model.CoursewareDetail_Discription = Convert.ToString(dr["CoursewareDetail_Discription"]);
                if (dr["CoursewareDetail_FileSize"] != DBNull.Value) model.CoursewareDetail_FileSize = Convert.ToInt32(dr["CoursewareDetail_FileSize"]);
                if (dr["CoursewareDetail_FilePostfix"] != DBNull.Value) model.CoursewareDetail_FilePostfix = Convert.ToString(dr["CoursewareDetail_FilePostfix"]);
                if (dr["CoursewareDetail_WatchCount"] != DBNull.Value) model.CoursewareDetail_WatchCount = Convert.ToInt32(dr["CoursewareDetail_WatchCount"]);
                if (dr["CoursewareDetail_LastMemberName"] != DBNull.Value) model.CoursewareDetail_LastMemberName = Convert.ToString(dr["CoursewareDetail_LastMemberName"]);
                if (dr["DeleteMark"] != DBNull.Value) model.DeleteMark = Convert.ToString(dr["DeleteMark"]);
                if (dr["CoursewareDetail_CsId"] != DBNull.Value) model.CoursewareDetail_CsId = Convert.ToString(dr["CoursewareDetail_CsId"]);
                if (dr["CoursewareDetail_Sort"] != DBNull.Value) model.CoursewareDetail_Sort = Convert.ToInt32(dr["CoursewareDetail_Sort"]);
                if (dr["CoursewareDetail_TrySess"] != DBNull.Value) model.CoursewareDetail_TrySess = Convert.ToString(dr["CoursewareDetail_TrySess"]);
                if (dr["CoursewareDetail_Chapters"] != DBNull.Value) model.CoursewareDetail_Chapters = Convert.ToString(dr["CoursewareDetail_Chapters"]);
                zList.Add(model);
            }
            return zList;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public List<PRINOVIO_CoursewareDetail> GetAll()
        {

            StringBuilder sql = new StringBuilder();
            List<PRINOVIO_CoursewareDetail> zList = new List<PRINOVIO_CoursewareDetail>();
            // Reads every row of the table with no filter or ordering, so the result includes rows
            // of any DeleteMark and any courseware.
            sql.Append("SELECT  CoursewareDetail_CdId,CoursewareDetail_Name,CoursewareDetail_FileResource,CoursewareDetail_Context,CoursewareDetail_CreateDate,CoursewareDetail_CdDate,CoursewareDetail_Discription,CoursewareDetail_FileSize,CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount,CoursewareDetail_LastMemberName,DeleteMark,CoursewareDetail_CsId,CoursewareDetail_Sort FROM PRINOVIO_CoursewareDetail ");
            DataTable dt = idb.GetDataTableBySQL(sql);
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_CoursewareDetail model = new PRINOVIO_CoursewareDetail();
                // The same DBNull-guarded copy as in GetByKey, applied to the columns this method
                // maps.
                if (dr["CoursewareDetail_CdId"] != DBNull.Value) model.CoursewareDetail_CdId = Convert.ToString(dr["CoursewareDetail_CdId"]);
                if (dr["CoursewareDetail_Name"] != DBNull.Value) model.CoursewareDetail_Name = Convert.ToString(dr["CoursewareDetail_Name"]);
                if (dr["CoursewareDetail_FileResource"] != DBNull.Value) model.CoursewareDetail_FileResource = Convert.ToString(dr["CoursewareDetail_FileResource"]);
                if (dr["CoursewareDetail_Context"] != DBNull.Value) model.CoursewareDetail_Context = Convert.ToString(dr["CoursewareDetail_Context"]);
                if (dr["CoursewareDetail_CreateDate"] != DBNull.Value) model.CoursewareDetail_CreateDate = Convert.ToDateTime(dr["CoursewareDetail_CreateDate"]);
                if (dr["CoursewareDetail_CdDate"] != DBNull.Value) model.CoursewareDetail_CdDate = Convert.ToInt32(dr["CoursewareDetail_CdDate"]);
                if (dr["CoursewareDetail_Discription"] != DBNull.Value) model.CoursewareDetail_Discription = Convert.ToString(dr["CoursewareDetail_Discription"]);
                if (dr["CoursewareDetail_FileSize"] != DBNull.Value) model.CoursewareDetail_FileSize = Convert.ToInt32(dr["CoursewareDetail_FileSize"]);
                if (dr["CoursewareDetail_FilePostfix"] != DBNull.Value) model.CoursewareDetail_FilePostfix = Convert.ToString(dr["CoursewareDetail_FilePostfix"]);
                if (dr["CoursewareDetail_WatchCount"] != DBNull.Value) model.CoursewareDetail_WatchCount = Convert.ToInt32(dr["CoursewareDetail_WatchCount"]);
                if (dr["CoursewareDetail_LastMemberName"] != DBNull.Value) model.CoursewareDetail_LastMemberName = Convert.ToString(dr["CoursewareDetail_LastMemberName"]);
                if (dr["DeleteMark"] != DBNull.Value) model.DeleteMark = Convert.ToString(dr["DeleteMark"]);
                if (dr["CoursewareDetail_CsId"] != DBNull.Value) model.CoursewareDetail_CsId = Convert.ToString(dr["CoursewareDetail_CsId"]);
                zList.Add(model);
            }
            return zList;
        }
        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 获取课件目录详情
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public IList GetCSDetail(string csid)
        {

            StringBuilder sql = new StringBuilder();
            // Rows of one courseware are ordered first by Sort, then by chapter label, then by
            // name. A NULL chapter is shown as the default label, so for example rows with Sort 1,
            // 1, 2 and chapters NULL, "A", "B" come back as (1, A), (1, label), (2, B) under
            // ordinary string collation. Rows of any DeleteMark are included.
            sql.Append(@"SELECT  CoursewareDetail_CdId,CoursewareDetail_Name
                         ,CoursewareDetail_FileResource,CoursewareDetail_Context
                         ,CoursewareDetail_CreateDate,CoursewareDetail_CdDate
                         ,CoursewareDetail_Discription,CoursewareDetail_FileSize
                         ,CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount
                         ,CoursewareDetail_LastMemberName,DeleteMark,CoursewareDetail_TrySess
                         ,isnull(CoursewareDetail_Chapters,'章节') as CoursewareDetail_Chapters
                         ,CoursewareDetail_CsId,CoursewareDetail_Sort
                         FROM PRINOVIO_CoursewareDetail where CoursewareDetail_CsId=@CoursewareDetail_CsId  ORDER BY CoursewareDetail_Sort, CoursewareDetail_Chapters asc, CoursewareDetail_Name ASC");

            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};

            // The helper maps the selected columns into PRINOVIO_CoursewareDetail objects and
            // returns them as a non-generic IList.
            return idb.GetDataListBySQL<PRINOVIO_CoursewareDetail>(sql, sp);


        }
        /// <summary>
        /// 获取课件目录详情（ESD课件使用Esd名称）
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public IList GetCSDetailEsd(string csid)
        {

            StringBuilder sql = new StringBuilder();
            // Same query and ordering as GetCSDetail(string). Only the FileResource value is
            // post-processed below.
            sql.Append(@"SELECT  CoursewareDetail_CdId,CoursewareDetail_Name
                         ,CoursewareDetail_FileResource,CoursewareDetail_Context
                         ,CoursewareDetail_CreateDate,CoursewareDetail_CdDate
                         ,CoursewareDetail_Discription,CoursewareDetail_FileSize
                         ,CoursewareDetail_FilePostfix,CoursewareDetail_WatchCount
                         ,CoursewareDetail_LastMemberName,DeleteMark,CoursewareDetail_TrySess
                         ,isnull(CoursewareDetail_Chapters,'章节') as CoursewareDetail_Chapters
                         ,CoursewareDetail_CsId,CoursewareDetail_Sort
                         FROM PRINOVIO_CoursewareDetail where CoursewareDetail_CsId=@CoursewareDetail_CsId  ORDER BY CoursewareDetail_Sort, CoursewareDetail_Chapters asc,CoursewareDetail_Name ASC");
            Base64 base64 = new Base64();

            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};

            IList list = idb.GetDataListBySQL<PRINOVIO_CoursewareDetail>(sql, sp);
            // The items are cast back to PRINOVIO_CoursewareDetail, which depends on
            // GetDataListBySQL producing objects of that type.
            foreach (PRINOVIO_CoursewareDetail item in list)
            {
                // Each item's FileResource is replaced in place with the base64Encode result, so
                // callers of this method receive encoded resources while GetCSDetail returns them
                // as stored.
                item.CoursewareDetail_FileResource = base64.base64Encode(item.CoursewareDetail_FileResource);
            }
            return list;


        }

        /// <summary>
        /// 获取课件章节
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public DataTable GetChapters(string csid)
        {
            StringBuilder sql = new StringBuilder();
            // Grouping by the raw column makes all NULL chapters one group, which is then
            // displayed as the default label. If a row also stores that exact label, the result
            // holds two rows with the same text. The single column has no alias, so callers must
            // read it by index.
            sql.Append(@"select Isnull(CoursewareDetail_Chapters,'章节') from PRINOVIO_CoursewareDetail  where CoursewareDetail_CsId =@CoursewareDetail_CsId group by CoursewareDetail_Chapters");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};

            // The rows come back unordered and include rows of any DeleteMark.
            return idb.GetDataTableBySQL(sql, sp);



        }
        /// <summary>
        /// 获取课件目录详情（取前几条）
        /// </summary>
        /// <param name="csid"></param>
        /// <returns></returns>
        public List<PRINOVIO_CoursewareDetail> GetCSDetail(string csid, int sumcount)
        {

            StringBuilder sql = new StringBuilder();
            // sumcount is an int concatenated into TOP, so only a number can reach the SQL text.
            // For example, sumcount 3 yields "select top 3 ...", and 0 returns no rows. Only six
            // columns are selected, so the other model properties stay at their defaults.
            sql.Append(@"select  top " + sumcount+@" coursewaredetail_chapters,CoursewareDetail_CdId,
                           CoursewareDetail_Name,CoursewareDetail_Context,
                           CoursewareDetail_TrySess,CoursewareDetail_FileResource 
                           from PRINOVIO_CoursewareDetail  
                          where CoursewareDetail_CsId=@CoursewareDetail_CsId ORDER BY coursewaredetail_chapters asc,CoursewareDetail_Sort asc");

            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};

            return idb.GetDataListBySQL<PRINOVIO_CoursewareDetail>(sql, sp);


        }
        /// <summary>
        /// 根据课件Id删除明细数据
        /// </summary>
        public int DelCSDetail(string csid)
        {

            StringBuilder sql = new StringBuilder();
            sql.Append("DELETE PRINOVIO_CoursewareDetail ");
            // Deletes every detail row of the given courseware in one statement. Use it before
            // deleting or rebuilding a courseware's contents.
            sql.Append(" WHERE  CoursewareDetail_CsId=@CoursewareDetail_CsId ");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};
            return idb.ExecuteBySql(sql, sp);
        }

        #region ESD複習課件接口使用方法
        /// <summary>
        /// 根据课件Id(CoursewareDetail_CsId)字段获取章节数据
        /// </summary>
        /// <param name="csid">课件Id</param>
        /// <returns></returns>
        public IList<object> GetCoursewareDetail_ChaptersByCoursewareDetail_CsId(string csid)
        {
            // DISTINCT is applied after ISNULL, so NULL chapters and chapters already holding the
            // default label merge into one entry. Only rows with DeleteMark=1 count, and the
            // result is sorted by the label.
            StringBuilder sql = new StringBuilder("select distinct isnull(CoursewareDetail_Chapters,'章节') as CoursewareDetail_Chapters  from PRINOVIO_CoursewareDetail where DeleteMark=1 and CoursewareDetail_CsId=@CoursewareDetail_CsId order by CoursewareDetail_Chapters asc ");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@CoursewareDetail_CsId",csid)			};
            DataTable dataTable = idb.GetDataTableBySQL(sql, sp);
            IList<object> objectLit = new List<object>();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // An anonymous object with one property is built per row. Callers cannot name its
                // type, so they must read it through reflection, dynamic or serialization. The
                // value is the raw column object, not a string.
                var chapter = new { CoursewareDetail_Chapters = dataRow["CoursewareDetail_Chapters"] };
                objectLit.Add(chapter);
            }
            // An unknown csid or one with no DeleteMark=1 rows gives an empty list, not null.
            return objectLit;
        }
        #endregion
        #endregion  ExtensionMethod

        #region 电影课件
        /// <summary>
        /// 根据名称获取电影课件（取前5条）
        /// </summary>
        /// <param name="moviename">电影名称</param>
        /// <returns></returns>
        public DataTable GetMovie(string moviename)
        {
            // The name is matched with LIKE '%' + @MovieName + '%', so % or _ typed by the user
            // act as wildcards, and an empty name matches every row. The WHERE test on
            // PRINOVIO_Courseware.deletemark drops details with no matching courseware, because
            // their deletemark is NULL. The five newest by CreateDate are returned.
            StringBuilder sql = new StringBuilder("select top 5 CoursewareDetail_Name,CoursewareDetail_FileResource, Courseware_CsName from  PRINOVIO_CoursewareDetail left join PRINOVIO_Courseware on Courseware_CsID=CoursewareDetail_CsId where CoursewareDetail_Name like '%' + @MovieName + '%' and PRINOVIO_Courseware.deletemark=1  order by CoursewareDetail_CreateDate desc");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@MovieName",moviename)			};

            return idb.GetDataTableBySQL(sql, sp);
        }

        /// <summary>
        /// 根据试题编号删除明细
        /// </summary>
        /// <param name="examKey"></param>
        /// <returns></returns>
        public int DeleteDetailByExamKey(string examKey)
        {
            // Works on PRINOVIO_ExamDetail rather than the courseware detail table and removes
            // every detail row whose ExaminationId equals examKey. It returns the helper's integer
            // result.
            StringBuilder sql = new StringBuilder("DELETE FROM PRINOVIO_ExamDetail WHERE ExamDetail_ExaminationId=@ExamDetail_ExaminationId");
            SqlParam[] sp = new SqlParam[]{
					new SqlParam("@ExamDetail_ExaminationId",examKey)			};
            return idb.ExecuteBySql(sql, sp);
        }
        #endregion
    }
}
