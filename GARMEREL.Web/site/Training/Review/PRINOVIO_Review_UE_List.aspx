<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_UE_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>评审成绩</title>
<script type="text/javascript">function mingxi(id) { window.open("PRINOVIO_Review_UE.aspx?key=" + id); }</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <label for="PRINOVIO_Reviewlist">作业</label> <asp:DropDownList ID="PRINOVIO_Reviewlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="PRINOVIO_Review_SelectedIndexChanged" />
    <asp:Button ID="daochu" runat="server" OnClick="Unnamed1_Click" Text="导出" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= strhtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
