/*
 * Redeems a prepaid card for the signed-in user. Page_Load sends visitors without a session user
 * to the site root and otherwise stores the user's account name. Save_Click looks the card up by
 * the typed ID and password, grants the rights tied to the card's batch to the session user, adds
 * the card's money to a member, then updates the card and writes a finance account entry. Each of
 * those last three writes runs only when the one before it reports at least one affected row.
 */
using GARMEREL.Busines.DAL;
using GARMEREL.Busines.IDAO;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using RM.Common.DotNetUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using CalroTra.Dal;
using CalroTra.Models;

namespace GARMEREL.Web.Finance
{
    public class Finance_RechargeCard : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlInputText Card_ID;
        protected HtmlInputText Card_Pwd;
        protected LinkButton Save;

         /// <summary>
         /// Set on every load from the session user; it stays empty when there is none.
         /// </summary>
         public string useraccount = "";
        /// <summary>
        /// Starting member object; Save_Click replaces it with the member loaded by key before
        /// anything is changed.
        /// </summary>
        private PRINOVIO_Member_Main mm = new PRINOVIO_Member_Main();
        /// <summary>
        /// These three data-access objects are created with each page instance and used only by
        /// Save_Click.
        /// </summary>
        ADOFinance_card cardal = new ADOFinance_card();
        ADOFinance_Account adao = new ADOFinance_Account();
        ADOTKS_Member_Main mdao = new ADOTKS_Member_Main();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() == null)
            {
                // Response.Redirect with its default arguments ends the request here, so the rest
                // of the load does not run for visitors without a session.
                Response.Redirect("/");

            }
            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
                useraccount = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserAccount.ToString();
            }
           
        }

        protected void Save_Click(object sender, EventArgs e)
        {

            // Optional member ID from the request. When it is present and non-empty, the card's
            // money goes to that member instead of the session user, while the batch rights below
            // still go to the session user.
            string id = Request["key"];

            if (RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
            {
               
                  // Only the first returned row is used; a null table and an empty table both end
                  // in the same Finance_heduixxk error.
                  DataTable dt = cardal.GetIDandPwdbyEndTime(Card_ID.Value, Card_Pwd.Value);
                  if (dt != null)
                  {
                      if (dt.Rows.Count > 0)
                      {

                          string userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();

                          CalroTra.Dal.ADOFinance_cardRight cardRightDal = new CalroTra.Dal.ADOFinance_cardRight();
                          // Loads the rights set up for the card's batch. The batch number goes
                          // inside a quoted literal, with each single quote doubled.
                          IList<CalroTra.Models.Finance_cardRight> card_RightList = cardRightDal.GetAll(" and Card_batchNum='" + Convert.ToString(dt.Rows[0]["Card_BatchNum"]).Replace("'", "''") + "'");
                          if (card_RightList != null)
                          {
                              if (card_RightList != null && card_RightList.Count > 0)
                              {
                                  RM_UserInfo_IDAO iuser_dal = new RM_UserInfo_Dal();
                                  CalroTra.Dal.ADOBase_UserInfo userinfodal = new CalroTra.Dal.ADOBase_UserInfo();
                                  // Each right's OthDis label picks one of three Add calls for the
                                  // session user, each passed that right's Othid. Rights with any
                                  // other label are skipped, and a right listed twice is added
                                  // twice.
                                  foreach (CalroTra.Models.Finance_cardRight dd in card_RightList)
                                  {
                                      string othDis = dd.OthDis;
                                      switch (othDis)
                                      {
                                          case "所属角色":
                                              userinfodal.AddBase_UserRoleByUserID(userid, (dd.Othid));
                                              break;
                                          case "所属部门":
                                              userinfodal.AddBase_UserStaffOrganize(userid, (dd.Othid));
                                              break;
                                          case "用户工作组":
                                              userinfodal.AddBase_UserInfoUserGroup(userid, (dd.Othid));
                                              break;
                                          default:
                                              break;
                                      }
                                  }
                              }
                          }

                          double money = Convert.ToDouble(dt.Rows[0]["Card_Money"]);
                            if (money < 0)
                            {
                                ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Finance_heduijine"));
                                 
                            }
                            if (id != null && id != "")
                            {
                               
                                mm=mdao.GetByKey(id);

                            }
                            else
                            {
                               
                                mm = mdao.GetByKey(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString());

                            }
                            // Worked example: a balance of 50 and a card worth 30 give 80, and a
                            // bill count of 3 becomes 4. The member object is then saved by its
                            // member ID.
                            mm.FIN_AvailableMoney = mm.FIN_AvailableMoney + money;
                            mm.FIN_BillCount = mm.FIN_BillCount + 1;
                            if (mdao.UpdateMember_MainByMemberid(mm) > 0)
                            {
                                // The card is updated with 0 only after the member update has
                                // succeeded; if this call reports no rows, no account entry is
                                // written.
                                if (cardal.UpdateCardMoney(0, dt.Rows[0]["Card_ID"].ToString()) > 0)
                                {
                                    // Ledger entry for the redemption. The whole amount is booked
                                    // as Account_VIP, with cash and POS at zero. The member ID
                                    // comes from the credited member, and the operator comes from
                                    // the session user.
                                    CalroTra.Models.Finance_Account fa = new CalroTra.Models.Finance_Account();
                                    fa.Account_ID = RM.Common.DotNetCode.CommonHelper.GetGuid;
                                    fa.Account_Type = LanguageHelper.GetKey("Finance_xxkchongzhi") ?? "";
                                    fa.Account_Cash = 0;
                                    fa.Account_POS = 0;
                                    fa.Account_VIP = money;
                                    fa.Account_OrderID = LanguageHelper.GetKey("nothing") ?? "";
                                    fa.Member_ID = mm.Member_ID;
                                    fa.UserID = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();
                                    fa.UserName = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName.ToString();
                                    // ToShortDateString formats by the server's current culture,
                                    // so the stored text depends on that setting.
                                    fa.Account_Date = DateTime.Now.ToShortDateString();
                                    fa.Account_Explain = LanguageHelper.GetKey("Finance_xxkchongzhi") ?? "";
                                    fa.Account_State = 0;
                                    if (adao.addAcount(fa) > 0)
                                    {
                                        ShowMsgHelper.AlertMsg(LanguageHelper.GetKey("CG"));
                                          
                                    }
                                    else
                                    {
                                        ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("SB"));
                                          
                                    }

                                }
                            }
                            else
                            {
                                  // Reached when the member update reports no affected rows; the
                                  // card and the ledger are left untouched.
                                  ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Finance_wangxiaohy"));
                                 
                            }



                      }
                      else
                      {
                          ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Finance_heduixxk"));
                          
                      }

                  }
                  else
                  {
                      ShowMsgHelper.Alert_Error(LanguageHelper.GetKey("Finance_heduixxk"));
                      
                  }
                  

            }
            else
            {
               
                // Clicking without a session user sends the visitor to the mall login page.
                Response.Redirect("/Mall/Slogin.aspx");
            }
        }
    }

}
