/*
 * Serializable shared-file record that keeps Shares_FilePostfix apart from Shares_FileName;
 * Shares_SaShareDate is DateTime.MinValue when unset.
 */
using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 课程资料 (APP/course.ashx)
    /// </summary>
    [Serializable]
    public class Shares
    {
        public string Shares_SaId { get; set; }
        public string Shares_FileName { get; set; }
        public string Shares_FilePath { get; set; }
        public string Shares_FilePostfix { get; set; }
        public DateTime Shares_SaShareDate { get; set; }
    }
}
