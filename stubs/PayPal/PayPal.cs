// 替身 (stand-in): 代替 PayPal Adaptive Payments SDK (PayPal.AdaptivePayments, PayPal.AdaptivePayments.Model)。
// 不是 PayPal 的代码。调用方 (Member/MyCollection.aspx.cs) 只引用这两个命名空间, 没有调用任何成员,
// 所以这里只有让命名空间存在的最小类型; 它不连 PayPal, 也从不报告任何付款为已付。
namespace PayPal.AdaptivePayments
{
    /// <summary>Adaptive Payments 服务 (替身: 无调用方使用的成员)</summary>
    public class AdaptivePaymentsService
    {
    }
}

namespace PayPal.AdaptivePayments.Model
{
    /// <summary>付款请求 (替身: 无调用方使用的成员)</summary>
    public class PayRequest
    {
    }
}
