using System.Runtime.Serialization;

namespace RM.Common.DotNetCode
{
    /// <summary>
    /// 题库搜索菜单的请求类别 (GetQuestionList.ashx 的参数 aT)。
    /// 0 或不传: 按条件取题目列表。
    /// </summary>
    public enum EnumGetActionType
    {
        /// <summary>课程类型菜单</summary>
        GET_COURSEWARETYPE = 1,
        /// <summary>课件菜单</summary>
        GET_COURSEWARE = 2,
        /// <summary>按知识点</summary>
        GET_KNOWLEDGE = 3,
        /// <summary>标签菜单</summary>
        GET_TAGS = 4,
        /// <summary>题型菜单</summary>
        GET_QUESTION_TYPES = 5
    }

    /// <summary>
    /// 名称/值对, 供下拉菜单序列化成 JSON ({"Name":..,"Value":..})
    /// </summary>
    public class TempClass
    {
        /// <summary>
        /// Property names are the JSON keys.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// 分页结果: 总条数和本页数据, 序列化成 JSON ({"Total":..,"Rows":..})
    /// </summary>
    public class RecordToJson<TTotal, TRows>
    {
        /// <summary>
        /// The Total and Rows names are the JSON keys the pages expect.
        /// </summary>
        public RecordToJson(TTotal total, TRows rows)
        {
            Total = total;
            Rows = rows;
        }

        public TTotal Total { get; set; }
        public TRows Rows { get; set; }
    }

    /// <summary>
    /// 单点登录接口返回的令牌 (JSON: {"access_token": ...})
    /// </summary>
    [DataContract]
    public class LorritroKey
    {
        /// <summary>
        /// The property name must stay lowercase "access_token" to match the JSON key.
        /// </summary>
        [DataMember]
        public string access_token { get; set; }
    }
}
