<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Alipay.Gobuy" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>支付</title></head>
<body>
<form id="Form1" runat="server" method="post">
    <h2>支付订单 <%= oidStr %></h2>
    <p>
        <label><input type="radio" id="alipay" name="paytype" runat="server" /> 支付宝</label>
        <label><input type="radio" id="wyzf" name="paytype" runat="server" /> 网银支付</label>
        <label><input type="radio" id="yeepay" name="paytype" runat="server" /> 易宝支付</label>
        <label><input type="radio" id="paypal" name="paytype" runat="server" /> PayPal</label>
    </p>
    <p>银行: <label><input type="radio" id="ICBCBTB" name="bank" runat="server" /> 工商银行</label> <label for="WIDdefaultbank">银行代码</label> <input type="text" id="WIDdefaultbank" runat="server" /></p>
    <p><label for="WIDtotal_fee">金额</label> <asp:TextBox ID="WIDtotal_fee" runat="server" /> <input type="text" id="amount" runat="server" style="display:none" /> <input type="text" id="oid" runat="server" style="display:none" /></p>
    <p><label for="mail">邮箱</label> <input type="text" id="mail" runat="server" /></p>
    <p><asp:Button ID="BtnAlipay" runat="server" OnClick="BtnAlipay_Click" />
       <button type="submit" formaction="/Mall/Alipay/Req_yeepay.aspx">易宝支付</button></p>
</form>
</body>
</html>
