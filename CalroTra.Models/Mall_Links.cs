/*
 * Serializable record of a title, a link and an int sort value; it holds data only, and unset ints
 * read 0.
 */
using System;

namespace CalroTra.Models
{
    /// <summary>
    /// 实体类 Mall_Links (表 Mall_Links)
    /// </summary>
    [Serializable]
    public class Mall_Links
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public int Sort { get; set; }
        public int DeleteMark { get; set; }
        public int id { get; set; }
    }
}
