<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.Question_Manager" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>试题管理</title>
<script type="text/javascript">
    // 左边是分类树, 右边是列表; 树自己跳到列表时, 把列表放到右边, 树留在左边
    function leftLoaded(f) {
        var loc = f.contentWindow.location;
        if (loc.pathname.toLowerCase() != "/Training/TrainingTest/Question_Type.aspx".toLowerCase()) { document.getElementById("right").src = loc.href; loc.replace("/Training/TrainingTest/Question_Type.aspx"); }
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="left" name="left" src="/Training/TrainingTest/Question_Type.aspx" style="width:22%;height:600px;border:0;float:left" onload="leftLoaded(this)"></iframe>
    <iframe id="right" name="right" src="/Training/TrainingTest/Question_List.aspx" style="width:76%;height:600px;border:0;float:right"></iframe>
</form>
</body>
</html>
