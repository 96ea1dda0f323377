/*
 * Holds one question record as plain private fields behind pass-through get/set properties, with
 * no logic of its own: an ID, string references to an info record and an option record, the
 * correct answer text, a default score, the creator and creation time, and a delete mark. The
 * class is marked Serializable, so runtime serializers that honour that attribute write out every
 * private field listed here.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 题目对象模型
    /// </summary>
    [Serializable]
    public class Jb_Questions
    {
        /// <summary>
        /// 题目ID
        /// </summary>
        private string questions_Id;
        public string Questions_Id
        {
            set { questions_Id = value; }
            get { return questions_Id; }
        }

        /// <summary>
        /// 信息ID
        /// </summary>
        private string info_id;
        public string Info_id
        {
            set { info_id = value; }
            get { return info_id; }
        }

        /// <summary>
        /// 题目选项ID
        /// </summary>
        private string option_ID;
        public string Option_ID
        {
            set { option_ID = value; }
            get { return option_ID; }
        }

        /// <summary>
        /// 题目正确答案
        /// </summary>
        private string questions_answer;
        public string Questions_answer
        {
            set { questions_answer = value; }
            get { return questions_answer; }
        }

        /// <summary>
        /// 题目分值
        /// </summary>
        private float questions_DefaultScore;
        /// <summary>
        /// Stored as float, so scores such as 2.5 are exact but values like 0.1 are only
        /// approximate, and summing many scores can drift by small amounts.
        /// </summary>
        public float Questions_DefaultScore
        {
            set { questions_DefaultScore = value; }
            get { return questions_DefaultScore; }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        private string questions_SourceToMember;
        public string Questions_SourceToMember
        {
            set { questions_SourceToMember = value; }
            get { return questions_SourceToMember; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime questions_SourceToDate;
        /// <summary>
        /// A non-nullable DateTime, so a question whose creation time was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Questions_SourceToDate
        {
            set { questions_SourceToDate = value; }
            get { return questions_SourceToDate; }
        }

        /// <summary>
        /// 删除标记
        /// </summary>
        private int deleteMark;
        /// <summary>
        /// Starts at 0 on a new object; the setter accepts any int, and this class gives the values
        /// no meaning.
        /// </summary>
        public int DeleteMark
        {
            set { deleteMark = value; }
            get { return deleteMark; }
        }       
    }
}
