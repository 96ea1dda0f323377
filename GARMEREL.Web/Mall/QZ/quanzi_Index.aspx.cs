/*
 * Renders the QZ page for the signed-in student by loading the template named after the requested
 * page from the QZ folder of the configured template into the htmls buffer. Page_Load registers
 * OpenZu and userid. SelectStudent then fills the profile fields from one batched query and
 * replaces the <$...$> placeholders directly in htmls. This has to happen before TemplateOver
 * reads the buffer, or the placeholders would reach the output unchanged. The merged text is
 * written and the response ended.
 */
using RM.Common.DotNetBean;
using RM.Common.DotNetConfig;
using RM.Common.DotNetData;
using GARMEREL.Busines.DAL;
using CalroTra.Dal;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web.UI;

namespace GARMEREL.Web.Mall.QZ
{
public class quanzi_Index : System.Web.UI.Page
{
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
    public CalroTra.Models.Base_UserInfo userinfo = new CalroTra.Models.Base_UserInfo();
    public string ParamNameup = "";//当前级别
    public string ParamNamedown = "";//下一个级别
    public int FIN_BillCount = 0;//出账记录
    public double FIN_AvailableMoney = 0;//可用余额
    public double chafen = 0;//距离升级还需要多少分
    /// <summary>
    /// Holds the raw template text; SelectStudent edits it in place, so Page_Load must fill it
    /// first.
    /// </summary>
    private StringBuilder htmls = new StringBuilder();  
    public IList list_af = null;
    public string kaoshiStr = "";//最近考试
    public string tongguolv = "0.00%";
    //查询学员页面
    protected void Page_Load(object sender, EventArgs e)
    {
        Templates template = new Templates();
        string tag2 = ConfigHelper.GetAppSettings("Template");
        htmls.Append(template.HtmlCommon(Server.MapPath("/Template/" + tag2 + "/QZ/" + Request.Url.Segments[Request.Url.Segments.Length - 1].Replace("aspx", "htm")), ""));
        if (RequestSession.GetSessionUser() != null)
        {
            template.Add("OpenZu", RequestSession.GetSessionUser().Open.ToString());

            template.Add("userid", RequestSession.GetSessionUser().UserId);
        }


        SelectStudent(template);
        string html = template.TemplateOver(htmls.ToString());

        Response.Write(html);
        Response.End();
    }

    public void SelectStudent(Templates html)
    {
        //获取公告数据
        list_af = new ADOTKS_Affichet().GetAll(5,"");
        // Profile data is loaded only on a first, non-postback request with a session user;
        // otherwise the placeholders below are replaced with the fields' empty defaults.
        if (!Page.IsPostBack && RM.Common.DotNetBean.RequestSession.GetSessionUser() != null)
        {
            string Userid = RM.Common.DotNetBean.RequestSession.GetSessionUser().UserId.ToString();//获取当前登录用户ID
            userinfo = new CalroTra.Dal.ADOBase_UserInfo().GetByKey(Userid);
            
            #region  获取用户数据

           StringBuilder sb = new StringBuilder();//获取用户数据
            // The batch returns five result sets in this order: name and photo, group names, role
            // names, organization names and the study schedule. Only the first four are read here.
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

            RM.Common.DotNetCode.SqlParam[] pa ={
                       new RM.Common.DotNetCode.SqlParam("@UserID",Userid)

                       };

            System.Data.DataSet ds = GARMEREL.Busines.DataFactory.SqlDataBase().GetDataSetBySQL(sb, pa);
            if (ds != null)
            {
                // Any failure, such as an index error when the user has no Base_UserInfo row, is
                // swallowed. Values assigned before it remain, and the rest keep their defaults.
                try
                {
                    #region 用户数据
                    username = ds.Tables[0].Rows[0][0].ToString();
                        // A stored photo switches the image to the User_Image.ashx handler for
                        // this user; otherwise the default image stays.
                        if (ds.Tables[0].Rows[0][1].ToString() != "")
                            userimg = "/Mall/User_Image.ashx?id=" + Userid;
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            // Names are joined with a trailing comma, so two groups give
                            // "GroupA,GroupB,".
                            UserGroup += ds.Tables[1].Rows[i][0].ToString() + ",";
                        }

                        for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                        {
                            UserRoles += ds.Tables[2].Rows[i][0].ToString() + ",";
                        }

                        for (int i = 0; i < ds.Tables[3].Rows.Count; i++)
                        {
                            UserOrganization += ds.Tables[3].Rows[i][0].ToString() + ",";
                        }

                        WinForms win = new WinForms();
                    #endregion
                       
                }
                catch
                {

                }
            }


            #endregion

            // Days until the date in the diffday setting, truncated toward zero: a date 10 days 5
            // hours ahead gives "10", and a past date gives a negative number. An unparseable
            // setting throws here, outside the try.
            TimeSpan t = Convert.ToDateTime(RM.Common.DotNetConfig.ConfigHelper.GetAppSettings("diffday")) - DateTime.Now;
            diffday = t.Days.ToString();//距离考试天数


        }

        #region 替换

        // tongji and kaoshiStr are not assigned in this page, so their placeholders are cleared to
        // empty text.
        htmls.Replace("<$tongji$>", tongji);
        htmls.Replace("<$kaoshiStr$>", kaoshiStr);
        htmls.Replace("<$UserOrganization$>", UserOrganization);
        htmls.Replace("<$UserGroup$>", UserGroup);
        htmls.Replace("<$UserRoles$>", UserRoles);
        htmls.Replace("<$username$>", username);
        #endregion
    }
}
}
