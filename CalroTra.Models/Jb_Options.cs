/*
 * Serializable record for one Jb_Options row, tied to Feat_id, with up to sixteen option texts in
 * the fixed slots Option1 to Option16. Slots that are never filled stay null, so any reader
 * walking them must handle null.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Jb_Options (表 Jb_Options)
    /// </summary>
    [Serializable]
    public class Jb_Options
    {
        public string Option_ID { get; set; }
        public string Feat_id { get; set; }
        public string Option1 { get; set; }
        public string Option2 { get; set; }
        public string Option3 { get; set; }
        public string Option4 { get; set; }
        public string Option5 { get; set; }
        public string Option6 { get; set; }
        public string Option7 { get; set; }
        public string Option8 { get; set; }
        public string Option9 { get; set; }
        public string Option10 { get; set; }
        public string Option11 { get; set; }
        public string Option12 { get; set; }
        public string Option13 { get; set; }
        public string Option14 { get; set; }
        public string Option15 { get; set; }
        public string Option16 { get; set; }
        public int DeleteMark { get; set; }
    }
}
