/*
 * Three small generic holders for interface replies: a message alone, a state plus a message, or
 * success and failure counts. Each constructor only copies its arguments into public settable
 * properties, and the caller picks the value types.
 */
using System;

namespace GARMEREL.Web.WeiXin
{
    /// <summary>
    /// 微信菜单接口返回: 提示信息
    /// </summary>
    public class MsgResult<TMsg>
    {
        public MsgResult(TMsg msg)
        {
            this.msg = msg;
        }
        public TMsg msg { get; set; }
    }

    /// <summary>
    /// 微信菜单接口返回: 是否成功 + 提示信息
    /// </summary>
    public class StateMsg<TState, TMsg>
    {
        public StateMsg(TState state, TMsg msg)
        {
            this.state = state;
            this.msg = msg;
        }
        public TState state { get; set; }
        public TMsg msg { get; set; }
    }

    /// <summary>
    /// 快速答复返回: 成功条数 + 失败条数
    /// </summary>
    public class SuccessFailed<TSuccess, TFailed>
    {
        public SuccessFailed(TSuccess success, TFailed failed)
        {
            this.success = success;
            this.failed = failed;
        }
        public TSuccess success { get; set; }
        public TFailed failed { get; set; }
    }
}
