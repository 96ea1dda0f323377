/*
 * Carries one registration for an activity: login number and password, personal and work details,
 * contact fields, a photo reference, a review status, a remark, two timestamps and a delete mark.
 * Each is a private field with a get/set property that stores and returns the value unchanged. The
 * class is declared outside any namespace, unlike the models in CalroTra.Models, so it can be used
 * without a using directive. Nothing checks that Campaign_Id refers to an existing activity or
 * that any field is filled.
 */
using System;

/// <summary>
/// 活动参与人表实体
/// </summary>
[Serializable]
public class PRINOVIO_CampaignPeople
{
    private string campaignPeople_Id;
    /// <summary>
    /// ID
    /// </summary>
    public string CampaignPeople_Id
    {
        get { return campaignPeople_Id; }
        set { campaignPeople_Id = value; }
    }

    private string campaign_Id;
    /// <summary>
    /// 活动ID
    /// </summary>
    public string Campaign_Id
    {
        get { return campaign_Id; }
        set { campaign_Id = value; }
    }

    private string campaignPeople_No;
    /// <summary>
    /// 报名号(身份证)登录名
    /// </summary>
    public string CampaignPeople_No
    {
        get { return campaignPeople_No; }
        set { campaignPeople_No = value; }
    }

    /// <summary>
    /// Holds whatever string the caller assigns, and the getter returns it as stored; any hashing
    /// or comparison rule belongs to the code that sets and reads it.
    /// </summary>
    private string campaignPeople_Pwd;
    /// <summary>
    /// 登录密码
    /// </summary>
    public string CampaignPeople_Pwd
    {
        get { return campaignPeople_Pwd; }
        set { campaignPeople_Pwd = value; }
    }

    private string campaignPeople_Name;
    /// <summary>
    /// 姓名
    /// </summary>
    public string CampaignPeople_Name
    {
        get { return campaignPeople_Name; }
        set { campaignPeople_Name = value; }
    }

    private string campaignPeople_sex;
    /// <summary>
    /// 性别
    /// </summary>
    public string CampaignPeople_sex
    {
        get { return campaignPeople_sex; }
        set { campaignPeople_sex = value; }
    }

    /// <summary>
    /// A non-nullable DateTime, so an unset registration time reads as DateTime.MinValue, and
    /// callers must tell that apart from a real time.
    /// </summary>
    private DateTime campaignPeople_CheckTime;
    /// <summary>
    /// 报名时间 CampaignPeople_CheckTime
    /// </summary>
    public DateTime CampaignPeople_CheckTime
    {
        get { return campaignPeople_CheckTime; }
        set { campaignPeople_CheckTime = value; }
    }

    /// <summary>
    /// An int defaults to 0, so a newly built object already reads as pending review under the
    /// listed codes; the setter does not reject values other than 0, 1 and 99.
    /// </summary>
    private int campaignPeople_Flag;
    /// <summary>
    /// 报名状态 0待审核 1审核通过 99审核不通过
    /// </summary>
    public int CampaignPeople_Flag
    {
        get { return campaignPeople_Flag; }
        set { campaignPeople_Flag = value; }
    }

    private string campaignPeople_remark;
    /// <summary>
    /// 备注
    /// </summary>
    public string CampaignPeople_remark
    {
        get { return campaignPeople_remark; }
        set { campaignPeople_remark = value; }
    }

    /// <summary>
    /// Defaults to 0 like every int field here; this class attaches no meaning to the values.
    /// </summary>
    private int deleteMark;
    /// <summary>
    /// 删除标记
    /// </summary>
    public int DeleteMark
    {
        get { return deleteMark; }
        set { deleteMark = value; }
    }

    private string campaignPeople_Company;
    /// <summary>
    /// 工作单位
    /// </summary>
    public string CampaignPeople_Company
    {
        get { return campaignPeople_Company; }
        set { campaignPeople_Company = value; }
    }

    private string campaignPeople_Depart;
    /// <summary>
    /// 部门
    /// </summary>
    public string CampaignPeople_Depart
    {
        get { return campaignPeople_Depart; }
        set { campaignPeople_Depart = value; }
    }

    private string campaignPeople_Position;
    /// <summary>
    /// 职位
    /// </summary>
    public string CampaignPeople_Position
    {
        get { return campaignPeople_Position; }
        set { campaignPeople_Position = value; }
    }

    private string campaignPeople_Tel;
    /// <summary>
    /// 手机
    /// </summary>
    public string CampaignPeople_Tel
    {
        get { return campaignPeople_Tel; }
        set { campaignPeople_Tel = value; }
    }

    private string campaignPeople_Email;
    /// <summary>
    /// 邮箱
    /// </summary>
    public string CampaignPeople_Email
    {
        get { return campaignPeople_Email; }
        set { campaignPeople_Email = value; }
    }

    /// <summary>
    /// Holds text only, not image bytes, and what the text refers to is not checked here.
    /// </summary>
    private string campaignPeople_Photo;
    /// <summary>
    /// 照片
    /// </summary>
    public string CampaignPeople_Photo
    {
        get { return campaignPeople_Photo; }
        set { campaignPeople_Photo = value; }
    }

    /// <summary>
    /// Kept separate from the registration time above; setting one never updates the other, so both
    /// must be assigned when a record is built.
    /// </summary>
    private DateTime campaignPeople_AddTime;
    /// <summary>
    /// 记录添加时间
    /// </summary>
    public DateTime CampaignPeople_AddTime
    {
        get { return campaignPeople_AddTime; }
        set { campaignPeople_AddTime = value; }
    }
}
