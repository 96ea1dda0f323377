/*
 * Reads and writes custom group rows in PRINOVIO_CustomGroup and reports how each group's details
 * are used in PRINOVIO_Schedule. Unlike the other DAL classes in this document, its methods are
 * instance methods, and each instance creates its own IDbHelper in the idb field. Add, Update and
 * Delete return what ExecuteBySql reports. GetByKey, the GetAll overloads and GetAllTable keep
 * only rows with DeleteMark 1; GetPostPro does not filter on it. Several readers take a
 * caller-written SQL fragment and append it straight after the WHERE clause they build.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using System.Text;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Data;
namespace CalroTra.Dal
{
    /// <summary>
    /// ADO:PRINOVIO_CustomGroup
    /// </summary>
	public class ADOTKS_CustomGroup
	{

		/// <summary>
        /// 添加一条数据
        /// </summary>
        /// <param name="prinoVio_CustomGroup">PRINOVIO_CustomGroup</param>
        /// <returns>int</returns>
		public  int Add(PRINOVIO_CustomGroup prinoVio_CustomGroup)
        {
            // Inserts eleven columns; CustomGroup_Sort, CustomGroup_Organize and
            // CustomGroup_FileResource on the model are not written, so a new row gets the column
            // default or NULL for those.
            StringBuilder strSql=new StringBuilder();
            strSql .Append("INSERT INTO PRINOVIO_CustomGroup (");  
            strSql .Append("CGID,CGName,CGFID,CGImg,CGDescr,userid,createDate,Remark1,Remark2,Remark3,DeleteMark");
            strSql.Append(") VALUES (");
			strSql.Append("@CGID,@CGName,@CGFID,@CGImg,@CGDescr,@userid,@createDate,@Remark1,@Remark2,@Remark3,@DeleteMark)");
            SqlParam[] parameters = {
					new SqlParam("@CGID", prinoVio_CustomGroup.CGID) ,            
                    new SqlParam("@CGName", prinoVio_CustomGroup.CGName) ,            
                    new SqlParam("@CGFID", prinoVio_CustomGroup.CGFID) ,            
                    new SqlParam("@CGImg", prinoVio_CustomGroup.CGImg) ,            
                    new SqlParam("@CGDescr", prinoVio_CustomGroup.CGDescr) ,            
                    new SqlParam("@userid", prinoVio_CustomGroup.Userid) ,            
                    new SqlParam("@createDate", prinoVio_CustomGroup.CreateDate) ,            
                    new SqlParam("@Remark1", prinoVio_CustomGroup.Remark1) ,            
                    new SqlParam("@Remark2", prinoVio_CustomGroup.Remark2) ,            
                    new SqlParam("@Remark3", prinoVio_CustomGroup.Remark3) ,            
                    new SqlParam("@DeleteMark", prinoVio_CustomGroup.DeleteMark)             };
		  return idb.ExecuteBySql(strSql, parameters);
		 }
				
		/// <summary>
        /// 修改一条数据
        /// </summary>
        /// <param name="prinoVio_CustomGroup">PRINOVIO_CustomGroup</param>
        /// <returns>int</returns>
		public  int Update(PRINOVIO_CustomGroup prinoVio_CustomGroup)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("UPDATE PRINOVIO_CustomGroup SET ");
            // CGID is set to itself, so the key is kept; every other listed column, createDate
            // included, is replaced from the object, so it should be fully loaded first. An
            // unknown CGID changes nothing.
            strSql .Append("CGID=@CGID,CGName=@CGName,CGFID=@CGFID,CGImg=@CGImg,CGDescr=@CGDescr,userid=@userid,createDate=@createDate,Remark1=@Remark1,Remark2=@Remark2,Remark3=@Remark3,DeleteMark=@DeleteMark ");  
            strSql.Append("WHERE CGID=@CGID ");
            SqlParam[] parameters = {
					new SqlParam("@CGID", prinoVio_CustomGroup.CGID) ,            
                    new SqlParam("@CGName", prinoVio_CustomGroup.CGName) ,            
                    new SqlParam("@CGFID", prinoVio_CustomGroup.CGFID) ,            
                    new SqlParam("@CGImg", prinoVio_CustomGroup.CGImg) ,            
                    new SqlParam("@CGDescr", prinoVio_CustomGroup.CGDescr) ,            
                    new SqlParam("@userid", prinoVio_CustomGroup.Userid) ,            
                    new SqlParam("@createDate", prinoVio_CustomGroup.CreateDate) ,            
                    new SqlParam("@Remark1", prinoVio_CustomGroup.Remark1) ,            
                    new SqlParam("@Remark2", prinoVio_CustomGroup.Remark2) ,            
                    new SqlParam("@Remark3", prinoVio_CustomGroup.Remark3) ,            
                    new SqlParam("@DeleteMark", prinoVio_CustomGroup.DeleteMark)             };
		  return idb.ExecuteBySql(strSql, parameters);
		}
		
				/// <summary>
        /// 删除一条数据
        /// </summary>
        /// <returns>int</returns>
		public  int Delete(string cGID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("DELETE PRINOVIO_CustomGroup ");
            // Removes the row physically whatever its DeleteMark; 1=1 is always true, so CGID
            // alone selects the row.
            strSql.Append("WHERE 1=1 "); 
            strSql.Append(" AND CGID=@CGID ");
			SqlParam[] parameters = {
					new SqlParam("@CGID",cGID)			};
		   return idb.ExecuteBySql(strSql, parameters);
		}
		 	 	   
 
        /// <summary>
        /// 获得一个实体
        /// </summary>
        /// <returns>PRINOVIO_CustomGroup</returns>
        public PRINOVIO_CustomGroup GetByKey(string cGID)
		{
		    
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT  * FROM PRINOVIO_CustomGroup ");
            strSql.Append(" WHERE DeleteMark=1 ");  
            strSql.Append(" AND CGID=@CGID ");  
			SqlParam[] parameters = {
					new SqlParam("@CGID",cGID)			};
			IList list= idb.GetDataListBySQL<PRINOVIO_CustomGroup>(strSql,parameters);
            // Returns the first row with this CGID and DeleteMark 1, or null when there is none.
            if (list.Count > 0)
            {
                return (PRINOVIO_CustomGroup)list[0];
            }
            else
            {
                return null;
            }
		}

		  
	
		/// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>PRINOVIO_CustomGroup</returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  * FROM PRINOVIO_CustomGroup ");
            strSql.Append("WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_CustomGroup>(strSql);
        }
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  * FROM PRINOVIO_CustomGroup ");
            // sqlwhere is placed straight after "DeleteMark=1 ", so it must begin with a connector
            // such as "AND userid='u1'" or with ORDER BY; an empty string returns the same rows as
            // GetAll().
            strSql.Append("WHERE DeleteMark=1 "+sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_CustomGroup>(strSql);
        }
        public System.Collections.Generic.List<PRINOVIO_CustomGroup> GetAll(int num, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // num is written into the text as TOP n, so GetAll(5, "ORDER BY CGName") returns at
            // most five rows in name order; without an ORDER BY in sqlwhere, which rows are picked
            // is not defined.
            strSql.Append("SELECT top "+num+" * FROM PRINOVIO_CustomGroup ");
            strSql.Append("WHERE DeleteMark=1 " + sqlwhere);
            return idb.GetDataListBySQL<PRINOVIO_CustomGroup>(strSql);
        }
        public DataTable GetAllTable()
        {
            StringBuilder strSql = new StringBuilder();
            // CustomGroup_Count is a correlated count of PRINOVIO_CustomDetail rows with the same
            // CGID, 0 for a group with none. A NULL CustomGroup_sort sorts as 100, so sort values
            // 1, 50, NULL, 200 come back in that order, and NULL ties with an explicit 100.
            strSql.Append("SELECT  *,(SELECT COUNT(1) FROM PRINOVIO_CustomDetail WHERE PRINOVIO_CustomDetail.CGID=PRINOVIO_CustomGroup.CGID) AS CustomGroup_Count FROM PRINOVIO_CustomGroup WHERE DeleteMark=1 order by case when CustomGroup_sort is null then 100 else CustomGroup_sort end asc");
            return idb.GetDataTableBySQL(strSql);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <returns>PRINOVIO_CustomGroup</returns>
        public System.Data.DataTable GetPostPro(string sqlwhere )
        {
            StringBuilder strSql = new StringBuilder();
            // For each group, num_bb sums, over its PRINOVIO_CustomDetail rows, the number of
            // PRINOVIO_Schedule rows whose courseware_csid equals that detail's csid. Example:
            // details X with 3 schedules and Y with none give 3, since SUM skips Y's NULL; a group
            // with no details gets NULL, and the left join still keeps it.
            strSql.Append(@" select a.cgid,a.cgfid,a.cgname,a.CustomGroup_Organize,a.remark1,bb.num_bb from PRINOVIO_CustomGroup a left join (select cgid,sum(num) num_bb from  PRINOVIO_CustomDetail b left join (select courseware_csid,count(1) num  from PRINOVIO_Schedule group by  courseware_csid) c on b.csid=c.courseware_csid group by cgid) bb on a.cgid=bb.cgid  ");
            // sqlwhere follows WHERE 1=1 and may refer to the aliases a and bb; no DeleteMark
            // filter is applied here.
            strSql.Append(" WHERE 1=1 " + sqlwhere);
            return idb.GetDataTableBySQL(strSql);
        }
        /// <summary>
        /// 获得分页数据列表
        /// </summary>
        /// <returns>PRINOVIO_CustomGroup</returns>
        public System.Data.DataTable GetCoursPro(string sqlwhere,string cgid,int pageindex, int pagesize,out int count)
        {
            // An out parameter must be assigned before it can be passed by ref to GetPageList.
            count = 0;
            StringBuilder strSql = new StringBuilder();
            // Yields one row per user in PRINOVIO_Schedule: xnum counts that user's schedule rows
            // whose courseware_csid is among the group's detail csids, and knum repeats the
            // group's detail count on every row. Example: a group with 4 details and a user with 6
            // matching schedule rows gives xnum 6 and knum 4.
            strSql.Append(@"select [USER_ID],[USER_Name],count(1) xnum,(SELECT  count(1) num FROM PRINOVIO_CustomDetail where cgid=@cgid) knum from PRINOVIO_Schedule where courseware_csid in (SELECT csid FROM PRINOVIO_CustomDetail where cgid=@cgid) group by [USER_ID],[USER_Name] ");
            SqlParam[] parameters = {
					new SqlParam("@cgid",cgid)			};
            // @cgid serves both the knum subquery and the IN list; pages are taken with xnum
            // descending, so users with the most matching schedule rows come first.
            return idb.GetPageList(strSql.ToString(), parameters, "xnum", "desc", pageindex, pagesize, ref count);
        }

        /// <summary>
        /// Instance field, so each ADOTKS_CustomGroup object gets its own helper, created when the
        /// object is constructed.
        /// </summary>
        private IDbHelper idb = new SqlServerHelper("");
	}
}
