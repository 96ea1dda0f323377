<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.jbResult" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试成绩</title>
<script type="text/javascript">
    // 删除选中的成绩 (action=del, key 为逗号分隔的成绩 ID)
    function delResults() {
        var ids = [], boxes = document.getElementsByName("checkbox");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        if (ids.length == 0) { alert("请选择要删除的成绩"); return; }
        var x = new XMLHttpRequest();
        x.open("GET", "jbResult.aspx?action=del&key=" + encodeURIComponent(ids.join(",")));
        x.onload = function () { location.reload(); };
        x.send();
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="txtuName">姓名</label> <input type="text" id="txtuName" runat="server" /> <asp:Button ID="btn_query" runat="server" OnClick="btn_query_Click" Text="查询" />
    <input type="button" value="删除" onclick="delResults()" />
    <table class="grid">
        <thead><tr><td>选择</td><td>姓名</td><td>账号</td><td>部门</td><td>成绩</td><td>考试时间</td><td>操作</td></tr></thead>
        <tbody>
    <asp:Repeater ID="rp_Item" runat="server" OnItemDataBound="rp_ItemDataBound"><ItemTemplate>
        <tr><td><input type="checkbox" name="checkbox" value="<%#Eval("Result_Id") %>" /></td><td><%#Eval("Result_ToUserName") %></td><td><%#Eval("User_Account") %></td><td><%#Eval("name") %></td><td><%#Eval("Result_SumScore") %></td><td><%#Eval("Result_CreateDate") %></td><td><a href="ResultExam.aspx?rid=<%#Eval("Result_Id") %>">详情</a></td></tr>
    </ItemTemplate></asp:Repeater>
        </tbody>
    </table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
