/*
 * Reads and writes rows of the PRINOVIO_WeiXinUser table through one static IDbHelper, building
 * each SQL string in a StringBuilder and binding values as SqlParam objects. Add and Update write
 * all thirteen columns, DeleteMark included, straight from the model, while Delete removes the row
 * itself. GetByKey and GetAll return only rows whose DeleteMark is 1. A row added with another
 * DeleteMark value, or updated to one, therefore stays in the table but cannot be read through
 * this class.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using RM.DataBase.DataBase;
using CalroTra.Models;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
namespace CalroTra.Dal
{
	/// <summary>
	/// All members are static and share idb; the class holds no per-instance state.
	/// </summary>
	public class ADOTKS_WeiXinUser
	{
        /// <summary>
        /// One SqlServerHelper is created on first use of the class and shared by every method and
        /// caller. Each call supplies its own SQL and parameters.
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper();

        /// <summary>
        /// 增
        /// </summary>
        /// <param name="prinoVio_WeiXinUser"></param>
        /// <returns></returns>
		public static int Add(PRINOVIO_WeiXinUser prinoVio_WeiXinUser)
		{
            StringBuilder strSql = new StringBuilder();
            // WeiXinUser_Id is written from the object as the key, and nothing here creates one.
            // DeleteMark is also written as given, and it must be 1 for the row to show up in
            // GetByKey and GetAll.
            strSql.Append("INSERT INTO PRINOVIO_WeiXinUser (WeiXinUser_Id,WeiXinUser_Name,WeiXinUser_Province,WeiXinUser_City,WeiXinUser_Zone,WeiXinUser_Autograph,WeiXinUser_Group,WeiXinUser_Gender,DeleteMark,WeiXinUser_UserImg,WeiXinUser_Subscribe_time,WeiXinUser_Language,WeiXinUser_Country) VALUES (@WeiXinUser_Id,@WeiXinUser_Name,@WeiXinUser_Province,@WeiXinUser_City,@WeiXinUser_Zone,@WeiXinUser_Autograph,@WeiXinUser_Group,@WeiXinUser_Gender,@DeleteMark,@WeiXinUser_UserImg,@WeiXinUser_Subscribe_time,@WeiXinUser_Language,@WeiXinUser_Country)");

            // One parameter for each of the thirteen placeholders, each bound through its @name.
            SqlParam[] parameters = {
			            new SqlParam("@WeiXinUser_Id",prinoVio_WeiXinUser.WeiXinUser_Id),            
                        new SqlParam("@WeiXinUser_Name",prinoVio_WeiXinUser.WeiXinUser_Name),            
                        new SqlParam("@WeiXinUser_Province",prinoVio_WeiXinUser.WeiXinUser_Province),            
                        new SqlParam("@WeiXinUser_City",prinoVio_WeiXinUser.WeiXinUser_City),            
                        new SqlParam("@WeiXinUser_Zone",prinoVio_WeiXinUser.WeiXinUser_Zone),            
                        new SqlParam("@WeiXinUser_Autograph",prinoVio_WeiXinUser.WeiXinUser_Autograph),            
                        new SqlParam("@WeiXinUser_Group",prinoVio_WeiXinUser.WeiXinUser_Group),            
                        new SqlParam("@WeiXinUser_Gender",prinoVio_WeiXinUser.WeiXinUser_Gender),            
                        new SqlParam("@DeleteMark",prinoVio_WeiXinUser.DeleteMark),            
                        new SqlParam("@WeiXinUser_UserImg",prinoVio_WeiXinUser.WeiXinUser_UserImg),            
                        new SqlParam("@WeiXinUser_Subscribe_time",prinoVio_WeiXinUser.WeiXinUser_Subscribe_time),            
                        new SqlParam("@WeiXinUser_Language",prinoVio_WeiXinUser.WeiXinUser_Language),
                        new SqlParam("@WeiXinUser_Country",prinoVio_WeiXinUser.WeiXinUser_Country)
		              };

            // Returns ExecuteBySql's integer unchanged; there is no check or exception handling
            // here.
            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 改
        /// </summary>
        /// <param name="prinoVio_WeiXinUser"></param>
        /// <returns></returns>
		public static int Update(PRINOVIO_WeiXinUser prinoVio_WeiXinUser)
		{
            StringBuilder strSql = new StringBuilder();

            // SET also writes WeiXinUser_Id, but with the same value the WHERE clause matches, so
            // the key itself never changes. Every other column, DeleteMark included, is replaced
            // from the object. Setting DeleteMark to anything other than 1 hides the row from
            // GetByKey and GetAll without removing it.
            strSql.Append("UPDATE PRINOVIO_WeiXinUser SET WeiXinUser_Id=@WeiXinUser_Id,WeiXinUser_Name=@WeiXinUser_Name,WeiXinUser_Province=@WeiXinUser_Province,WeiXinUser_City=@WeiXinUser_City,WeiXinUser_Zone=@WeiXinUser_Zone,WeiXinUser_Autograph=@WeiXinUser_Autograph,WeiXinUser_Group=@WeiXinUser_Group,WeiXinUser_Gender=@WeiXinUser_Gender,DeleteMark=@DeleteMark,WeiXinUser_UserImg=@WeiXinUser_UserImg,WeiXinUser_Subscribe_time=@WeiXinUser_Subscribe_time,WeiXinUser_Language=@WeiXinUser_Language,WeiXinUser_Country=@WeiXinUser_Country WHERE 1=1 AND WeiXinUser_Id=@WeiXinUser_Id ");

            SqlParam[] parameters = {
			            new SqlParam("@WeiXinUser_Id",prinoVio_WeiXinUser.WeiXinUser_Id),            
                        new SqlParam("@WeiXinUser_Name",prinoVio_WeiXinUser.WeiXinUser_Name),            
                        new SqlParam("@WeiXinUser_Province",prinoVio_WeiXinUser.WeiXinUser_Province),            
                        new SqlParam("@WeiXinUser_City",prinoVio_WeiXinUser.WeiXinUser_City),            
                        new SqlParam("@WeiXinUser_Zone",prinoVio_WeiXinUser.WeiXinUser_Zone),            
                        new SqlParam("@WeiXinUser_Autograph",prinoVio_WeiXinUser.WeiXinUser_Autograph),            
                        new SqlParam("@WeiXinUser_Group",prinoVio_WeiXinUser.WeiXinUser_Group),            
                        new SqlParam("@WeiXinUser_Gender",prinoVio_WeiXinUser.WeiXinUser_Gender),            
                        new SqlParam("@DeleteMark",prinoVio_WeiXinUser.DeleteMark),            
                        new SqlParam("@WeiXinUser_UserImg",prinoVio_WeiXinUser.WeiXinUser_UserImg),            
                        new SqlParam("@WeiXinUser_Subscribe_time",prinoVio_WeiXinUser.WeiXinUser_Subscribe_time),            
                        new SqlParam("@WeiXinUser_Language",prinoVio_WeiXinUser.WeiXinUser_Language),
                        new SqlParam("@WeiXinUser_Country",prinoVio_WeiXinUser.WeiXinUser_Country)
		              };

            // Returns the helper's result with no check, so an id that matched no row is reported
            // back the same way as one that did.
            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 删
        /// </summary>
        /// <param name="weiXinUser_Id"></param>
        /// <returns></returns>
		public static int Delete(string weiXinUser_Id)
		{
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright whatever its DeleteMark, including rows that GetByKey would
            // not return. The 1=1 is always true, so only the id decides.
            strSql.Append("DELETE PRINOVIO_WeiXinUser WHERE 1=1  AND WeiXinUser_Id=@WeiXinUser_Id ");
            SqlParam[] parameters = {
			            new SqlParam("@WeiXinUser_Id",weiXinUser_Id)			};

            return idb.ExecuteBySql(strSql, parameters);
		}
        /// <summary>
        /// 通过主键获得实体对象
        /// </summary>
        /// <param name="weiXinUser_Id"></param>
        /// <returns></returns>
		public static PRINOVIO_WeiXinUser GetByKey(string weiXinUser_Id)
		{
		    StringBuilder strSql=new StringBuilder();
            // DeleteMark=1 is part of the filter, so an id that exists with any other DeleteMark,
            // or with NULL, yields null, just like an id that does not exist.
            strSql.Append("SELECT  WeiXinUser_Id,WeiXinUser_Name,WeiXinUser_Province,WeiXinUser_City,WeiXinUser_Zone,WeiXinUser_Autograph,WeiXinUser_Group,WeiXinUser_Gender,DeleteMark,WeiXinUser_UserImg,WeiXinUser_Subscribe_time,WeiXinUser_Language,WeiXinUser_Country FROM PRINOVIO_WeiXinUser WHERE DeleteMark=1  AND WeiXinUser_Id=@WeiXinUser_Id ");
            SqlParam[] parameters = {
			            new SqlParam("@WeiXinUser_Id", weiXinUser_Id)			};

            // There is no ORDER BY, so if the id were duplicated, list[0] is whichever matching
            // row the server lists first. An empty list returns null.
            IList list = idb.GetDataListBySQL<PRINOVIO_WeiXinUser>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_WeiXinUser)list[0];
            }
            else
            {
                return null;
            }
		}
        /// <summary>
        /// 获取全部数据集合
        /// </summary>
        /// <returns></returns>
		public static IList GetAll()
		{
		    StringBuilder strSql=new StringBuilder();
            // Returns every row with DeleteMark 1 in one unpaged list. Rows whose DeleteMark is
            // NULL are left out too, because NULL=1 is not true in SQL.
            strSql.Append("SELECT  WeiXinUser_Id,WeiXinUser_Name,WeiXinUser_Province,WeiXinUser_City,WeiXinUser_Zone,WeiXinUser_Autograph,WeiXinUser_Group,WeiXinUser_Gender,DeleteMark,WeiXinUser_UserImg,WeiXinUser_Subscribe_time,WeiXinUser_Language,WeiXinUser_Country FROM PRINOVIO_WeiXinUser WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_WeiXinUser>(strSql);
		}
	}
}
