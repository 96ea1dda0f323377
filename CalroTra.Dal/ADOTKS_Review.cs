/*
 * Reads and writes rows of the PRINOVIO_Review table through one IDbHelper field, binding values
 * as SqlParam entries. Add, Update and Delete pass back the int from ExecuteBySql, and every read
 * filters on DeleteMark=1. Beside GetByKey and the plain GetAll, one GetAll returns the reviews a
 * user can reach through their groups, organizations, roles or an extra class ID, and another
 * hands a where clause and paging arguments to GetPageList.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using RM.DataBase;
using System.Collections;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 操作表TKS_Review
    /// </summary>
    public class ADOTKS_Review
    {
        //在实际项目中可使用MYSQL、Oracle等等，通过实现IDBHelper接口实现
        private IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加
        /// </summary>
        public int Add(PRINOVIO_Review prinoVio_Review)
        {
            StringBuilder strSql = new StringBuilder();
            // The caller supplies PRINOVIO_Review_ID as well as both User_ID and User_Name; the
            // name is stored as given, not looked up from the ID.
            strSql.Append("INSERT INTO PRINOVIO_Review (PRINOVIO_Review_ID,PRINOVIO_Review_Name,PRINOVIO_Review_date,PRINOVIO_Review_sudate,PRINOVIO_Review_eudate,RWorksAttribute_id,PRINOVIO_Review_rdate,PRINOVIO_Review_Description,User_ID,User_Name,DeleteMark) VALUES (@PRINOVIO_Review_ID,@PRINOVIO_Review_Name,@PRINOVIO_Review_date,@PRINOVIO_Review_sudate,@PRINOVIO_Review_eudate,@RWorksAttribute_id,@PRINOVIO_Review_rdate,@PRINOVIO_Review_Description,@User_ID,@User_Name,@DeleteMark)");
            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review.PRINOVIO_Review_ID),
					new SqlParam("@PRINOVIO_Review_Name", prinoVio_Review.PRINOVIO_Review_Name),
					new SqlParam("@PRINOVIO_Review_date", prinoVio_Review.PRINOVIO_Review_date),
					new SqlParam("@PRINOVIO_Review_sudate", prinoVio_Review.PRINOVIO_Review_sudate),
					new SqlParam("@PRINOVIO_Review_eudate", prinoVio_Review.PRINOVIO_Review_eudate),
					new SqlParam("@RWorksAttribute_id", prinoVio_Review.RWorksAttribute_id),
					new SqlParam("@PRINOVIO_Review_rdate", prinoVio_Review.PRINOVIO_Review_rdate),
					new SqlParam("@PRINOVIO_Review_Description", prinoVio_Review.PRINOVIO_Review_Description),
					new SqlParam("@User_ID", prinoVio_Review.User_ID),
					new SqlParam("@User_Name", prinoVio_Review.User_Name),
					new SqlParam("@DeleteMark", prinoVio_Review.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public int Update(PRINOVIO_Review prinoVio_Review)
        {
            StringBuilder strSql = new StringBuilder();
            // The key is set to itself and matched in WHERE, so Update can't change a review's ID;
            // the other ten columns, DeleteMark included, are overwritten from the entity.
            strSql.Append("UPDATE PRINOVIO_Review SET PRINOVIO_Review_ID=@PRINOVIO_Review_ID,PRINOVIO_Review_Name=@PRINOVIO_Review_Name,PRINOVIO_Review_date=@PRINOVIO_Review_date,PRINOVIO_Review_sudate=@PRINOVIO_Review_sudate,PRINOVIO_Review_eudate=@PRINOVIO_Review_eudate,RWorksAttribute_id=@RWorksAttribute_id,PRINOVIO_Review_rdate=@PRINOVIO_Review_rdate,PRINOVIO_Review_Description=@PRINOVIO_Review_Description,User_ID=@User_ID,User_Name=@User_Name,DeleteMark=@DeleteMark WHERE 1=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID ");
            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review.PRINOVIO_Review_ID),
					new SqlParam("@PRINOVIO_Review_Name", prinoVio_Review.PRINOVIO_Review_Name),
					new SqlParam("@PRINOVIO_Review_date", prinoVio_Review.PRINOVIO_Review_date),
					new SqlParam("@PRINOVIO_Review_sudate", prinoVio_Review.PRINOVIO_Review_sudate),
					new SqlParam("@PRINOVIO_Review_eudate", prinoVio_Review.PRINOVIO_Review_eudate),
					new SqlParam("@RWorksAttribute_id", prinoVio_Review.RWorksAttribute_id),
					new SqlParam("@PRINOVIO_Review_rdate", prinoVio_Review.PRINOVIO_Review_rdate),
					new SqlParam("@PRINOVIO_Review_Description", prinoVio_Review.PRINOVIO_Review_Description),
					new SqlParam("@User_ID", prinoVio_Review.User_ID),
					new SqlParam("@User_Name", prinoVio_Review.User_Name),
					new SqlParam("@DeleteMark", prinoVio_Review.DeleteMark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string prinoVio_Review_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes the row outright, whatever its DeleteMark.
            strSql.Append("DELETE PRINOVIO_Review WHERE 1=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID ");
            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review_ID)			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        public PRINOVIO_Review GetByKey(string prinoVio_Review_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // A missing key and a DeleteMark other than 1 both give null.
            strSql.Append("SELECT  PRINOVIO_Review_ID,PRINOVIO_Review_Name,PRINOVIO_Review_date,PRINOVIO_Review_sudate,PRINOVIO_Review_eudate,RWorksAttribute_id,PRINOVIO_Review_rdate,PRINOVIO_Review_Description,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review WHERE DeleteMark=1  AND PRINOVIO_Review_ID=@PRINOVIO_Review_ID ");
            SqlParam[] parameters = {
					new SqlParam("@PRINOVIO_Review_ID", prinoVio_Review_ID)			};
            IList list = idb.GetDataListBySQL<PRINOVIO_Review>(strSql, parameters);
            if (list.Count > 0)
            {
                return (PRINOVIO_Review)list[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  PRINOVIO_Review_ID,PRINOVIO_Review_Name,PRINOVIO_Review_date,PRINOVIO_Review_sudate,PRINOVIO_Review_eudate,RWorksAttribute_id,PRINOVIO_Review_rdate,PRINOVIO_Review_Description,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<PRINOVIO_Review>(strSql);
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public IList GetAll(string userid, string openzu)
        {
            StringBuilder strSql = new StringBuilder();
            // Builds the set of class IDs for @userid: user-group, organization and role IDs, plus
            // the single value @openzu, merged by UNION. A review qualifies if PRINOVIO_ReviewUser
            // links it to any ID in that set; e.g. a user in group G1 and role R1 with openzu X
            // sees reviews linked to G1, R1 or X. Because the match is an IN on review IDs, a
            // review linked through several classes appears once. Each -- note ends at its line
            // break, so joining these lines would comment out the rest.
            strSql.Append(@"SELECT  PRINOVIO_Review_ID,PRINOVIO_Review_Name,PRINOVIO_Review_date,PRINOVIO_Review_sudate,PRINOVIO_Review_eudate,RWorksAttribute_id,PRINOVIO_Review_rdate,PRINOVIO_Review_Description,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review WHERE DeleteMark=1 and PRINOVIO_Review_ID IN (SELECT PRINOVIO_Review_ID FROM PRINOVIO_ReviewUser Where UserClassID 
 IN (SELECT USERGROUP_ID AS ID FROM Base_UserInfoUserGroup where User_ID =@userid --查询用户组ID
			    UNION
		        SELECT Organization_ID AS ID FROM dbo.Base_StaffOrganize where User_ID =@userid --查询组织架构ID
		        UNION
		        SELECT Roles_ID as ID FROM dbo.Base_UserRole where User_ID =@userid --查询用户角色ID
	            UNION
	            SELECT @openzu AS ID)
)");
            SqlParam[] parameters = {
					new SqlParam("@userid", userid),
					new SqlParam("@openzu", openzu)

                                    };
            return idb.GetDataListBySQL<PRINOVIO_Review>(strSql, parameters);
        }
        /// <summary>
        /// 获取分页列表
        /// </summary>
        public IList GetAll(string whereStr, int pageIndex, int pageSize, string orderkey, string Sort, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // whereStr follows "DeleteMark=1 " verbatim, so a non-empty value needs a leading AND.
            // No parameters are passed, so any values must already be inside whereStr.
            strSql.Append("SELECT  PRINOVIO_Review_ID,PRINOVIO_Review_Name,PRINOVIO_Review_date,PRINOVIO_Review_sudate,PRINOVIO_Review_eudate,RWorksAttribute_id,PRINOVIO_Review_rdate,PRINOVIO_Review_Description,User_ID,User_Name,DeleteMark FROM PRINOVIO_Review WHERE DeleteMark=1 ");
            strSql.Append(whereStr);
            // Sorting by orderkey and Sort and cutting the page by pageIndex and pageSize happen
            // in GetPageList; count is passed by reference so that call can write back into it.
            return idb.GetPageList<PRINOVIO_Review>(strSql.ToString(), null, orderkey, Sort, pageIndex, pageSize, ref count);
        }
    }
}
