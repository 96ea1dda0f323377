/*
 * Reads and writes the Finance_OrderInfo order-line table through one shared IDbHelper. Plain
 * product lines, add-on lines (Append_ProductID set) and course selections all live in this table,
 * grouped under Finance_Order rows. The methods marked 购物车 (cart) look for orders with
 * Order_Complete 3, and the purchase queries look for Order_Complete 1. Each public method builds
 * its SQL in a StringBuilder and passes it, with SqlParam values where it has them, to idb.
 * Visibility mostly rests on DeleteMark: 1 is live, Delete writes 0 and deleteOrderInfoByuserid
 * writes 2, while the cart-removal methods delete rows physically.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using RM.Common.DotNetCode;
using RM.DataBase;
using CalroTra.Models;

namespace CalroTra.Dal
{
    /// <summary>
    /// Holds no state besides idb, so calls on one instance need no particular order.
    /// </summary>
    public class ADOFinance_OrderInfo
    {
        /// <summary>
        /// Every query in the class goes through this one helper instance, created when the DAL
        /// object is constructed.
        /// </summary>
        private IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper("");

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="finance_OrderInfo">实体对象</param>
        public int Add(Finance_OrderInfo finance_OrderInfo)
        {
            // Writes eleven columns but neither OrderInfo_ID nor Order_EndTime; Update, Delete and
            // GetByKey later find rows by OrderInfo_ID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Finance_OrderInfo ");
            strSql.Append("(Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,DeleteMark,Order_Postage) ");
            strSql.Append("VALUES ");
            strSql.Append("(@Order_ID,@Product_ID,@Product_Name,@Product_Type,@Product_Unit,@Product_Price,@Product_Number,@Product_ZPrice,@Product_Remarks,@DeleteMark,@Order_Postage)");
            SqlParam[] parameters = { 
			   new SqlParam("@Order_ID", finance_OrderInfo.Order_ID),
                    new SqlParam("@Product_ID", finance_OrderInfo.Product_ID),
                    new SqlParam("@Product_Name", finance_OrderInfo.Product_Name),
                    new SqlParam("@Product_Type", finance_OrderInfo.Product_Type),
                    new SqlParam("@Product_Unit", finance_OrderInfo.Product_Unit),
                    new SqlParam("@Product_Price", finance_OrderInfo.Product_Price),
                    new SqlParam("@Product_Number", finance_OrderInfo.Product_Number),
                    new SqlParam("@Product_ZPrice", finance_OrderInfo.Product_ZPrice),
                    new SqlParam("@Product_Remarks", finance_OrderInfo.Product_Remarks),
                    new SqlParam("@DeleteMark", finance_OrderInfo.DeleteMark),
                    new SqlParam("@Order_Postage", finance_OrderInfo.Order_Postage)
                                          };
            // The int from ExecuteBySql is passed straight back to the caller.
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="finance_OrderInfo">实体</param>
        public int AddByOrder(Finance_OrderInfo finance_OrderInfo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Finance_OrderInfo ");
            // Unlike Add, this writes Order_EndTime and Append_ProductID and leaves out
            // Product_Remarks and Order_Postage.
            strSql.Append("(Order_ID,Product_ID,Product_Name,Product_Price,Product_ZPrice,DeleteMark,Order_EndTime,Product_Unit,Product_Number,Product_Type,Append_ProductID) ");
            strSql.Append("VALUES ");
            strSql.Append("(@Order_ID,@Product_ID,@Product_Name,@Product_Price,@Product_ZPrice,@DeleteMark,@Order_EndTime,@Product_Unit,@Product_Number,@Product_Type,@Append_ProductID)");
            // Parameters bind by name, so their order in this array need not follow the column
            // list above.
            SqlParam[] parameters = { 
			   new SqlParam("@Order_ID", finance_OrderInfo.Order_ID),
                    new SqlParam("@Product_ID", finance_OrderInfo.Product_ID),
                    new SqlParam("@Product_Name", finance_OrderInfo.Product_Name),
                    new SqlParam("@Product_Price", finance_OrderInfo.Product_Price),
                    
                    new SqlParam("@Product_Unit", finance_OrderInfo.Product_Unit),
                    new SqlParam("@Product_Number", finance_OrderInfo.Product_Number),
                    new SqlParam("@Product_ZPrice", finance_OrderInfo.Product_ZPrice),
                    new SqlParam("@DeleteMark", finance_OrderInfo.DeleteMark),
                    new SqlParam("@Order_EndTime",finance_OrderInfo.Order_EndTime),
                    new SqlParam("@Product_Type",finance_OrderInfo.Product_Type),
                    new SqlParam("@Append_ProductID",finance_OrderInfo.Append_ProductID)
                                     };
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="finance_OrderInfo">实体</param>
        public int AddShopCartByshopid(Finance_OrderInfo finance_OrderInfo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Finance_OrderInfo ");
            // Only seven columns are written, so Unit, Number, ZPrice, Remarks, Postage and
            // EndTime take whatever the table supplies.
            strSql.Append("(Order_ID,Product_ID,Product_Name,Product_Price,DeleteMark,Append_ProductID,Product_Type) ");
            strSql.Append("VALUES ");
            strSql.Append("(@Order_ID,@Product_ID,@Product_Name,@Product_Price,@DeleteMark,@Append_ProductID,@Product_Type)");
            SqlParam[] parameters = { 
			   new SqlParam("@Order_ID", finance_OrderInfo.Order_ID),
                    new SqlParam("@Product_ID", finance_OrderInfo.Product_ID),
                    new SqlParam("@Product_Name", finance_OrderInfo.Product_Name),
                    new SqlParam("@Product_Price", finance_OrderInfo.Product_Price),
                    
                    new SqlParam("@DeleteMark", finance_OrderInfo.DeleteMark),
                    new SqlParam("@Append_ProductID", finance_OrderInfo.Append_ProductID),
                    new SqlParam("@Product_Type", finance_OrderInfo.Product_Type),
                    
                                     };
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 获取购物车中的商品数量
        /// </summary>
        /// <param name="Product_ID">商品ID</param>
        /// <param name="orderid">订单ID</param>
        /// <returns>数量</returns>
        public object GetShopCartCount(string Product_ID,string orderid,string where)
        {
            // The where text is glued directly after the Order_ID test, so it must be empty or
            // start with a space and a connective, such as " and DeleteMark=1".
            StringBuilder strSql = new StringBuilder("select isnull(count(*),0) from Finance_OrderInfo where Product_ID=@Product_ID and Order_ID=@Order_ID" + where);
            SqlParam[] parameters = { new SqlParam("@Product_ID", Product_ID), new SqlParam("@Order_ID", orderid) };
            // Returns the raw scalar from the helper, and the caller converts it to a number.
            return idb.GetObjectValue(strSql, parameters);
        }

        /// <summary>
        /// 添加选课
        /// </summary>
        /// <param name="finance_OrderInfo">实体</param>
        public int AddByOrderXuanke(Finance_OrderInfo finance_OrderInfo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO Finance_OrderInfo ");
            // Writes only the id, product, mark, end time and name, so price and quantity columns
            // stay unset for these rows.
            strSql.Append("(Order_ID,Product_ID,DeleteMark,Order_EndTime,Product_Name) ");
            strSql.Append("VALUES ");
            strSql.Append("(@Order_ID,@Product_ID,@DeleteMark,@Order_EndTime,@Product_Name)");
            SqlParam[] parameters = { 
			   new SqlParam("@Order_ID", finance_OrderInfo.Order_ID),
                    new SqlParam("@Product_ID", finance_OrderInfo.Product_ID),
                   
                    new SqlParam("@DeleteMark", finance_OrderInfo.DeleteMark),
                    new SqlParam("@Order_EndTime",finance_OrderInfo.Order_EndTime),
                    new SqlParam("@Product_Name", finance_OrderInfo.Product_Name)
                                     };
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 查询用户订单详情
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetOrderInfoSelectCowe(string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // Each line is left-joined to its add-on name and to Finance_Account by order id. An
            // order with two account rows therefore yields each of its lines twice. Only lines
            // with DeleteMark 1 are returned.
            strSql.Append("SELECT  Account_ID,Account_POS,Account_Cash,UserName,Account_Date,OrderInfo_ID,Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,Finance_OrderInfo.DeleteMark,Order_Postage,Order_EndTime,append_productid,appendproduct_name FROM Finance_OrderInfo left join base_appendproduct on append_productid = appendproduct_id left join Finance_Account on Account_OrderID=Order_ID  where Member_ID=@Member_ID and Finance_OrderInfo.deletemark= 1");
            SqlParam[] parameters = { new SqlParam("@Member_ID", userid) };
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// 查询用户订单详情
        /// </summary>
        /// <param name="sqlwhere">条件</param>
        /// <returns>DataTable</returns>
        public DataTable GetOrderInfoSelectwater(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Reads Finance_Account, not the order-line table. The WHERE keyword is always
            // emitted, so an empty sqlwhere produces a statement with nothing after WHERE.
            strSql.Append("SELECT  * from Finance_Account where " + sqlwhere + "  ");
            return idb.GetDataTableBySQL(strSql);
        }

        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <param name="sqlwhere">条件</param>
        public int DelSHCS(string sqlwhere)
        {
            // This is a physical delete. The fragment follows "where" with no separator, so it
            // must begin with a space.
            StringBuilder strSql = new StringBuilder("delete from Finance_OrderInfo where" + sqlwhere);
            return idb.ExecuteBySql(strSql);
        }

        /// <summary>
        ///  更新
        /// </summary>
        /// <param name="finance_OrderInfo">实体对象</param>
        public int Update(Finance_OrderInfo finance_OrderInfo)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE Finance_OrderInfo SET ");
            // Every listed column is overwritten, so the caller must pass a fully loaded entity,
            // or unset fields replace stored values. Append_ProductID is not touched.
            strSql.Append(" Order_EndTime=@Order_EndTime,Order_ID=@Order_ID,Product_ID=@Product_ID,Product_Name=@Product_Name,Product_Type=@Product_Type,Product_Unit=@Product_Unit,Product_Price=@Product_Price,Product_Number=@Product_Number,Product_ZPrice=@Product_ZPrice,Product_Remarks=@Product_Remarks,DeleteMark=@DeleteMark,Order_Postage=@Order_Postage");
            strSql.Append(" WHERE OrderInfo_ID=@OrderInfo_ID ");
            SqlParam[] parameters = { 
			   new SqlParam("@Order_ID", finance_OrderInfo.Order_ID),
                    new SqlParam("@Product_ID", finance_OrderInfo.Product_ID),
                    new SqlParam("@Product_Name", finance_OrderInfo.Product_Name),
                    new SqlParam("@Product_Type", finance_OrderInfo.Product_Type),
                    new SqlParam("@Product_Unit", finance_OrderInfo.Product_Unit),
                    new SqlParam("@Product_Price", finance_OrderInfo.Product_Price),
                    new SqlParam("@Product_Number", finance_OrderInfo.Product_Number),
                    new SqlParam("@Product_ZPrice", finance_OrderInfo.Product_ZPrice),
                    new SqlParam("@Product_Remarks", finance_OrderInfo.Product_Remarks),
                    new SqlParam("@DeleteMark", finance_OrderInfo.DeleteMark),
                    new SqlParam("@Order_Postage", finance_OrderInfo.Order_Postage),
                    new SqlParam("@Order_EndTime", finance_OrderInfo.Order_EndTime),
                    new SqlParam("@OrderInfo_ID", finance_OrderInfo.OrderInfo_ID)};
            return idb.ExecuteBySql(strSql, parameters);
        }

        /// <summary>
        /// 根据ID逻辑删除
        /// </summary>
        /// <param name="orderInfo_ID">ID</param>
        public int Delete(int orderInfo_ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays, but GetByKey and both GetAll overloads stop returning it
            // because they require DeleteMark=1. The id is an int, so the concatenated text is
            // only digits.
            strSql.Append("Update Finance_OrderInfo set DeleteMark=0  WHERE    OrderInfo_ID=" + orderInfo_ID);
            return idb.ExecuteBySql(strSql);
        }

        /// <summary>
        /// 根据Key取得对象
        /// </summary>
        /// <param name="orderInfo_ID">Key</param>
        public Finance_OrderInfo GetByKey(int orderInfo_ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT  OrderInfo_ID,Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,DeleteMark,Order_Postage,Order_EndTime FROM Finance_OrderInfo WHERE DeleteMark=1  AND OrderInfo_ID=@OrderInfo_ID ");
            SqlParam[] parameters = { 
			   new SqlParam("@OrderInfo_ID",orderInfo_ID)};

            // Rows are mapped straight to Finance_OrderInfo objects by the helper.
            IList list = idb.GetDataListBySQL<Finance_OrderInfo>(strSql, parameters);
            // An id that is missing or soft-deleted gives an empty list, and the method then
            // returns null instead of throwing.
            if (list.Count > 0)
            {
                return (Finance_OrderInfo)list[0];
            }
            else
            {
                return null;
            }
        }

        //分页查询训练订单
        public DataTable GetOrderInfoByOrderId(string userid, int pageindex, int pagesize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // Same join as GetOrderInfoSelectCowe, but without the add-on join or any DeleteMark
            // filter, so lines of every mark are listed.
            strSql.Append("SELECT  Account_ID,Account_POS,Account_Cash,UserName,Account_Date,OrderInfo_ID,Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,Finance_OrderInfo.DeleteMark,Order_Postage,Order_EndTime FROM Finance_OrderInfo left join Finance_Account on Account_OrderID=Order_ID  where Member_ID=@Member_ID  ");
            SqlParam[] parameters = { new SqlParam("@Member_ID", userid) };
            // The helper pages the query ordered by Account_Date descending and writes the total
            // row count into count.
            return idb.GetPageList(strSql.ToString(), parameters, "Account_Date", "desc", pageindex, pagesize, ref count);

        }

        /// <summary>
        /// 取得所有对象
        /// </summary>
        public IList GetAll()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every live line (DeleteMark 1) with no further filter.
            strSql.Append("SELECT  OrderInfo_ID,Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,DeleteMark,Order_Postage,Order_EndTime FROM Finance_OrderInfo WHERE DeleteMark=1 ");
            return idb.GetDataListBySQL<Finance_OrderInfo>(strSql);
        }
        /// <summary>
        /// 通过条件查询List
        /// </summary>
        /// <param name="sqlwhere">条件</param>
        /// <returns>List</returns>
        public IList GetAll(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere follows "DeleteMark=1", so it should start with "and". An empty string
            // gives the same result as GetAll().
            strSql.Append("SELECT  OrderInfo_ID,Order_ID,Product_ID,Product_Name,Product_Type,Product_Unit,Product_Price,Product_Number,Product_ZPrice,Product_Remarks,DeleteMark,Order_Postage,Order_EndTime FROM Finance_OrderInfo WHERE DeleteMark=1  " + sqlwhere);
            return idb.GetDataListBySQL<Finance_OrderInfo>(strSql);
        }

        /// <summary>
        /// 通过条件查询List支持分页
        /// </summary>
        /// <param name="pageindex">页码</param>
        /// <param name="pagesize">页面容量</param>
        /// <param name="sqlwhere">条件</param>
        /// <param name="count">// 总计数</param>
        /// <returns>List</returns>
        public IList GetOrderListByUserId(int pageindex, int pagesize, string sqlwhere, ref int count)
        {
            // The fixed text filters only on DeleteMark, so any user restriction has to come from
            // sqlwhere.
            string strSql = "select * from Finance_OrderInfo WHERE DeleteMark=1  " + sqlwhere;
            // No parameters are passed (null). Pages are ordered by Order_ID descending, and count
            // receives the total.
            return idb.GetPageList<Finance_OrderInfo>(strSql, null, "Order_ID", "DESC", pageindex, pagesize, ref count);
        }
        /// <summary>
        /// 查询购物车
        /// </summary>
        /// <param name="memberid">用户ID</param>
        public DataTable GetOrderDB(string memberid, int pageindex, int pagesize, ref int count)
        {
            StringBuilder strSql = new StringBuilder();
            // A UNION of two selects. The first lists plain lines (Append_ProductID '') with an
            // empty AppendProduct_ID. The second starts from Base_AppendProduct and shows the
            // add-on name instead of the product name. UNION removes duplicate rows, so two lines
            // of add-on A with the same type, price, order and dates collapse into one row. Column
            // names come from the first select.
            strSql.Append("select ('') as AppendProduct_ID,product_Name,Product_Type,Product_Zprice,order_Complete ,fo.order_id,Order_Date,foi.Order_EndTime from "
                + " Finance_OrderInfo as foi left join Finance_Order as fo on foi.Order_ID=fo.Order_ID where fo.deletemark=1 and Order_MemberID=@Order_MemberID and foi.Append_ProductID=''"
                + " union select DISTINCT(AppendProduct_ID),AppendProduct_Name,Product_Type,Product_Zprice,order_Complete,fo.order_id,Order_Date,foi.Order_EndTime from Base_AppendProduct as ap "
                + " left join   Finance_OrderInfo as foi on   ap.AppendProduct_ID= foi.Append_ProductID left join  Finance_Order as fo on foi.Order_ID=fo.Order_ID"
                + " where fo.deletemark=1 and Order_MemberID=@Order_MemberID and foi.Append_ProductID<>''");
            SqlParam[] parameters = { new SqlParam("@Order_MemberID", memberid) };
            // Pages the union by Order_Date ascending. The same member parameter serves both
            // halves of the union.
            return idb.GetPageList(strSql.ToString(), parameters, "Order_Date", "asc", pageindex, pagesize, ref count);
        }

        /// <summary>
        /// 查询账单总价
        /// </summary>
        /// <param name="sqlwhere">条件</param>
        public decimal BillGetMoney(string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // sqlwhere is glued directly after the join with no WHERE keyword or space, so the
            // caller must supply " where ...".
            strSql.Append("select sum(Product_ZPrice) from Finance_OrderInfo left join Finance_Order on Finance_OrderInfo.Order_ID=Finance_Order.Order_ID" + sqlwhere);
            // Concatenating with "" turns a null or DBNull result (SUM over no rows) into "",
            // which falls through to return 0. For lines of 10.50 and 4.50 the text is "15.00",
            // which parses to 15.00m.
            string obj = idb.GetObjectValue(strSql) + "";
            if (obj != null && obj != "")
            {
                return decimal.Parse(obj);
            }
            return new decimal(0);
        }

        /// <summary>
        ///删除购物车修改条件
        /// </summary>
        /// <param name="csid">课件ID</param>
        /// <param name="userid">用户ID</param>
        public int deleteOrderInfoByuserid(string csid, string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets DeleteMark to 2 for this product in the user's orders with Order_Complete 1,
            // which hides those lines from every query that requires DeleteMark=1. Orders are
            // matched on Order_UserID, not Order_MemberID.
            strSql.Append("UPDATE Finance_OrderInfo SET DELETEMARK=2 WHERE Product_ID=@Product_ID AND Order_ID IN (select Order_ID from Finance_Order where  Order_UserID=@Order_UserID and Order_Complete=1)");
            SqlParam[] parameters = { 
                    new SqlParam("@Product_ID", csid),
                    new SqlParam("@Order_UserID", userid)};
            return idb.ExecuteBySql(strSql, parameters);
        }
        /// <summary>
        /// 查询购物车
        /// </summary>
        /// <param name="userid">用户ID</param>
        public int GetByCartCount(string userid)
        {
            // Counts cart entries, treating each add-on as one entry however many lines it has and
            // each plain line as one entry. Example: three plain lines, add-on X with two lines
            // and add-on Y with one. The grouped part gives cc=2 (two groups), the plain part
            // gives cc=3, and SUM gives 5. DeleteMark is not checked.
            StringBuilder strSql = new StringBuilder("select SUM(cc) from (select count(*) as cc from " +
                "(select count(*) as aa from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete='3' and  Order_UserID=@Order_UserID) and Append_ProductID <>''" +
                "group by Append_ProductID) as bb union all (select count(*) as cc from Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_Complete='3'" +
                " and  Order_UserID=@Order_UserID)and Append_ProductID ='')) as bb");
            SqlParam[] parameters = { new SqlParam("@Order_UserID", userid) };
            // A null scalar is reported as 0.
            if (idb.GetObjectValue(strSql, parameters) == null)
            {
                return 0;
            }
            // The value is unboxed as int, which matches the type SQL Server gives a SUM of COUNT
            // results.
            return (int)idb.GetObjectValue(strSql, parameters);
        }
        /// <summary>
        /// 查询购物车
        /// </summary>
        /// <param name="userid">用户ID</param>
        public DataTable GetByCartAppend_ProductID(string userid)
        {
            // Order_ID is compared with "=" against a subquery, so the user may have at most one
            // order with Order_Complete 3; with two, SQL Server raises an error. Only live lines
            // are returned.
            StringBuilder strSql = new StringBuilder("select orderinfo_id,product_id,product_name,Product_Price,Append_ProductID,Product_Type from Finance_OrderInfo " +
                                                     "where deletemark=1 and Order_ID=" +
                                                     "(select Order_ID from Finance_Order where Order_Complete='3' and Order_UserID=@Order_UserID)");
            SqlParam[] parameters = { new SqlParam("@Order_UserID", userid) };
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// Returns the add-on catalog rows referenced by the user's cart lines. It has the same
        /// single-cart-order requirement and ignores line DeleteMark.
        /// </summary>
        public DataTable GetByCartAppend(string userid)
        {
            StringBuilder strSql = new StringBuilder("select AppendProduct_ID,AppendProduct_Name,AppendProduct_Type,AppendProduct_Photo," +
                                                     "AppendProduct_Price from Base_AppendProduct" +
                                                     " where AppendProduct_ID in(select DISTINCT Append_ProductID from Finance_OrderInfo where Order_ID=(select Order_ID from Finance_Order where Order_Complete='3' and Order_UserID=@Order_UserID))");
            SqlParam[] parameters = { new SqlParam("@Order_UserID", userid) };
            return idb.GetDataTableBySQL(strSql, parameters);
        }
        /// <summary>
        /// shop and append are comma-separated id lists. The user id is added first, then the
        /// parameters BuildInList creates for each list.
        /// </summary>
        public int DelByCart(string shop, string append, string userid)
        {
            ArrayList param = new ArrayList();
            param.Add(new SqlParam("@Order_UserID", userid));
            // top 1 with no ORDER BY picks one cart order for the user. Example: shop "'a','b'"
            // and append "x" give Product_ID in(@Shop_ID0,@Shop_ID1) or Append_ProductID
            // in(@Append_ID0).
            StringBuilder strSql = new StringBuilder("delete Finance_OrderInfo " +
                "  where Order_ID=(select top 1 Order_ID from Finance_Order " +
                "where Order_UserID=@Order_UserID and Order_Complete='3') and (Product_ID in(" + BuildInList(shop, "@Shop_ID", param) + ") or Append_ProductID in(" + BuildInList(append, "@Append_ID", param) + "))");
            // All collected parameters (user, shop ids, append ids) are passed together in one
            // array.
            SqlParam[] parameters = (SqlParam[])param.ToArray(typeof(SqlParam));
            return idb.ExecuteBySql(strSql, parameters);
        }

        private static string BuildInList(string list, string prefix, ArrayList param)
        {
            StringBuilder names = new StringBuilder();
            // An empty list yields one empty item, so the IN list matches empty-string ids. A null
            // list throws on Split.
            string[] items = list.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                if (i > 0) names.Append(",");
                names.Append(prefix + i);
                // Trims spaces and then single quotes, so "'a', 'b'" binds the values a and b.
                // Callers sharing one param list must use different prefixes to keep names unique.
                param.Add(new SqlParam(prefix + i, items[i].Trim().Trim('\'')));
            }
            return names.ToString();
        }

        /// <summary>
        /// 查询用户所有已购买产品
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <returns>IList</returns>
        public System.Collections.Generic.List<Finance_OrderInfo> GetOrderInfoByUserID(string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // Lists the member's purchased lines: the order must have deletemark 1 and
            // Order_Complete 1, and the line must have deletemark 1.
            strSql.Append("select * from Finance_OrderInfo where ORDER_ID in(select Order_ID from Finance_Order where deletemark=1 and Order_Complete=1 and Order_MemberID=@Order_MemberID) and deletemark=1");
            SqlParam[] parameters = { new SqlParam("@Order_MemberID", userid) };
            return idb.GetDataListBySQL<Finance_OrderInfo>(strSql, parameters, "ADOFinance_OrderInfoGetOrderInfoByUserID", userid);
        }


        /// <summary>
        /// 删除购物车
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="userid">用户ID</param>
        /// <returns>int</returns>
        public int deleteShopCart(string id, string userid)
        {
            StringBuilder strSql = new StringBuilder();
            ArrayList param = new ArrayList();
            param.Add(new SqlParam("@Order_MemberID", userid));
            string idList = BuildInList(id, "@Cart_ID", param);
            // One id list is tested against both Product_ID and Append_ProductID, so "5,7" removes
            // plain lines or add-on lines with those ids. Using IN over the subquery covers every
            // cart order of the member, not just one.
            strSql.Append("delete Finance_OrderInfo where Order_ID in (select Order_ID from Finance_Order where Order_MemberID=@Order_MemberID and Order_Complete=3) and (Product_ID in(" + idList + ") or Append_ProductID in(" + idList + ")) ");
            // The member parameter and all @Cart_ID parameters go to the helper together.
            SqlParam[] parameters = (SqlParam[])param.ToArray(typeof(SqlParam));
            return idb.ExecuteBySql(strSql, parameters);
        }


        /// <summary>
        /// 查询增值产品中订单ID和信息一致的数据
        /// </summary>
        public IList GetAppend_ProductIDByOrderid(string orderid)
        {
            // Returns the live catalog rows for the distinct add-ons on live lines of the given
            // order. Lines with an empty Append_ProductID are skipped.
            StringBuilder strSql = new StringBuilder("select * from Base_AppendProduct where AppendProduct_ID in(select distinct(Append_ProductID) from Finance_OrderInfo " +
                                                     " where DeleteMark=1 and order_id=@Order_ID and Append_ProductID<>'') and deletemark=1 ");
            SqlParam[] parameters = { new SqlParam("@Order_ID", orderid) };
            return idb.GetDataListBySQL<Base_AppendProduct>(strSql, parameters);
        }

        /// <summary>
        ///   取得学员订单Dataset
        /// </summary>
        public DataTable GetStudentOrderInfoDT(int size, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // size is written into TOP, so 0 returns no rows. With no ORDER BY, which rows come
            // back depends on the server unless sqlwhere, which follows "aa.DeleteMark = 1", adds
            // conditions and an ordering.
            strSql.Append("select top " + size + " aa.OrderInfo_ID,aa.Order_ID,aa.Product_Name,bb.Order_UserID,bb.Order_UserName,bb.Order_Date from dbo.Finance_OrderInfo as aa left join Finance_Order as bb on aa.Order_ID = bb.Order_ID where bb.DeleteMark = '1' and bb.Order_Complete = '1' and aa.DeleteMark = 1 " + sqlwhere);
            return idb.GetDataTableBySQL(strSql);
        }

        /// <summary>
        ///   取得学员订单不分页Dataset
        /// </summary>
        public DataTable GetStudentOrderInfoDTAndDis(int size, string sqlwhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Append_ProductID is matched against both courseware and add-on tables. Whichever
            // table has the id fills its description column, and the other column stays null.
            // Filters and size follow GetStudentOrderInfoDT.
            strSql.Append("select top " + size + " aa.OrderInfo_ID,aa.Order_ID,aa.Product_Name,bb.Order_UserID,bb.Order_UserName,bb.Order_Date,aa.Order_Category,aa.Append_ProductID,cc.Courseware_CsDiscription,dd.AppendProduct_Discription from dbo.Finance_OrderInfo as aa left join Finance_Order as bb on aa.Order_ID = bb.Order_ID left join PRINOVIO_Courseware cc on cc.Courseware_CsID = aa.Append_ProductID left join Base_AppendProduct dd on dd.AppendProduct_ID = aa.Append_ProductID where bb.DeleteMark = '1' and bb.Order_Complete = '1' and aa.DeleteMark = 1 " + sqlwhere);
            return idb.GetDataTableBySQL(strSql);
        }
    }
}
