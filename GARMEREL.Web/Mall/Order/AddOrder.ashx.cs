/*
 * Places mall orders for the logged-in member and answers with a short plain-text status code. The
 * "status" request value picks a path: "1" and "4" each write an order with its line items and
 * stop at once, "2" builds an unpaid order priced from stored prices, and "6" settles an existing
 * order against the member's balance and grants what its packages carry. Paths that do not stop
 * early share the tail of ProcessRequest: AddOrderFunction writes the order, course and package
 * lines get end dates from Unit, and the cart is cleared. UpdateUser then debits the balance, but
 * only for statuses "3" and "6". Each Response.End stops the request, so the first code written is
 * the only answer the client gets.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.SessionState;
using RM.Common.DotNetBean;
using RM.Common.DotNetUI;
using GARMEREL.Web.T3Sever;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetData;
using CalroTra.Models;
using System.Collections.Generic;

namespace GARMEREL.Web.Mall.Order
{
    /// <summary>
    /// Session state is required so that RequestSession can return the logged-in user, whose id
    /// keys the member record and every order written here.
    /// </summary>
    public class AddOrder : IHttpHandler, IRequiresSessionState
    {

        /// <summary>
        /// Answer codes: "1" success, "2" order or cart step failed, "3" a lookup returned null or
        /// the course order is left pending, "4" a line item or the order insert failed, "5"
        /// balance too low, "6" remote registration or account bookkeeping failed. For status "2"
        /// the answer is the new order id instead.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {

            context.Response.ContentType = "text/plain";
            // Appending two single quotes makes a missing parameter exactly "''", which the course
            // and package checks further down treat as "no items". A present value keeps the
            // quotes on its end, e.g. "abc" becomes "abc''", and is passed on in that form.
            string shopitem = context.Request["shopitem"] + "''";
            string appendiem = context.Request["appenditem"] + "''";
            string Address = context.Request["Address"];
            string phone = context.Request["phone"];
            string courewareid = context.Request["csid"];
            // A fresh id is made on every request; only the paths that create an order use it, and
            // status "6" works on the caller's "oid" instead.
            string orderid = CommonHelper.GetGuid;
            DateTime ordertime = DateTime.Now;
            string status = context.Request["status"];
            // A missing "money" value converts to 0, while a non-numeric one throws. The amount is
            // only used by UpdateUser at the end; status "6" debits the stored order total
            // instead.
            double countmoney = Convert.ToDouble(context.Request["money"]);
            string str = "";
            //产品数量
            string shopcountitem = context.Request["shopcountitem"] ?? "";//课程
            string cwcountitem = context.Request["cwcountitem"] ?? "";   //课件
            string prcountitem = context.Request["Prcountitem"] ?? "";   //产品
            string AppendProduct = context.Request["AppendProduct"];

            LogHelper log = new LogHelper("Buy");
            ADOFinance_OrderInfo finance = new ADOFinance_OrderInfo ();
            PRINOVIO_Member_Main mm = new PRINOVIO_Member_Main();
            ADOBase_UserInfo base_userInfo = new ADOBase_UserInfo();
            ADOBase_AppendProductDetail ADOBase_AppendProductDetail = new ADOBase_AppendProductDetail();
            // The member record is loaded once. Its balances feed the status "6" check and
            // UpdateUser, and its Member_ID is the id used for grants and cart deletion.
            mm = new ADOTKS_Member_Main().GetByKey(RequestSession.GetSessionUser().UserId.ToString());

            string member = mm.Member_ID;
            string name = RequestSession.GetSessionUser().UserName.ToString();

            if (phone == null) { phone = ""; }
            if (Address == null) { Address = ""; }
            Finance_Order order = null;
            bool isT3 = false;

            #region 学员选课
            // Status "1" books a single course for free: one order, one line with a 100-year end
            // date, then the request ends.
            if (status == "1")
            {

                Finance_Order fo = new Finance_Order()
                {
                    Order_ID = orderid,
                    Order_MemberID = RequestSession.GetSessionUser().UserId.ToString(),
                    DeleteMark = 1,
                    Order_Complete = 1,
                    Order_UserID = RequestSession.GetSessionUser().UserId.ToString(),
                    Order_UserName = RequestSession.GetSessionUser().UserName.ToString()
                };
                ADOTKS_LearnToSet All = new ADOTKS_LearnToSet();
                // A fixed settings record decides whether course selection takes effect at once.
                // When Set_IsOpen is 0 the order is stored with Order_Complete 0, and the client
                // is told "3" instead of "1".
                int Set_IsOpen = All.GetByKey("1b9a5577-b7a4-e2cb-e06e-fb49779e25fe").Set_IsOpen;
                if (Set_IsOpen == 0)
                {
                    fo.Order_Complete = 0;
                }
                ADOFinance_Order AO = new ADOFinance_Order();
                // The line item is written only after the order insert reports at least one row,
                // so a line never points at an order that failed to insert.
                if (AO.AddInfoXuanke(fo) > 0)
                {
                    CalroTra.Models.Finance_OrderInfo fi = new CalroTra.Models.Finance_OrderInfo
                    {
                        DeleteMark = 1,
                        Order_ID = orderid,
                        Product_ID = courewareid,
                        Order_EndTime = DateTime.Now.AddYears(100),
                        Product_Name = new ADOTKS_Courseware().GetByKey(courewareid).Courseware_CsName
                    };
                    if (new ADOFinance_OrderInfo().AddByOrderXuanke(fi) > 0)
                    {
                        if (Set_IsOpen == 0)
                        {
                            context.Response.Write("3");
                        }
                        else
                        {
                            context.Response.Write("1");
                        }

                    }
                    else
                    {

                        context.Response.Write("2");
                    }

                }
                else
                {

                    context.Response.Write("2");
                }
                context.Response.End();

            }
            #endregion
            #region 学员选产品

            // Status "4" books every detail of one package ("AppendProduct") as lines of a single
            // completed order, with no price or count.
            if (status == "4")
            {



                Finance_Order fo = new Finance_Order()
                {
                    Order_ID = orderid,
                    Order_MemberID = RequestSession.GetSessionUser().UserId.ToString(),
                    DeleteMark = 1,
                    Order_Complete = 1,
                    Order_UserID = RequestSession.GetSessionUser().UserId.ToString(),
                    Order_UserName = RequestSession.GetSessionUser().UserName.ToString()
                };
                
                ADOFinance_Order AO = new ADOFinance_Order();
                if (AO.AddInfoXuanke(fo) > 0)
                {
                    CalroTra.Dal.ADOBase_AppendProductDetail fi = new CalroTra.Dal.ADOBase_AppendProductDetail();
                    IList<Base_AppendProductDetail> Base_AppendProductDetail = fi.GetAllByAppendProduct_ID(AppendProduct);
                    // Response.End stops the request here, so the loop below never runs on a null
                    // list.
                    if (Base_AppendProductDetail == null)
                    {
                        context.Response.Write("3");
                        context.Response.End();
                    }
                    foreach (Base_AppendProductDetail o in Base_AppendProductDetail)
                    {
                        CalroTra.Models.Finance_OrderInfo Ft = new CalroTra.Models.Finance_OrderInfo
                        {
                            DeleteMark = 1,
                            Order_ID = orderid,
                            Product_ID = o.AppendProductDetail_OtherID,
                            Order_EndTime = DateTime.Now.AddYears(100),
                        };

                        // Only a negative result counts as failure; a detail that fails stops the
                        // loop, and the details already written stay in place.
                        if (finance.AddByOrder(Ft) < 0)
                        {
                            context.Response.Write("4");
                            context.Response.End();
                        }
                    }
                    context.Response.Write("1");
                    context.Response.End();
                }
                else
                {

                    context.Response.Write("2");
                    context.Response.End();
                }



            }
            #endregion
            #region 银联
            // Status "2" prepares an unpaid order (Order_Complete 0). The extra ",Order_Net"
            // column text is handed to AddOrderInfoByCart through AddOrderFunction.
            if (status == "2")
            {
                str = ",Order_Net";
                order = new Finance_Order()
                {
                    Order_ID = orderid,
                    Order_UserID = member,
                    Order_Together = OrderMoney(shopitem, cwcountitem, appendiem, prcountitem),
                    Order_MemberID = member,
                    Order_Date = DateTime.Now,
                    Order_Phone = phone,
                    Order_Address = Address,
                    Order_UserName = name,
                    Order_Complete = 0

                };
                // checklog is the same LogHelper instance as log, so this entry goes to the "Buy"
                // log.
                LogHelper checklog = log;
                checklog.WriteLog(DateTime.Now + "开始提交:" + orderid + ".Name:" + name);


            }
            #endregion
            #region 线下微信
            // Status "6" settles an existing order chosen by "oid". isT3 records that this path
            // was entered, so the remote course registration further down runs only when this
            // branch falls through.
            if (status == "6")
            {
                isT3 = true;
                string oid = context.Request["oid"];
                order = new ADOFinance_Order().GetByKey(oid);
                if (order != null)
                {
                    // The balance is checked against the stored order total before anything is
                    // changed. For example, a balance of 80 against a total of 120 answers "5" and
                    // leaves the order untouched.
                    if (mm.FIN_AvailableMoney < order.Order_Together)
                    {
                        context.Response.Write("5");
                        context.Response.End();
                    }
                    // The order is marked complete first; the balance debit and grants happen only
                    // if that update touched a row. If no order is found, or no row is updated,
                    // the code continues into the shared order path below with this order value.
                    int istrue = new ADOFinance_Order().UpdateOrder_Complete(1, oid);
                    if (istrue > 0)
                    {
                        // The stored order total is debited here, not the client's "money" value;
                        // UpdateUser ends the request with "6" if the account or member write
                        // fails.
                        UpdateUser(context, oid, status, order.Order_Together, mm, member, name);
                        log.WriteLog("修改主订单:" + oid);
                        // The list is non-generic, and each entry is cast to Base_AppendProduct;
                        // each package is then expanded into its detail rows.
                        IList product = finance.GetAppend_ProductIDByOrderid(oid);
                        foreach (object proObject in product)
                        {
                            Base_AppendProduct pro = (Base_AppendProduct)proObject;
                            IList<Base_AppendProductDetail> productlist = ADOBase_AppendProductDetail.GetAllByAppendProduct_ID(pro.AppendProduct_ID);
                            foreach (Base_AppendProductDetail sho in productlist)
                            {
                                Base_AppendProductDetail newsho = sho;
                                // Each detail row grants one membership, chosen by its type text:
                                // user work group, department or role. Rows with any other type
                                // are skipped.
                                switch (newsho.AppendProductDetail_Type)
                                {
                                    case "用户工作组":
                                        base_userInfo.AddBase_UserInfoUserGroup(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                    case "所属部门":
                                        base_userInfo.AddBase_UserStaffOrganize(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                    case "所属角色":
                                        base_userInfo.AddBase_UserRoleByUserID(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                }
                            }
                        }
                        log.WriteLog("购买完成" + oid);
                        context.Response.Write("1");
                        context.Response.End();
                    }

                }


            }
            #endregion
            log.WriteLog("开始进入添加订单.Name" + name);
            // For status "2" the order is the unpaid one built above; for a status "6"
            // fall-through it is the loaded order. A non-positive result answers "4".
            if (AddOrderFunction(order, str) > 0)
            {
                log.WriteLog("已进入添加订单.Name" + name);
                #region 课程
                // Counts in cwcountitem are paired by position with the coursewares in the order
                // GetCwByKey returns them. For example, courses A and B with "2,1" give A a count
                // of 2 and B a count of 1. The list needs at least as many entries as courses
                // returned.
                if (!string.IsNullOrEmpty(shopitem) && shopitem != "''")
                {
                    log.WriteLog("已进入添加课程订单.Name" + name);
                    IList<PRINOVIO_Courseware> cl = new ADOTKS_Courseware().GetCwByKey(shopitem);
                    if (cl == null)
                    {
                        context.Response.Write("3");
                        context.Response.End();
                    }
                    int i = 0;
                    string[] shcountvalue = null;
                    if (cwcountitem != "")
                    {
                        shcountvalue = cwcountitem.Split(',');
                    }
                    bool isT3open = false;
                    LogHelper T3log = new LogHelper("Order");
                    // Remote registration is switched on only when the app setting is exactly the
                    // text "True".
                    if (ConfigHelper.GetAppSettings("T3SeverOpen") == "True")
                    {
                        isT3open = true;
                        T3log.WriteLog("true");
                    }
                    foreach (PRINOVIO_Courseware sho in cl)
                    {
                        int count = Convert.ToInt32(shcountvalue[i]);
                        Finance_OrderInfo fi = new Finance_OrderInfo
                        {
                            DeleteMark = 1,
                            Order_EndTime = Unit(sho.Courseware_Unit, count),
                            Order_ID = orderid,
                            Product_Name = sho.Courseware_CsName,

                            Product_Price = (double)sho.Courseware_Price,
                            Product_Unit = sho.Courseware_Unit,
                            Product_Number = count,
                            Product_ZPrice = (double)sho.Courseware_Price,
                            Product_Type = "2",
                            Append_ProductID = "",

                            Product_ID = sho.Courseware_CsID,
                        };
                        // Only a negative insert result aborts; earlier lines of this order stay
                        // written.
                        if (finance.AddByOrder(fi) < 0)
                        {
                            T3log.WriteLog("1111");
                            context.Response.Write("4");
                            context.Response.End();
                        }
                        if (isT3)
                        {
                            if (isT3open)
                            {
                                T3log.WriteLog("go");
                                CONS_InterfaceSoapClient t = new CONS_InterfaceSoapClient();
                                T3log.WriteLog(member + ":" + sho.Courseware_CsID + ":" + Unit(sho.Courseware_Unit, count));
                                // Unit is called again here and on the log line above, each time
                                // reading the current time, so the end date sent may differ
                                // slightly from the one stored on the line item.
                                string id = t.AddStu_xuanban_info(member, sho.Courseware_CsID, 0F, System.DateTime.Now.ToString(), Unit(sho.Courseware_Unit, count).ToString());
                                // An empty id from the remote service answers "6" and stops. Lines
                                // already inserted for this order are not removed.
                                if (string.IsNullOrEmpty(id))
                                {
                                    context.Response.Write("6");
                                    context.Response.End();
                                }
                                // From here on, the id returned by the service replaces the member
                                // id for the next course call, the package grants, the cart
                                // deletion and UpdateUser's member update.
                                mm.Member_ID = id;
                                member = id;
                                T3log.WriteLog(":" + member);
                            }
                        }
                        i++;
                    }
                }
                #endregion
                #region 产品
                log.WriteLog("已进入添加产品订单.Name" + name);

                // Same positional pairing as the courses: the i-th package takes the i-th entry of
                // prcountitem as its count, and every detail row of that package gets that count,
                // price and end date.
                if (appendiem != "''")
                {

                    IList<Base_AppendProduct> PList = new ADOBase_AppendProduct().GetAppendByKey(appendiem);
                    log.WriteLog(appendiem + "开始解析.Name" + name);
                    if (PList == null)
                    {
                        context.Response.Write("3");
                        context.Response.End();
                    }
                    int i = 0;
                    string[] pvalue = null;
                    log.WriteLog(prcountitem + "开始获取参数.Name" + name);
                    if (prcountitem != "")
                    {
                        pvalue = prcountitem.Split(',');
                    }
                    log.WriteLog(prcountitem + "开始解析参数.Name" + name);
                    foreach (Base_AppendProduct sho in PList)
                    {
                        int count = int.Parse(pvalue[i]);

                        IList<Base_AppendProductDetail> productlist = new ADOBase_AppendProductDetail().GetAllByAppendProduct_ID(sho.AppendProduct_ID);
                        foreach (Base_AppendProductDetail sh in productlist)
                        {
                            Finance_OrderInfo fi = new Finance_OrderInfo
                            {
                                Order_ID = order.Order_ID,
                                Product_ID = sh.AppendProductDetail_OtherID,
                                Append_ProductID = sho.AppendProduct_ID,
                                Product_Type = "2",
                                Product_ZPrice = sho.AppendProduct_Price,
                                Product_Price = sho.AppendProduct_Price,
                                Product_Number = count,
                                Product_Unit = sho.AppendProduct_Unit,
                                Product_Name = sh.AppendProductDetail_OtherName ?? "",
                                Order_EndTime = Unit(sho.AppendProduct_Unit, count),
                                DeleteMark = 1

                            };
                            log.WriteLog("订单号:" + orderid + ".Name:" + name + ".Time:" + DateTime.Now);
                            if (finance.AddByOrder(fi) < 0)
                            {
                                log.WriteLog("订单号:" + orderid + ".Name:" + name + "false");
                                context.Response.Write("4");
                                context.Response.End();
                            }
                            log.WriteLog("订单号:" + orderid + ".Name:" + name + "OK");
                        }
                        // Memberships are granted only for an order already marked complete. A
                        // status "2" order is built with Order_Complete 0, so its package grants
                        // are not made on this path.
                        if (order.Order_Complete == 1)
                        {
                            IList<Base_AppendProductDetail> productlist1 = ADOBase_AppendProductDetail.GetAllByAppendProduct_ID(sho.AppendProduct_ID);
                            foreach (Base_AppendProductDetail pro1 in productlist1)
                            {
                                Base_AppendProductDetail newsho = pro1;
                                switch (newsho.AppendProductDetail_Type)
                                {
                                    case "用户工作组":
                                        base_userInfo.AddBase_UserInfoUserGroup(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                    case "所属部门":
                                        base_userInfo.AddBase_UserStaffOrganize(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                    case "所属角色":
                                        base_userInfo.AddBase_UserRoleByUserID(member, newsho.AppendProductDetail_OtherID);
                                        break;
                                }
                            }


                        }

                        i++;
                    }
                }
                log.WriteLog("已退出添加订单.Name" + name);

                #endregion
            }
            else
            {
                context.Response.Write("4");
                context.Response.End();
            }
            // Cart rows are deleted for the same item lists and the current member id; a negative
            // result answers "2" after the order and lines are already stored.
            if (finance.DelByCart(shopitem, appendiem, member) < 0)
            {
                log.WriteLog("执行删除购物车");
                context.Response.Write("2");
                context.Response.End();
            }
            // The client-sent amount is passed here, but UpdateUser changes nothing unless status
            // is "3" or "6".
            UpdateUser(context, orderid, status, countmoney, mm, member, name);
          
            if (status == "2")
            {
              //删除生成的订单
                new ADOFinance_Order().Delete(member , "3",name);
                // The client gets the new order id instead of "1" so it can refer to the unpaid
                // order afterwards.
                context.Response.Write(orderid);
                context.Response.End();
            }
            context.Response.Write("1");
            context.Response.End();

        }



        /// <summary>
        /// Debits an order total from a member. It writes a negative account entry first and then
        /// the member's new bill count, consumed money and available money. If the member update
        /// fails after the account entry was added, that entry stays and the request ends with "6".
        /// For any status other than "3" or "6" nothing is written.
        /// </summary>
        private static void UpdateUser(HttpContext context, string orid, string status, double order_Together, PRINOVIO_Member_Main mm, string userid, string username)
        {
            PRINOVIO_Member_Main mmnew = new PRINOVIO_Member_Main();
            if (status == "3" || status == "6")
            {

                mmnew.Member_ID = mm.Member_ID;
                // Example: bill count 4, consumed 300, available 500 and a total of 120 give 5,
                // 420 and 380. Only these fields and Member_ID are set on the new record.
                mmnew.FIN_BillCount = mm.FIN_BillCount + 1;
                mmnew.FIN_ConsumedMoney = mm.FIN_ConsumedMoney + order_Together;
                mmnew.FIN_AvailableMoney = mm.FIN_AvailableMoney - order_Together;
                Finance_Account acount = new Finance_Account
                {
                    Account_ID = CommonHelper.GetGuid,

                    Account_POS = -order_Together,
                    Account_VIP = -order_Together,
                    Account_Cash = 0d,
                    Account_Type = LanguageHelper.GetKey("Mall_gmkj", ""),
                    Account_OrderID = orid,
                    Account_State = 0,
                    Member_ID = userid,
                    UserID = userid,
                    UserName = username,
                    Account_Date =System.DateTime.Now.ToShortDateString()
                    
                };
                if (!(new ADOFinance_Account().addAcount(acount) > 0))
                {
                    LogHelper checklog = new LogHelper("order");
                    checklog.WriteLog("fa false");
                    context.Response.Write("6");
                    context.Response.End();
                }
                if (!(new ADOTKS_Member_Main().UpdateMember_MainByMemberid(mmnew) > 0))
                {
                    LogHelper checklog = new LogHelper("order");
                    checklog.WriteLog("Member false");
                    context.Response.Write("6");
                    context.Response.End();
                }
            }
        }

        /// <summary>
        /// 订单总价: 按库里课程和产品的价格乘数量算 (同下单时写的订单明细), 不用客户端传来的金额
        /// </summary>
        private static double OrderMoney(string shopitem, string cwcountitem, string appendiem, string prcountitem)
        {
            // Course prices and package prices are summed separately, each with its own index into
            // its count list. Null lookups count as no items, so they add nothing.
            double money = 0;
            int i = 0;
            if (shopitem != "''")
            {
                foreach (PRINOVIO_Courseware sho in new ADOTKS_Courseware().GetCwByKey(shopitem) ?? new List<PRINOVIO_Courseware>())
                {
                    // The count list is split again for every item and read by position. For
                    // example, prices 100 and 50 with "2,1" add 200 + 50 = 250. Fewer counts than
                    // items throws.
                    money += (double)sho.Courseware_Price * Convert.ToInt32(cwcountitem.Split(',')[i++]);
                }
            }
            i = 0;
            if (appendiem != "''")
            {
                foreach (Base_AppendProduct sho in new ADOBase_AppendProduct().GetAppendByKey(appendiem) ?? new List<Base_AppendProduct>())
                {
                    money += sho.AppendProduct_Price * int.Parse(prcountitem.Split(',')[i++]);
                }
            }
            return money;
        }

        public int AddOrderFunction(Finance_Order order, string coulmu)
        {
            ADOFinance_Order fin = new ADOFinance_Order();
            // The column text, ",Order_Net" for status "2" and empty otherwise, is passed on
            // unchanged with the order; the row count it returns decides whether lines are added.
            return fin.AddOrderInfoByCart(coulmu, order);
        }



        public bool IsReusable
        {
            get
            {
                // Returning false makes ASP.NET create a new handler instance for each request
                // instead of reusing one.
                return false;
            }
        }
        /// <summary>
        /// Turns a price unit and a count into an end date counted from now. Yearly, daily and
        /// monthly units are recognised in both label sets, e.g. "A$ / day" with count 10 gives ten
        /// days from now. Any other unit, including null, gives now plus 99 years.
        /// </summary>
        public DateTime Unit(string unit, int count)
        {
            switch (unit)
            {
                case "元/年":
                    return DateTime.Now.AddYears(count);
                case "A$ / year":
                    return DateTime.Now.AddYears(count);
                case "A$ / day":
                    return DateTime.Now.AddDays(count);
                case "元/天":
                    return DateTime.Now.AddDays(count);
                case "元/月":
                    return DateTime.Now.AddMonths(count);
                case "A$ / month":
                    return DateTime.Now.AddMonths(count);
                default:
                    return DateTime.Now.AddYears(99);
            }
        }
    }
}
