/*
 * Holds per-question answer statistics as plain auto-properties; the accuracy is stored as given
 * and is not computed here from the yes and wrong counts.
 */
using System.Data.Common;
namespace CalroTra.Models
{
    public class PRINOVIO_QuestionspartRedis
    {
        #region 缓存需要的字段。


        public string Questions_Id { get; set; }

        public int Questions_Yes { get; set; }

        public int Questions_Wrong { get; set; }

        public double Questions_accuracy { get; set; }

        public int Questions_qCount { get; set; }
        #endregion

    }
}
