/*
 * Reads and writes rows of the Base_AppendProductDetail table, each method building a SQL text,
 * binding values as SqlParam entries and handing both to the one IDbHelper field. Writes return
 * the int from ExecuteBySql; reads return typed lists, one entity or a DataTable. Every read
 * filters on DeleteMark=1, while Delete and DeleteAppendProduct_ID remove rows outright whatever
 * their mark, so a row hidden by setting Deletemark through Update stays in the table until
 * deleted. The methods share no state besides the helper, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using RM.DataBase;
using System.Collections;
using RM.DataBase.DataBase.SqlServer;
using RM.Common.DotNetCode;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// 操作表Base_AppendProductDetail
    /// </summary>
    public class ADOBase_AppendProductDetail
    {
        //在实际项目中可使用MYSQL、Oracle等等，通过实现IDBHelper接口实现
        private IDbHelper idb = new SqlServerHelper("");

        /// <summary>
        /// 添加
        /// </summary>
        public int Add(Base_AppendProductDetail base_AppendProductDetail)
        {
            StringBuilder strSql = new StringBuilder();
            // The caller supplies AppendProductDetail_ID; nothing here generates it. Deletemark is
            // stored as given, so a row added with any value other than 1 is invisible to every
            // read in this class.
            strSql.Append("INSERT INTO Base_AppendProductDetail (AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark) VALUES (@AppendProductDetail_ID,@AppendProduct_ID,@AppendProductDetail_OtherID,@AppendProductDetail_OtherName,@AppendProductDetail_Type,@Deletemark)");
            SqlParam[] parameters = {
					new SqlParam("@AppendProductDetail_ID", base_AppendProductDetail.AppendProductDetail_ID),
					new SqlParam("@AppendProduct_ID", base_AppendProductDetail.AppendProduct_ID),
					new SqlParam("@AppendProductDetail_OtherID", base_AppendProductDetail.AppendProductDetail_OtherID),
					new SqlParam("@AppendProductDetail_OtherName", base_AppendProductDetail.AppendProductDetail_OtherName),
					new SqlParam("@AppendProductDetail_Type", base_AppendProductDetail.AppendProductDetail_Type),
					new SqlParam("@Deletemark", base_AppendProductDetail.Deletemark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public int Update(Base_AppendProductDetail base_AppendProductDetail)
        {
            StringBuilder strSql = new StringBuilder();
            // The key column is set to its own value and also matched in WHERE, so Update can't
            // change a row's key. Every other column, Deletemark included, is overwritten from the
            // entity, so setting Deletemark to anything but 1 hides the row from the reads below.
            strSql.Append("UPDATE Base_AppendProductDetail SET AppendProductDetail_ID=@AppendProductDetail_ID,AppendProduct_ID=@AppendProduct_ID,AppendProductDetail_OtherID=@AppendProductDetail_OtherID,AppendProductDetail_OtherName=@AppendProductDetail_OtherName,AppendProductDetail_Type=@AppendProductDetail_Type,Deletemark=@Deletemark WHERE 1=1  AND AppendProductDetail_ID=@AppendProductDetail_ID ");
            SqlParam[] parameters = {
					new SqlParam("@AppendProductDetail_ID", base_AppendProductDetail.AppendProductDetail_ID),
					new SqlParam("@AppendProduct_ID", base_AppendProductDetail.AppendProduct_ID),
					new SqlParam("@AppendProductDetail_OtherID", base_AppendProductDetail.AppendProductDetail_OtherID),
					new SqlParam("@AppendProductDetail_OtherName", base_AppendProductDetail.AppendProductDetail_OtherName),
					new SqlParam("@AppendProductDetail_Type", base_AppendProductDetail.AppendProductDetail_Type),
					new SqlParam("@Deletemark", base_AppendProductDetail.Deletemark)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string appendProductDetail_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Physical delete by key with no DeleteMark check, so it also removes rows the reads
            // no longer show.
            strSql.Append("DELETE Base_AppendProductDetail WHERE 1=1  AND AppendProductDetail_ID=@AppendProductDetail_ID ");
            SqlParam[] parameters = {
					new SqlParam("@AppendProductDetail_ID", appendProductDetail_ID)			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteAppendProduct_ID(string AppendProduct_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every detail row of one AppendProduct_ID, hidden or not; an ID with no rows
            // simply matches nothing.
            strSql.Append("DELETE Base_AppendProductDetail WHERE  AppendProduct_ID=@AppendProduct_ID ");
            SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID", AppendProduct_ID)			};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 获取实体
        /// </summary>
        public Base_AppendProductDetail GetByKey(string appendProductDetail_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Only a row with DeleteMark=1 is returned, so a missing key and a hidden row both
            // give null and callers can't tell them apart.
            strSql.Append("SELECT  AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark FROM Base_AppendProductDetail WHERE DeleteMark=1  AND AppendProductDetail_ID=@AppendProductDetail_ID ");
            SqlParam[] parameters = {
					new SqlParam("@AppendProductDetail_ID", appendProductDetail_ID)			};
            IList list = idb.GetDataListBySQL<Base_AppendProductDetail>(strSql, parameters);
            // If several rows match, the first one the database returns wins; there is no ORDER BY
            // to fix which.
            if (list.Count > 0)
            {
                return (Base_AppendProductDetail)list[0];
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
            strSql.Append("SELECT  AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark FROM Base_AppendProductDetail WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Base_AppendProductDetail>(strSql);
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public List<Base_AppendProductDetail> GetAllByAppendProduct_ID(string AppendProduct_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark FROM Base_AppendProductDetail WHERE DeleteMark=1 and AppendProduct_ID=@AppendProduct_ID ");
            SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID", AppendProduct_ID)			};
            return idb.GetDataListBySQL<Base_AppendProductDetail>(strSql, parameters);
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserAllByKey(string key)
        {
            StringBuilder strSql = new StringBuilder();

            // Chains three lookups: orders of user @key with Order_Complete=3, then their
            // Finance_OrderInfo rows with deletemark=1, then those rows' Append_ProductID values.
            // Details of those products with DeleteMark=1 come back as a DataTable, and a user
            // with no such orders gives an empty table.
            strSql.Append("SELECT  AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark FROM Base_AppendProductDetail WHERE  AppendProduct_ID in (select Append_ProductID from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete=3 and Order_UserID=@key) and deletemark=1) and DeleteMark=1");
            SqlParam[] parameters = {
					new SqlParam("@key", key)			};

            return idb.GetDataTableBySQL(strSql, parameters);
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllByKey(string key)
        {
            StringBuilder strSql = new StringBuilder();
            List<string> names = new List<string>();
            List<SqlParam> paramList = new List<SqlParam>();
            // Splits the comma list into one parameter per item. Trimming runs space, quote,
            // space, so " ' b ' " ends as b, and "'a', 'b'" binds @key0=a and @key1=b to give IN
            // (@key0,@key1). An empty key still yields one item, matched as an empty string; a
            // null key throws on Split.
            string[] keys = key.Split(',');
            for (int i = 0; i < keys.Length; i++)
            {
                names.Add("@key" + i);
                paramList.Add(new SqlParam("@key" + i, keys[i].Trim().Trim('\'').Trim()));
            }
            strSql.Append("SELECT  AppendProductDetail_ID,AppendProduct_ID,AppendProductDetail_OtherID,AppendProductDetail_OtherName,AppendProductDetail_Type,Deletemark FROM Base_AppendProductDetail WHERE  AppendProduct_ID in  (" + string.Join(",", names.ToArray()) + ") and DeleteMark=1");
            return idb.GetDataTableBySQL(strSql, paramList.ToArray());
        }

        /// <summary>
        /// 获取列表所有DAL
        /// </summary>
        /// <returns></returns>
        public IList GetAll(int size, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // size goes into TOP as text, so 0 returns an empty list. sqlwhere is appended as-is
            // after "deletemark=1 ", so it must begin with a connector such as AND, or be an ORDER
            // BY, to form valid SQL.
            strSql.Append("select top " + size + " * from Base_AppendProductDetail where deletemark=1 " + sqlwhere);
            return idb.GetDataListBySQL<Base_AppendProductDetail>(strSql);
        }
    }
}
