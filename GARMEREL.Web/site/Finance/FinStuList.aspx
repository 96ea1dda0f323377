<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Finance.FinStuList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学员订单明细</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%-- 订单明细按订单号和会员编号查 (回发时分页控件引发绑定, 代码读 orderid/userid) --%>
    <p><label for="orderid">订单号</label> <input type="text" name="orderid" id="orderid" value="<%= HttpUtility.HtmlAttributeEncode(Request["orderid"]) %>" />
       <label for="userid">会员编号</label> <input type="text" name="userid" id="userid" value="<%= HttpUtility.HtmlAttributeEncode(Request["userid"]) %>" />
       <input type="submit" value="查询" /></p>
    <%=wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
