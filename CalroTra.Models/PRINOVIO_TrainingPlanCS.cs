/*
 * Serializable entity for table PRINOVIO_TrainingPlanCS with properties only. It ties a PlanID to
 * a Courseware_CsID and its name, with a double PCScredit and int PCStype, PCSperiod and
 * PCLearning values.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_TrainingPlanCS (表 PRINOVIO_TrainingPlanCS)
    /// </summary>
    [Serializable]
    public class PRINOVIO_TrainingPlanCS
    {
        public string PCSID { get; set; }
        public string PlanID { get; set; }
        public string Courseware_CsID { get; set; }
        public string Courseware_CsName { get; set; }
        public double PCScredit { get; set; }
        public int PCStype { get; set; }
        public int PCSperiod { get; set; }
        public int PCLearning { get; set; }
    }
}
