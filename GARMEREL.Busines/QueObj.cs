/*
 * Serializable shape of one question posted by a page as JSON. Title, Answer and Option are string
 * arrays, and child nests further QueObj items for nested questions.
 */
using System;

namespace GARMEREL.Busines
{
    /// <summary>
    /// 页面提交的试题 JSON 对象 (导入/编辑试题时反序列化)
    /// </summary>
    [Serializable]
    public class QueObj
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Score { get; set; }
        public string Dis { get; set; }
        public string[] Title { get; set; }
        public string[] Answer { get; set; }
        public string[] Option { get; set; }
        public string QueTag { get; set; }
        public QueObj[] child { get; set; }
    }
}
