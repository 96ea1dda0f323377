/*
 * Reads and writes rows of the Finance_Order table through a single SQL Server helper, binding
 * caller values as named parameters. Several insert methods each write a different subset of
 * columns, and some fix the completion status or delete mark instead of taking them from the
 * model. Deletion is soft: rows get DeleteMark=0, and every read here filters on DeleteMark=1, so
 * a deleted order no longer appears in GetByKey, either GetAll or GetConsume. Order_Complete holds
 * an order's status code, and GetCartByUserId looks for code 3. The two paged reads splice a
 * caller-built filter string straight into their SQL text.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using CalroTra.Models;

namespace CalroTra.Dal
{
	/// <summary>
	/// All methods are stateless apart from the helper field, so one instance can serve any
	/// sequence of calls; nothing here spans calls with a transaction.
	/// </summary>
	public class ADOFinance_Order
	{
        /// <summary>
        /// Every statement in the class goes through this one helper, which each instance creates
        /// for itself.
        /// </summary>
        private RM.DataBase.IDbHelper idb = new RM.DataBase.DataBase.SqlServer.SqlServerHelper();
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            // Writes all nineteen columns from the model, so the caller must fill every field,
            // including DeleteMark (1 keeps the row visible to the reads below) and
            // Order_Complete.
            Sql.Append("INSERT INTO Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Date,Order_Together,Order_Discount,Order_Preferential,Order_Pay,Order_Cash,Order_POS,Order_VIP,Order_SmallChange,Order_Complete,Register_ID,DeleteMark,Order_Net,Order_Address,Order_Phone) VALUES (@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Date,@Order_Together,@Order_Discount,@Order_Preferential,@Order_Pay,@Order_Cash,@Order_POS,@Order_VIP,@Order_SmallChange,@Order_Complete,@Register_ID,@DeleteMark,@Order_Net,@Order_Address,@Order_Phone)");
            SqlParam[] SqlParams =  
            {
				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
				new SqlParam("@Order_Date", finance_Order.Order_Date),
				new SqlParam("@Order_Together", finance_Order.Order_Together),
				new SqlParam("@Order_Discount", finance_Order.Order_Discount),
				new SqlParam("@Order_Preferential", finance_Order.Order_Preferential),
				new SqlParam("@Order_Pay", finance_Order.Order_Pay),
				new SqlParam("@Order_Cash", finance_Order.Order_Cash),
				new SqlParam("@Order_POS", finance_Order.Order_POS),
				new SqlParam("@Order_VIP", finance_Order.Order_VIP),
				new SqlParam("@Order_SmallChange", finance_Order.Order_SmallChange),
				new SqlParam("@Order_Complete", finance_Order.Order_Complete),
				new SqlParam("@Register_ID", finance_Order.Register_ID),
                new SqlParam("@DeleteMark", finance_Order.DeleteMark),
                new SqlParam("@Order_Net", finance_Order.Order_Net),
                new SqlParam("@Order_Address", finance_Order.Order_Address),
                new SqlParam("@Order_Phone", finance_Order.Order_Phone),   

				
			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddInfoByNet(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            // Inserts only eight columns, so Order_Date and the other payment columns are left to
            // whatever the table supplies. Order_Complete is fixed at 0 and DeleteMark at 1
            // whatever the model holds, so the new order is live with status 0, and the amount
            // goes into Order_Net.
            Sql.Append("INSERT INTO Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Together,Order_Complete,DeleteMark,Order_Net) VALUES (@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Together,@Order_Complete,@DeleteMark,@Order_Net)");
            SqlParam[] SqlParams =  
            {

				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
				new SqlParam("@Order_Together", finance_Order.Order_Together),
		
				new SqlParam("@Order_Complete", "0"),
                new SqlParam("@DeleteMark", "1"),
                new SqlParam("@Order_Net", finance_Order.Order_Net),

			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddOrderInfoByCart(string coulmu,Models.Finance_Order order)
        {
            StringBuilder Sql = new StringBuilder();
            // coulmu is pasted into the column list right after Order_Phone. VALUES has eleven
            // entries against ten fixed columns, and the extra last one is @Order_Together again.
            // So coulmu must name exactly one column with a leading comma, for example
            // ",Order_Net", and that column receives the same amount as Order_Together. DeleteMark
            // is written as the literal 1 rather than a parameter.
            Sql.Append("insert Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Date,Order_Together,Order_Complete,DeleteMark,Order_Address,Order_Phone"+coulmu+
                ") VALUES(@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Date,@Order_Together,@Order_Complete,'1',@Order_Address,@Order_Phone,@Order_Together) ");
            SqlParam[] SqlParams =  
            {
				new SqlParam("@Order_ID", order.Order_ID),
				new SqlParam("@Order_MemberID", order.Order_UserID),
				new SqlParam("@Order_UserID", order.Order_UserID),
				new SqlParam("@Order_UserName", order.Order_UserName),
				new SqlParam("@Order_Date", order.Order_Date),
				new SqlParam("@Order_Together", order.Order_Together),
				new SqlParam("@Order_Complete", order.Order_Complete),
				new SqlParam("@Order_Address", order.Order_Address),
				new SqlParam("@Order_Phone", order.Order_Phone)
			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddInfoByVIP(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            // Same shape as AddInfoByNet: status is forced to 0 and DeleteMark to 1. The only
            // difference is that the amount goes into Order_VIP instead of Order_Net.
            Sql.Append("INSERT INTO Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Together,Order_Complete,DeleteMark,Order_VIP) VALUES (@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Together,@Order_Complete,@DeleteMark,@Order_VIP)");
            SqlParam[] SqlParams =  
            {

				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
				new SqlParam("@Order_Together", finance_Order.Order_Together),
		
				new SqlParam("@Order_Complete", "0"),
                new SqlParam("@DeleteMark", "1"),
                new SqlParam("@Order_VIP", finance_Order.Order_VIP),

			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// Creates a minimal six-column order row. Unlike the Net and VIP inserts, both status and
        /// delete mark come from the model, so the caller decides whether the row is live and which
        /// status it starts in.
        /// </summary>
        public int AddShopCartByshopid(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            Sql.Append("INSERT INTO Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Complete,DeleteMark) VALUES (@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@Order_Complete,@DeleteMark)");
            SqlParam[] SqlParams =  
            {

				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
				new SqlParam("@Order_Complete",finance_Order.Order_Complete),
                new SqlParam("@DeleteMark",finance_Order.DeleteMark)    

			};
            return idb.ExecuteBySql(Sql, SqlParams);
        }

        public object GetCartByUserId(string userid)
        {
            StringBuilder Sql = new StringBuilder();
            // Matches only the user's live orders whose Order_Complete is 3. The order ID comes
            // back as an untyped object from GetObjectValue, so the caller must check it and cast
            // it.
            Sql.Append("select order_id from Finance_Order where order_Complete=3 and deletemark=1 and order_UserId=@userid");
            SqlParam[] SqlParams =  
            {

				new SqlParam("@userid", userid)

			};

            return idb.GetObjectValue(Sql, SqlParams);
        }

        public int AddInfoXuanke(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            // Writes the same six columns as AddShopCartByshopid, but DeleteMark is always 1 here,
            // while Order_Complete still comes from the model.
            Sql.Append("INSERT INTO Finance_Order (Order_ID,Order_MemberID,Order_UserID,Order_UserName,DeleteMark,Order_Complete) VALUES (@Order_ID,@Order_MemberID,@Order_UserID,@Order_UserName,@DeleteMark,@Order_Complete)");
            SqlParam[] SqlParams =  
            {

				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
                new SqlParam("@Order_Complete",finance_Order.Order_Complete),
                new SqlParam("@DeleteMark", "1")     

			};
            return idb.ExecuteBySql(Sql, SqlParams);
        }
           


        /// <summary>
        /// 更新订单完成状态
        /// </summary>
        public int UpdateOrder_Complete(int Order_Complete, string oid)
        {
            StringBuilder Sql = new StringBuilder();
            SqlParam[] SqlParams;
            // A single quote in oid is taken to mean a comma-separated list of quoted IDs. For
            // example, "'A1', 'B2'" splits into two entries, each is trimmed of spaces and then of
            // quotes, and they are bound as @oid0="A1" and @oid1="B2".
            if (oid.Contains("'"))
            {
                string[] ids = oid.Split(',');
                SqlParams = new SqlParam[ids.Length];
                StringBuilder names = new StringBuilder();
                for (int i = 0; i < ids.Length; i++)
                {
                    if (i > 0)
                    {
                        names.Append(",");
                    }
                    // Each ID gets its own numbered placeholder, so the IN list has as many
                    // parameters as there are entries, and the values never enter the SQL text.
                    names.Append("@oid" + i);
                    SqlParams[i] = new SqlParam("@oid" + i, ids[i].Trim().Trim('\''));
                }
                // Order_Complete is an int, so it is written into the SQL text as a quoted number,
                // while the IDs stay bound as parameters.
                Sql.Append("Update Finance_Order set Order_Complete='" + Order_Complete + "' where Order_ID in(" + names + ") ");
            }
            else
            {
                // Without a quote the whole string is one parameter. An unquoted "A1,B2" therefore
                // matches only an Order_ID that literally equals "A1,B2", not two separate orders.
                Sql.Append("Update Finance_Order set Order_Complete='" + Order_Complete + "' where Order_ID in( @oid ) ");
                SqlParams = new SqlParam[] { new SqlParam("@oid", oid) };
            }
            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Models.Finance_Order finance_Order)
        {
            StringBuilder Sql = new StringBuilder();
            // Overwrites every column except the key from the model, so any field left unset on
            // the model replaces the stored value. There is no DeleteMark filter, so a
            // soft-deleted order is updated too, and DeleteMark itself can be set back to 1 this
            // way.
            Sql.Append("UPDATE Finance_Order SET Order_MemberID=@Order_MemberID,Order_UserID=@Order_UserID,Order_UserName=@Order_UserName,Order_Date=@Order_Date,Order_Together=@Order_Together,Order_Discount=@Order_Discount,Order_Preferential=@Order_Preferential,Order_Pay=@Order_Pay,Order_Cash=@Order_Cash,Order_POS=@Order_POS,Order_VIP=@Order_VIP,Order_SmallChange=@Order_SmallChange,Order_Complete=@Order_Complete,Register_ID=@Register_ID,DeleteMark=@DeleteMark,Order_Net=@Order_Net,Order_Address=@Order_Address,Order_Phone=@Order_Phone WHERE Order_ID=@Order_ID ");
            SqlParam[] SqlParams =  
			{
				new SqlParam("@Order_ID", finance_Order.Order_ID),
				new SqlParam("@Order_MemberID", finance_Order.Order_MemberID),
				new SqlParam("@Order_UserID", finance_Order.Order_UserID),
				new SqlParam("@Order_UserName", finance_Order.Order_UserName),
				new SqlParam("@Order_Date", finance_Order.Order_Date),
				new SqlParam("@Order_Together", finance_Order.Order_Together),
				new SqlParam("@Order_Discount", finance_Order.Order_Discount),
				new SqlParam("@Order_Preferential", finance_Order.Order_Preferential),
				new SqlParam("@Order_Pay", finance_Order.Order_Pay),
				new SqlParam("@Order_Cash", finance_Order.Order_Cash),
				new SqlParam("@Order_POS", finance_Order.Order_POS),
				new SqlParam("@Order_VIP", finance_Order.Order_VIP),
				new SqlParam("@Order_SmallChange", finance_Order.Order_SmallChange),
				new SqlParam("@Order_Complete", finance_Order.Order_Complete),
				new SqlParam("@Register_ID", finance_Order.Register_ID),
				new SqlParam("@DeleteMark", finance_Order.DeleteMark),
				new SqlParam("@Order_Net", finance_Order.Order_Net),
               new SqlParam("@Order_Address", finance_Order.Order_Address),
                new SqlParam("@Order_Phone", finance_Order.Order_Phone)
			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string order_ID)
        {

            StringBuilder Sql = new StringBuilder();
            // This soft delete keeps the row in the table; clearing DeleteMark is enough to hide
            // it from every read in this class.
            Sql.Append("Update Finance_Order set DeleteMark=0 WHERE Order_ID=@Order_ID ");
            SqlParam[] SqlParams =  
			{
				new SqlParam("@Order_ID", order_ID)			};

            return idb.ExecuteBySql(Sql, SqlParams);
        }

      
        public int Delete(string u_id,string com,string username)
        {
            StringBuilder Sql = new StringBuilder();
            // Soft-deletes every order that matches all three values together, so one call can
            // hide several orders of that user that share one status.
            Sql.Append("Update Finance_Order set DeleteMark=0 WHERE Order_UserID = @Order_UserID and Order_Complete=@Order_Complete and Order_UserName=@Order_UserName");
            SqlParam[] SqlParams =  
            {
                new SqlParam("@Order_UserID", u_id),
                new SqlParam("@Order_Complete", com),
                new SqlParam("@Order_UserName", username)
            };
            return idb.ExecuteBySql(Sql, SqlParams);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Models.Finance_Order GetByKey(string order_ID)
        {
            StringBuilder Sql = new StringBuilder();
            // Deleted orders are excluded, so a soft-deleted ID is looked up the same way as an ID
            // that does not exist.
            Sql.Append("SELECT  Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Date,Order_Together,Order_Discount,Order_Preferential,Order_Pay,Order_Cash,Order_POS,Order_VIP,Order_SmallChange,Order_Complete,Register_ID,DeleteMark,Order_Net,Order_Address,Order_Phone FROM Finance_Order WHERE DeleteMark=1  AND Order_ID=@Order_ID ");
            SqlParam[] SqlParams =  
                    {
				new SqlParam("@Order_ID", order_ID)			};

            IList IList = idb.GetDataListBySQL<Models.Finance_Order>(Sql, SqlParams);


            // If several live rows share the ID, only the first one the helper returns is used. A
            // null result means there is no live order with that ID.
            if (IList.Count > 0)
            {
                return (Models.Finance_Order)IList[0];
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// 获取所有订单记录
        /// </summary>
        /// <returns></returns>
        public IList GetAll()
        {
            StringBuilder Sql = new StringBuilder();
            // Returns every live order, with no paging and no ordering, as a non-generic list of
            // Finance_Order models.
            Sql.Append("SELECT  Order_ID,Order_MemberID,Order_UserID,Order_UserName,Order_Date,Order_Together,Order_Discount,Order_Preferential,Order_Pay,Order_Cash,Order_POS,Order_VIP,Order_SmallChange,Order_Complete,Register_ID,DeleteMark,Order_Net,Order_Address,Order_Phone FROM Finance_Order WHERE DeleteMark=1 ");

            return idb.GetDataListBySQL<Models.Finance_Order>(Sql);

        }

        public System.Collections.Generic.List<Models.Finance_Order> GetAll(string sqlwhere, int PageIndex, int PageSize, ref int count)
        {
            StringBuilder Sql = new StringBuilder();

            // sqlwhere is appended directly after "DeleteMark=1" with no separator, so it must be
            // empty or begin with a space and a connector, for example " and Order_UserID='x'".
            Sql.Append("select * from Finance_Order where DeleteMark=1" + sqlwhere);
 
            // Rows are sorted by Order_Date, newest first, before the page is taken. count is
            // passed by reference through to the paging helper.
            return idb.GetPageList<Models.Finance_Order>(Sql.ToString(), null, "Order_Date", "desc", PageIndex, PageSize, ref count);
        }

        public DataTable GetConsume(string sqlwhere, int PageIndex, int PageSize, ref int count)
        {
            StringBuilder Sql = new StringBuilder();

            // Unlike the paged GetAll, " and " is always added here, so sqlwhere must be a
            // non-empty condition. Column names shared by the two tables, such as Order_ID, must
            // carry a table prefix inside it. Because of the left join, an order with no detail
            // rows still appears once with null product fields, and an order with several detail
            // rows appears once per row.
            Sql.Append("select Order_Complete,Order_Date,Product_Name,Product_ZPrice from Finance_Order left join Finance_OrderInfo on Finance_OrderInfo.Order_ID = Finance_Order.Order_ID where Finance_Order.DeleteMark  = 1 and " + sqlwhere);

            // The result is a DataTable rather than models because the selected columns mix order
            // and order-detail fields; paging again orders by Order_Date descending.
            return idb.GetPageList(Sql.ToString(), null, "Order_Date", "desc", PageIndex, PageSize, ref count);
        }



        #endregion  BasicMethod
    }
}
