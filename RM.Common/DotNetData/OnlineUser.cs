using System;

namespace RM.Common.DotNetData
{
    /// <summary>
    /// 直播间在线用户 (LiveTelecast/LiveTransferData.ashx 从直播 XML 的 user 节点读出, 序列化成 JSON)
    /// </summary>
    public class OnlineUser
    {
        /// <summary>
        /// Id and Name are carried as plain text. This class checks neither.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>1: 主持人</summary>
        public int IsManager { get; set; }
        /// <summary>最后一次心跳时间</summary>
        public DateTime LastDate { get; set; }
    }
}
