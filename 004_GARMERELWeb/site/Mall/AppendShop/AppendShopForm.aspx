<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AppendShop.AppendShopForm" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <input type="hidden" id="ShopPhoto" runat="server" />
    <input type="hidden" id="AppendProperty_value" runat="server" />
    <input type="text" id="ShopWare_Name" runat="server" />
    <select id="ShopWare_Type" runat="server"></select>
    <input type="text" id="ShopWare_Price" runat="server" />
    <select id="ShopWare_Unit" runat="server"></select>
    <select id="ShopWare_Dispatching" runat="server"></select>
    <input type="text" id="ShopWare_City" runat="server" />
    <textarea id="ShopWare_Discription" runat="server"></textarea>
    <table><%= appenstr %></table>
    <input type="hidden" name="KeyF" value="<%= Key %>" />
    <button type="submit" formaction="/Mall/AppendShop/AddAppendShop.ashx">Save</button>
</form>
</body>
</html>
