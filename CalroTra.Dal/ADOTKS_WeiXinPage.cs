/*
 * Maps PRINOVIO_WeiXinPage entities to the PRINOVIO_WeiXinPage table through static methods only.
 * Every method shares one static IDbHelper created once for the type, so all callers in the
 * process go through the same helper object. Each method builds its SQL in a StringBuilder, binds
 * entity fields as named SqlParam values and passes both to that helper; writes return its int
 * result and reads return mapped entities. Reads filter on DeleteMark=1, whereas Delete and
 * UpdateStaticUrl act on a row whatever its DeleteMark. UpdateStaticUrl changes just two columns
 * and leaves the rest of a row written by Add or Update untouched.
 */
using RM.Common.DotNetCode;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using System.Collections;
using System.Text;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// PRINOVIO_WeiXinPage ADO.NET数据层
    /// </summary>
    public class ADOTKS_WeiXinPage
    {
        /// <summary>
        /// 数据库操作类，这里你可以修改连接其他数据库
        /// </summary>
        private static IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加TKS_WeiXinPage
        /// </summary>
        /// <param name="prinoVio_WeiXinPage">PRINOVIO_WeiXinPage实体类</param>
        /// <returns>增加的结果(int类型)：增加成功返回 1 否则返回 0</returns>
        public static int Add(PRINOVIO_WeiXinPage prinoVio_WeiXinPage)
        {
            StringBuilder strSql = new StringBuilder();
            // All ten columns are written, including WeiXinPage_StaticUrl and WeiXinPage_FileName,
            // which UpdateStaticUrl can later change on their own.
            strSql.Append("INSERT INTO PRINOVIO_WeiXinPage (WeiXinPage_Id,WeiXinPage_Title,WeiXinPage_StaticUrl,WeiXinPage_Url,WeiXinPage_CreateDate,WeiXinPage_Context,WeiXinPage_FileName,WeiXinPage_CreateUserId,WeiXinPage_CreateUserName,DeleteMark) VALUES (@WeiXinPage_Id,@WeiXinPage_Title,@WeiXinPage_StaticUrl,@WeiXinPage_Url,@WeiXinPage_CreateDate,@WeiXinPage_Context,@WeiXinPage_FileName,@WeiXinPage_CreateUserId,@WeiXinPage_CreateUserName,@DeleteMark)");

            SqlParam[] parameters = {
					new SqlParam("@WeiXinPage_Id", prinoVio_WeiXinPage.WeiXinPage_Id),
					new SqlParam("@WeiXinPage_Title", prinoVio_WeiXinPage.WeiXinPage_Title),
					new SqlParam("@WeiXinPage_StaticUrl", prinoVio_WeiXinPage.WeiXinPage_StaticUrl),
					new SqlParam("@WeiXinPage_Url", prinoVio_WeiXinPage.WeiXinPage_Url),
					new SqlParam("@WeiXinPage_CreateDate", prinoVio_WeiXinPage.WeiXinPage_CreateDate),
					new SqlParam("@WeiXinPage_Context", prinoVio_WeiXinPage.WeiXinPage_Context),
					new SqlParam("@WeiXinPage_FileName", prinoVio_WeiXinPage.WeiXinPage_FileName),
					new SqlParam("@WeiXinPage_CreateUserId", prinoVio_WeiXinPage.WeiXinPage_CreateUserId),
					new SqlParam("@WeiXinPage_CreateUserName", prinoVio_WeiXinPage.WeiXinPage_CreateUserName),
					new SqlParam("@DeleteMark", prinoVio_WeiXinPage.DeleteMark)
				};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 修改TKS_WeiXinPage
        /// </summary>
        /// <param name="prinoVio_WeiXinPage">PRINOVIO_WeiXinPage实体类</param>
        /// <returns>修改的结果(int类型)：修改成功返回 1 否则返回 0</returns>
        public static int Update(PRINOVIO_WeiXinPage prinoVio_WeiXinPage)
        {
            StringBuilder strSql = new StringBuilder();
            // WeiXinPage_Id is assigned to itself and used in WHERE, so the key stays fixed. The
            // other nine columns, including the creation date, the creator fields and DeleteMark,
            // take the entity's current values.
            strSql.Append("UPDATE PRINOVIO_WeiXinPage SET WeiXinPage_Id=@WeiXinPage_Id,WeiXinPage_Title=@WeiXinPage_Title,WeiXinPage_StaticUrl=@WeiXinPage_StaticUrl,WeiXinPage_Url=@WeiXinPage_Url,WeiXinPage_CreateDate=@WeiXinPage_CreateDate,WeiXinPage_Context=@WeiXinPage_Context,WeiXinPage_FileName=@WeiXinPage_FileName,WeiXinPage_CreateUserId=@WeiXinPage_CreateUserId,WeiXinPage_CreateUserName=@WeiXinPage_CreateUserName,DeleteMark=@DeleteMark WHERE 1=1 "
                        + "  AND WeiXinPage_Id=@WeiXinPage_Id ");

            SqlParam[] parameters = {
					new SqlParam("@WeiXinPage_Id", prinoVio_WeiXinPage.WeiXinPage_Id),
					new SqlParam("@WeiXinPage_Title", prinoVio_WeiXinPage.WeiXinPage_Title),
					new SqlParam("@WeiXinPage_StaticUrl", prinoVio_WeiXinPage.WeiXinPage_StaticUrl),
					new SqlParam("@WeiXinPage_Url", prinoVio_WeiXinPage.WeiXinPage_Url),
					new SqlParam("@WeiXinPage_CreateDate", prinoVio_WeiXinPage.WeiXinPage_CreateDate),
					new SqlParam("@WeiXinPage_Context", prinoVio_WeiXinPage.WeiXinPage_Context),
					new SqlParam("@WeiXinPage_FileName", prinoVio_WeiXinPage.WeiXinPage_FileName),
					new SqlParam("@WeiXinPage_CreateUserId", prinoVio_WeiXinPage.WeiXinPage_CreateUserId),
					new SqlParam("@WeiXinPage_CreateUserName", prinoVio_WeiXinPage.WeiXinPage_CreateUserName),
					new SqlParam("@DeleteMark", prinoVio_WeiXinPage.DeleteMark)
				};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 删除TKS_WeiXinPage
        /// </summary>
        /// <param name="weiXinPage_Id">
        /// </param>
        /// <returns>删除的结果(int类型)：删除成功返回 1 否则返回 0</returns>
        public static int Delete(string weiXinPage_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright rather than changing DeleteMark, so it also removes rows
            // that GetByKey and GetAll no longer return.
            strSql.Append("DELETE PRINOVIO_WeiXinPage WHERE 1=1 "
                        + "  AND WeiXinPage_Id=@WeiXinPage_Id ");

            SqlParam[] parameters = {
					new SqlParam("@WeiXinPage_Id", weiXinPage_Id)			};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 按照主键查询TKS_WeiXinPage
        /// </summary>
        /// <param name="weiXinPage_Id">
        /// </param>
        /// <returns>PRINOVIO_WeiXinPage实体类信息</returns>
        public static PRINOVIO_WeiXinPage GetByKey(string weiXinPage_Id)
        {
            StringBuilder strSql = new StringBuilder();
            // Only rows with DeleteMark=1 are found, so a page with any other DeleteMark gives
            // null, the same as no row at all.
            strSql.Append("SELECT "
                        + " WeiXinPage_Id,WeiXinPage_Title,WeiXinPage_StaticUrl,WeiXinPage_Url,WeiXinPage_CreateDate,WeiXinPage_Context,WeiXinPage_FileName,WeiXinPage_CreateUserId,WeiXinPage_CreateUserName,DeleteMark FROM PRINOVIO_WeiXinPage WHERE DeleteMark=1 "
                        + "  AND WeiXinPage_Id=@WeiXinPage_Id ");

            SqlParam[] parameters = {
					new SqlParam("@WeiXinPage_Id", weiXinPage_Id)			};

            // Only the first mapped row is used if several share the id.
            IList list = idb.GetDataListBySQL<PRINOVIO_WeiXinPage>(strSql, parameters, "", "", 300);
            if (list.Count > 0)
            {
                return (PRINOVIO_WeiXinPage)list[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 查询TKS_WeiXinPage所有数据
        /// </summary>
        /// <returns>PRINOVIO_WeiXinPage实体类信息</returns>
        public static IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Newest pages come first because of ORDER BY WeiXinPage_CreateDate DESC, and rows
            // whose DeleteMark is not 1 are left out.
            strSql.Append("SELECT "
                        + " WeiXinPage_Id,WeiXinPage_Title,WeiXinPage_StaticUrl,WeiXinPage_Url,WeiXinPage_CreateDate,WeiXinPage_Context,WeiXinPage_FileName,WeiXinPage_CreateUserId,WeiXinPage_CreateUserName,DeleteMark FROM PRINOVIO_WeiXinPage WHERE DeleteMark=1 ORDER BY WeiXinPage_CreateDate DESC");

            return idb.GetDataListBySQL<PRINOVIO_WeiXinPage>(strSql, "", "", 300);
        }

        /// <summary>
        /// 修改TKS_WeiXinPage的静态地址和文件名
        /// </summary>
        /// <param name="prinoVio_WeiXinPage">PRINOVIO_WeiXinPage实体类</param>
        /// <returns>修改的结果(int类型)：修改成功返回 1 否则返回 0</returns>
        public static int UpdateStaticUrl(PRINOVIO_WeiXinPage prinoVio_WeiXinPage)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the static address and file name change. The WHERE matches on WeiXinPage_Id
            // alone with no DeleteMark filter, so a row hidden from GetByKey can still be updated.
            // Other entity fields are ignored, so the entity only needs these three values set.
            strSql.Append("UPDATE PRINOVIO_WeiXinPage SET WeiXinPage_StaticUrl=@WeiXinPage_StaticUrl,WeiXinPage_FileName=@WeiXinPage_FileName WHERE WeiXinPage_Id=@WeiXinPage_Id ");

            SqlParam[] parameters = {
					new SqlParam("@WeiXinPage_Id", prinoVio_WeiXinPage.WeiXinPage_Id),
					new SqlParam("@WeiXinPage_StaticUrl", prinoVio_WeiXinPage.WeiXinPage_StaticUrl),
					new SqlParam("@WeiXinPage_FileName", prinoVio_WeiXinPage.WeiXinPage_FileName)
				};
            return idb.ExecuteBySql(strSql, parameters);
        }
    }
}
