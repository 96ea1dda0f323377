<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AppendShop.AppendShopList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商店物品</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <label for="txt_Search">关键字</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><a href="/Mall/AppendShop/AppendShopForm.aspx">新增物品</a></p>
    <table id="table1" class="grid"><%= strlist %></table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
