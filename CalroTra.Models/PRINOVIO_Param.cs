/*
 * Serializable name-value parameter record; the value, remark, explanation and coefficient are all
 * strings, so callers convert them.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Param (表 PRINOVIO_Param)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Param
    {
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public string ParamRemark { get; set; }
        public string ParamExplain { get; set; }
        public string Param_Coeffic { get; set; }
    }
}
