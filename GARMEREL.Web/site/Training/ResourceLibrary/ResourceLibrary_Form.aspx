<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ResourceLibrary.ResourceLibrary_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加资源</title>
<script type="text/javascript">
    var types = <%= string.IsNullOrEmpty(JsonType) || JsonType == "null" ? "[]" : JsonType %>;
    // 每行一条资源; 同名字段按行以逗号连起来提交
    function addRow() {
        var opts = "";
        for (var i = 0; i < types.length; i++) opts += '<option value="' + types[i].CoursewareType_CtId + '">' + types[i].CoursewareType_CtName + '</option>';
        var tr = document.createElement("tr");
        tr.innerHTML = '<td><input name="Resource_Name" /></td>'
            + '<td><input name="Resource_Url" readonly="readonly" /><input type="file" onchange="upload(this)" /></td>'
            + '<td><select name="Resource_TypeID" onchange="typeChanged(this)">' + opts + '</select><input type="hidden" name="Resource_TypeName" /></td>'
            + '<td><select name="Resource_Code"><option value="1">编辑</option><option value="2">在线播放</option></select></td>'
            + '<td><select name="Resource_IsShow"><option value="1">是</option><option value="0">否</option></select></td>'
            + '<td><input name="Resource_Dis" /></td>';
        document.getElementById("rows").appendChild(tr);
        typeChanged(tr.querySelector("select"));
    }
    function typeChanged(sel) { sel.nextSibling.value = sel.selectedIndex >= 0 ? sel.options[sel.selectedIndex].text : ""; }
    // 文件交给 UpLoadShares.ashx, 返回保存的路径
    function upload(input) {
        var data = new FormData(); data.append("Filedata", input.files[0]);
        var x = new XMLHttpRequest();
        x.open("POST", "/Training/Courseware/UpLoadShares.ashx");
        x.onload = function () { if (x.responseText.charAt(0) == "/") input.previousSibling.value = x.responseText; else alert("上传失败 (" + x.responseText + ")"); };
        x.send(data);
    }
    window.onload = addRow;
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <thead><tr><th>名称</th><th>文件</th><th>分类</th><th>用途</th><th>显示</th><th>描述</th></tr></thead>
        <tbody id="rows"></tbody>
    </table>
    <p><input type="button" value="再加一行" onclick="addRow()" /> <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></p>
</form>
</body>
</html>
