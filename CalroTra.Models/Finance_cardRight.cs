/*
 * Serializable record for one Finance_cardRight row; all five members are strings, so an unset
 * instance holds null in each.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Finance_cardRight (表 Finance_cardRight)
    /// </summary>
    [Serializable]
    public class Finance_cardRight
    {
        public string Card_Rid { get; set; }
        public string Othid { get; set; }
        public string OthName { get; set; }
        public string Card_BatchNum { get; set; }
        public string OthDis { get; set; }
    }
}
