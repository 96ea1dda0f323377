/*
 * Holds one courseware record for serialization, together with related objects and
 * learning-progress values that are filled in alongside it. Most properties pass straight through
 * to private fields, but a few getters change what callers see. The teacher, description and unit
 * getters turn a null field into an empty string, and the original-price getter falls back to the
 * current price when no original price is stored. Two values can be reached two ways, because
 * courseware_SortNo and courseware_OldPrice are public fields that their properties also wrap.
 * Writes through either path land in the same storage, but reading the field directly skips the
 * getter's logic.
 */
using System;
using System.Data;
using System.Web;
namespace  CalroTra.Models
{
    /// <summary>
    /// PRINOVIO_Courseware 的摘要说明
    /// </summary>
    [Serializable]
    public class PRINOVIO_Courseware
    {
        /// <summary>
        /// 课件类型id
        /// </summary>
        public string Courseware_SortNo
        {
            // The property is declared above the field it wraps. The public field
            // courseware_SortNo further down is that same storage, so both names read and write
            // one value.
            get { return courseware_SortNo; }
            set { courseware_SortNo = value; }
        }

        private string courseware_CsID;
        private string courseware_CsPySimple;
        private string courseware_CsName;//课件名称
        private DateTime courseware_CsUploadDate;//上传时间
        private string courseware_CsTeacher;//创建人
        private string courseware_CsTeacherId;
        /// <summary>
        /// This credit value is a double, and PCScredit below is a separate double auto-property,
        /// so setting one leaves the other unchanged.
        /// </summary>
        private double courseware_Xuefen;//考试学分
        private int courseware_CsTeachingCount;//教学次数
        private int courseware_CsShareCount;//自习次数
        private int courseware_CsTeachingDate;//教学时长
        private int courseware_SumDate;//课件时长
        private int courseware_CsInteractCount;//互动次数
        private int deleteMark;
        private string courseware_CsDiscription;//课件简介
        private string courseware_CsAttention;//课程备注
        private int courseware_CsIsShare;//是否共享
        /// <summary>
        /// The last-update date and the last-class date are strings, not DateTime, so no parsing or
        /// format check happens when they are set.
        /// </summary>
        private string courseware_CsLastUpdateDate;//最后修改时间
        private string courseware_CtId;//类型ID
        private string courseware_LastAsDate;//最后课堂
        private string courseware_LastAsName;//最后课堂名称
        private string courseware_DevelopPeople;//开发人
        private int courseware_State;//状态
        private string courseware_Pattern;//课程 class=单课程 subject科目
        /// <summary>
        /// The price is an int while courseware_OldPrice is a double. Courseware_OldPrice widens
        /// this int to double when it falls back to it.
        /// </summary>
        private int courseware_price;//课件价格
        private string courseware_Unit;//课件计费单位 月 期 次 季 学时 小时 人 个
        private string courseware_ClassTypeTwo;
        private string courseware_recommended;
        public string courseware_SortNo;
        /// <summary>
        /// Count and Cmoney are stored as strings, so any numeric use needs parsing by the caller.
        /// </summary>
        private string count;
        private string cmoney;
        private string courseware_Url;//地址
        private string courseware_OutSide;
        /// <summary>
        /// This field is public, so code can read or set the raw value directly. A direct read
        /// returns 0 when the value is unset, whereas the Courseware_OldPrice getter would return
        /// the current price instead.
        /// </summary>
        public double courseware_OldPrice;

        /// <summary>
        /// 所属分类
        /// </summary>
        public string CoursewareType_CtName { get; set; }
        /// <summary>
        /// 其他地址
        /// </summary>
        public string Courseware_Url { get => courseware_Url; set => courseware_Url = value; }

        /// <summary>
        /// PRINOVIO_CoursewareType and the string Courseware_CtId are independent, and nothing here
        /// keeps the object and the id in step.
        /// </summary>
        public PRINOVIO_CoursewareType PRINOVIO_CoursewareType { get; set; }

        /// <summary>
        /// Member_Main comes from another namespace and is written with its full name. Like the
        /// other object properties, it is null until a caller assigns it.
        /// </summary>
        public GARMEREL.Member.Models.Member_Main Member_Main { get; set; }

        // 学习进度
        public string Schedule_Process { get; set; }
        /// <summary>
        /// Schedule_LastDate is a non-nullable DateTime, so a courseware with no recorded progress
        /// reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Schedule_LastDate { get; set; }

        /// <summary>
        /// 课件学分
        /// </summary>
        public double PCScredit { get; set; }
        /// <summary>
        /// 课件类型
        /// </summary>
        public int PCStype { get; set; }
        /// <summary>
        /// 课件学习刷新时间
        /// </summary>
        public int PCSperiod { get; set; }
        /// <summary>
        /// 课件是否够可以考试
        /// </summary>
        public int Exacount { get; set; }
        public string Count
        {
            get { return count; }
            set { count = value; }
        }

        public string Cmoney
        {
            get { return cmoney; }
            set { cmoney = value; }
        }

        /// <summary>
        /// 课件编号主键
        /// </summary>
        public string Courseware_CsID
        {
            get { return courseware_CsID; }
            set { courseware_CsID = value; }
        }

        /// <summary>
        /// 课件拼音
        /// </summary>
        public string Courseware_CsPySimple
        {
            get { return courseware_CsPySimple; }
            set { courseware_CsPySimple = value; }
        }

        /// <summary>
        /// 课件名称
        /// </summary>
        public string Courseware_CsName
        {
            get { return courseware_CsName; }
            set { courseware_CsName = value; }
        }

