/*
 * Reads and writes rows of the PRINOVIO_ResourceViewPermissions table through a SQL Server helper
 * owned by each instance. Insert, update and delete act on a row whatever its deletemark. Both
 * reads return only rows whose DeleteMark is 1, so a row marked otherwise can still be changed or
 * removed here but never read back. Each method builds its SQL text, binds values by parameter
 * name and hands both to the helper.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;

using RM.DataBase;
using RM.Common.DotNetCode;
using CalroTra.Models;   

    public class ADOTKS_ResourceViewPermissions
    {
        /// <summary>
        /// Each instance creates its own helper, unlike the shared static helper in
        /// ADOTKS_ToolClassResult, so callers must construct an object before calling any method.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper();

        /// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(PRINOVIO_ResourceViewPermissions prinoVio_ResourceViewPermissions)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column, including the key, comes straight from the entity and nothing is
			// generated here, so the caller must set ViewPerm_ID and deletemark before adding.
			strSql.Append("INSERT INTO PRINOVIO_ResourceViewPermissions (ViewPerm_ID,Resource_ID,VPuserClassID,VPUserClassName,VPUserClassType,deletemark,VPTimeLimit_Start,VPTimeLimit_End) VALUES (@ViewPerm_ID,@Resource_ID,@VPuserClassID,@VPUserClassName,@VPUserClassType,@deletemark,@VPTimeLimit_Start,@VPTimeLimit_End)");
			SqlParam[] parameters = {
					new SqlParam("@ViewPerm_ID", prinoVio_ResourceViewPermissions.ViewPerm_ID),
					new SqlParam("@Resource_ID", prinoVio_ResourceViewPermissions.Resource_ID),
					new SqlParam("@VPuserClassID", prinoVio_ResourceViewPermissions.VPuserClassID),
					new SqlParam("@VPUserClassName", prinoVio_ResourceViewPermissions.VPUserClassName),
					new SqlParam("@VPUserClassType", prinoVio_ResourceViewPermissions.VPUserClassType),
					new SqlParam("@deletemark", prinoVio_ResourceViewPermissions.Deletemark),
					new SqlParam("@VPTimeLimit_Start", prinoVio_ResourceViewPermissions.VPTimeLimit_Start),
					new SqlParam("@VPTimeLimit_End", prinoVio_ResourceViewPermissions.VPTimeLimit_End)            };
			
			return idb.ExecuteBySql(strSql,parameters);
		}
		
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public  int Update(PRINOVIO_ResourceViewPermissions prinoVio_ResourceViewPermissions)
		{
			StringBuilder strSql=new StringBuilder();
			// The key is both set and matched, so this cannot change a row's ViewPerm_ID. 1=1 is
			// always true and leaves ViewPerm_ID as the only filter, and every other column is
			// overwritten.
			strSql.Append("UPDATE PRINOVIO_ResourceViewPermissions SET ViewPerm_ID=@ViewPerm_ID,Resource_ID=@Resource_ID,VPuserClassID=@VPuserClassID,VPUserClassName=@VPUserClassName,VPUserClassType=@VPUserClassType,deletemark=@deletemark,VPTimeLimit_Start=@VPTimeLimit_Start,VPTimeLimit_End=@VPTimeLimit_End WHERE 1=1  AND ViewPerm_ID=@ViewPerm_ID ");
            SqlParam[] parameters = {
					new SqlParam("@ViewPerm_ID", prinoVio_ResourceViewPermissions.ViewPerm_ID),
					new SqlParam("@Resource_ID", prinoVio_ResourceViewPermissions.Resource_ID),
					new SqlParam("@VPuserClassID", prinoVio_ResourceViewPermissions.VPuserClassID),
					new SqlParam("@VPUserClassName", prinoVio_ResourceViewPermissions.VPUserClassName),
					new SqlParam("@VPUserClassType", prinoVio_ResourceViewPermissions.VPUserClassType),
					new SqlParam("@deletemark", prinoVio_ResourceViewPermissions.Deletemark),
					new SqlParam("@VPTimeLimit_Start", prinoVio_ResourceViewPermissions.VPTimeLimit_Start),
					new SqlParam("@VPTimeLimit_End", prinoVio_ResourceViewPermissions.VPTimeLimit_End)    };

			return idb.ExecuteBySql(strSql, parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public  int Delete(string viewPerm_ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			// A hard delete that ignores deletemark, so it also removes rows that the reads below
			// cannot see.
			strSql.Append("DELETE PRINOVIO_ResourceViewPermissions WHERE 1=1  AND ViewPerm_ID=@ViewPerm_ID ");
			SqlParam[] parameters = {
					new SqlParam("@ViewPerm_ID", viewPerm_ID)			};

			return idb.ExecuteBySql(strSql,parameters);
		}
		/// <summary>
		/// 得到单个对象实体
		/// </summary>
		/// <param name="viewPerm_ID"></param>
		/// <returns></returns>
		public  PRINOVIO_ResourceViewPermissions GetByKey(string viewPerm_ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Only DeleteMark=1 rows match, so a key whose row carries any other mark yields null,
			// just as a missing key does.
			strSql.Append("SELECT  ViewPerm_ID,Resource_ID,VPuserClassID,VPUserClassName,VPUserClassType,deletemark,VPTimeLimit_Start,VPTimeLimit_End FROM PRINOVIO_ResourceViewPermissions WHERE DeleteMark=1  AND ViewPerm_ID=@ViewPerm_ID ");
			SqlParam[] parameters = {
					new SqlParam("@ViewPerm_ID", viewPerm_ID)			};


			IList ilist = idb.GetDataListBySQL<PRINOVIO_ResourceViewPermissions>(strSql, parameters);
			if (ilist.Count > 0)
			{
				// If several rows share the key, only the first one returned is used.
				return (PRINOVIO_ResourceViewPermissions)ilist[0];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		/// <returns></returns>
		public  IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
			// No parameters and no paging: every row with DeleteMark=1 is loaded into one list.
			strSql.Append("SELECT  ViewPerm_ID,Resource_ID,VPuserClassID,VPUserClassName,VPUserClassType,deletemark,VPTimeLimit_Start,VPTimeLimit_End FROM PRINOVIO_ResourceViewPermissions WHERE DeleteMark=1 ");
			return idb.GetDataListBySQL<PRINOVIO_ResourceViewPermissions>(strSql);
		}
    }
