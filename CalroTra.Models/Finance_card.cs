/*
 * Holds one prepaid card as a serializable record: batch number, card number, card password, a
 * mark count, a validity value and a money amount. Each is a plain property with no checks.
 */
using System;

namespace CalroTra.Models
{
    [Serializable]
    public class Finance_card
    {
        private string card_BatchNum;
        /// <summary>
        /// 批次号
        /// </summary>
        public string Card_BatchNum
        {
            get { return card_BatchNum; }
            set { card_BatchNum = value; }
        }

        private string card_ID;
        /// <summary>
        /// 卡号
        /// </summary>
        public string Card_ID
        {
            get { return card_ID; }
            set { card_ID = value; }
        }

        /// <summary>
        /// The password is an ordinary string field, so it is included in whatever this object is
        /// serialized to.
        /// </summary>
        private string card_Pwd;
        /// <summary>
        /// 卡密码
        /// </summary>
        public string Card_Pwd
        {
            get { return card_Pwd; }
            set { card_Pwd = value; }
        }

        private int card_MarkCount;
        /// <summary>
        /// 卡标记
        /// </summary>
        public int Card_MarkCount
        {
            get { return card_MarkCount; }
            set { card_MarkCount = value; }
        }

        /// <summary>
        /// Validity is an int rather than a DateTime, so this class does not interpret it as a
        /// time.
        /// </summary>
        private int card_EndTime;
        /// <summary>
        /// 卡有效期
        /// </summary>
        public int Card_EndTime
        {
            get { return card_EndTime; }
            set { card_EndTime = value; }
        }

        private double card_Money;
        /// <summary>
        /// 金额
        /// </summary>
        public double Card_Money
        {
            get { return card_Money; }
            set { card_Money = value; }
        }
    }
}