        /// <summary>
        /// 上传时间
        /// </summary>
        public DateTime Courseware_CsUploadDate
        {
            get { return courseware_CsUploadDate; }
            set { courseware_CsUploadDate = value; }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        public string Courseware_CsTeacher
        {
            get
            {
                // Returns "" for a null field, so callers can concatenate or measure the result
                // without a null check. A non-null value, including an empty string, comes back
                // exactly as set.
                if (Convert.IsDBNull(courseware_CsTeacher) || courseware_CsTeacher == null)
                    return "";
                else
                    return courseware_CsTeacher;
            }
            set { courseware_CsTeacher = value; }
        }

        public string Courseware_CsTeacherId
        {
            get { return courseware_CsTeacherId; }
            set { courseware_CsTeacherId = value; }
        }

        /// <summary>
        /// 考试学分
        /// </summary>
        public double Courseware_Xuefen
        {
            get { return courseware_Xuefen; }
            set { courseware_Xuefen = value; }
        }

        /// <summary>
        /// 教学次数
        /// </summary>
        public int Courseware_CsTeachingCount
        {
            get { return courseware_CsTeachingCount; }
            set { courseware_CsTeachingCount = value; }
        }

        /// <summary>
        /// 自习次数
        /// </summary>
        public int Courseware_CsShareCount
        {
            get { return courseware_CsShareCount; }
            set { courseware_CsShareCount = value; }
        }

        /// <summary>
        /// 教学时长
        /// </summary>
        public int Courseware_CsTeachingDate
        {
            get { return courseware_CsTeachingDate; }
            set { courseware_CsTeachingDate = value; }
        }

        /// <summary>
        /// 课件时长
        /// </summary>
        public int Courseware_SumDate
        {
            get { return courseware_SumDate; }
            set { courseware_SumDate = value; }
        }

        /// <summary>
        /// 互动次数
        /// </summary>
        public int Courseware_CsInteractCount
        {
            get { return courseware_CsInteractCount; }
            set { courseware_CsInteractCount = value; }
        }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark
        {
            get { return deleteMark; }
            set { deleteMark = value; }
        }


        /// <summary>
        /// 课件简介
        /// </summary>
        public string Courseware_CsDiscription
        {
            get
            {
                // Follows the same null-to-empty rule as the teacher getter, so an unset
                // description reads as "".
                if (Convert.IsDBNull(courseware_CsDiscription) || courseware_CsDiscription == null)
                    return "";
                else
                    return courseware_CsDiscription;
            }
            set { courseware_CsDiscription = value; }
        }

        /// <summary>
        /// 课程备注
        /// </summary>
        public string Courseware_CsAttention
        {
            get { return courseware_CsAttention; }
            set { courseware_CsAttention = value; }
        }


        /// <summary>
        /// 是否共享
        /// </summary>
        public int Courseware_CsIsShare
        {
            get { return courseware_CsIsShare; }
            set { courseware_CsIsShare = value; }
        }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public string Courseware_CsLastUpdateDate
        {
            get { return courseware_CsLastUpdateDate; }
            set { courseware_CsLastUpdateDate = value; }
        }

        /// <summary>
        /// 类型ID
        /// </summary>
        public string Courseware_CtId
        {
            get { return courseware_CtId; }
            set { courseware_CtId = value; }
        }

        

        /// <summary>
        /// 最后课堂
        /// </summary>
        public string Courseware_LastAsDate
        {
            get { return courseware_LastAsDate; }
            set { courseware_LastAsDate = value; }
        }

        /// <summary>
        /// 最后课堂名称
        /// </summary>
        public string Courseware_LastAsName
        {
            get { return courseware_LastAsName; }
            set { courseware_LastAsName = value; }
        }

        /// <summary>
        /// 开发人
        /// </summary>
        public string Courseware_DevelopPeople
        {
            get { return courseware_DevelopPeople; }
            set { courseware_DevelopPeople = value; }
        }

        public int Courseware_State
        {
            get { return courseware_State; }
            set { courseware_State = value; }
        }

        public string Courseware_Pattern
        {
            get { return courseware_Pattern; }
            set { courseware_Pattern = value; }
        }

        public int Courseware_Price
        {
            get
            {
                // The field is an int and starts at 0, so a price that was never set reads as 0.
                // Otherwise the stored value is returned unchanged.
                if (Convert.IsDBNull(courseware_price))
                    return 0;
                else
                    return courseware_price;
            }
            set { courseware_price = value; }
        }
        public string Courseware_Unit
        {
            get
            {
                // Returns "" when the unit is null and the stored unit otherwise.
                if (Convert.IsDBNull(courseware_Unit) || courseware_Unit == null)
                    return "";
                else
                    return courseware_Unit;
            }
            set { courseware_Unit = value; }
        }
        public string Courseware_ClassTypeTwo
        {
            get { return courseware_ClassTypeTwo; }
            set { courseware_ClassTypeTwo = value; }
        }

        public string Courseware_recommended
        {
            get { return courseware_recommended; }
            set { courseware_recommended = value; }
        }

        public string Courseware_OutSide
        {
            get { return courseware_OutSide; }
            set { courseware_OutSide = value; }
        }

        /// <summary>
        /// 原价
        /// </summary>
        public double Courseware_OldPrice
        {
            get
            {
                // Falls back to the current price whenever the stored original price is 0. For
                // example, with courseware_OldPrice 0 and Courseware_Price 120 this returns 120.0,
                // and with courseware_OldPrice 150 it returns 150. An original price set to 0 on
                // purpose therefore cannot be read back through this property.
                if (Convert.IsDBNull(courseware_OldPrice) || courseware_OldPrice == 0)
                    return this.Courseware_Price;
                else
                    return courseware_OldPrice;
            }
            set { courseware_OldPrice = value; }
        }
    }
}
