/*
 * Serializable row linking a RaisePlanID, named the same as in PRINOVIO_RaisePlan, to a courseware
 * id and name with four int values.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_RaisePlanCS (表 PRINOVIO_RaisePlanCS)
    /// </summary>
    [Serializable]
    public class PRINOVIO_RaisePlanCS
    {
        public string RPCSID { get; set; }
        public string RaisePlanID { get; set; }
        public string Courseware_CsID { get; set; }
        public string Courseware_CsName { get; set; }
        /// <summary>
        /// All four ints default to 0 when unset.
        /// </summary>
        public int PCScredit { get; set; }
        public int PCStype { get; set; }
        public int PCSperiod { get; set; }
        public int PCLearning { get; set; }
    }
}
