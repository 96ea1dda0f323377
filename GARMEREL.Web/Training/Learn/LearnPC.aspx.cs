/*
 * Course player page. When a "plankey" is present, the load first counts one view per browser
 * cookie and adds a learning record, subject to the plan's limit. bind then clears the user's
 * cached course list, loads the course and checks access, ending the response with a message when
 * access fails. DownShareList builds the attachment HTML, and the last steps set face data and a
 * user key. The public string fields are read by the page markup. Any Response.End in these steps
 * stops the rest of the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CalroTra.Models;
using CalroTra.Dal;
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetCode;
using RM.Common.DotNetJson;
using GARMEREL.Busines;
using System.Collections;
using RM.Common.DotNetRedis;

namespace GARMEREL.Web.Training.Learn
{
    public class LearnPC : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        public string csname = "";
        public string ziyuan = "";//课件资源
        public string varstring = "";
        public string bofang = "";//播放器js代码。
        public string jiaoben = "";//教案列表html
        public string zhishidian = "";//知识点html
        public string downbutton = "";
        public string faceid = "";
        /// <summary>
        /// Set by Record from the session user before the record counts are compared.
        /// </summary>
        string uid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden IShidDown;
        ADOTKS_CoursewareDetail Detaildal = new ADOTKS_CoursewareDetail();

        ADOTKS_Courseware csdal = new ADOTKS_Courseware();
        ADOTKS_TrainingPlan atpd = new ADOTKS_TrainingPlan();
        PRINOVIO_TrainingPlan atpm = new PRINOVIO_TrainingPlan();
        ADOTKS_TrainingPlanCS tpd = new ADOTKS_TrainingPlanCS();
        PRINOVIO_TrainingPlanCS tpm = new PRINOVIO_TrainingPlanCS();
        ADOTKS_TrainingRecord trd = new ADOTKS_TrainingRecord();
        PRINOVIO_TrainingRecord trm = new PRINOVIO_TrainingRecord();
        HashOperator adoredis = new HashOperator();
        public string userid = "";
        public string faceImg = "";
        /// <summary>
        /// iscensor, varstring, ziyuan, bofang, jiaoben, zhishidian and shareList keep their
        /// initial values throughout this class.
        /// </summary>
        public string iscensor = "0";
        public string userkey = "";
        public string key = "";
        public string shareList = "";


        public string html = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            //插入学习记录
            if (!string.IsNullOrEmpty(Request["plankey"])) {
                // SeeNumber and Record run only for plan visits; bind and DownShareList run on
                // every request.
                SeeNumber();
                Record();
            }
            bind();
            DownShareList();

            if (RequestSession.GetSessionUser() != null)
            {
                faceid = RequestSession.GetSessionUser().faceid.ToString();

                // Falls back to the User_Image.ashx handler URL with the user id when the session
                // has no face image.
                if (!string.IsNullOrEmpty((RequestSession.GetSessionUser().faceImg.ToString() ?? "")))
                    faceImg = RequestSession.GetSessionUser().faceImg.ToString();
                if (string.IsNullOrEmpty(faceImg))
                    faceImg = "/Mall/User_Image.ashx?id=" + RequestSession.GetSessionUser().UserId.ToString();
            }

            key = Request.QueryString["Key"].ToString();
            if (RequestSession.GetSessionUser() != null)
                userkey = RequestSession.GetSessionUser().UserId + "";
            else
            {
                // Anonymous visitors get a key made of seconds, day and four fraction digits plus
                // a random 10–99, giving 10 digits.
                Random r = new Random();
                string w = string.Format("{0}{1}", DateTime.Now.ToString("ssddffff"), r.Next(10, 100));
                userkey = w;
            }
        }

        /// <summary>
        /// Runs only when the "peixunjihua" setting exists with Set_IsOpen 0. A record is added
        /// while the plan's allowed count exceeds the user's existing records for the course. With
        /// PCLearning 3 and 2 records a third is added; with 3 records the alert closes the window.
        /// A missing plan-course row yields 0, so the alert fires. Other exceptions, such as no
        /// session user, are swallowed.
        /// </summary>
        private void Record() {
            try {
                var plan = new ADOTKS_LearnToSet().GetByKey("peixunjihua");
                if (plan != null)
                {
                    if (plan.Set_IsOpen == 0)//开关
                    {
                        var Courwareid = Request.QueryString["Key"].ToString();//课件Id
                        uid = RequestSession.GetSessionUser().UserId.ToString();
                        if (allRecord(Courwareid) > RecordCount(uid, Courwareid))
                        {
                            trm.TR_ID = CommonHelper.GetGuid;
                            trm.Courseware_CsID = Courwareid;
                            trm.User_ID = uid;
                            trm.TR_CreateTime = DateTime.Now;
                            trm.DeleteMark = 1;
                            trm.TR_LearningTime = DateTime.Now;
                            trd.Add(trm);
                        }
                        else
                        {
                            Response.Write("<script language='javascript'>");
                            Response.Write("alert('您的学习次数已使用完毕！');");
                            Response.Write("window.close();");
                            Response.Write("</script>");
                            Response.End();
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns PCLearning from the first plan-course row for this course and "plankey", and
        /// stores that row in tpm. It returns 0 when there is no plankey, no row, or an error.
        /// </summary>
        public int allRecord(string kmid)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request["plankey"]))
                {
                    IList ilist = tpd.GetAll(" and Courseware_csId ='" + kmid.Trim().Replace("'", "''") + "' and PlanID='" + Request["plankey"].Trim().Replace("'", "''") + "'");
                    if (ilist.Count > 0)
                    {
                        tpm = (PRINOVIO_TrainingPlanCS)ilist[0];
                        return tpm.PCLearning;
                    }
                    else
                        return 0;
                }
                else {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts every training record of the user for the course. On error it returns 0, which
        /// lets a new record through whenever allRecord is positive.
        /// </summary>
        private int RecordCount(string uid, string kmid)
        {
            try
            {
                IList ilist = trd.GetAll(" and User_ID ='" + uid.Trim().Replace("'", "''") + "' and Courseware_CsID = '" + kmid.Trim().Replace("'", "''") + "'");
                if (ilist.Count > 0)
                {
                    return ilist.Count;

                }
                return 0;
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// Drops the cached course list under the prefix plus plankey plus user id when plankey is
        /// present, otherwise under the prefix plus user id. An anonymous user contributes an empty
        /// id. Exceptions are rethrown to bind.
        /// </summary>
        public void cler() {
            try {
                string LOGIN_User_Id = "";
                if (RequestSession.GetSessionUser() != null)
                    LOGIN_User_Id = RequestSession.GetSessionUser().UserId.ToString();
                if (!string.IsNullOrEmpty(Request["plankey"]))
                    adoredis.Remove("ADOTKS_CoursewareGetCourList" + Request["plankey"].ToString().Trim() + LOGIN_User_Id + "");
                else
                    adoredis.Delekey("ADOTKS_CoursewareGetCourList" + LOGIN_User_Id + "");
            }
            catch (Exception)
            {

                throw;
            }

        }
        /// <summary>
        /// bind does nothing when "Key" is empty; otherwise it clears the cache, then checks that
        /// the course exists and whether the user may watch it.
        /// </summary>
        void bind()
        {
            cler();
            PRINOVIO_Courseware courObj = null;
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                courObj = csdal.GetByKey(Request.QueryString["Key"]);
                if (courObj == null)
                {
                    Response.Write("<center>" + LanguageHelper.GetKey("Learn_notfile") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</a></center>");
                    // Ends the response, so the code below never runs with a null course.
                    Response.End();
                }
                csname = courObj.Courseware_CsName;
                //课件没有设置为公开课
                if (courObj.Courseware_State != 0)
                {
                    // A non-public course (state other than 0) requires a login.
                    if (RequestSession.GetSessionUser() == null)
                    {
                        Response.Write("<center>" + LanguageHelper.GetKey("Learn_notlogin") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</a></center>");
                        Response.End();
                    }
                    else
                    {
                        //只有学生身份
                        if (RequestSession.GetSessionUser().RoleType.ToString() == "3" || RequestSession.GetSessionUser().RoleType.ToString() == "10")
                        {
                            // Checks apply only to RoleType "3" or "10"; other logged-in roles
                            // pass straight through.
                            var ordlist = new ADOFinance_OrderInfo().GetOrderInfoByUserID(RequestSession.GetSessionUser().UserId.ToString());
                            IList<Finance_OrderInfo> r = ordlist;
                            // Access needs an order whose Product_ID equals the course id, or a
                            // positive GetPlanCs result for the user.
                            if (r.Where(p => p.Product_ID == courObj.Courseware_CsID).Count() <= 0 && new ADOTKS_TrainingPlan().GetPlanCs(RequestSession.GetSessionUser().UserId.ToString(), courObj.Courseware_CsID) <= 0)
                            {
                                Response.Write("<center>" + LanguageHelper.GetKey("Learn_notmai") + "<br /><a href='/'>" + LanguageHelper.GetKey("Learn_huisy") + "</a></center>");
                                Response.End();
                            }
                        }
                    }
                }
                if (RequestSession.GetSessionUser() != null)
                {
                    string CoId = Request["key"];
                    ADOTKS_DownloadDermission Dow = new ADOTKS_DownloadDermission();
                    // DD_Type 1 or 2 grants the video download button; DownShareList accepts 0 or
                    // 2 for attachments, so 2 grants both.
                    if (Dow.GetUserDown(CoId, RequestSession.GetSessionUser().UserId.ToString(), " and ( DD_Type=1 or DD_Type=2 )") > 0)
                    {
                        downbutton = "<a id=\"downbutton\" href=\"\" class=\"dc_submit closeLive\" style=\"transition: all 0.2s linear 0s; vertical-align: bottom; width: 90px; height: 30px; line-height: 30px; background-color: Red; background-color: #d33031; display: block; text-align: center; color: White;  margin-right: 20px; float: right;\">" + LanguageHelper.GetKey("Learn_downvode") + "</a>";
                    }
                }


            }
        }

        /// <summary>
        /// Uses a cookie named after the course key: when it is empty, Courseware_CsTeachingCount
        /// is incremented and the cookie is written. This gives one increment per browser while the
        /// cookie exists.
        /// </summary>
        public void SeeNumber()
        {
            if (Request.QueryString["Key"] != null && Request.QueryString["Key"].ToString() != "")
            {
                if (CookieHelper.GetCookie(Request.QueryString["Key"].ToString()) == "")
                {
                    csdal.UpSeeNumber(Request.QueryString["Key"].ToString(), "Courseware_CsTeachingCount");
                    CookieHelper.WriteCookie(Request.QueryString["Key"].ToString(), "0");
                }
            }
        }


        public void DownShareList()
        {
            string cid = Request["Key"].ToString();
            ADOTKS_Shares shaers = new ADOTKS_Shares();
            IList<PRINOVIO_Shares> rfs = shaers.GetCSshares(cid);
            if (rfs.Count > 0 && rfs != null)//判断课件附件是否大于0
            {
                ADOTKS_DownloadDermission Dow = new ADOTKS_DownloadDermission();

                if (RequestSession.GetSessionUser() != null && Dow.GetUserDown(cid, RequestSession.GetSessionUser().UserId.ToString(), " and ( DD_Type=0 or DD_Type=2 )") > 0)
                {
                    string varstr = "";
                    try
                    {
                        // If reading the hidden field throws, varstr stays empty and plain
                        // download links are used.
                        varstr = IShidDown.Value;
                    }
                    catch { }
                    // An empty hidden value gives direct file links; otherwise the right-hand link
                    // calls DownFile with the share id and the JavaScript- and attribute-encoded
                    // file name.
                    if (string.IsNullOrEmpty(varstr))
                        foreach (PRINOVIO_Shares item in rfs)
                        {
                            html = html + "<p class=\"Shareslist\" style=\"padding-top:10px; height:50px;width:100%;\"><a title=\"点击下载\" target=\"_blank\" href=\"" + item.Shares_FilePath.ToString() + "\"><img width=\"32\" height=\"32\" src=\"/Themes/Images/32/doc.png\" />" + HttpUtility.HtmlEncode(item.Shares_FileName.ToString()) + "</a><span style=\" text-align: right;display:block;\"><a title=\"点击下载\" target=\"_blank\" href=\"" + item.Shares_FilePath.ToString() + "\">点击下载</a></span></p>";
                        }
                    else
                        foreach (PRINOVIO_Shares item in rfs)
                        {
                            html = html + "<p class=\"Shareslist\" style=\"padding-top:10px; height:50px;width:100%;\"><a title=\"点击下载\" target=\"_blank\"  href=\"" + item.Shares_FilePath.ToString() + "\" ><img width=\"32\" height=\"32\" src=\"/Themes/Images/32/doc.png\" />" + HttpUtility.HtmlEncode(item.Shares_FileName.ToString()) + "</a><span style=\" text-align: right;display:block;\"><a title=\"点击下载\" href=\"javascript:void(0)\" onclick=\"DownFile('" + item.Shares_SaId + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(item.Shares_FileName.ToString())) + "');\">点击下载</a></span></p>";
                        }

                }
                else
                {
                    // Shown when attachments exist but the user is anonymous or lacks DD_Type 0 or
                    // 2 permission.
                    html = "<p class=\"QZ_Shareslist\">" + LanguageHelper.GetKey("Learn_myxzqx") + "</li></p>";
                }
            }
            else
            {
                // Shown when the course has no attachments.
                html = "<p class=\"No_Shareslist\">" + LanguageHelper.GetKey("Learn_myxzzy") + "</li></p>";
            }
        }
    }
}
