<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.jblist" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>假币信息</title>
<script type="text/javascript">
    function delInfo(id) {
        if (!confirm("确定删除?")) return;
        var x = new XMLHttpRequest();
        x.open("GET", "jblist.aspx?action=deljb&key=" + encodeURIComponent(id));
        x.onload = function () { location.reload(); };
        x.send();
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="txtjbnum">冠字号</label> <input type="text" id="txtjbnum" runat="server" /> <asp:Button ID="btn_query" runat="server" OnClick="btn_query_Click" Text="查询" />
    <table class="grid">
        <thead><tr><td>冠字号</td><td>币种</td><td>操作</td></tr></thead>
        <tbody>
    <asp:Repeater ID="rp_Item" runat="server"><ItemTemplate>
        <tr><td><%#Eval("info_num") %></td><td><%#Eval("currency_name") %></td><td><a href="javascript:delInfo('<%#Eval("info_id") %>')">删除</a></td></tr>
    </ItemTemplate></asp:Repeater>
        </tbody>
    </table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
