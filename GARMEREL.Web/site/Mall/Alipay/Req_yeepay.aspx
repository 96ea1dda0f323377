<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Alipay.Req_yeepay" %>
<!DOCTYPE html>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>易宝支付</title></head>
<body onload="document.getElementById('yeepay').submit()">
<%-- 把充值请求 (含签名) 提交到易宝支付 --%>
<form id="yeepay" action="<%= reqURL_onLine %>" method="post">
    <input type="hidden" name="p0_Cmd" value="Buy" />
    <input type="hidden" name="p1_MerId" value="<%= p1_MerId %>" />
    <input type="hidden" name="p2_Order" value="<%= p2_Order %>" />
    <input type="hidden" name="p3_Amt" value="<%= p3_Amt %>" />
    <input type="hidden" name="p4_Cur" value="<%= p4_Cur %>" />
    <input type="hidden" name="p5_Pid" value="<%= p5_Pid %>" />
    <input type="hidden" name="p6_Pcat" value="<%= p6_Pcat %>" />
    <input type="hidden" name="p7_Pdesc" value="<%= p7_Pdesc %>" />
    <input type="hidden" name="p8_Url" value="<%= p8_Url %>" />
    <input type="hidden" name="p9_SAF" value="<%= p9_SAF %>" />
    <input type="hidden" name="pa_MP" value="<%= pa_MP %>" />
    <input type="hidden" name="pd_FrpId" value="<%= pd_FrpId %>" />
    <input type="hidden" name="pr_NeedResponse" value="<%= pr_NeedResponse %>" />
    <input type="hidden" name="hmac" value="<%= hmac %>" />
    <noscript><input type="submit" value="去支付" /></noscript>
</form>
</body>
</html>
