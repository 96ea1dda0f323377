/*
 * Keeps a question id and a user id with error, correct and total counts plus an accuracy value.
 * It is a serializable class with pass-through properties and one auto-property for quesTypeId.
 */
using System;
using System.Web;
namespace  CalroTra.Models
{
    ///<summary>
    ///“PRINOVIO_QuestionsErr 值/实体类“   
    /// </summary>
    [Serializable]
    public class PRINOVIO_QuestionsErr
    {
        #region Model
        private string qE_id;
        private string questions_Id;
        private int errCount;
        private string user_ID;
        private int yesCount;
        private int sumCount;
        /// <summary>
        /// Accuracy is stored, not computed, so changing ErrCount, YesCount or SumCount does not
        /// update it. Nothing here relates the three counts to each other either.
        /// </summary>
        private double accuracy;

        public string QE_id
        {
            get { return qE_id; }
            set { qE_id = value; }
        }

        public string Questions_Id
        {
            get { return questions_Id; }
            set { questions_Id = value; }
        }

        public int ErrCount
        {
            get { return errCount; }
            set { errCount = value; }
        }

        public string User_ID
        {
            get { return user_ID; }
            set { user_ID = value; }
        }

        public int YesCount
        {
            get { return yesCount; }
            set { yesCount = value; }
        }

        public int SumCount
        {
            get { return sumCount; }
            set { sumCount = value; }
        }

        public double Accuracy
        {
            get { return accuracy; }
            set { accuracy = value; }
        }

        public string quesTypeId { get; set; }

        #endregion

    }
}
