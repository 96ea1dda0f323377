/*
 * Builds the member-centre page by loading an HTML template named after the requested page,
 * filling its placeholders from the database and writing the result straight to the response.
 * Page_Load sends anonymous visitors to the login page. For a user whose record is found, it
 * expands a statistics marker that triggers GetUserAll, a paged course-list tag and a second
 * course-list tag. GetUserAll fills the public fields (credit band, study time, exam pass rate,
 * rankings, balance) from one multi-statement SQL batch. Page_Load then copies some of those
 * fields into the template before ending the response.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARMEREL.Busines;
using System.Collections;
using CalroTra.Dal;
using CalroTra.Models;
using RM.Common.DotNetUI;
using System.Data;
using RM.Common.DotNetCode;
using RM.Common.DotNetConfig;
using GARMEREL.Busines.DAL;
using System.Linq;
using RM.Common.DotNetBean;

namespace GARMEREL.Web.Member
{
    public class MemberCenter : System.Web.UI.Page
    {
        /// <summary>
        /// The credit band that contains the user's credit, set by GetUserAll. Its name and remark
        /// are blanked when no band matches.
        /// </summary>
        public PRINOVIO_Param prinovio_Param = new PRINOVIO_Param();
        /// <summary>
        /// The user's total credit as text. An empty result from ADOTKS_Credit is stored as "0".
        /// </summary>
        public string credit = "0";
        /// <summary>
        /// The user's rowNum in the site-wide credit list, which is result set 6 of the GetUserAll
        /// batch.
        /// </summary>
        public string myPlace = "0";
        /// <summary>
        /// The user's place among members of the same organizations, where equal credit totals
        /// share a place.
        /// </summary>
        public string OrganPlace = "0";
        public string username = "";
        /// <summary>
        /// The default image, kept until GetUserAll finds a stored photo.
        /// </summary>
        public string userimg = "/Training/Courseware/Office/NullPhoto.gif";
        /// <summary>
        /// UserGroup, UserRoles and UserOrganization are lists in which every name is followed by a
        /// comma; for example, two groups give "A,B,".
        /// </summary>
        public string UserGroup = "";
        public string UserRoles = "";//角色
        public string UserOrganization = "";//组织机构

        /// <summary>
        /// HTML summary of total study time, built in GetUserAll.
        /// </summary>
        public string huizong = "";
        public string kaoNum = "0";//考试次数
        public string tongji = "";
        public string userid = "";
        /// <summary>
        /// The share of the next band's lower bound already reached, with one decimal, e.g.
        /// "50.0%".
        /// </summary>
        public string bfb = "0%";
        public Base_UserInfo userinfo = new Base_UserInfo();
        /// <summary>
        /// Name of the band containing the credit. ParamNamedown holds the name of the band after
        /// it in the list returned by GetRanking.
        /// </summary>
        public String ParamNameup = "";

        public String ParamNamedown = "";
        public int FIN_BillCount = 0;

        public double FIN_AvailableMoney = 0;

        /// <summary>
        /// Points still needed to reach the next band's lower bound.
        /// </summary>
        public double chafen = 0;
        public IList list_af = null;
        /// <summary>
        /// Collects the rendered rows of the cslist tag. It starts empty on each request because
        /// ASP.NET creates a new page instance per request.
        /// </summary>
        string list = "";
        //考试情况
        public string kaoshiStr = "";
        public string tongguolv = "0.00%";
        /// <summary>
        /// 学分上轮播的VAR
        /// </summary>
        public string Userstr = "";
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName = "";
        SessionUser user = RequestSession.GetSessionUser();
        protected void Page_Load(object sender, EventArgs e)
        {//判断是否登录
            user = RequestSession.GetSessionUser();//字段初始化时还没有 Session, 在此取登录用户
            if (user == null)
            {
                // Response.Redirect ends the response, so nothing below runs for anonymous
                // visitors.
                Response.Redirect("/Frame/Login.aspx");
            }
            else
            {
                Templates tem = new Templates();
                // Defaults to 1 when absent. A non-numeric value makes Convert.ToInt32 throw.
                int page = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);
                tem.Add("page", page);
                string Template = ConfigHelper.GetAppSettings("Template");
                StringBuilder sb = new StringBuilder();

                if (user != null)
                {
                    tem.Add("userid", user.UserId);
                    tem.Add("useraccount", user.UserAccount);
                }
                // The template is chosen from the "Template" app setting and the last URL segment
                // with "aspx" replaced by "htm"; for example, a request for MemberCenter.aspx
                // loads /Template/{Template}/MemberCenter.htm.
                sb.Append(tem.HtmlCommon(Server.MapPath("/Template/" + Template + "/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
                Hashtable hsinfo = DataFactory.SqlDataBase().GetHashtableById("Base_UserInfo", "User_ID", user.UserId.ToString());
                // When the user row is missing, this handler writes nothing and the page falls
                // back to its normal rendering.
                if (hsinfo != null)
                {
                    Base_UserInfo ui = new Base_UserInfo();
                    // Appending "" turns missing or null values into empty strings.
                    ui.User_ID = hsinfo["USER_ID"] + "";
                    ui.User_Name = hsinfo["USER_NAME"] + "";
                    ui.User_Account = hsinfo["USER_ACCOUNT"] + "";
                    ui.Phone = hsinfo["PHONE"] + "";
                    ui.province = hsinfo["PROVINCE"] + "";
                    ui.Title = hsinfo["TITLE"] + "";
                    tem.Add("ui", ui);
                    UserName = hsinfo["USER_NAME"] + "";
                    // This placeholder is replaced in the raw template text, before TemplateOver
                    // processes the rest.
                    sb.Replace("<$UserName %>", UserName);
                    ui.city = hsinfo["CITY"] + "";
                    ui.area = hsinfo["AREA"] + "";

                    // The statistics batch in GetUserAll runs only when the template carries the
                    // userright marker, and the marker is then removed. Like the other tag checks,
                    // the test is greater than 0, so a tag at index 0 is not picked up.
                    if (sb.ToString().IndexOf("<$userright$>") > 0)
                    {
                        GetUserAll();
                        tem.Add("credit", credit);
                        tem.Add("huizong", huizong);
                        tem.Add("kaoNum", kaoNum);
                        tem.Add("tongguolv", tongguolv);
                        sb.Replace("<$userright$>", "");
                    }
                    #region 查看情况  
                    int _start = sb.ToString().IndexOf("<$cslist");
                    string listCount = "";
                    string typetitle = LanguageHelper.GetKey("Mall_AppendShopList_AllDetail", "");
                    if (_start > 0)
                    {
                        // The tag has the form <$cslist(N,ROWTEMPLATE) cslist$>, and 9 is the
                        // length of "<$cslist(", so typeinfostr is the text inside the
                        // parentheses. For example, <$cslist(8,<li>[NAME]</li>) cslist$> gives
                        // csTypeId "8" and strTitle "<li>[NAME]</li>". Everything after the first
                        // comma, including further commas, belongs to the row template.
                        string typeinfostr = sb.ToString().Substring(_start + 9, sb.ToString().IndexOf(") cslist$>") - _start - 9);
                        string csTypeId = "", strTitle = "";
                        if (typeinfostr.Split(',').Length > 1)
                        {
                            csTypeId = typeinfostr.Split(',')[0];
                            strTitle = typeinfostr.Substring(typeinfostr.IndexOf(",") + 1);
                        }
                        else
                        {
                            // Without a comma the whole text must be the number, and strTitle
                            // stays empty, so the built-in row markup is used.
                            csTypeId = typeinfostr;
                        }
                        int intPage = Request["page"] == null ? 1 : Convert.ToInt32(Request["page"]);       
                        // Starts as the tag's number and is passed by ref. After ZJXXLB returns,
                        // it is used as the total row count for listcount and the pager.
                        int rowcount = int.Parse(csTypeId);//课程类别的栏目数
                        string Wequestr = "";
                        // The Courseware_Pattern marker is stripped from the output when present.
                        if (sb.ToString().IndexOf("<$Courseware_Pattern $>") > 0)
                        {
                            Wequestr += " and Courseware_Pattern='文档模式'";
                            sb.Replace("<$Courseware_Pattern $>", "");
                        }     
                        string userid = "";
                        if (user != null)
                        {
                            userid = user.UserId.ToString();
                        }
                        // The tag's number is passed twice together with the page index, and the
                        // same number is passed to the pager further down.
                        DataTable cstable = new ADOTKS_Courseware().ZJXXLB(userid, int.Parse(csTypeId), intPage, int.Parse(csTypeId), ref rowcount);  
                        #region 获取数据
                        tem.Add("listcount", rowcount);
                        if (cstable != null && cstable.Rows.Count > 0)
                        {
                            foreach (DataRow dr in cstable.Rows)
                            {
                                // Course names longer than 15 characters are cut to their first 15
                                // characters before they are inserted.
                                if ((dr["Courseware_CsName"] + "").Length > 15)
                                {
                                    dr["Courseware_CsName"] = (dr["Courseware_CsName"] + "").Substring(0, 15) ?? "";
                                }
                                string wenxue = "";
                                string href_url = "";
                                // The pattern column decides which learning page the row links to.
                                // Two pattern values open Learn_Fen.aspx, one opens
                                // Learn_FenWen.aspx and one opens LearnPC.aspx. Any other value
                                // opens Learn_Custom.aspx and uses the pattern text itself as the
                                // link label. wenxue is the finished link and href_url the bare
                                // address.
                                if ((dr["Courseware_Pattern"] + "") == "三屏分模式")
                                {
                                    wenxue = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"] + "' target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "文档模式")
                                {
                                    wenxue = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + dr["Courseware_CsID"] + "'   target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_FenWen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "三分屏模式")
                                {
                                    wenxue += " <a href='/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "大屏模式")
                                {
                                    wenxue += " <a href='/Training/Learn/LearnPC.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a> ";
                                    href_url = "/Training/Learn/LearnPC.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else
                                {
                                    wenxue += " <a href='/Training/Learn/Learn_Custom.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + dr["Courseware_Pattern"] + "</a> ";
                                    href_url = "/Training/Learn/Learn_Custom.aspx?key=" + dr["Courseware_CsID"];
                                }

                                if (strTitle != "")
                                {
                                    // The row template may use the tokens [ID], [Href_url],
                                    // [NAME], [XUEXI], [USERID] and [she_process]. The last is
                                    // filled from GetSchPross applied to the row's
                                    // Schedule_Process value.
                                    list += strTitle.Replace("[ID]", dr["Courseware_CsID"] + "").Replace("[Href_url]", href_url).Replace("[NAME]", dr["Courseware_CsName"] + "").Replace("[XUEXI]", wenxue).Replace("[USERID]",userid).Replace("[she_process]", new ADOTKS_Courseware().GetSchPross(dr["Schedule_Process"].ToString()).ToString());
                                }
                                else
                                {
                                    // The default row shows the course image from
                                    // Courseware_Image.ashx and a delete link that calls
                                    // deletemark with the course id and the user id.
                                    list += ("<li><img src='/Training/Courseware/Courseware_Image.ashx?id=" + dr["Courseware_CsID"] + "' width='192' height='148' /><br />" + LanguageHelper.GetKey("Mall_Info_PeiXunXueXjd", "") + "</script><br/><strong>" + dr["Courseware_CsName"] + "</strong><br /> " + wenxue + "<a href=\"javascript:void(0);\" class='del' onclick=\"deletemark('" + dr["Courseware_CsID"] + "','" + userid + "')\">" + LanguageHelper.GetKey("Delete", "") + "</a></li>");
                                }
                            }

                            if (sb.ToString().IndexOf("<$Page(") > 0)
                            {
                                // The text between "<$Page(" (7 characters) and ") Page$>" goes to
                                // NewPageDown.getfanye, and the whole tag is replaced by the pager
                                // markup it returns.
                                string thiss = sb.ToString().Substring(sb.ToString().IndexOf("<$Page") + 7, sb.ToString().IndexOf(") Page$>") - sb.ToString().IndexOf("<$Page") - 7);
                                if (cstable != null && cstable.Rows.Count > 0)
                                {
                                    NewPageDown pagedown = new NewPageDown();
                                    sb.Replace("<$Page(" + thiss + ") Page$>", pagedown.getfanye(int.Parse(csTypeId), rowcount, thiss));
                                }
                                else
                                {
                                    sb.Replace("<$Page(" + thiss + ") Page$>", "");
                                }
                            }
                            else
                            {
                                // When there is no Page tag, the PageDown pager output is kept in
                                // listCount.
                                PageDown pagedown = new PageDown();
                                listCount = pagedown.getfanye(int.Parse(csTypeId), rowcount);
                            }
                            // StringBuilder.Replace swaps every identical tag, so the rebuilt tag
                            // text must match the template exactly.
                            sb.Replace("<$cslist(" + typeinfostr + ") cslist$>", list);
                        }
                        //没有数据的情况
                        else
                        {
                            // With no rows, the list tag becomes a fixed message and any Page tag
                            // is removed.
                            listCount = "您还没有学习，赶快去学习吧！";
                            sb.Replace("<$cslist(" + typeinfostr + ") cslist$>", listCount);

                            if (sb.ToString().IndexOf("<$Page(") > 0)
                            {
                                string thiss = sb.ToString().Substring(sb.ToString().IndexOf("<$Page") + 7, sb.ToString().IndexOf(") Page$>") - sb.ToString().IndexOf("<$Page") - 7);
                                sb.Replace("<$Page(" + thiss + ") Page$>", "");
                            }
                        }
                        #endregion

                        // This title placeholder is only filled when a cslist tag was found.
                        sb.Replace("<$typetitle $>", typetitle);
                    }
                    #endregion

                    #region 我的收藏是一样的
                    int _ststs = sb.ToString().IndexOf("<$myLiarnList");
                    int _typeId = 0;
                    string _strTitle = "";
                    string sbst = "";
                    // The second list tag is <$myLiarnList(N,ROWTEMPLATE) myLiarnList$>, and 14 is
                    // the length of "<$myLiarnList(". Without a comma _typeId stays 0 and
                    // _strTitle stays empty, so the built-in row markup is used.
                    if (_ststs > 1)
                    {
                        string typeinfostr = sb.ToString().Substring(_ststs + 14, sb.ToString().IndexOf(") myLiarnList$>") - _ststs - 14);
                        if (typeinfostr.Split(',').Length > 1)
                        {
                            _typeId = int.Parse(typeinfostr.Split(',')[0]);
                            _strTitle = typeinfostr.Substring(typeinfostr.IndexOf(",") + 1);
                        }

                        DataTable dtbed = new ADOTKS_Courseware().DJDZX(_typeId);
                        if (dtbed != null && dtbed.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dtbed.Rows)
                            {
                                if ((dr["Courseware_CsName"] + "").Length > 15)
                                {
                                    dr["Courseware_CsName"] = (dr["Courseware_CsName"] + "").Substring(0, 15) ?? "";
                                }
                                string wenxue = "";
                                string href_url = "";
                                if ((dr["Courseware_Pattern"] + "") == "三屏分模式")
                                {
                                    wenxue = " <a href='/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"] + "' target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "文档模式")
                                {
                                    wenxue = " <a href='/Training/Learn/Learn_FenWen.aspx?key=" + dr["Courseware_CsID"] + "'   target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_FenWen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "三分屏模式")
                                {
                                    wenxue += " <a href='/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a>";
                                    href_url = "/Training/Learn/Learn_Fen.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else if ((dr["Courseware_Pattern"] + "") == "大屏模式")
                                {
                                    wenxue += " <a href='/Training/Learn/LearnPC.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + LanguageHelper.GetKey("Mall_Info_PeiXunChangLook", "") + "</a> ";
                                    href_url = "/Training/Learn/LearnPC.aspx?key=" + dr["Courseware_CsID"];
                                }
                                else
                                {
                                    wenxue += " <a href='/Training/Learn/Learn_Custom.aspx?key=" + dr["Courseware_CsID"] + "'  target=\"_blank\">" + dr["Courseware_Pattern"] + "</a> ";
                                    href_url = "/Training/Learn/Learn_Custom.aspx?key=" + dr["Courseware_CsID"];
                                }
                                if (_strTitle != "")
                                {
                                    // Only [ID], [Href_url], [NAME] and [XUEXI] are replaced here.
                                    // [USERID] and [she_process] stay in the output as written.
                                    sbst += _strTitle.Replace("[ID]", dr["Courseware_CsID"] + "").Replace("[Href_url]", href_url).Replace("[NAME]", dr["Courseware_CsName"] + "").Replace("[XUEXI]", wenxue);
                                }
                                else
                                {
                                    // The delete link here passes an empty user id.
                                    sbst += ("<li><img src='/Training/Courseware/Courseware_Image.ashx?id=" + dr["Courseware_CsID"] + "' width='192' height='148' /><br />" + LanguageHelper.GetKey("Mall_Info_PeiXunXueXjd", "") + "</script><br/><strong>" + dr["Courseware_CsName"] + "</strong><br /> " + wenxue + "<a href=\"javascript:void(0);\" class='del' onclick=\"deletemark('" + dr["Courseware_CsID"] + "','')\">" + LanguageHelper.GetKey("Delete", "") + "</a></li>");
                                }
                            }
                        }
                        else
                        {
                            // A fixed message replaces the tag when DJDZX returns no rows.
                            sbst = "暂时没有信息";
                        }

                        sb.Replace("<$myLiarnList(" + typeinfostr + ") myLiarnList$>", sbst);
                    }

                    #endregion

                    // Response.End stops the request, so this page's own .aspx markup is not
                    // rendered after the template is written.
                    Response.Write(tem.TemplateOver(sb.ToString()));
                    Response.End();
                }
            }
        }

        /// <summary>
        /// 获取用户学习情况
        /// </summary>
        public void GetUserAll()
        {
            // Each band's ParamValue is "low-high". The loop finds the first band holding the
            // credit, then on the next iteration records the next band and stops. Example: with
            // bands 0-99 and 100-199 and a credit of 50, the first band matches and becomes
            // ParamNameup. The second band gives ParamNamedown, chafen 100-50 = 50, and bfb
            // 50/100*100 = "50.0%".
            IList<PRINOVIO_Param> list_p = new ADOTKS_Param().GetRanking();
            string UserId = user.UserId.ToString();
            userid = UserId;
            userinfo = new ADOBase_UserInfo().GetByKey(UserId);
            credit = new ADOTKS_Credit().GetUserCredit(UserId);
            if (credit == "")
            {
                credit = "0";
            }
            bool isend = true;
            foreach (PRINOVIO_Param m in list_p)
            {
                int fen = int.Parse(m.ParamValue.Split('-')[0]);
                int fenup = int.Parse(m.ParamValue.Split('-')[1]);
                if (!isend && ParamNameup != "")
                {

                    ParamNamedown = m.ParamName;
                    chafen = fen - Convert.ToDouble(credit);//距离上一级的分数段
                    // A next band starting at 0 leaves bfb unchanged.
                    if (fen != 0)
                    {
                        if (credit == "0")
                        {
                            bfb = "0%";
                        }
                        else
                        {
                            bfb = (Convert.ToDouble(credit) / Convert.ToDouble(fen) * 100).ToString("0.0") + "%";
                        }
                    }
                    break;
                }
                if (Convert.ToDouble(credit) >= fen && Convert.ToDouble(credit) <= fenup)
                {
                    ParamNameup = m.ParamName;
                    prinovio_Param = m;
                    isend = false;
                }
            }
            // isend is still true only when no band contained the credit. A match in the last band
            // leaves isend false, with ParamNamedown, chafen and bfb at their defaults.
            if (isend)//如果到最后一个了
            {
                prinovio_Param.ParamName = "";
                prinovio_Param.ParamRemark = "";
            }
            StringBuilder sqlstr = new StringBuilder();
            // One batch returns eight result sets, read by index below. They are: 0 name and
            // photo, 1 group names, 2 role names, 3 organization names, 4 the user's schedule rows
            // with display aliases, 5 the user's exam results, 6 the site-wide credit ranking, and
            // 7 credit totals of users who share an organization with the user.
            sqlstr.Append(@"
select User_Name,user_photo from Base_UserInfo  where user_id =@UserID

select UserGroup_Name from Base_UserGroup where UserGroup_ID in (
select UserGroup_ID from Base_UserInfoUserGroup where user_id =@UserID)

select Roles_Name from Base_Roles where Roles_ID in (
select Roles_ID from Base_UserRole where user_id =@UserID
)

select Organization_Name from Base_Organization where Organization_ID in (
 select Organization_ID from Base_StaffOrganize  where user_id =@UserID
)

select Courseware_CsName as '学习课程',Schedule_Fen as '学分',Schedule_Time as '学时' ,CASE WHEN Schedule_Exam = '0' THEN '-' WHEN Schedule_Exam = '1' THEN '<font color=green>通过</font>' ELSE '<font color=red>未通过</font>' END  as 考试,Schedule_LastDate as '最后一次学习时间','<script>getprogress('+Schedule_Process+')</script>' as 进度 from PRINOVIO_Schedule where user_id = @UserID ");
            // Exam rows skip deleted results and papers, the '作业' paper type and one fixed exam
            // type id, and keep only Result_State 0. Place counts distinct scores at or above the
            // row's score across all results, so ties share a place.
            sqlstr.Append(@"order by Schedule_LastDate asc;
SELECT [PRINOVIO_ExaminationPaper].[Examination_Name] as '试卷',[PRINOVIO_ExaminationPaper].[Examination_TypeName] as 试卷类型,
a.[Result_SumScore] as '得分',a.[Result_CreateDate] as '考试时间',a.[Result_IsThrough],
Place=(SELECT COUNT(DISTINCT [Result_SumScore]) FROM [PRINOVIO_Result] WHERE [Result_SumScore]>=a.[Result_SumScore])
 FROM [PRINOVIO_Result] a INNER JOIN [PRINOVIO_ExaminationPaper] ON [PRINOVIO_ExaminationPaper].[Examination_EpId]=a.[Result_ExamId]
where a.[DELETEMARK]=1 AND [PRINOVIO_ExaminationPaper].[Examination_TypeName]<>'作业' AND [PRINOVIO_ExaminationPaper].[Examination_ExamTypeId]<>'fc87ba05-dac9-4ba5-8a2a-9e80292405fc'  AND [PRINOVIO_ExaminationPaper].[DELETEMARK]=1 AND a.[Result_State]=0 and Result_ResultToMember=@UserID   order by Result_CreateDate asc");
            //个人的学分排名  
            sqlstr.Append(@"  select row_number() over (order by Credit desc) as rowNum,* from
(select User_id,User_Name,isnull((select sum(Credit) from PRINOVIO_Credit as cc where  cc.User_Id=aa.user_id),0) as credit from Base_UserInfo as aa where deletemark=1 ) aa order by credit desc");
            // Place is the number of distinct credit totals at or above the user's own total among
            // users in the same organizations; for example, totals 90, 80, 80 and 70 get places 1,
            // 2, 2 and 3.
            sqlstr.Append(@" select aa.Credit,aa.user_id,Place=(SELECT COUNT(DISTINCT cc.Credit) FROM
( select sum(a.Credit) Credit,a.user_id from PRINOVIO_Credit a where a.user_id in 
(select b.user_id  from Base_StaffOrganize b left join Base_Organization a on a.Organization_ID=b.Organization_ID 
where b.Organization_ID in
( select Organization_ID from Base_StaffOrganize  where user_id =@UserID)) group by a.user_id) cc WHERE cc.Credit>=aa.Credit) from
( select sum(a.Credit) Credit,a.user_id from PRINOVIO_Credit a where a.user_id in 
(select b.user_id  from Base_StaffOrganize b left join Base_Organization a on a.Organization_ID=b.Organization_ID 
where b.Organization_ID in
( select Organization_ID from Base_StaffOrganize  where user_id =@UserID)) group by a.user_id) aa ; ");
         
            SqlParam[] cmdParms = new SqlParam[]{
                    new SqlParam("@UserID", UserId)};
            DataSet ds = DataFactory.SqlDataBase().GetDataSetBySQL(sqlstr, cmdParms);
            if (ds != null)
            {
                // Any exception in this block silently stops the rest of the filling, for example
                // when table 0 has no row or the user is absent from table 6 or 7. Fields not yet
                // set keep their earlier values.
                try
                {
                    username = ds.Tables[0].Rows[0][0].ToString();
                    // A non-empty photo column switches the picture to User_Image.ashx for this
                    // user.
                    if (ds.Tables[0].Rows[0][1].ToString() != "")
                    {
                        userimg = "/Mall/User_Image.ashx?id=" + UserId;
                    }
                    for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                    {
                        UserGroup = UserGroup + ds.Tables[1].Rows[i][0].ToString() + ",";
                    }
                    for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                    {
                        UserRoles = UserRoles + ds.Tables[2].Rows[i][0].ToString() + ",";
                    }
                    for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                    {
                        UserOrganization = UserOrganization + ds.Tables[3].Rows[i][0].ToString() + ",";
                    }
                    #region 没算0课程
                    //学习情况
                    WinForms winfrom = new WinForms();
                    int huizongstr = 0;
                    //先取出学时之和
                    if (ds.Tables[4] != null && ds.Tables[4].Rows.Count > 0)
                    {
                        // Sums the Schedule_Time column through its alias in the query and treats
                        // the result as minutes.
                        huizongstr = Convert.ToInt32(ds.Tables[4].Compute("sum(学时)", "TRUE"));
                    }
                    // Example: 135 minutes gives 2 hours 15 minutes followed by (135 minutes).
                    // Exactly 60 minutes or less uses the plain-minutes branch.
                    if (huizongstr > 60)
                    {
                        huizong += " <b>" + (huizongstr / 60).ToString() + LanguageHelper.GetKey("Member_xiaoshi", "") + (huizongstr % 60).ToString() + LanguageHelper.GetKey("Courseware_Minute", "") + " </b>（" + huizongstr + LanguageHelper.GetKey("Courseware_Minute", "") + "）";
                    }
                    else
                    {
                        huizong += " <b>" + huizongstr.ToString() + "</b> " + LanguageHelper.GetKey("Courseware_Minute", "");
                    }

                    #endregion
                    #region 考试情况
                    int tongguoshu = 0;
                    if (ds.Tables[5] != null && ds.Tables[5].Rows.Count > 0)
                    {
                        kaoNum = ds.Tables[5].Rows.Count.ToString();
                        // Passed exams are the rows with Result_IsThrough = 1.
                        tongguoshu = ds.Tables[5].Select(" Result_IsThrough=1 ").Count();
                    }
                    if (kaoNum != "0")
                    {
                        // The pass rate is rounded to a whole percent; for example, 3 passed out
                        // of 4 gives "75%".
                        tongguolv = (Convert.ToDouble(Convert.ToDouble(tongguoshu) / Convert.ToDouble(kaoNum)) * 100).ToString("0") + "%";
                    }
                    if (ds.Tables[6] != null && ds.Tables[6].Rows.Count > 0)
                    {
                        // Reads rowNum from the user's own row in the site-wide ranking.
                        myPlace = ds.Tables[6].Select(" User_id='" + UserId + "'")[0]["rowNum"].ToString();
                    }

                    if (ds.Tables[7] != null && ds.Tables[7].Rows.Count > 0)
                    {
                        // Reads Place from the user's own row in the organization ranking.
                        OrganPlace = ds.Tables[7].Select(" user_id='" + UserId + "'")[0]["Place"].ToString();
                    }

                    #endregion
                    // The balance fields are only overwritten when a member record exists.
                    PRINOVIO_Member_Main member = new ADOTKS_Member_Main().GetByKey(UserId);
                    if (member != null)
                    {
                        FIN_BillCount = member.FIN_BillCount;
                        FIN_AvailableMoney = member.FIN_AvailableMoney;
                    }
                }
                catch
                { }
            }
        }
    }
}
