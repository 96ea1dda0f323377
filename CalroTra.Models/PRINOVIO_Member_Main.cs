/*
 * Extends the Member_Main base from GARMEREL.Member.Models with a state and a VIP start date and
 * last date.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_Member_Main (表 Member_Main)
    /// </summary>
    [Serializable]
    public class PRINOVIO_Member_Main : GARMEREL.Member.Models.Member_Main
    {
        public int Member_State { get; set; }
        public DateTime VIP_StartDate { get; set; }
        public DateTime VIP_LastDate { get; set; }
    }
}
