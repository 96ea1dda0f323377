/*
 * Serializable entity for table PRINOVIO_TrainingRecord with properties only: one row per User_ID
 * and Courseware_CsID, with creation and learning times, a remark and DeleteMark.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_TrainingRecord (表 PRINOVIO_TrainingRecord)
    /// </summary>
    [Serializable]
    public class PRINOVIO_TrainingRecord
    {
        public string TR_ID { get; set; }
        public string Courseware_CsID { get; set; }
        public string User_ID { get; set; }
        public DateTime TR_CreateTime { get; set; }
        public int DeleteMark { get; set; }
        public DateTime TR_LearningTime { get; set; }
        public string TR_Remark { get; set; }
    }
}
