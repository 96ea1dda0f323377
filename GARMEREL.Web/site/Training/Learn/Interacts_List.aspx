<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Interacts_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>互动交流</title>
<script type="text/javascript">
    // 回复选中的一条互动
    function reply() {
        var c = document.querySelector("input[name=checkbox]:checked");
        if (!c) { alert("请选择一条互动"); return; }
        location.href = "/Training/Learn/Interacts_reply.aspx?Key=" + c.value;
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p>课件 <select id="Courseware_select" runat="server"><option value="error">全部</option></select>
       <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Unnamed1_Click" /> <input type="button" value="回复" onclick="reply()" /></p>
    <div><%= Interacts %></div>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
