/*
 * Serializable record for one Base_FaceLog row; Face_ID and Faceid are separate string properties
 * that differ only in letter case.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Base_FaceLog (表 Base_FaceLog)
    /// </summary>
    [Serializable]
    public class Base_FaceLog
    {
        public string Face_ID { get; set; }
        public string User_ID { get; set; }
        public string Faceid { get; set; }
        public string ImgSrc { get; set; }
        public DateTime FaceDate { get; set; }
        public string User_Name { get; set; }
    }
}
