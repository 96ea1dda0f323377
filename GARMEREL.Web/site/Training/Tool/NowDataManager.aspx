<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.NowDataManager" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>成绩统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ddl_QueryType">考试</label> <asp:DropDownList ID="ddl_QueryType" runat="server" OnSelectedIndexChanged="ddl_QueryType_SelectedIndexChanged" AutoPostBack="true" />
    <label for="ddl_Subject">科目</label> <asp:DropDownList ID="ddl_Subject" runat="server" AutoPostBack="true">
        <asp:ListItem Value="">全部科目</asp:ListItem><asp:ListItem>语文</asp:ListItem><asp:ListItem>数学</asp:ListItem><asp:ListItem>英语</asp:ListItem>
        <asp:ListItem>物理</asp:ListItem><asp:ListItem>化学</asp:ListItem><asp:ListItem>政治</asp:ListItem><asp:ListItem>历史</asp:ListItem>
        <asp:ListItem>生物</asp:ListItem><asp:ListItem>地理</asp:ListItem>
    </asp:DropDownList>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= PageHtml %>
</form>
</body>
</html>
