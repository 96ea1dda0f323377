<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserMessige.Messige_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>站内消息</title>
<script type="text/javascript">
    function replay() {
        var boxes = document.getElementsByName("checkbox");
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].checked) { window.open("Message_replay.aspx?key=" + boxes[i].value); return; }
        }
        alert("请选择一条留言");
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Depart_select">部门</label> <select id="Depart_select" runat="server"><option value="error">全部部门</option></select>
    <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Unnamed1_Click" />
    <input type="button" value="回复" onclick="replay()" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <div id="messige"><%= Interacts %></div>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
