/*
 * Serializable row pairing a question id with a user id, plus an int mark; nothing prevents
 * duplicate pairs.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_QuestionsCollect (表 PRINOVIO_QuestionsCollect)
    /// </summary>
    [Serializable]
    public class PRINOVIO_QuestionsCollect
    {
        public string QE_id { get; set; }
        public string Questions_Id { get; set; }
        public string User_ID { get; set; }
        public int Deletemark { get; set; }
    }
}
