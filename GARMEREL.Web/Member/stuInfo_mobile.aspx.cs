/*
 * Fills the public fields that the mobile student-info page displays for the signed-in user, on
 * the first request only. It first places the user's credit within the levels from GetRanking to
 * set the current and next level, the points still needed and the progress percentage. One batched
 * query then supplies profile, group, role and organization names, study time, exam count and pass
 * rate, the overall credit rank and the rank inside the user's organizations. Afterwards the
 * member account totals and the days until the configured exam date are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GARMEREL.Busines.DAL;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;

namespace GARMEREL.Web.Member
{
public class stuInfo_mobile : System.Web.UI.Page
{
    protected GARMEREL.Web.UserControl.mobile_head Head1;
    protected GARMEREL.Web.UserControl.mobile_foot Foot1;
    public string diffday = "0";
    public CalroTra.Models.PRINOVIO_Param prinovio_Param = new CalroTra.Models.PRINOVIO_Param();
    public string credit = "0";//积分
    public string myPlace = "0";//排名
    public string OrganPlace = "0";//机构内部排名
    public string username = "";//姓名
    public string userimg = "/Training/Courseware/Office/NullPhoto.gif";
    public string UserGroup = "";//用户所属用户组
    public string UserRoles = "";//用户角色
    public string UserOrganization = "";//用户机构
    public string huizong = "";//考试列表
    public string kaoNum = "0";//考试次数
    public string tongji = "";//积分统计
    public string userid = "";
    public string bfb = "0%";//积分成绩百分比
    public string ParamNameup = "";//当前级别
    public string ParamNamedown = "";//下一个级别
    public double chafen = 0;//距离升级还需要多少分
    public double FIN_BillCount = 0;//出账记录
    public double FIN_AvailableMoney = 0;//可用余额
    
    public string kaoshiStr = "";//最近考试
    public string tongguolv = "0.00%";
    /// <summary>
    /// 页面载入
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            #region 用户积分
            //获取积分等级
            IList<CalroTra.Models.PRINOVIO_Param> list = new CalroTra.Dal.ADOTKS_Param().GetRanking();
            // Assumes a session user; without one this dereference throws, outside any try.
            string Userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();//获取当前登录用户ID

            userid = Userid;
            credit = new CalroTra.Dal.ADOTKS_Credit().GetUserCredit(Userid);//获取当前登录用户积分
            // An empty credit result is treated as 0 so the numeric conversions below succeed.
            if (credit == "")
                credit = "0";
            bool isbig = true;
            // Each level's ParamValue is a range such as "100-199". The first range containing the
            // credit becomes the current level; on the next iteration the following entry becomes
            // the next level, and the loop stops. With ranges 0-99 and 100-199 and a credit of 50,
            // chafen is 100 - 50 = 50 and bfb is 50 / 100 * 100 = "50.0%". This relies on
            // GetRanking returning levels in ascending order. A credit in the last range leaves
            // the next level empty and chafen at 0.
            foreach (CalroTra.Models.PRINOVIO_Param p in list)
            {
                // A ParamValue without a '-' or with non-integer parts throws here, outside any
                // try.
                int point1 = int.Parse(p.ParamValue.Split('-')[0]);//开始积分
                int point2 = int.Parse(p.ParamValue.Split('-')[1]);//结束积分
                //判断当前积分足足于哪个等级中
                if (isbig != true && ParamNameup != "")
                {
                    ParamNamedown = p.ParamName;
                    chafen = point1 - Convert.ToDouble(credit);
                    // A next level starting at 0 leaves bfb at its default rather than dividing by
                    // zero.
                    if (point1 != 0)
                    {
                        if (credit == "0")//当前的积分为0的时候，显示为0
                        {
                            bfb = "0%";
                        }
                        else
                        {
                            bfb = (Convert.ToDouble(credit) / (Convert.ToDouble(point1)) * 100).ToString("0.0") + "%";
                        }
                    }
                    break;
                }
                if (Convert.ToDouble(credit) >= point1 && Convert.ToDouble(credit) <= point2)
                {
                    ParamNameup = p.ParamName;
                    prinovio_Param = p;
                    isbig = false;
                }
            }
            // No range contained the credit, for example one above every level, so the name and
            // remark of the default prinovio_Param are blanked.
            if (isbig)
            {
                prinovio_Param.ParamName = "";
                prinovio_Param.ParamRemark = "";
            }

            #endregion
            
            #region  获取用户数据

            StringBuilder sb = new StringBuilder();//获取用户数据
            sb.Append(@"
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
            // The order by completes the schedule select above. The exam-result select that
            // follows ranks each score by counting distinct stored scores at or above it, so
            // scores 90, 90 and 80 get places 1, 1 and 2.
            sb.Append(@"order by Schedule_LastDate asc;
SELECT [PRINOVIO_ExaminationPaper].[Examination_Name] as '试卷',[PRINOVIO_ExaminationPaper].[Examination_TypeName] as 试卷类型,
a.[Result_SumScore] as '得分',a.[Result_CreateDate] as '考试时间',a.[Result_IsThrough],
Place=(SELECT COUNT(DISTINCT [Result_SumScore]) FROM [PRINOVIO_Result] WHERE [Result_SumScore]>=a.[Result_SumScore])
 FROM [PRINOVIO_Result] a INNER JOIN [PRINOVIO_ExaminationPaper] ON [PRINOVIO_ExaminationPaper].[Examination_EpId]=a.[Result_ExamId]
where a.[DELETEMARK]=1 AND [PRINOVIO_ExaminationPaper].[Examination_TypeName]<>'作业'  AND [PRINOVIO_ExaminationPaper].[DELETEMARK]=1 AND a.[Result_State]=0 and Result_ResultToMember=@UserID   order by Result_CreateDate asc");

            // Table 6 numbers every active user by total credit, highest first, counting users
            // without credit rows as 0; tied users still get distinct numbers.
            sb.Append("  select row_number() over (order by Credit desc) as rowNum,* from(select User_id,User_Name,isnull((select sum(Credit) from PRINOVIO_Credit as cc where  cc.User_Id=aa.user_id),0) as credit from Base_UserInfo as aa where deletemark=1 ) aa order by credit desc");
            // Table 7 gives a dense rank of summed credit among users who share any organization
            // with this user; users without credit rows are absent.
            sb.Append(" select aa.Credit,aa.user_id,Place=(SELECT COUNT(DISTINCT cc.Credit) FROM ( select sum(a.Credit) Credit,a.user_id from PRINOVIO_Credit a where a.user_id in (select b.user_id  from Base_StaffOrganize b left join Base_Organization a on a.Organization_ID=b.Organization_ID where b.Organization_ID in ( select Organization_ID from Base_StaffOrganize  where user_id =@UserID)) group by a.user_id) cc WHERE cc.Credit>=aa.Credit) from ( select sum(a.Credit) Credit,a.user_id from PRINOVIO_Credit a where a.user_id in (select b.user_id  from Base_StaffOrganize b left join Base_Organization a on a.Organization_ID=b.Organization_ID where b.Organization_ID in ( select Organization_ID from Base_StaffOrganize  where user_id =@UserID)) group by a.user_id) aa ; ");

            RM.Common.DotNetCode.SqlParam[] pa ={
                       new RM.Common.DotNetCode.SqlParam("@UserID",Userid)

                       };

            System.Data.DataSet ds = GARMEREL.Busines.DataFactory.SqlDataBase().GetDataSetBySQL(sb, pa);


            if (ds != null)
            {
                // Statements run in order inside one try, so the first failure skips everything
                // after it. For example, a user missing from table 6 makes the [0] lookup below
                // throw, leaving OrganPlace and the account totals at their defaults.
                try
                {
                    #region 用户数据
                    username = ds.Tables[0].Rows[0][0].ToString();
                        if (ds.Tables[0].Rows[0][1].ToString() != "")
                            userimg = "/Mall/User_Image.ashx?id=" + Userid;
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            UserGroup += ds.Tables[1].Rows[i][0].ToString() + ",";
                        }

                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            UserRoles += ds.Tables[2].Rows[i][0].ToString() + ",";
                        }

                        for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                        {
                            // Organization names are separated by spaces, unlike groups and roles.
                            UserOrganization += ds.Tables[3].Rows[i][0].ToString() + " ";
                        }


                    #endregion
                        #region 学习统计
                        int hs = ds.Tables[4].Rows.Count == 0 ? 0 : Convert.ToInt32(ds.Tables[4].Compute("sum(学时)", "TRUE"));//没有学习记录时 sum 为 DBNull
                        // Study time is treated as minutes: 135 shows as 2 hours 15 minutes
                        // alongside the 135 total, while exactly 60 takes the minutes-only branch.
                        if (hs > 60)
                        {
                            this.huizong += " <b>" + (hs / 60).ToString() + LanguageHelper.GetKey("Member_xiaoshi") + (hs % 60).ToString() + " " + LanguageHelper.GetKey("Courseware_Minute") + "</b>（" + LanguageHelper.GetKey("Learn_gong") + hs + LanguageHelper.GetKey("Courseware_Minute") + "）";
                        }
                        else
                        {
                            this.huizong += " <b>" + hs.ToString() + "</b> " + LanguageHelper.GetKey("Courseware_Minute");
                        }
                        #endregion


                        #region 考试统计 考试次数 通过率 排名


                        kaoNum = ds.Tables[5].Rows.Count.ToString();
                        var tg = ds.Tables[5].Select(" Result_IsThrough=1 ").Count();//考试通过
                        // The pass rate is passed exams over all exams, rounded to a whole
                        // percent, so 2 of 3 gives "67%"; with no exams it keeps "0.00%".
                        if (kaoNum != "0")
                        {
                            tongguolv = ((Convert.ToDouble(Convert.ToDouble(tg) / (Convert.ToDouble(kaoNum))) * 100).ToString("0")) + "%";
                        }
                        //自己的排名
                        myPlace = ds.Tables[6].Select(" User_id='" + Userid + "'")[0]["rowNum"].ToString();

                        //机构组织内部排名
                        System.Data.DataRow[] organ = ds.Tables[7].Select(" user_id='" + Userid + "'");//没有学分的学员不在机构排名里
                        if (organ.Length > 0) OrganPlace = organ[0]["Place"].ToString();


                        #endregion

                    //查询会员账户
                        var dr = new CalroTra.Dal.ADOTKS_Member_Main().GetByKey(Userid);
                        // A null account record throws here and is swallowed, leaving both totals
                        // at 0.
                        FIN_BillCount = dr.FIN_BillCount;
                        FIN_AvailableMoney = dr.FIN_AvailableMoney;
                }
                catch
                {

                }
            }


            #endregion

            // The configured exam date minus now, truncated to whole days and negative once the
            // date has passed; an unparseable setting throws outside the try.
            TimeSpan t = Convert.ToDateTime(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("diffday")) - DateTime.Now;
            diffday = t.Days.ToString();//距离考试天数

        }
    }
}
}
