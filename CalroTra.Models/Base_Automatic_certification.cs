/*
 * Holds one rule that links an examination, a pass standard and a courseware item to the
 * certificate awarded, as a serializable set of string IDs with no logic or validation.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class Base_Automatic_certification
    {
        /// <summary>
        /// The private fields are capitalised and the public properties start lowercase, so callers
        /// use names such as automatic_certification_Id, while serialization stores the capitalised
        /// field names.
        /// </summary>
        private string Automatic_certification_Id;
        /// <summary>
        /// 主键
        /// </summary>
        public string automatic_certification_Id
        {
            get { return Automatic_certification_Id; }
            set { Automatic_certification_Id = value; }
        }
        private string Examination_Id;
        /// <summary>
        /// 考试编号，
        /// </summary>
        public string examination_Id
        {
            get { return Examination_Id; }
            set { Examination_Id = value; }
        }
        private string Type_Id;
        /// <summary>
        /// 合格标准ID，
        /// </summary>
        public string type_Id
        {
            get { return Type_Id; }
            set { Type_Id = value; }
        }
        private string Certificate_Name;
        /// <summary>
        /// 证书名称，
        /// </summary>
        public string certificate_Name
        {
            get { return Certificate_Name; }
            set { Certificate_Name = value; }
        }
        /// <summary>
        /// This class does not check the rule in the comment below that the courseware must belong
        /// to the course.
        /// </summary>
        private string Courseware_Id;
        /// <summary>
        /// 课件编号，规定的课件的编号，这个课件，考试，必须是这门课程ID中的一个
        /// </summary>
        public string courseware_Id
        {
            get { return Courseware_Id; }
            set { Courseware_Id = value; }
        }
        private string Certificate_Id;
        /// <summary>
        /// 合格证书
        /// </summary>
        public string certificate_Id
        {
            get { return Certificate_Id; }
            set { Certificate_Id = value; }
        }
    }
}
