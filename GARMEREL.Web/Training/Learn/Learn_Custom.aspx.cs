/*
 * Shows a learning page for the courseware named by the Key query value, limits access to paid
 * courses and counts views. Page_Load loads the course. When its state is non-zero, it requires a
 * session user who either has an order for the course or has it in a training plan; otherwise it
 * writes a message and ends the response. It then fills csname and json from the course and its
 * learning model. Last, SeeNumber raises the view counter at most once per browser cookie.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CalroTra.Dal;
using RM.Common.DotNetUI;
using GARMEREL.Busines;
using RM.Common.DotNetBean;
using RM.Common.DotNetCode;
using System.Data;
using RM.Common.DotNetConfig;
using Senparc.Weixin.MP.CommonAPIs;
using CalroTra.Models;

namespace GARMEREL.Web.Training.Learn
{
    public partial class Learn_Custom : System.Web.UI.Page
    {
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();
        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        /// <summary>
        /// Learning model data with every double quote backslash-escaped, e.g. {"a":1} becomes
        /// {\"a\":1}. It stays empty unless the model data holds at least one double quote.
        /// </summary>
        public string json = "";
        public string csname = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                PRINOVIO_Courseware courObj = null;
                if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
                {
                    courObj = csdal.GetByKey(Request.QueryString["Key"].ToString());
                    // An unknown key returns before SeeNumber, so no view is counted and csname
                    // and json stay empty.
                    if (courObj == null)
                    {
                        return;
                    }

                    //如果是收费课程的话判断是否登录、是否购买
                    if (courObj.Courseware_State != 0)
                    {
                        // Response.End throws ThreadAbortException, so the order lookup below is
                        // never reached for a visitor with no session user.
                        if (RequestSession.GetSessionUser() == null)
                        {
                            Response.Write("<center>"+LanguageHelper.GetKey("Learn_notlogin")+"<br /><" + "a" + " href='/'>"+LanguageHelper.GetKey("Learn_huisy")+"</" + "a" + "></center>");
                            Response.End();
                        }

                        //判断是否有购买此课程
                        var lsOrder =
                            new ADOFinance_OrderInfo().GetOrderInfoByUserID(
                                RequestSession.GetSessionUser().UserId.ToString()) ;

                        // Any order whose Product_ID matches the course grants access. With none,
                        // a training plan that includes the course is the fallback.
                        if (lsOrder.Where(p => p.Product_ID == courObj.Courseware_CsID).Count() <= 0)
                        {
                            //看是否计划中课程
                            var planlist = new ADOTKS_TrainingPlan().GetPlanCs(RequestSession.GetSessionUser().UserId.ToString(), courObj.Courseware_CsID);
                            if (planlist <= 0)
                            {
                                Response.Write("<center>" + LanguageHelper.GetKey("Learn_notmai") + "<br /><" + "a" + " href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</" + "a" + "></center>");
                                Response.End();
                            }
                        }
                       
                    }
                    csname = courObj.Courseware_CsName;
                    PRINOVIO_LearningModel learningModelBll = new ADOTKS_LearningModel().GetLearningModelByModelName(courObj.Courseware_Pattern, "");
                  
                    if (learningModelBll != null)
                    {
                        if (!string.IsNullOrEmpty(learningModelBll.Learning_DataJson) && learningModelBll.Learning_DataJson.Contains("\""))
                        {
                            json = learningModelBll.Learning_DataJson.Replace("\"", "\\\"");
                        }

                    }
                }

                SeeNumber();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so the ThreadAbortException raised by Response.End passes through,
                // instead of being caught below and replaced by the generic course error message.
                throw;
            }
            catch (Exception ex)
            {

                Response.Write("<center>".ToString() + RM.Common.DotNetConfig.LanguageHelper.GetKey("Learn_courerr").ToString() + "<br /><" + "a" + " href='/'>".ToString() + LanguageHelper.GetKey("Learn_huisy").ToString() + "</" + "a" + "></center>");
                Response.End();
            }

        }

        public void SeeNumber()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                // An empty cookie value means this browser has not viewed the course yet. Writing
                // the cookie afterwards keeps reloads from raising Courseware_CsTeachingCount
                // again.
                if (CookieHelper.GetCookie(Request.QueryString["Key"].ToString()) == "")
                {
                    csdal.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
            }
        }
    }
}
