/*
 * Reads and writes shop-ware rows in the Base_AppendShopWare table through a single IDbHelper,
 * always with SQL text built in a StringBuilder or string. Add, Update and Delete change rows by
 * ShopWare_ID, while every read filters on DeleteMark=1, so a row whose mark differs stays stored
 * but is never returned. The GetAll*ByKey methods follow Base_AppendProductDetail links from one
 * append product to the shop wares, courseware and papers attached to it, chosen by the detail
 * type literal. Other reads serve paging, name search and a user's ordered wares.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RM.DataBase;
using RM.Common.DotNetCode;
using System.Text;
using System.Collections;
using CalroTra.Models;
using RM.Common.DotNetData;
namespace CalroTra.Dal
{
	/// <summary>
	/// Holds no state beyond the helper, so one instance can be reused for any number of calls.
	/// </summary>
	public class ADOBase_AppendShopWare
	{
		/// <summary>
		/// Every method in the class sends its SQL through this one helper instance.
		/// </summary>
		private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");
		
		
		/// <summary>
		/// Add
		/// </summary>
		public int Add(Base_AppendShopWare base_AppendShopWare)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("INSERT INTO Base_AppendShopWare " );
			strSql.Append("(ShopWare_ID,ShopWare_Name,ShopWare_Unit,ShopWare_Discription,ShopWare_Type,ShopWare_Photo,ShopWare_CreateDate,ShopWare_Price,Deletemark,ShopWare_Dispatching,ShopWare_City) VALUES " );
			strSql.Append("(@ShopWare_ID,@ShopWare_Name,@ShopWare_Unit,@ShopWare_Discription,@ShopWare_Type,@ShopWare_Photo,@ShopWare_CreateDate,@ShopWare_Price,@Deletemark,@ShopWare_Dispatching,@ShopWare_City)"); 
			// The helper binds parameters by name, so their order in the array need not match the
			// column order in the INSERT.
			SqlParam[] paras = new[]{
             new SqlParam("@ShopWare_ID",base_AppendShopWare.ShopWare_ID),new SqlParam("@ShopWare_Name",base_AppendShopWare.ShopWare_Name),new SqlParam("@ShopWare_Unit",base_AppendShopWare.ShopWare_Unit),new SqlParam("@ShopWare_Discription",base_AppendShopWare.ShopWare_Discription),new SqlParam("@ShopWare_Type",base_AppendShopWare.ShopWare_Type),new SqlParam("@ShopWare_Photo",base_AppendShopWare.ShopWare_Photo),new SqlParam("@ShopWare_CreateDate",base_AppendShopWare.ShopWare_CreateDate),new SqlParam("@ShopWare_Price",base_AppendShopWare.ShopWare_Price),new SqlParam("@Deletemark",base_AppendShopWare.Deletemark),new SqlParam("@ShopWare_City",base_AppendShopWare.ShopWare_City)
			,new SqlParam("@ShopWare_Dispatching",base_AppendShopWare.ShopWare_Dispatching)	,
			};
			// Returns whatever the helper reports for the statement; the method does not check it.
			return idb.ExecuteBySql(strSql, paras);
		}
		
		/// <summary>
		/// Update
		/// </summary>
		public int Update(Base_AppendShopWare base_AppendShopWare)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("UPDATE Base_AppendShopWare SET " );
			// ShopWare_ID appears both in SET and WHERE with the same parameter, so the key is
			// rewritten to its own value and cannot be changed through this method.
			strSql.Append(" ShopWare_ID=@ShopWare_ID,ShopWare_Name=@ShopWare_Name,ShopWare_City=@ShopWare_City,ShopWare_Dispatching=@ShopWare_Dispatching,ShopWare_Unit=@ShopWare_Unit,ShopWare_Discription=@ShopWare_Discription,ShopWare_Type=@ShopWare_Type,ShopWare_Photo=@ShopWare_Photo,ShopWare_CreateDate=@ShopWare_CreateDate,ShopWare_Price=@ShopWare_Price,Deletemark=@Deletemark WHERE ShopWare_ID=@ShopWare_ID ");  
			 SqlParam[] paras = new[]{
             new SqlParam("@ShopWare_ID",base_AppendShopWare.ShopWare_ID),new SqlParam("@ShopWare_Name",base_AppendShopWare.ShopWare_Name),new SqlParam("@ShopWare_Unit",base_AppendShopWare.ShopWare_Unit),new SqlParam("@ShopWare_Discription",base_AppendShopWare.ShopWare_Discription),new SqlParam("@ShopWare_Type",base_AppendShopWare.ShopWare_Type),new SqlParam("@ShopWare_Photo",base_AppendShopWare.ShopWare_Photo),new SqlParam("@ShopWare_CreateDate",base_AppendShopWare.ShopWare_CreateDate),new SqlParam("@ShopWare_Price",base_AppendShopWare.ShopWare_Price)
			,
			 new SqlParam("@ShopWare_Dispatching",base_AppendShopWare.ShopWare_Dispatching),
			 new SqlParam("@ShopWare_City",base_AppendShopWare.ShopWare_City),
			 new SqlParam("@Deletemark",base_AppendShopWare.Deletemark)	};
			return idb.ExecuteBySql(strSql, paras);
		}
		
		/// <summary>
		/// Delete
		/// </summary>
		public int Delete(string shopWare_ID)
		{
			StringBuilder strSql = new StringBuilder();
			// Removes the row outright rather than changing Deletemark, so a deleted ware is gone
			// even for code that ignores the mark.
			strSql.Append("DELETE Base_AppendShopWare WHERE  ShopWare_ID=@ShopWare_ID " );SqlParam[] paras = new[]{new SqlParam("@ShopWare_ID",shopWare_ID)};
			return idb.ExecuteBySql(strSql,paras);
		}
		
		
		/// <summary>
		/// Details
		/// </summary>
		public  Base_AppendShopWare GetByKey(string shopWare_ID)
		{
			StringBuilder strSql = new StringBuilder();
			// A row whose DeleteMark is not 1 is treated as missing here, even though Delete is
			// the only method that removes rows.
			strSql.Append("SELECT  ShopWare_ID,ShopWare_Name,ShopWare_Unit,ShopWare_Discription,ShopWare_Type,ShopWare_Photo,ShopWare_CreateDate,ShopWare_Price,Deletemark,ShopWare_Dispatching,ShopWare_City FROM Base_AppendShopWare WHERE DeleteMark=1 "); 
			strSql.Append(" AND ShopWare_ID=@ShopWare_ID ");  
			SqlParam[] paras = new[]{
			new SqlParam("@ShopWare_ID",shopWare_ID)			};
			IList list= idb.GetDataListBySQL<Base_AppendShopWare>(strSql, paras, "", "", 300);
			// No match yields null rather than an exception, so callers must test the result
			// before use.
			if (list.Count>0)
			{
				return (Base_AppendShopWare)list[0];
			}
			return null;
		}

		/// <summary>
		/// GetAll
		/// </summary>
		public IList GetAll()
		{
			StringBuilder strSql = new StringBuilder();
			// Returns every live row unpaged, so the list grows with the whole table.
			strSql.Append("SELECT  ShopWare_ID,ShopWare_Name,ShopWare_Unit,ShopWare_Discription,ShopWare_Type,ShopWare_Photo,ShopWare_CreateDate,ShopWare_Price,ShopWare_Dispatching,ShopWare_City,Deletemark FROM Base_AppendShopWare WHERE DeleteMark=1 ");
			
			return idb.GetDataListBySQL<Base_AppendShopWare>(strSql, "", "", 300);
		}
	

	
		/// <summary>
		/// 根据查询获取GetAllPage
		/// </summary>
        public DataTable GetAllPage(string sqlwhere, string orderstr, string ordertype, int PageIndex, int PageSize, ref int Count)
		{
           // The caller's sqlwhere is appended right after "deletemark=1 ", so it must be empty or
           // begin with AND, for example " AND ShopWare_Price>10". SQL Server SUBSTRING counts
           // position 0 as before the first character, so start 0 with length 20 yields at most 19
           // characters of the description. The subquery swaps the type id for its CoursewareType
           // name, giving NULL when none matches.
           string sql = "select ShopWare_ID as [KEY],ShopWare_Name ,ShopWare_Price,ShopWare_Unit , substring(ShopWare_Discription,0,20)  as ShopWare_Discription,(select CoursewareType_CtName from  PRINOVIO_CoursewareType where CoursewareType_CtId=ShopWare_Type) as ShopWare_Type,ShopWare_CreateDate  from Base_AppendShopWare where deletemark=1 "+ sqlwhere + " ";
           
			// Count is passed by ref so the helper can report the total row count alongside the
			// requested page.
			return idb.GetPageList(sql, null, orderstr, ordertype, PageIndex, PageSize, ref Count, "", "", 300);
		}
		/// <summary>
		/// /// 获取插入课程
		/// </summary>
		public DataTable GetShopWareByLikeName(string key)
		{
			StringBuilder strSql = new StringBuilder();
			// Doubling single quotes keeps the key inside the string literal, and a null key
			// becomes empty, so "%%" matches every live name. The % and _ characters in the key
			// still act as LIKE wildcards. At most the five most recently created matches come
			// back.
			strSql.Append("select top 5 ShopWare_ID,ShopWare_Name from Base_AppendShopWare where ShopWare_Name like '%"+(key ?? "").Replace("'", "''")+"%' and deletemark=1  order by ShopWare_CreateDate desc") ;
			return idb.GetDataTableBySQL(strSql,"","",300);
		}
		/// <summary>
		/// 获取商品分页列表
		/// </summary>
		public System.Collections.Generic.List<Base_AppendShopWare> GetAppendList(int pageindex, int pagesize, string sqlwhere, ref int count,string order,string desc)
		{
			// As in GetAllPage, sqlwhere follows "DeleteMark=1 " directly and must start with AND
			// when not empty.
			string sql = "SELECT * FROM [Base_AppendShopWare] WHERE  DeleteMark=1 "+sqlwhere+"";
			return idb.GetPageList<Base_AppendShopWare>(sql, null, order, desc, pageindex, pagesize,ref count, "", "", 300);
		}

		/// <summary>
		/// 获取商品列表
		/// </summary>
		public System.Collections.Generic.List<Base_AppendShopWare> GetAllByKey(string id)
		{
			StringBuilder strSql = new StringBuilder();
			// The id arrives as a parameter and null becomes empty, which simply matches no detail
			// rows; only details whose type literal is '商品' link to shop wares.
			strSql.Append("select * from Base_AppendShopWare where ShopWare_ID in (select AppendProductDetail_OtherID from Base_AppendProductDetail where appendproduct_id=@AppendProduct_ID  and AppendProductDetail_Type='商品') and deletemark=1");
			SqlParam[] paras = new[]{new SqlParam("@AppendProduct_ID",id ?? "")};
			return idb.GetDataListBySQL<Base_AppendShopWare>(strSql, paras, "", "", 300);
		}
		/// <summary>
		/// 获取课程表
		/// </summary>
		public System.Collections.Generic.List<PRINOVIO_Courseware> GetAllCSByKey(string id)
		{
			StringBuilder strSql = new StringBuilder();
			// Same link table as GetAllByKey, but the '课程' type literal selects rows from
			// PRINOVIO_Courseware by Courseware_CsID.
			strSql.Append("select * from PRINOVIO_Courseware where Courseware_CsID in (select AppendProductDetail_OtherID from Base_AppendProductDetail where appendproduct_id=@AppendProduct_ID  and AppendProductDetail_Type='课程') and deletemark=1");
			SqlParam[] paras = new[]{new SqlParam("@AppendProduct_ID",id ?? "")};
			return idb.GetDataListBySQL<PRINOVIO_Courseware>(strSql, paras, "", "", 300);
		}

		/// <summary>
		/// 获取试卷表
		/// </summary>
		public System.Collections.Generic.List<PRINOVIO_ExaminationPaper> GetAllExamByKey(string id)
		{
			StringBuilder strSql = new StringBuilder();
			// The '试卷' type literal selects examination papers by Examination_EpId; the outer
			// deletemark filter applies to the paper table.
			strSql.Append("select * from PRINOVIO_ExaminationPaper where Examination_EpId in (select AppendProductDetail_OtherID from Base_AppendProductDetail where appendproduct_id=@AppendProduct_ID  and AppendProductDetail_Type='试卷') and deletemark=1");
			SqlParam[] paras = new[]{new SqlParam("@AppendProduct_ID",id ?? "")};
			return idb.GetDataListBySQL<PRINOVIO_ExaminationPaper>(strSql, paras, "", "", 300);
		}

		/// <summary>
		/// 获取用户拥有商品
		/// </summary>
		public System.Collections.Generic.List<Base_AppendShopWare> GetUserBwapBykey(string key)
		{
			// Three nested levels narrow the result: the user's orders with Order_Complete=3,
			// their live order lines with an Append_ProductID equal to '', then live shop wares
			// whose IDs appear as Product_ID in those lines.
			StringBuilder strSql = new StringBuilder("select * from Base_AppendShopWare where ShopWare_ID in (select Product_ID from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete=3 and Order_UserID=@Order_UserID) and deletemark=1 and Append_ProductID='') and deletemark=1");
			SqlParam[] paras = new[]{new SqlParam("@Order_UserID",key ?? "")};
			return idb.GetDataListBySQL<Base_AppendShopWare>(strSql, paras, "", "", 300);

		}

		/// <summary>
		/// 获取商品内附加内容
		/// </summary>
		public System.Collections.Generic.List<Base_AppendShopWare> GetBwapBykey(string key)
		{
			//主键串 ('商品1','商品2','') 逐个作参数
			SqlParam[] paras;
			// SqlParam.InList returns the text placed inside IN (...) and fills paras through its
			// out argument, so the SQL and parameters are built together and must be passed to the
			// helper as a pair.
			StringBuilder strSql = new StringBuilder("select * from Base_AppendShopWare where ShopWare_ID in (" + SqlParam.InList(key, "@key", out paras) + ") and deletemark=1");
			return idb.GetDataListBySQL<Base_AppendShopWare>(strSql, paras);


		}
	}
}
