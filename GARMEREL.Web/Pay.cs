/*
 * Records a completed payment. A trade number starting with A is a course purchase: the order is
 * marked fully or partly paid. When it is fully paid and not yet booked, the buyer gets the
 * groups, departments and roles of the order's append products, member totals rise, an account
 * entry is added and the T3 service is optionally told. Any other trade number is a recharge whose
 * user id starts at character 12; it adds one account entry per trade number and raises the
 * member's available money. Both paths may then send a payment text message through MSMSend.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Web;
using System.Data;
using RM.Common.DotNetCode;
using GARMEREL.Busines.DAL;
using RM.Common.DotSend;
using RM.DataBase;
using RM.DataBase.DataBase.SqlServer;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetConfig;
using GARMEREL.Web.T3Sever;
public class Pay
{
    public static void SaveTradeOrder(string out_trade_no, string total_fee, string price, string paytype)
    {
        Finance_Account acount = new Finance_Account();
        ADOFinance_Account acountbll = new ADOFinance_Account();


        ISendInform sendinfo = new SendMSM();
        IDbHelper DbBase = new SqlServerHelper("");
        LogHelper log = new LogHelper("login");
        System.Data.DataTable PRINOVIO_SMSSend;
        // A fresh table per call holds the SMS rows that MSMSend fills and bulk-imports; its
        // columns must match the fields MSMSend writes.
        PRINOVIO_SMSSend = new System.Data.DataTable { TableName = "PRINOVIO_SMSSend" };
        PRINOVIO_SMSSend.Columns.Add("smsid", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("User_ID", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("send_Name", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("send_Mobile", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("send_Content", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("send_Status", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("send_Time", System.Type.GetType("System.String"));
        PRINOVIO_SMSSend.Columns.Add("deletemark", System.Type.GetType("System.String"));
        //A:在线购买课件支付 B:在线充值支付
        if (out_trade_no.IndexOf("A") == 0)
        {
            Finance_Order order = new Finance_Order();
            ADOFinance_Order orderbll = new ADOFinance_Order();
            order = orderbll.GetByKey(out_trade_no.Substring(1));
            if (order != null)
            {
                order.Order_Net = Convert.ToDouble(total_fee);
                // Paying at least the order total completes it (1), and paying less marks it
                // partly paid (2), e.g. total 100 and paid 80 gives 2.
                if (order.Order_Net >= order.Order_Together)
                {
                    order.Order_Complete = 1;
                }
                else
                {
                    order.Order_Complete = 2;
                }

                // The order is updated on every call, before the check for an existing account
                // entry.
                orderbll.Update(order);
                Finance_Account accountm = acountbll.GetByOrderID(order.Order_ID);
                // An existing account entry for this order means the payment was already booked,
                // so the grants and totals are skipped.
                if (accountm == null)
                {
                    // The entry records the paid amount as POS and the order total as a negative
                    // VIP amount, e.g. paying 100 on a 100 order gives POS 100, VIP -100.
                    Finance_Account account = new Finance_Account
                    {
                        Account_ID = CommonHelper.GetGuid,
                        Account_POS = order.Order_Net,
                        Account_VIP = -order.Order_Together,
                        Account_Cash = 0,
                        Account_Type = "购买课件",
                        Account_OrderID = order.Order_ID,
                        Account_State = 0,
                        Member_ID = order.Order_MemberID,
                        UserID = order.Order_UserID,
                        UserName = order.Order_UserName,
                        Account_Date = DateTime.Now.ToShortDateString()
                    };
                    // The entry is saved only for a completed order, so an underpaid order leaves
                    // no account entry and a later call for it reaches this point again.
                    if (order.Order_Complete == 1)
                    {
                       
                        ADOFinance_OrderInfo orderinfobll = new ADOFinance_OrderInfo();
                        ADOBase_UserInfo userinfobll = new ADOBase_UserInfo();
                        ADOBase_AppendProductDetail appendbll = new ADOBase_AppendProductDetail();
                        IList appendlist = orderinfobll.GetAppend_ProductIDByOrderid(order.Order_ID);
                        // Each product's detail rows grant access by type, adding a user group, a
                        // department or a role keyed by AppendProductDetail_OtherID; other types
                        // are ignored.
                        foreach (Base_AppendProduct product in appendlist)
                        {
                            IList<CalroTra.Dal.Base_AppendProductDetail> Appendist = (IList<CalroTra.Dal.Base_AppendProductDetail>)appendbll.GetAllByAppendProduct_ID(product.AppendProduct_ID);
                            foreach (CalroTra.Dal.Base_AppendProductDetail appdetail in Appendist)
                            {
                                switch (appdetail.AppendProductDetail_Type)
                                {
                                    case "用户工作组":
                                        userinfobll.AddBase_UserInfoUserGroup(account.Member_ID, appdetail.AppendProductDetail_OtherID);
                                        break;
                                    case "所属部门":
                                        userinfobll.AddBase_UserStaffOrganize(account.Member_ID, appdetail.AppendProductDetail_OtherID);
                                        break;
                                    case "所属角色":
                                        userinfobll.AddBase_UserRoleByUserID(account.Member_ID, appdetail.AppendProductDetail_OtherID);
                                        break;
                                    default:
                                        break;
                                }

                            }
                        }


                        PRINOVIO_Member_Main memmain = new ADOTKS_Member_Main().GetByKey(account.Member_ID);
                        // A missing member summary is first inserted with zero totals so the
                        // update below has a row to change.
                        if (memmain == null)
                        {
                            memmain = new PRINOVIO_Member_Main()
                            {
                                FIN_AvailableMoney = 0,
                                FIN_BillCount = 0,
                                FIN_ConsumedMoney = 0,
                                FIN_Discount = 0,
                                FIN_DiscountMoney = 0,
                                Member_ID = account.Member_ID,
                            };
                            new ADOTKS_Member_Main().Add(memmain);
                        }
                        memmain.Member_ID = memmain.Member_ID;
                        // One more bill and the paid amount are added, e.g. count 3 and consumed
                        // 50 become 4 and 150 after paying 100.
                        memmain.FIN_BillCount = memmain.FIN_BillCount + 1;
                        memmain.FIN_ConsumedMoney = memmain.FIN_ConsumedMoney + order.Order_Net;
                        memmain.FIN_AvailableMoney = memmain.FIN_AvailableMoney;

                        acountbll.addAcount(account);
                        new ADOTKS_Member_Main().UpdateMember_MainByMemberid(memmain);
                        // T3 sync runs only when the T3SeverOpen setting is exactly the string
                        // True; its exceptions are not caught here.
                        if (ConfigHelper.GetAppSettings("T3SeverOpen") == "True")
                        {

                            //添加到T3MD
                            log.WriteLog(total_fee);
                            CONS_InterfaceSoapClient c = new CONS_InterfaceSoapClient();
                            c.Add_T3Finance_List(memmain.Member_ID, total_fee, "支付宝或贝宝", "消费", "充值", memmain.Member_Name, "教学消费购买");
                            log.WriteLog("教学系统消费购买");
                            ADOFinance_OrderInfo Finance_OrderInfobll = new ADOFinance_OrderInfo();
                            // Single quotes in the order id are doubled so it stays inside the
                            // quoted literal of the filter.
                            IList<Finance_OrderInfo> Finance_OrderInfolist = (IList<Finance_OrderInfo>)Finance_OrderInfobll.GetAll(" and Order_ID='" + order.Order_ID.Replace("'", "''") + "'");
                            foreach (Finance_OrderInfo Info in Finance_OrderInfolist)
                            {
                                // Each order line is sent with its product id, the current time
                                // and the line's end time.
                                c.AddStu_xuanban_info(order.Order_UserID, Info.Product_ID, 0, DateTime.Now.ToString(), Info.Order_EndTime.ToString());
                            }
                        }
                    }
                }
            }



            // The text message is sent whenever the order exists, whether or not the booking above
            // ran.
            if (order != null)
            {
                MSMSend(PRINOVIO_SMSSend, DbBase, log, sendinfo, order.Order_UserID, total_fee);
            }
        }
        else
        {
            // The user id is everything from character 12 on, e.g. 000000000000u42 gives u42; a
            // shorter trade number throws.
            string userid = out_trade_no.Substring(12);
            acount.Account_ID = CommonHelper.GetGuid;
            acount.Account_Cash = 0;
            acount.Account_Explain = "在线充值";
            acount.Account_OrderID = out_trade_no;
            acount.Account_State = 0;
            acount.Account_POS = 0;
            // A recharge credits VIP with the full amount and leaves POS and cash at 0.
            acount.Account_VIP = Convert.ToDouble(total_fee);
            // Pay types 1, 2 and 3 set the account type; any other value leaves it unset.
            if (paytype == "1")
            {
                acount.Account_Type = "支付宝充值";
            }
            else if (paytype == "2")
            {
                acount.Account_Type = "payply充值";
            }
            else if (paytype == "3")
            {
                acount.Account_Type = "易宝支付";
            }
            acount.Member_ID = userid;
            acount.UserID = userid;
            Finance_Account accountm = acountbll.GetByOrderID(out_trade_no);
            // Only one account entry is kept per trade number, so a repeated notification for the
            // same recharge does not credit twice.
            if (accountm == null)
            {
                acount.Account_Date = DateTime.Now.ToString();
                int result = acountbll.Add(acount);
                // The member balance changes only when the insert reports a positive result.
                if (result > 0)
                {
                    //用户中心点滴金额统计
                    log.WriteLog(result + "");
                    ADOTKS_Member_Main memberbll = new ADOTKS_Member_Main();
                    PRINOVIO_Member_Main membermain = memberbll.GetByKey(userid);
                    // A new summary starts with total_fee as available money, while an existing
                    // one has price added to it.
                    if (membermain == null)
                    {
                        PRINOVIO_Member_Main newmembermain = new PRINOVIO_Member_Main()
                        {
                            FIN_AvailableMoney = Convert.ToDouble(total_fee),
                            FIN_BillCount = 0,
                            FIN_ConsumedMoney = 0,
                            FIN_Discount = 0,
                            FIN_DiscountMoney = 0,
                            Member_ID = userid,
                        };
                        memberbll.Add(newmembermain);
                    }
                    else
                    {
                        membermain.FIN_AvailableMoney = membermain.FIN_AvailableMoney + Convert.ToDouble(price);
                        membermain.Member_ID = userid;
                        memberbll.Update(membermain);
                    }
                    if (ConfigHelper.GetAppSettings("T3SeverOpen") == "True")
                    {
                        try
                        {
                            //添加到T3MD
                            log.WriteLog(total_fee);
                            CONS_InterfaceSoapClient c = new CONS_InterfaceSoapClient();
                            c.Add_T3Finance_List(userid, total_fee, "支付宝或贝宝", "消费", "充值", "个人", "教学系统充值");
                            log.WriteLog("教学系统充值完成");
                        }
                        catch (Exception ex)
                        {
                            log.WriteLog(ex.ToString());
                            // throw; rethrows the original exception after logging, keeping its
                            // stack trace for the caller.
                            throw;
                        }
                    }

                }
            }
            // The message is sent on every recharge call, including repeats that skipped the
            // credit.
            MSMSend(PRINOVIO_SMSSend, DbBase, log, sendinfo, userid, total_fee);
        }
    }
    /// <summary>
    /// Sends the payment message only when the fasongduanxin setting exists and its Set_IsOpen is
    /// 1.
    /// </summary>
    public static void MSMSend(System.Data.DataTable PRINOVIO_SMSSend, IDbHelper idb, LogHelper log, ISendInform sendinfo, string userid, string total_fee)
    {

        PRINOVIO_LearnToSet SSMSSend = new ADOTKS_LearnToSet().GetByKey("fasongduanxin");
        if (SSMSSend != null)
        {
            if (SSMSSend.Set_IsOpen == 1)
            {

                // Quotes are doubled for the SQL literal, and at most 100 matching users are read.
                string strWhere = " and User_ID in ('" + userid.Replace("'", "''") + "')";
                IList userlist = new ADOBase_UserInfo().GetAll(100, strWhere);
                if (userlist != null && userlist.Count > 0)
                {
                    string usermob = "";
                    // Phones are joined with commas, e.g. p1,p2, so one send reaches every matched
                    // user, and each user also gets a row with status 未发送.
                    foreach (Base_UserInfo user in userlist)
                    {
                        if (usermob == "")
                        {
                            usermob = user.Phone;
                        }
                        else
                        {
                            usermob = usermob + "," + user.Phone;
                        }
                        DataRow newrow = PRINOVIO_SMSSend.NewRow();
                        newrow["smsid"] = CommonHelper.GetGuid;
                        newrow["User_ID"] = user.User_ID;
                        newrow["send_Name"] = user.User_Name;
                        newrow["send_Mobile"] = user.Phone;
                        newrow["send_Content"] = LanguageHelper.GetKey("sendcontent", "") + "　" + total_fee;
                        newrow["send_Status"] = "未发送";
                        newrow["send_Time"] = DateTime.Now.ToString();
                        newrow["deletemark"] = "1";
                        // Rows.Add with ItemArray adds a new row holding the same values.
                        PRINOVIO_SMSSend.Rows.Add(newrow.ItemArray);
                    }
                    // The rows are bulk-imported before the send, and the send result is only
                    // logged, not written back to the rows.
                    bool flag = idb.SqlBulkCopyImport(PRINOVIO_SMSSend);
                    string result = sendinfo.SendInform(usermob, LanguageHelper.GetKey("sendcontent", "") + "　" + total_fee, "", "");
                    log.WriteLog("缴费短信发送" + result);
                }
            }
        }

    }
}
