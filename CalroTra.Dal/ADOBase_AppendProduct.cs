/*
 * Data access for the Base_AppendProduct table: each method builds an SQL string, binds values as
 * SqlParam objects where it uses parameters, and hands both to the shared idb helper. The helper
 * either runs the statement or maps result rows onto Base_AppendProduct models. Writes return the
 * int that ExecuteBySql gives back, while reads return lists, a single model or a DataTable. Most
 * reads filter on DeleteMark=1, so rows with any other mark stay hidden from them, whereas Delete
 * removes rows outright. The only state the methods share is idb, so they can be called in any
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using RM.DataBase;
using RM.Common.DotNetCode;
using CalroTra.Models;
using RM.DataBase.DataBase.SqlServer;

/// <summary>
/// base_appendproduct:相关产品
/// </summary>
namespace CalroTra.Dal
{
    public class ADOBase_AppendProduct
    {

        /// <summary>
        /// Shared by every method in the class; each call passes its SQL text and parameter array
        /// to this one helper instance.
        /// </summary>
        IDbHelper idb = new SqlServerHelper("");
        #region    ==================================================  方法 public int Add(base_appendproduct base_appendproduct) // 添加一条记录
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public int Add(Base_AppendProduct base_appendproduct)
        {
            StringBuilder strSql = new StringBuilder();
            // Placeholders are named, so the parameter array below can list Dispatching fourth
            // while the column list has it near the end; each column and its @name must still pair
            // up here. The caller supplies AppendProduct_ID, because the statement generates no
            // key.
            strSql.Append("INSERT INTO Base_AppendProduct (AppendProduct_ID,AppendProduct_Name,AppendProduct_Specialty,AppendProduct_Type,AppendProduct_ClassCount,AppendProduct_Photo,AppendProduct_TeacherName,AppendProduct_TeacherID,AppendProduct_Discription,AppendProduct_EndTime,AppendProduct_Price,AppendProduct_Recommended,AppendProduct_Unit,AppendProduct_GlanceCount,AppendProduct_GoodCount,AppendProduct_BuyCount,AppendProduct_CreateDate,AppendProduct_City,AppendProduct_Dispatching,Deletemark) VALUES (@AppendProduct_ID,@AppendProduct_Name,@AppendProduct_Specialty,@AppendProduct_Type,@AppendProduct_ClassCount,@AppendProduct_Photo,@AppendProduct_TeacherName,@AppendProduct_TeacherID,@AppendProduct_Discription,@AppendProduct_EndTime,@AppendProduct_Price,@AppendProduct_Recommended,@AppendProduct_Unit,@AppendProduct_GlanceCount,@AppendProduct_GoodCount,@AppendProduct_BuyCount,@AppendProduct_CreateDate,@AppendProduct_City,@AppendProduct_Dispatching,@Deletemark)");
            SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID", base_appendproduct.AppendProduct_ID) , 
					new SqlParam("@AppendProduct_Name", base_appendproduct.AppendProduct_Name) , 
                    new SqlParam("@AppendProduct_Specialty", base_appendproduct.AppendProduct_Specialty) , 
                    new SqlParam("@AppendProduct_Dispatching", base_appendproduct.AppendProduct_Dispatching) ,
					new SqlParam("@AppendProduct_Type", base_appendproduct.AppendProduct_Type) , 
					new SqlParam("@AppendProduct_ClassCount", base_appendproduct.AppendProduct_ClassCount) , 
					new SqlParam("@AppendProduct_Photo", base_appendproduct.AppendProduct_Photo) , 
					new SqlParam("@AppendProduct_TeacherName", base_appendproduct.AppendProduct_TeacherName) , 
					new SqlParam("@AppendProduct_TeacherID", base_appendproduct.AppendProduct_TeacherID) , 
					new SqlParam("@AppendProduct_Discription", base_appendproduct.AppendProduct_Discription) , 
					new SqlParam("@AppendProduct_EndTime", base_appendproduct.AppendProduct_EndTime) , 
					new SqlParam("@AppendProduct_Price", base_appendproduct.AppendProduct_Price) , 
					new SqlParam("@AppendProduct_Recommended", base_appendproduct.AppendProduct_Recommended) , 
					new SqlParam("@AppendProduct_Unit", base_appendproduct.AppendProduct_Unit) , 
					new SqlParam("@AppendProduct_GlanceCount", base_appendproduct.AppendProduct_GlanceCount) , 
					new SqlParam("@AppendProduct_GoodCount", base_appendproduct.AppendProduct_GoodCount) , 
					new SqlParam("@AppendProduct_BuyCount", base_appendproduct.AppendProduct_BuyCount) , 
					new SqlParam("@AppendProduct_CreateDate", base_appendproduct.AppendProduct_CreateDate) , 
					new SqlParam("@AppendProduct_City", base_appendproduct.AppendProduct_City) , 
					new SqlParam("@Deletemark", base_appendproduct.Deletemark)
};

			return idb.ExecuteBySql(strSql, parameters);
        }
        #endregion
        #region    ==================================================  方法 public int Update(base_appendproduct base_appendproduct) // 更新一条记录
        /// <summary>
		/// 更新一条记录
		/// </summary>
       public int Update(Base_AppendProduct base_appendproduct)
		{
            StringBuilder strSql = new StringBuilder();
            // Matches on AppendProduct_ID and writes that same value back. AppendProduct_Name and
            // AppendProduct_Specialty are not in the SET list, so an update leaves those two
            // columns as they were. The 1=1 lets further AND conditions be appended uniformly.
            strSql.Append("UPDATE Base_AppendProduct SET AppendProduct_ID=@AppendProduct_ID,AppendProduct_Type=@AppendProduct_Type,AppendProduct_ClassCount=@AppendProduct_ClassCount,AppendProduct_Photo=@AppendProduct_Photo,AppendProduct_TeacherName=@AppendProduct_TeacherName,AppendProduct_TeacherID=@AppendProduct_TeacherID,AppendProduct_Discription=@AppendProduct_Discription,AppendProduct_EndTime=@AppendProduct_EndTime,AppendProduct_Price=@AppendProduct_Price,AppendProduct_Recommended=@AppendProduct_Recommended,AppendProduct_Unit=@AppendProduct_Unit,AppendProduct_GlanceCount=@AppendProduct_GlanceCount,AppendProduct_GoodCount=@AppendProduct_GoodCount,AppendProduct_BuyCount=@AppendProduct_BuyCount,AppendProduct_CreateDate=@AppendProduct_CreateDate,AppendProduct_City=@AppendProduct_City,AppendProduct_Dispatching=@AppendProduct_Dispatching,Deletemark=@Deletemark WHERE 1=1 AND AppendProduct_ID=@AppendProduct_ID ");
			SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID", base_appendproduct.AppendProduct_ID) , 
					new SqlParam("@AppendProduct_Type", base_appendproduct.AppendProduct_Type) , 
					new SqlParam("@AppendProduct_ClassCount", base_appendproduct.AppendProduct_ClassCount) , 
					new SqlParam("@AppendProduct_Photo", base_appendproduct.AppendProduct_Photo) , 
					new SqlParam("@AppendProduct_TeacherName", base_appendproduct.AppendProduct_TeacherName) , 
					new SqlParam("@AppendProduct_TeacherID", base_appendproduct.AppendProduct_TeacherID) , 
					new SqlParam("@AppendProduct_Discription", base_appendproduct.AppendProduct_Discription) , 
					new SqlParam("@AppendProduct_EndTime", base_appendproduct.AppendProduct_EndTime) , 
					new SqlParam("@AppendProduct_Price", base_appendproduct.AppendProduct_Price) , 
					new SqlParam("@AppendProduct_Recommended", base_appendproduct.AppendProduct_Recommended) , 
					new SqlParam("@AppendProduct_Unit", base_appendproduct.AppendProduct_Unit) , 
					new SqlParam("@AppendProduct_GlanceCount", base_appendproduct.AppendProduct_GlanceCount) , 
					new SqlParam("@AppendProduct_GoodCount", base_appendproduct.AppendProduct_GoodCount) , 
					new SqlParam("@AppendProduct_BuyCount", base_appendproduct.AppendProduct_BuyCount) , 
					new SqlParam("@AppendProduct_CreateDate", base_appendproduct.AppendProduct_CreateDate) , 
					new SqlParam("@AppendProduct_City", base_appendproduct.AppendProduct_City) , 
					new SqlParam("@Deletemark", base_appendproduct.Deletemark)
};

			return idb.ExecuteBySql(strSql, parameters);
         }
        #endregion
        #region    ==================================================  方法 public int Delete(string appendProduct_ID) // 删除一条记录
        /// <summary>
		//// 删除一条记录
		//// </summary>
        public int Delete(string appendProduct_ID)
		{
			StringBuilder strSql=new StringBuilder();
            // Physical delete: the row is removed whatever its DeleteMark, unlike the reads, which
            // only skip rows whose mark isn't 1.
            strSql.Append("DELETE Base_AppendProduct WHERE 1=1 ");
            strSql.Append(" AND AppendProduct_ID=@AppendProduct_ID ");		
			SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID",appendProduct_ID)			};

			return idb.ExecuteBySql(strSql,parameters );
		}
        #endregion
        #region    ==================================================  方法 public base_appendproduct GetByKey(string base_appendproductID) // 通过条件查询获取一个Model
        /// <summary>
		/// 通过条件查询获取一个Model
		/// </summary>
        public Base_AppendProduct GetByKey(string appendProduct_ID)
		{
			StringBuilder strSql=new StringBuilder();
            // Only a row with DeleteMark=1 can match, so asking for a soft-hidden ID gives the
            // same null as an unknown ID.
            strSql.Append("SELECT  AppendProduct_ID,AppendProduct_Name,AppendProduct_Specialty,AppendProduct_Dispatching,AppendProduct_Type,MoiveUrl,AppendProduct_ClassCount,AppendProduct_Photo,AppendProduct_TeacherName,AppendProduct_TeacherID,AppendProduct_Discription,AppendProduct_EndTime,AppendProduct_Price,AppendProduct_Recommended,AppendProduct_Unit,AppendProduct_GlanceCount,AppendProduct_GoodCount,AppendProduct_BuyCount,AppendProduct_CreateDate,AppendProduct_City,AppendProduct_Dispatching,TypeName,Deletemark,mate FROM Base_AppendProduct WHERE DeleteMark=1 ");
			strSql.Append(" AND AppendProduct_ID=@AppendProduct_ID ");
			SqlParam[] parameters = {
					new SqlParam("@AppendProduct_ID",appendProduct_ID)			};
            System.Collections.IList models = idb.GetDataListBySQL<Base_AppendProduct>(strSql, parameters);
			// If several rows share the ID, the first row the helper returns is used; an empty
			// list yields null.
			if (models.Count>0)
			{
                 return (Base_AppendProduct)models[0];
			}
			else
			{
				return null;
			}
		}
        #endregion
        #region    ==================================================  方法 public IList GetAll() // 获取所有记录
        /// <summary>
		/// 获取所有记录
		/// </summary>
		public System.Collections.IList GetAll()
		{
			StringBuilder strSql=new StringBuilder();
            // There is no ORDER BY, so the row order is whatever the database returns.
            strSql.Append("SELECT  AppendProduct_ID,AppendProduct_Name,AppendProduct_Specialty,AppendProduct_Dispatching,AppendProduct_Type,AppendProduct_ClassCount,AppendProduct_Photo,AppendProduct_TeacherName,AppendProduct_TeacherID,AppendProduct_Discription,AppendProduct_EndTime,AppendProduct_Price,AppendProduct_Recommended,AppendProduct_Unit,AppendProduct_GlanceCount,AppendProduct_GoodCount,AppendProduct_BuyCount,AppendProduct_CreateDate,AppendProduct_City,AppendProduct_Dispatching,Deletemark FROM Base_AppendProduct WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Base_AppendProduct>(strSql);
        }
        #endregion
            

        /// <summary>
        /// 获取所有产品
        /// </summary>
        /// <returns></returns>
        public System.Collections.IList GetAppendList(int pageindex,int pagesize,string sqlwhere, ref int count, string order, string desc)
        {
            // sqlwhere is appended as raw SQL right after the DeleteMark filter, so it has to
            // start with AND, e.g. " AND AppendProduct_City='x'". GetPageList does the paging and
            // the counting and fills count through the ref parameter.
            string strSql = "SELECT * FROM [Base_AppendProduct] WHERE  DeleteMark=1 " + sqlwhere;
            return idb.GetPageList<Base_AppendProduct>(strSql, null, order, desc, pageindex, pagesize, ref count);              
        }


        public List<Base_AppendProduct> GetAppendPageList(int Pageindex, int pagesize, string sqlwhere,ref int count,string order,string desc)
        {
                StringBuilder str = new StringBuilder();
                // Default sort column when the caller gives none. desc is inserted as-is after the
                // column, so it is expected to be "desc", "asc" or empty.
                if (string.IsNullOrEmpty(order))
                {
                    order = "AppendProduct_CreateDate";                 
                }
                // Paging by exclusion: the inner query takes the first (Pageindex-1)*pagesize IDs
                // in the same order, and the outer query takes the next pagesize rows that are not
                // among them. For example, Pageindex 3 with pagesize 10 skips the top 20 IDs and
                // returns rows 21 to 30, while Pageindex 1 gives TOP 0, so nothing is skipped.
                // sqlwhere is applied to both queries so that the skipped set and the page are
                // filtered alike.
                str.Append("select top " + pagesize + " * from Base_AppendProduct where deletemark=1 and AppendProduct_ID not in(select top " + (Pageindex - 1) * pagesize + "  AppendProduct_ID from Base_AppendProduct where deletemark=1 " + sqlwhere + " order by " + order + " " + desc + " )" + sqlwhere + " order by " + order + " " + desc);
                StringBuilder strcount = new StringBuilder();
                // Counts all matching rows without paging, so the caller can work out the page
                // count from the ref count.
                strcount.Append("select count(*) from Base_AppendProduct where deletemark=1 "+sqlwhere);
                List<Base_AppendProduct> List = idb.GetDataListBySQL<Base_AppendProduct>(str);
                count = Convert.ToInt32(idb.GetObjectValue(strcount));
                return List;                   
        }

        public System.Collections.IList GetAll(int size,string sqlwhere)
        {
            // TOP size caps the number of rows returned. With no ORDER BY, which rows come back is
            // up to the database. sqlwhere follows DeleteMark=1 and needs a leading AND.
            StringBuilder str = new StringBuilder("SELECT top "+size+" * FROM [Base_AppendProduct] WHERE  DeleteMark=1 "+sqlwhere);
            return idb.GetDataListBySQL<Base_AppendProduct>(str);
        }

        public List<Base_AppendProduct> GetUserAppendByKey(string key)
        {
            // Walks from Finance_Order rows for this user with Order_Complete=3, to their
            // Finance_OrderInfo lines (the middle subquery also requires deletemark=1), to those
            // lines' product IDs. It then keeps only products with deletemark=1. Because IN
            // ignores repeats, a product that appears on several order lines is returned once.
            StringBuilder str = new StringBuilder(@"select * from Base_AppendProduct where AppendProduct_ID in(select Append_ProductID from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete=3 and Order_UserID=@key) and deletemark=1) and deletemark=1");
            SqlParam[] paras = { new SqlParam("@key", key) };
            return idb.GetDataListBySQL<Base_AppendProduct>(str, paras);
        }

        public List<Base_AppendProduct> GetAppendByKey(string key)
        {
            //主键串 ('产品1','产品2','') 逐个作参数
            SqlParam[] paras;
            // InList returns the placeholder text for the IN clause and fills paras through the
            // out parameter; that same paras array has to go with the SQL to the query.
            StringBuilder str = new StringBuilder(@"select * from Base_AppendProduct where AppendProduct_ID in(" + SqlParam.InList(key, "@key", out paras) + ")  and deletemark=1");
            return idb.GetDataListBySQL<Base_AppendProduct>(str, paras);
        }

        public IList GetAppendExam(string size)
        {
            // Round-tripping through Convert.ToInt32 means only a number reaches the TOP clauses.
            // A non-numeric size throws FormatException here, and a null size becomes 0.
            size = Convert.ToInt32(size).ToString();
            // Three blocks, one per fixed AppendProduct_Type value, each take the newest size rows
            // by create date, and UNION ALL concatenates them. Up to 3*size rows come back, so
            // size 4 gives at most 12. Unlike most reads here, no DeleteMark filter is applied.
            StringBuilder str = new StringBuilder("select * from (select top "+size+" * from Base_AppendProduct where  AppendProduct_Type='0f3c4d55-78bd-4a1b-a703-effbd461b152' order by AppendProduct_CreateDate desc ) as a union all select * from (select top  "+size+" * from Base_AppendProduct where AppendProduct_Type='ff658054-39c9-49a1-82e0-ae8b808b1d22'  order by AppendProduct_CreateDate desc) as b  union all select * from (select top  "+size+" * from Base_AppendProduct where AppendProduct_Type='edf93e79-b529-471c-b4e2-6eec69ac1c27' order by AppendProduct_CreateDate desc ) as c");
            return idb.GetDataListBySQL<Base_AppendProduct>(str);
        }


        public DataTable GetAppendKemu(string typename)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns the distinct specialty values for one type in ascending order, as a
            // single-column DataTable rather than as models.
            strSql.Append("select distinct(AppendProduct_Specialty) from Base_AppendProduct where deletemark=1 and AppendProduct_Type=@typename order by  AppendProduct_Specialty asc ");
            SqlParam[] paras = { new SqlParam("@typename", typename) };
            return idb.GetDataTableBySQL(strSql, paras);
        }

        public int UpdateUrlhtml(string id,string url)
        {
            StringBuilder sql = new StringBuilder();
            // Sets only the URL column, matched by ID. There is no DeleteMark condition, so hidden
            // rows are updated too.
            sql.Append("update Base_AppendProduct set AppendProduct_Url=@url where AppendProduct_ID=@id");
            SqlParam[] paras = { new SqlParam("@url",url),new SqlParam("@id",id)};
            return idb.ExecuteBySql(sql, paras);
        }
    }
}
