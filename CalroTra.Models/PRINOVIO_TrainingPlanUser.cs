/*
 * Serializable entity for table PRINOVIO_TrainingPlanUser that ties a PlanID to PUserClass,
 * PUserClassID and PUserClassName. All its properties are strings.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_TrainingPlanUser (表 PRINOVIO_TrainingPlanUser)
    /// </summary>
    [Serializable]
    public class PRINOVIO_TrainingPlanUser
    {
        public string PUserID { get; set; }
        public string PlanID { get; set; }
        public string PUserClass { get; set; }
        public string PUserClassID { get; set; }
        public string PUserClassName { get; set; }
    }
}
