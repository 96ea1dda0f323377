<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.SmartQuestion" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>智能出题</title>
<script type="text/javascript">
    function checked(name) { var r = document.querySelector("input[name='" + name + "']:checked"); return r ? r.value : ""; }
    // 按所选章节/学习计划、题型、难度、标签和题数抽题练习
    function znxt() {
        var q = "action=znct&ctid=" + encodeURIComponent("<%=ctid %>") + "&plan_type=" + encodeURIComponent(checked("plan_type"))
            + "&items_type=" + encodeURIComponent(checked("items_type")) + "&rank=" + encodeURIComponent(checked("rank"))
            + "&tags=" + encodeURIComponent(checked("items_tag")) + "&queNum=" + encodeURIComponent(document.getElementById("queNum").value || "10");
        location.href = "/Training/Chapter/ChapterList.aspx?" + q;
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><b>学习计划：</b><%=CustomChar %></p>
    <p><b>题型：</b><label><input name="items_type" value="0" type="radio" checked="checked" />随机</label><%=qtype %></p>
    <p><b>难度：</b><label><input name="rank" value="" type="radio" checked="checked" />不限</label><label><input name="rank" value="0" type="radio" />简单</label><label><input name="rank" value="1" type="radio" />一般</label><label><input name="rank" value="2" type="radio" />困难</label></p>
    <p><b>标签：</b><%=tagstr %></p>
    <p><b>题数：</b><input type="text" id="queNum" value="10" /></p>
    <p><input type="button" value="开始抽题" onclick="znxt()" /> <a href="/Training/Chapter/Que_home.aspx">返回</a></p>
</form>
</body>
</html>
