<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.ResultExam" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>答卷详情</title>
<script type="text/javascript">
    // 答卷 (jb_resultexam) 填回各框
    var result = <%=string.IsNullOrEmpty(resultObj) ? "null" : resultObj %>;
    window.onload = function () {
        if (!result) return;
        document.getElementById("txtjbNum").value = result.JbNumStr || "";
        document.getElementById("txtwzNum").value = result.WzNumStr || "";
        document.getElementById("txtbzNum").value = result.BzNumStr || "";
        document.getElementById("examInfo").innerText = "考号 " + (result.ExamNum || "") + "  真币 " + result.ZbNum + " 张  假币 " + result.JbNum + " 张  伪造币判别 " + (result.WzInfo || "") + "  变造币判别 " + (result.BzInfo || "");
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>姓名: <span id="lbluname" runat="server"></span> 证件号: <span id="lblcarno" runat="server"></span> 单位: <span id="lbldwmc" runat="server"></span></p>
    <p id="examInfo"></p>
    <table class="frm">
        <tr><th>假币冠字号：</th><td><asp:TextBox ID="txtjbNum" runat="server" TextMode="MultiLine" Rows="6" /></td></tr>
        <tr><th>伪造币编号：</th><td><input type="text" id="txtwzNum" runat="server" /></td></tr>
        <tr><th>变造币编号：</th><td><input type="text" id="txtbzNum" runat="server" /></td></tr>
    </table>
</form>
</body>
</html>
