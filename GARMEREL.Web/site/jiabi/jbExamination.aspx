<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.jbExamination" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>假币鉴别考试</title>
<script type="text/javascript">
    // 交卷: action=saveque, jbstr 为假币冠字号 (每行一个), zbnum/jbnum 为判出的真币/假币张数,
    // array 为各题 [{Cid:1 伪造币 / 2 变造币 / 3 准备状态, Info_num 券别编号, Option 所选, Qid 选项ID}]
    // (准备状态记在变造币的答卷里 (BzProp), 按变造币编号计分)
    function val(id) { return document.getElementById(id).value; }
    function checked(name) {
        var r = { Option: [], Qid: [] }, boxes = document.getElementsByName(name);
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) { r.Option.push(boxes[i].value); r.Qid.push(boxes[i].getAttribute("data-qid")); }
        return r;
    }
    function submitExam() {
        var wz = checked("wzOption"), bz = checked("bzOption"), zt = checked("ztOption");
        var array = [{ Cid: "1", Info_num: val("txtwzNum"), Option: wz.Option, Qid: wz.Qid },
                     { Cid: "2", Info_num: val("txtbzNum"), Option: bz.Option, Qid: bz.Qid },
                     { Cid: "3", Info_num: val("txtbzNum"), Option: zt.Option, Qid: zt.Qid }];
        var body = "action=saveque&jbstr=" + encodeURIComponent(val("txtjbNum").replace(/\r/g, "")) + "&zbnum=" + encodeURIComponent(val("zbnum"))
            + "&jbnum=" + encodeURIComponent(val("jbnum")) + "&examNum=" + encodeURIComponent(val("examNum")) + "&array=" + encodeURIComponent(JSON.stringify(array));
        var x = new XMLHttpRequest();
        x.open("POST", "jbExamination.aspx");
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () {
            clearInterval(timer);
            document.getElementById("examBody").innerHTML = "<p>考试成绩: <b id=\"score\">" + x.responseText + "</b></p><a href=\"jbwelcome.aspx\">返回</a>";
        };
        x.send(body);
    }
    // 倒计时, 到时自动交卷
    var left = parseInt("<%=examtime %>", 10) * 60, timer;
    window.onload = function () {
        if (left <= 0) return;
        timer = setInterval(function () {
            left--; document.getElementById("timeLeft").innerHTML = Math.floor(left / 60) + ":" + ("0" + left % 60).slice(-2);
            if (left <= 0) submitExam();
        }, 1000);
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>证件号: <span id="lblcarno" runat="server"></span> 单位: <span id="lbldwmc" runat="server"></span> 剩余时间: <span id="timeLeft"></span></p>
    <div id="examBody">
    <table class="frm">
        <tr><th>考号：</th><td><input type="text" id="examNum" /></td></tr>
        <tr><th>真币张数：</th><td><input type="text" id="zbnum" /></td></tr>
        <tr><th>假币张数：</th><td><input type="text" id="jbnum" /></td></tr>
        <tr><th>假币冠字号 (每行一个)：</th><td><asp:TextBox ID="txtjbNum" runat="server" TextMode="MultiLine" Rows="6" /></td></tr>
        <tr><th>伪造币编号：</th><td><input type="text" id="txtwzNum" runat="server" /> <%=wzbDesc %></td></tr>
        <tr><th>变造币编号：</th><td><input type="text" id="txtbzNum" runat="server" /> <%=bzbDesc %></td></tr>
        <%-- 各类别的特征及其选项: 复选框的值为选项内容, data-qid 为选项ID (交卷时按它们计分) --%>
        <% foreach (string[] c in new[] { new[] { "1", "wzOption", "伪造币特征" }, new[] { "2", "bzOption", "变造币特征" }, new[] { "3", "ztOption", "准备状态" } }) { %>
        <tr><th><%= c[2] %>：</th><td><% foreach (System.Data.DataRow dr in featOptions[c[0]].Rows) { %><p><%= dr["feat_Name"] %>：<% for (int i = 1; i <= 16; i++) { string opt = dr["option" + i].ToString(); if (opt != "") { %><label><input type="checkbox" name="<%= c[1] %>" value="<%= opt %>" data-qid="<%= dr["option_ID"] %>" /><%= opt %></label> <% } } %></p><% } %></td></tr>
        <% } %>
    </table>
    <input type="button" value="交卷" onclick="submitExam()" />
    </div>
</form>
</body>
</html>
