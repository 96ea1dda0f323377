/*
 * Holds one row of the Member_Main table as a serializable object. Each of its 29 private fields
 * is wrapped by one get/set property with no checks or logic. ADOMember_Main reads every property
 * in Add and Update and fills every property from a query row in GetByKey and GetAll, so the
 * properties match those column lists one to one. Until a setter runs, strings stay null, numbers
 * stay 0 and DateTime fields stay DateTime.MinValue. The reader leaves a property at that default
 * whenever its column holds DBNull.
 */
using System;
namespace GARMEREL.Member.Models
{
    /// <summary>
    /// 实体类Member_Main 会员主表 (属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class Member_Main
    {
        #region Model
        /// <summary>
        /// Key column: Update and Delete pick their row by this value and GetByKey filters on it,
        /// so two objects with the same Member_ID stand for the same stored row.
        /// </summary>
        private string member_ID;
        private string member_CODE;
        private string member_Name;
        private string pYSimple;
        private string member_ICID;
        /// <summary>
        /// MemberLogin compares this column with its pwd argument as a bound parameter, alongside
        /// Member_CODE.
        /// </summary>
        private string member_PWD;
        /// <summary>
        /// DateTime is a value type here, not nullable, so a date never set or read from a NULL
        /// column holds DateTime.MinValue rather than null.
        /// </summary>
        private DateTime member_DATE;
        private DateTime member_Birthday;
        /// <summary>
        /// Stored and read as a plain int through Convert.ToInt32, with no range check on the
        /// value.
        /// </summary>
        private int member_SEX;
        private string member_PIN;
        private string member_Add;
        private string member_Phone1;
        private string member_Phone2;
        private string member_Email;
        private string userID;
        private string userName;
        private string member_SourceID;
        private string member_Source;
        /// <summary>
        /// MemberLogin only returns rows whose DeleteMark is not 0; GetAll and GetByKey do not
        /// filter on it, so they return rows with any value.
        /// </summary>
        private int deleteMark;
        private string lastPostName;
        private DateTime lastPostTime;
        /// <summary>
        /// Maps the ReCount column like the other fields and has no doc comment of its own.
        /// </summary>
        private int reCount;
        private DateTime nextReplyDate;
        private DateTime vIPLastDate;
        private int fIN_BillCount;
        private double fIN_ConsumedMoney;
        /// <summary>
        /// Unlike the other money fields this one is a float, read with Convert.ToSingle, so it
        /// keeps only about seven significant digits.
        /// </summary>
        private float fIN_Discount;
        private double fIN_DiscountMoney;
        private double fIN_AvailableMoney;
        /// <summary>
        /// 顾客ID
        /// </summary>
        public string Member_ID
        {
            // Each setter stores the value as given, without trimming or validation, and each
            // getter returns it unchanged; every property below follows the same pattern.
            set { member_ID = value; }
            get { return member_ID; }
        }
        /// <summary>
        /// 顾客编码
        /// </summary>
        public string Member_CODE
        {
            set { member_CODE = value; }
            get { return member_CODE; }
        }
        /// <summary>
        /// 顾客姓名
        /// </summary>
        public string Member_Name
        {
            set { member_Name = value; }
            get { return member_Name; }
        }
        /// <summary>
        /// 顾客姓名字拼音简拼
        /// </summary>
        public string PYSimple
        {
            set { pYSimple = value; }
            get { return pYSimple; }
        }
        /// <summary>
        /// IC卡ID
        /// </summary>
        public string Member_ICID
        {
            set { member_ICID = value; }
            get { return member_ICID; }
        }
        /// <summary>
        /// IC卡密码
        /// </summary>
        public string Member_PWD
        {
            set { member_PWD = value; }
            get { return member_PWD; }
        }
        /// <summary>
        /// 发卡日期
        /// </summary>
        public DateTime Member_DATE
        {
            set { member_DATE = value; }
            get { return member_DATE; }
        }
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime Member_Birthday
        {
            set { member_Birthday = value; }
            get { return member_Birthday; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public int Member_SEX
        {
            set { member_SEX = value; }
            get { return member_SEX; }
        }
        /// <summary>
        /// 身份证
        /// </summary>
        public string Member_PIN
        {
            set { member_PIN = value; }
            get { return member_PIN; }
        }
        /// <summary>
        /// 家庭住址
        /// </summary>
        public string Member_Add
        {
            set { member_Add = value; }
            get { return member_Add; }
        }
        /// <summary>
        /// 固定电话
        /// </summary>
        public string Member_Phone1
        {
            set { member_Phone1 = value; }
            get { return member_Phone1; }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Member_Phone2
        {
            set { member_Phone2 = value; }
            get { return member_Phone2; }
        }
        /// <summary>
        /// Email
        /// </summary>
        public string Member_Email
        {
            set { member_Email = value; }
            get { return member_Email; }
        }
        /// <summary>
        /// 操作员ID
        /// </summary>
        public string UserID
        {
            set { userID = value; }
            get { return userID; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string UserName
        {
            set { userName = value; }
            get { return userName; }
        }
        /// <summary>
        /// 会员来源
        /// </summary>
        public string Member_SourceID
        {
            // Member_SourceID and Member_Source share one doc text but are separate columns, each
            // bound and read on its own.
            set { member_SourceID = value; }
            get { return member_SourceID; }
        }
        /// <summary>
        /// 会员来源
        /// </summary>
        public string Member_Source
        {
            set { member_Source = value; }
            get { return member_Source; }
        }
        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark
        {
            // Plain int with no meaning enforced here; only MemberLogin's WHERE clause treats 0
            // differently.
            set { deleteMark = value; }
            get { return deleteMark; }
        }
        /// <summary>
        /// 最后消费记录
        /// </summary>
        public string LastPostName
        {
            set { lastPostName = value; }
            get { return lastPostName; }
        }
        /// <summary>
        /// 最后消费日期
        /// </summary>
        public DateTime LastPostTime
        {
            set { lastPostTime = value; }
            get { return lastPostTime; }
        }
        /// <summary>
        /// Has no doc comment; like every other property it only passes its value to and from its
        /// field.
        /// </summary>
        public int ReCount
        {
            set { reCount = value; }
            get { return reCount; }
        }
        /// <summary>
        /// 下次回访日期
        /// </summary>
        public DateTime NextReplyDate
        {
            set { nextReplyDate = value; }
            get { return nextReplyDate; }
        }
        /// <summary>
        /// 会员最小消费日期
        /// </summary>
        public DateTime VIPLastDate
        {
            set { vIPLastDate = value; }
            get { return vIPLastDate; }
        }

        /// <summary>
        /// 消费次数
        /// </summary>
        public int FIN_BillCount
        {
            set { fIN_BillCount = value; }
            get { return fIN_BillCount; }
        }
        /// <summary>
        /// 消费总计
        /// </summary>
        public double FIN_ConsumedMoney
        {
            set { fIN_ConsumedMoney = value; }
            get { return fIN_ConsumedMoney; }
        }
        /// <summary>
        /// 会员折扣
        /// </summary>
        public float FIN_Discount
        {
            // A float property, so a double value has to be cast down before it is assigned.
            set { fIN_Discount = value; }
            get { return fIN_Discount; }
        }
        /// <summary>
        /// 折后合计
        /// </summary>
        public double FIN_DiscountMoney
        {
            set { fIN_DiscountMoney = value; }
            get { return fIN_DiscountMoney; }
        }
        /// <summary>
        /// 账户余额
        /// </summary>
        public double FIN_AvailableMoney
        {
            set { fIN_AvailableMoney = value; }
            get { return fIN_AvailableMoney; }
        }
        #endregion Model
    }
}
