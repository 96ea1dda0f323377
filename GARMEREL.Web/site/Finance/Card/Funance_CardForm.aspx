<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Finance.Card.Funance_CardForm" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>生成充值卡</title>
<script type="text/javascript">
    // 授权: 充值后把用户加入的角色/部门/工作组, 每个是 name="users" 的隐藏框, 值为 "ID|所属角色 或 所属部门 或 用户工作组|名称"
    function addRight() {
        var id = document.getElementById("rightId").value, kind = document.getElementById("rightKind").value, name = document.getElementById("rightName").value;
        if (id == "") return;
        var li = document.createElement("li");
        li.innerHTML = "<input type=\"hidden\" name=\"users\" /><span></span>";
        li.firstChild.value = id + "|" + kind + "|" + (name || id);
        li.childNodes[1].innerText = kind + ": " + (name || id);
        document.getElementById("rights").appendChild(li);
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" name="ss" value="1" />
    <table class="frm">
        <tr><th><label for="Card_BatchNum">批次号：</label></th><td><input type="text" id="Card_BatchNum" runat="server" /></td></tr>
        <tr><th><label for="SumCount">张数：</label></th><td><input type="text" id="SumCount" runat="server" value="1" /></td></tr>
        <tr><th><label for="Card_MarkCount">可用次数：</label></th><td><input type="text" id="Card_MarkCount" runat="server" value="1" /></td></tr>
        <tr><th><label for="Card_EndTime">有效天数：</label></th><td><input type="text" id="Card_EndTime" runat="server" value="365" /></td></tr>
        <tr><th><label for="Card_Money">面额：</label></th><td><input type="text" id="Card_Money" runat="server" /></td></tr>
        <tr><th>充值后加入：</th><td><ul id="rights"></ul>
            <label for="rightKind">类别</label> <select id="rightKind"><option>所属角色</option><option>所属部门</option><option>用户工作组</option></select>
            <label for="rightId">编号</label> <input type="text" id="rightId" /> <label for="rightName">名称</label> <input type="text" id="rightName" /> <input type="button" value="添加" onclick="addRight()" /></td></tr>
    </table>
    <input type="submit" value="生成并导出" />
</form>
</body>
</html>
