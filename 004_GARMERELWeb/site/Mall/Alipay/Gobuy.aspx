<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Alipay.Gobuy" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Pay</title></head>
<body>
<form id="Form1" runat="server" method="post">
    <h2>Pay order <%= oidStr %></h2>
    <p>
        <label><input type="radio" id="alipay" name="paytype" runat="server" /> Alipay</label>
        <label><input type="radio" id="wyzf" name="paytype" runat="server" /> Online bank</label>
        <label><input type="radio" id="yeepay" name="paytype" runat="server" /> YeePay</label>
        <label><input type="radio" id="paypal" name="paytype" runat="server" /> PayPal</label>
    </p>
    <p>Bank: <label><input type="radio" id="ICBCBTB" name="bank" runat="server" /> ICBC</label> <input type="text" id="WIDdefaultbank" runat="server" /></p>
    <p>Amount: <asp:TextBox ID="WIDtotal_fee" runat="server" /> <input type="text" id="amount" runat="server" style="display:none" /> <input type="text" id="oid" runat="server" style="display:none" /></p>
    <p>E-mail: <input type="text" id="mail" runat="server" /></p>
    <p><asp:Button ID="BtnAlipay" runat="server" OnClick="BtnAlipay_Click" />
       <button type="submit" formaction="/Mall/Alipay/Req_yeepay.aspx">YeePay</button></p>
</form>
</body>
</html>
