/*
 * Reads and writes the courseware type table PRINOVIO_CoursewareType. Its rows form a tree through
 * CoursewareType_ParentId, where the value '0' marks a top-level type. Most reads return only rows
 * with DeleteMark=1, and they return them as entity lists or DataTables. Several methods count
 * related rows in the courseware, question and exam-detail tables for one type and its direct
 * children. Every method builds its SQL and passes it to the single shared helper field, and the
 * methods can be called in any order.
 */
using System;
using System.Data;
using RM.DataBase;
using System.Text;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using CalroTra.Models;
using System.Collections.Generic;
using System.Collections;
using RM.DataBase.DataBase.SqlServer;

namespace CalroTra.Dal
{
    /// <summary>
	/// 数据访问TKS_CoursewareType类
	/// </summary>
	public class ADOTKS_CoursewareType
	{

        #region  属性
        /// <summary>
        /// Every method in the class sends its SQL through this one helper instance; each
        /// ADOTKS_CoursewareType object creates its own.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
        #endregion  属性

		#region  方法
        /// <summary>
        /// Inserts the seven listed columns from the entity and returns what ExecuteBySql reports;
        /// other columns such as CoursewareType_SortCode, isChapter or kemu are not set by this
        /// insert.
        /// </summary>
        public int Add(PRINOVIO_CoursewareType prinoVio_CoursewareType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO PRINOVIO_CoursewareType (CoursewareType_CtId,CoursewareType_ParentId,CoursewareType_CtName,CoursewareType_CtCount,CoursewareType_CtLastCaName,CoursewareType_Discription,DeleteMark) VALUES (@CoursewareType_CtId,@CoursewareType_ParentId,@CoursewareType_CtName,@CoursewareType_CtCount,@CoursewareType_CtLastCaName,@CoursewareType_Discription,@DeleteMark)");
            SqlParam[] parameters = {new SqlParam("@CoursewareType_CtId",prinoVio_CoursewareType.CoursewareType_CtId),new SqlParam("@CoursewareType_ParentId",prinoVio_CoursewareType.CoursewareType_ParentId),new SqlParam("@CoursewareType_CtName",prinoVio_CoursewareType.CoursewareType_CtName),new SqlParam("@CoursewareType_CtCount",prinoVio_CoursewareType.CoursewareType_CtCount),new SqlParam("@CoursewareType_CtLastCaName",prinoVio_CoursewareType.CoursewareType_CtLastCaName),new SqlParam("@CoursewareType_Discription",prinoVio_CoursewareType.CoursewareType_Discription),new SqlParam("@DeleteMark",prinoVio_CoursewareType.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// The argument is the TOP row limit, not a parent id: the parent is always '0', so
        /// canshu=5 gives "select top 5 * ... where CoursewareType_ParentId='0'". DeleteMark is not
        /// checked here, so marked rows are returned too.
        /// </summary>
        public IList GetAllByParentId(int canshu)
        {
            StringBuilder strWhere = new StringBuilder();
            strWhere.Append("select top " + canshu + " * from PRINOVIO_CoursewareType where CoursewareType_ParentId='0'");
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strWhere,"","", 300);
            
            
        }
        /// <summary>
        /// Finds the row by CoursewareType_CtId and rewrites the same seven columns that Add
        /// writes, so any property left unset on the entity overwrites the stored value. The id is
        /// also assigned to itself.
        /// </summary>
        public int Update(PRINOVIO_CoursewareType prinoVio_CoursewareType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_CoursewareType SET CoursewareType_CtId=@CoursewareType_CtId,CoursewareType_ParentId=@CoursewareType_ParentId,CoursewareType_CtName=@CoursewareType_CtName,CoursewareType_CtCount=@CoursewareType_CtCount,CoursewareType_CtLastCaName=@CoursewareType_CtLastCaName,CoursewareType_Discription=@CoursewareType_Discription,DeleteMark=@DeleteMark WHERE 1=1 AND CoursewareType_CtId=@CoursewareType_CtId ");
            SqlParam[] parameters = {new SqlParam("@CoursewareType_CtId",prinoVio_CoursewareType.CoursewareType_CtId),new SqlParam("@CoursewareType_ParentId",prinoVio_CoursewareType.CoursewareType_ParentId),new SqlParam("@CoursewareType_CtName",prinoVio_CoursewareType.CoursewareType_CtName),new SqlParam("@CoursewareType_CtCount",prinoVio_CoursewareType.CoursewareType_CtCount),new SqlParam("@CoursewareType_CtLastCaName",prinoVio_CoursewareType.CoursewareType_CtLastCaName),new SqlParam("@CoursewareType_Discription",prinoVio_CoursewareType.CoursewareType_Discription),new SqlParam("@DeleteMark",prinoVio_CoursewareType.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// Removes the row outright instead of changing DeleteMark, so the row also disappears from
        /// the reads that do not filter on DeleteMark.
        /// </summary>
        public int Delete(string coursewareType_CtId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("DELETE PRINOVIO_CoursewareType WHERE 1=1  AND CoursewareType_CtId=@CoursewareType_CtId ");
            SqlParam[] parameters = {new SqlParam("@CoursewareType_CtId",coursewareType_CtId)};
            return idb.ExecuteBySql(strSql,parameters);
        }
        /// <summary>
        /// Maps only three columns by hand, so every other property of the returned entities keeps
        /// its default value; only rows with deletemark=1 are read.
        /// </summary>
        public List<PRINOVIO_CoursewareType> GetByParentId(string coursewareType_ParentId)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_CoursewareType> prinoVio_CoursewareTypeList = new List<PRINOVIO_CoursewareType>();
            strSql.Append("SELECT  CoursewareType_CtId,CoursewareType_CtName,CoursewareType_ParentId FROM PRINOVIO_CoursewareType WHERE 1=1 AND deletemark=1  AND coursewareType_ParentId=@coursewareType_ParentId ");
            SqlParam[] parameters = {new SqlParam("@coursewareType_ParentId",coursewareType_ParentId)};
            DataTable dt = idb.GetDataTableBySQL(strSql, parameters,"","", 300);
            foreach (DataRow dr in dt.Rows)
            {
                PRINOVIO_CoursewareType prinoVio_CoursewareType=new PRINOVIO_CoursewareType();
                    // A DBNull column is skipped and its property keeps its default, so the caller
                    // cannot tell a NULL from an unset value.
                    if (dr["CoursewareType_CtId"] != DBNull.Value) prinoVio_CoursewareType.CoursewareType_CtId = Convert.ToString(dr["CoursewareType_CtId"]);
                    if (dr["CoursewareType_ParentId"] != DBNull.Value) prinoVio_CoursewareType.CoursewareType_ParentId = Convert.ToString(dr["CoursewareType_ParentId"]);
                    if (dr["CoursewareType_CtName"] != DBNull.Value) prinoVio_CoursewareType.CoursewareType_CtName = Convert.ToString(dr["CoursewareType_CtName"]);
                    prinoVio_CoursewareTypeList.Add(prinoVio_CoursewareType);
                    }
            return prinoVio_CoursewareTypeList;
        }
        /// <summary>
        /// The column name and the count are written straight into the SQL text and only the id is
        /// a parameter. For example, Column="CoursewareType_QuestionsCount" with count=12 gives
        /// "set CoursewareType_QuestionsCount='12'", with the number written as a quoted literal.
        /// </summary>
        public int UpdatePRINOVIO_CoursewareTypeByCoursewareType_QuestionsCount(string id,int count,string Column)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update PRINOVIO_CoursewareType set "+Column+"='"+count+"' where CoursewareType_CtId=@CoursewareType_CtId");
            SqlParam[] parameters = {new SqlParam("@CoursewareType_CtId",id)};
            return idb.ExecuteBySql(strSql, parameters);
        }


		/// <summary>
		/// 根据Id获取实体
		/// </summary>
		/// <param name="coursewareType_CtId">Id</param>
		/// <returns>实体</returns>
		public PRINOVIO_CoursewareType GetById(string coursewareType_CtId)
		{
            // Only live rows (deletemark=1) can be found, so a type that is marked as deleted
            // gives null just like a missing id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from PRINOVIO_CoursewareType where deletemark=1 and coursewareType_CtId=@coursewareType_CtId");
            SqlParam[] parameters = {new SqlParam("@coursewareType_CtId",coursewareType_CtId)};

            IList<PRINOVIO_CoursewareType> list = idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, parameters, "", "", 300);
            // Both a null list and an empty list lead to null. When ids repeat, the first row the
            // query returns wins.
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
		}


		/// <summary>
		/// 根据Key获取列表
		/// </summary>
		/// <param name="coursewareType_CtId">Key</param>
        /// <returns>列表</returns>
        public List<PRINOVIO_CoursewareType> GetByKey(string coursewareType_CtId)
		{
            // Unlike GetById, this method has no DeleteMark filter, so marked rows are included.
            // The cast below throws InvalidCastException if the helper returns an IList that is
            // not a List<PRINOVIO_CoursewareType>.
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_CoursewareType> prinoVio_CoursewareTypeList = new List<PRINOVIO_CoursewareType>();
			strSql.Append("SELECT  * FROM PRINOVIO_CoursewareType WHERE 1=1  AND CoursewareType_CtId=@CoursewareType_CtId ");
			SqlParam[] parameters = {new SqlParam("@CoursewareType_CtId",coursewareType_CtId)};
            prinoVio_CoursewareTypeList = (List<PRINOVIO_CoursewareType>)idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, parameters, "ADOTKS_CoursewareTypeGetByKey", coursewareType_CtId, 300);
            return prinoVio_CoursewareTypeList;
		}
        public IList GetSelect(string key)
        {
            // Returns at most five live types whose names contain key, in name order; for example,
            // key "math" becomes the pattern '%math%'.
            StringBuilder strSql = new StringBuilder("SELECT TOP 5 CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_CtName like '%' + @key + '%' ORDER BY CoursewareType_CtName ASC");
            // A null key becomes an empty string, so the pattern is '%%', which matches every
            // non-null name.
            SqlParam[] parameters = {new SqlParam("@key", key ?? "")};
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, parameters, "", "", 300);
        }

