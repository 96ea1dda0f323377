/*
 * Holds per-courseware-type answer statistics as plain auto-properties; the accuracy is stored as
 * given and is not derived here from the yes and wrong counts.
 */
using System.Data.Common;
namespace CalroTra.Models
{
    public class PRINOVIO_CoursewareTypepartRedis
    {
        #region 缓存需要的字段。
        public string CoursewareType_CtId { get; set; }
        public int CoursewareType_QuestionsCount { get; set; }

        public int CoursewareType_Yes { get; set; }

        public int CoursewareType_Wrong { get; set; }

        public double CoursewareType_accuracy { get; set; }

        public int CoursewareType_Count { get; set; }
        #endregion

    }
}
