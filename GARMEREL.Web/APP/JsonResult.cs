using System;

namespace GARMEREL.Web.APP
{
    /// <summary>
    /// APP 接口返回的 JSON 外壳: 数据 + 状态 (由 JavaScriptSerializer 序列化)
    /// </summary>
    public class DataState<TData, TState>
    {
        /// <summary>
        /// Envelope for every APP reply. Property names are lowercase because the serializer uses
        /// them unchanged as JSON keys.
        /// </summary>
        public DataState(TData data, TState state)
        {
            this.data = data;
            this.state = state;
        }
        public TData data { get; set; }
        public TState state { get; set; }
    }

    /// <summary>
    /// 分页数据: 列表 + 总记录数
    /// </summary>
    public class ListCount<TList, TCount>
    {
        /// <summary>
        /// count is the total across all pages, not the length of list.
        /// </summary>
        public ListCount(TList list, TCount count)
        {
            this.list = list;
            this.count = count;
        }
        public TList list { get; set; }
        public TCount count { get; set; }
    }

    /// <summary>
    /// 不分页数据: 列表
    /// </summary>
    public class ListData<TList>
    {
        public ListData(TList list)
        {
            this.list = list;
        }
        public TList list { get; set; }
    }
}
