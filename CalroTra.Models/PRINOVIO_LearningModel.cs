/*
 * Serializable record of an id, a name and one string of data, which this class neither parses nor
 * validates.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 PRINOVIO_LearningModel (表 PRINOVIO_LearningModel)
    /// </summary>
    [Serializable]
    public class PRINOVIO_LearningModel
    {
        public string Learning_ID { get; set; }
        public string Learning_Name { get; set; }
        public string Learning_DataJson { get; set; }
        public int Deletemark { get; set; }
    }
}