       public IList GetSelect()
        {
            // Returns the five live types with the highest CoursewareType_SortCode, with only the
            // id and name columns filled.
            StringBuilder strSql = new StringBuilder("SELECT top 5 CoursewareType_CtId,CoursewareType_CtName FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1  ORDER BY CoursewareType_SortCode DESC");
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql,"","", 300);
        }
        public IList GetAllNewId(string sqlwhere, int pageIndex, int pageSize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_CoursewareType> prinoVio_CoursewareTypeList = new List<PRINOVIO_CoursewareType>();
            // sqlwhere is appended after "ischapter = 1" without a separator, so it must be empty
            // or start with a space and a connector such as " AND ...".
            strSql.Append("SELECT CoursewareType_CtId,CoursewareType_CtName,CoursewareType_SortCode FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 and  ischapter = 1 " + sqlwhere);
            // The helper pages the result ordered by CoursewareType_SortCode descending. count is
            // passed by reference and set by GetPageList.
            return idb.GetPageList<PRINOVIO_CoursewareType>(strSql.ToString(), null, "CoursewareType_SortCode", "DESC", pageIndex, pageSize, ref count, "", "", 300);
        }


        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public List<PRINOVIO_CoursewareType> GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_CoursewareType> prinoVio_CoursewareTypeList = new List<PRINOVIO_CoursewareType>();
            // Returns all live types in ascending CoursewareType_SortCode order. The cast on the
            // next line needs the helper to return a List<PRINOVIO_CoursewareType>.
            strSql.Append("SELECT  * FROM PRINOVIO_CoursewareType where deletemark=1 ORDER BY CoursewareType_SortCode ASC");
            return prinoVio_CoursewareTypeList = (List<PRINOVIO_CoursewareType>)idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, "ADOTKS_CoursewareTypeGetAll","", 300);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetAllTable()
        {
            StringBuilder strSql = new StringBuilder();
            List<PRINOVIO_CoursewareType> prinoVio_CoursewareTypeList = new List<PRINOVIO_CoursewareType>();
            // Converting to int sorts the sort codes as numbers, so 2 comes before 10 even if the
            // column holds text; any sort code that is not an integer makes the query fail.
            strSql.Append("SELECT  * FROM PRINOVIO_CoursewareType where deletemark=1 ORDER BY convert(int,CoursewareType_SortCode) ASC");
            // The rows go through an entity list first and only then become a DataTable, unlike
            // GetAllToDataTable, which returns the query's own table.
            IList<PRINOVIO_CoursewareType> list = (List<PRINOVIO_CoursewareType>)idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, "ADOTKS_CoursewareTypeGetAllTable", "", 300);
            DataTableHelper datah = new DataTableHelper();
            return datah.ConvertToDataTable<PRINOVIO_CoursewareType>(list);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetAllToDataTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM PRINOVIO_CoursewareType where DeleteMark=1 ORDER BY CoursewareType_SortCode ASC");
            // Returns every column of the live rows as the query produced them, in sort-code
            // order.
            return idb.GetDataTableBySQL(strSql,"ADOTKS_CoursewareTypeGetAllToDataTable", "", 300);
        }
        
        /// <summary>
        /// 获取课程分类名称列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetNameTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns only the columns needed to build a tree of names (id, parent, name,
            // DeleteMark) for live rows.
            strSql.Append("SELECT CoursewareType_CtId,CoursewareType_ParentId,CoursewareType_CtName,DeleteMark FROM PRINOVIO_CoursewareType where DeleteMark=1 ORDER BY CoursewareType_SortCode ASC");
            return idb.GetDataTableBySQL(strSql, "GetNameTable", "", 300);
        }
        public DataTable GetQuesTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Has the same columns as GetNameTable plus the isChapter, isTrial and sort-code
            // flags.
            strSql.Append("SELECT CoursewareType_CtId,CoursewareType_ParentId,CoursewareType_CtName,DeleteMark,isChapter,isTrial,CoursewareType_SortCode FROM PRINOVIO_CoursewareType where DeleteMark=1 ORDER BY CoursewareType_SortCode ASC");
            return idb.GetDataTableBySQL(strSql, "ADOTKS_CoursewareGetQuesTable", "", 300);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetAllTable2()
        {
            StringBuilder strSql = new StringBuilder();
            // Adds CoursewareType_QuestionsCount and kemu to the tree columns for live rows.
            strSql.Append("SELECT  CoursewareType_CtId,CoursewareType_ParentId,CoursewareType_CtName,CoursewareType_SortCode,CoursewareType_QuestionsCount,kemu,isChapter,isTrial FROM PRINOVIO_CoursewareType where DeleteMark=1 ORDER BY CoursewareType_SortCode ASC");
            return idb.GetDataTableBySQL(strSql, "", "", 300);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetTypeCount()
        {
            StringBuilder strSql = new StringBuilder();
            // The left join keeps every type, including those marked as deleted, because the outer
            // table has no DeleteMark filter. tcount counts only live courseware with
            // Courseware_State=1 and is NULL, not 0, for a type with no match. Types come out in
            // descending sort-code order.
            strSql.Append("select CoursewareType_CtName,CoursewareType_CtId,CoursewareType_ParentId,tcount,CoursewareType_SortCode from PRINOVIO_CoursewareType aa left join (select Courseware_CtId,count(*) as tcount from dbo.PRINOVIO_Courseware where DeleteMark=1 and Courseware_State=1 group by Courseware_CtId ) as bb on aa.CoursewareType_CtId =bb.Courseware_CtId order by  CoursewareType_SortCode desc");
            return idb.GetDataTableBySQL(strSql, "", "", 300);

        }


        public int deleteAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row of the table, whatever its DeleteMark.
            strSql.Append("delete PRINOVIO_CoursewareType");
            return idb.ExecuteBySql(strSql);
        }
        /// <summary>
        /// 获取课程分类下课程数量
        /// </summary>
        /// <returns>数量</returns>
        public int GetCourCount(string ctId)
        {
            // AND binds tighter than OR, so the type ctId itself matches whatever its DeleteMark,
            // while a direct child type must be live. Deeper descendants are not included. For
            // example, if A has a live child B and a marked child C, courseware in A and B is
            // counted but courseware in C is not. Only courseware rows with DeleteMark=1 count.
            StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM PRINOVIO_Courseware WHERE Courseware_CtId in (select coursewaretype_ctid from prinovio_coursewaretype where coursewaretype_ctid=@Courseware_CtId or (coursewaretype_ctid in (select coursewaretype_ctid from prinovio_coursewaretype where coursewaretype_parentid=@Courseware_CtId and deletemark = 1)) and deletemark = 1)   AND DeleteMark=1");
            SqlParam[] parameters = {new SqlParam("@Courseware_CtId",ctId)};
            object o = idb.GetObjectValue(strSql, parameters, "", "");
            // A null result from the helper becomes 0; any other value is converted with
            // Convert.ToInt32.
            return o == null ? 0 : Convert.ToInt32(o);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public IList GetAllParentList()
        {
            // Returns the live top-level types (parent '0') ordered by id rather than by sort
            // code.
            StringBuilder strSql = new StringBuilder("SELECT CoursewareType_CtId,CoursewareType_CtName,CoursewareType_SortCode  FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_ParentId ='0' ORDER BY CoursewareType_CtId ASC");
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql,"","", 300);
        }
        public IList GetAllParentList(int top)
        {
            // Same as the overload without a limit, but top is written into the SQL text as the
            // TOP row limit.
            StringBuilder strSql = new StringBuilder("SELECT top  "+top+" CoursewareType_CtId,CoursewareType_CtName,CoursewareType_SortCode  FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_ParentId ='0' ORDER BY CoursewareType_CtId ASC");
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, "", "", 300);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public IList GetAllChildrenList(string parentId)
        {
            // Returns the live direct children of parentId in id order. Grandchildren are not
            // included.
            StringBuilder strSql = new StringBuilder("SELECT CoursewareType_CtId,CoursewareType_CtName,CoursewareType_SortCode  FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_ParentId =@CoursewareType_ParentId ORDER BY CoursewareType_CtId ASC");
            SqlParam[] parameters = {new SqlParam("@CoursewareType_ParentId",parentId)};
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, parameters,"","", 300);
        }
        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public IList GetAllChildrenList(string parentId, int top)
        {
            // Same as the overload without a limit, keeping the first top children by id.
            StringBuilder strSql = new StringBuilder("SELECT top "+top+" CoursewareType_CtId,CoursewareType_CtName,CoursewareType_SortCode  FROM PRINOVIO_CoursewareType WHERE DeleteMark = 1 AND CoursewareType_ParentId =@CoursewareType_ParentId ORDER BY CoursewareType_CtId ASC");
            SqlParam[] parameters = { new SqlParam("@CoursewareType_ParentId", parentId) };
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, parameters, "", "", 300);
        }
        /// <summary>
        /// 获取课程分类下试题数量
        /// </summary>
        /// <returns>数量</returns>
        public int GetQuesCount(string ctId)
        {
            // Counts live questions whose Questions_ReferencePoint is exactly ctId, without child
            // types, and only those whose Questions_FID is null, empty or '0'. The parameter name
            // says Courseware even though it is matched against the questions table.
            StringBuilder strSql = new StringBuilder("SELECT COUNT(1) FROM [PRINOVIO_Questions] WHERE (Questions_FID is null or Questions_FID='' or Questions_FID='0') and Questions_ReferencePoint=@Courseware_CtId AND DeleteMark=1 ");
            SqlParam[] parameters = { new SqlParam("@Courseware_CtId", ctId) };
            object o = idb.GetObjectValue(strSql, parameters, "", "");
            return o == null ? 0 : Convert.ToInt32(o);
        }

        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public List<PRINOVIO_CoursewareType> GetAll(int size,string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // There is no ORDER BY unless sqlwhere adds one, so which size rows are kept is left
            // to the database. sqlwhere must start with a space and a connector.
            strSql.Append("select top "+size+" * from PRINOVIO_CoursewareType where deletemark=1 "+sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, "", "", 300);
        }

        /// <summary>
        /// 获取课程分类列表
        /// </summary>
        /// <returns>列表</returns>
        public DataTable GetAllTableAndNumber()
        {
            StringBuilder strSql = new StringBuilder();
            // Counts only live courseware with a non-null Courseware_Price. ISNULL turns a missing
            // count into 0, unlike GetTypeCount. Types are listed whatever their DeleteMark.
            strSql.Append("select CoursewareType_CtName,CoursewareType_CtId,CoursewareType_ParentId,ISNULL(tcount,0) AS tcount from PRINOVIO_CoursewareType aa left join (select Courseware_CtId,count(*) as tcount from dbo.PRINOVIO_Courseware where Courseware_Price is not null and DeleteMark=1  group by Courseware_CtId ) as bb on aa.CoursewareType_CtId =bb.Courseware_CtId order by CoursewareType_SortCode asc");
            return idb.GetDataTableBySQL(strSql, "", "", 300);

        }
        public List<PRINOVIO_CoursewareType> GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // No space separates "deletemark=1" from sqlwhere, so the caller must supply one, for
            // example " and CoursewareType_ParentId='0'".
            strSql.Append("select * from PRINOVIO_CoursewareType where deletemark=1" + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_CoursewareType>(strSql, "", "", 300);
        }

        /// <summary>
        /// 获取课程分类下试题数量
        /// </summary>
        /// <returns>数量</returns>
        public int GetQuesCountByCtid(string ctId)
        {
            // Counts exam-detail rows that link live questions to papers, leaving out papers whose
            // type name is '问卷' and the one listed exam type id. Questions under ctId or its
            // direct children qualify if their Questions_FID is null, empty or '0'. The
            // MIN(ExamDetail_Id) subquery keeps only each question's earliest detail row across
            // all papers, so a question used in several papers counts once. If that earliest row
            // fails the other filters, the question is not counted at all.
            StringBuilder strSql = new StringBuilder(@"SELECT COUNT(1) FROM [PRINOVIO_ExamDetail]
                                                    INNER JOIN [PRINOVIO_Questions] ON [PRINOVIO_Questions].[Questions_Id]=[PRINOVIO_ExamDetail].[ExamDetail_QuestionsId] 
                                                    INNER JOIN [PRINOVIO_ExaminationPaper] ON [PRINOVIO_ExaminationPaper].[Examination_EpId]=[PRINOVIO_ExamDetail].[ExamDetail_ExaminationId] 
                                                    WHERE Examination_TypeName<>'问卷' and Examination_ExamTypeId<>'72f6cd82-430c-493b-baf2-b3fab2ab4d62'  
                                                    AND [PRINOVIO_Questions].[DeleteMark]=1 AND [PRINOVIO_ExamDetail].[DeleteMark]=1
 AND ([PRINOVIO_Questions].Questions_FID is null or [PRINOVIO_Questions].Questions_FID='' or [PRINOVIO_Questions].Questions_FID='0') 
                                                    AND Questions_ReferencePoint in(select CoursewareType_CtId from PRINOVIO_CoursewareType where CoursewareType_ParentId=@Courseware_CtId or CoursewareType_CtId=@Courseware_CtId)
                                                    AND ExamDetail_Id=(
			                                                    SELECT MIN(ExamDetail_Id) 
			                                                    FROM PRINOVIO_ExamDetail AS TEMP  
			                                                    WHERE TEMP.ExamDetail_QuestionsId=PRINOVIO_ExamDetail.ExamDetail_QuestionsId
                                                    )");
            SqlParam[] parameters = { new SqlParam("@Courseware_CtId", ctId) };
            object o = idb.GetObjectValue(strSql, parameters, "", "");
            // A null result becomes 0, as in the other count methods.
            return o == null ? 0 : Convert.ToInt32(o);
        }


        /// <summary>
        /// 修改统计数据
        /// </summary>
        /// <returns></returns>
        public int UpdateNum(int CoursewareType_Yes, int CoursewareType_Wrong, int CoursewareType_Count, string CoursewareType_CtId)
        {

            // The same three numbers are stored and also used to compute the accuracy column in
            // SQL.
            SqlParam[] parameters = {
                                        new SqlParam("@CoursewareType_Yes", CoursewareType_Yes),
                                        new SqlParam("@CoursewareType_Wrong", CoursewareType_Wrong),
                                        new SqlParam("@CoursewareType_Count", CoursewareType_Count),
                                        new SqlParam("@CoursewareType_CtId", CoursewareType_CtId)};

            StringBuilder strSql = new StringBuilder();
            strSql.Append(" update PRINOVIO_CoursewareType set ");
            strSql.Append(" CoursewareType_Yes= @CoursewareType_Yes , ");
            strSql.Append(" CoursewareType_Wrong= @CoursewareType_Wrong , ");
            strSql.Append(" CoursewareType_Count=@CoursewareType_Count , ");
            // Accuracy is Yes/Count computed as floats and stored as decimal(8,4); for example,
            // Yes=7 and Count=9 give 0.7778. A Count of 0 makes this a division by zero.
            strSql.Append(" CoursewareType_accuracy=cast(cast(@CoursewareType_Yes as float) / cast(@CoursewareType_Count as float)as decimal(8,4)) ");
            strSql.Append(" where CoursewareType_CtId=@CoursewareType_CtId ");

            return idb.ExecuteBySql(strSql, parameters);
        }

        public int DeleteCt(string ctid)
        {
            StringBuilder strSql = new StringBuilder();
            // Takes a comma-separated id list; a null ctid throws at Split. An empty string gives
            // one empty id, so the statement becomes IN(@CtId0) with "".
            string[] ids = ctid.Split(',');
            SqlParam[] parameters = new SqlParam[ids.Length];
            strSql.Append("delete PRINOVIO_CoursewareType where CoursewareType_CtId in(");
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id gets its own parameter, so "x,y" builds "IN(@CtId0,@CtId1)".
                strSql.Append(i == 0 ? "" : ",").Append("@CtId" + i);
                // The trims run in this order so that an item such as " 'a' " loses its outer
                // spaces, then its quotes, then any spaces that were inside the quotes, leaving
                // "a".
                parameters[i] = new SqlParam("@CtId" + i, ids[i].Trim().Trim('\'').Trim());
            }
            strSql.Append(")");
            return idb.ExecuteBySql(strSql, parameters);
        }

      
		#endregion  方法
	}
}
