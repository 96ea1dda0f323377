<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.CS_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/Courseware/Courseware_Form.aspx">新增课件</a> | <a href="/Training/Courseware/CoursewareType_List.aspx">课件分类</a> | <a href="javascript:void(0)" onclick="UpLoadBatch()">批量导入</a> | <a href="/Training/Courseware/Courseware_PublicType.aspx">公开课程</a>
    <label for="search_Bar">课件名称</label> <input type="text" id="search_Bar" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 批量导入: 共享目录 /Resources/ShareMovie 下 一级目录 = 分类, 二级目录 = 课件, 其中的视频 = 课件的各节
    function UpLoadBatch() {
        var x = new XMLHttpRequest();
        x.open('GET', '/Training/Courseware/UpLoadBatch.ashx?status=1', true);
        x.onload = function () {
            if (x.responseText == '1') { alert('共享目录里没有课件'); return; }
            var d = JSON.parse(x.responseText), types = JSON.parse(d.type), files = JSON.parse(d.file), left = files.length;
            for (var i = 0; i < files.length; i++) {
                var parts = files[i].split(/[\\\/]/), tn = parts[parts.length - 2], t = null;
                for (var j = 0; j < types.length; j++) if (types[j].CoursewareType_CtName == tn) t = types[j];
                var y = new XMLHttpRequest();
                y.open('POST', '/Training/Courseware/UpLoadBatch.ashx', true);
                y.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
                y.onload = function () { if (--left == 0) location.reload(); };
                y.send('path=' + encodeURIComponent(files[i]) + '&typeid=' + (t ? t.CoursewareType_CtId : '') + '&typename=' + encodeURIComponent(tn));
            }
        };
        x.send();
    }
</script>
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 选中行的主键 = 表格行首复选框的值
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    function edit() { var k = selectedKey(); if (k) location.href = '/Training/Courseware/Courseware_Form.aspx?CoursewareKey=' + encodeURIComponent(k); }
    function script() { var k = selectedKey(); if (k) location.href = '/Training/Courseware/Courseware_Script.aspx?CoursewareKey=' + encodeURIComponent(k); }
    function shares() { var k = selectedKey(); if (k) location.href = '/Training/Courseware/CS_SharesList.aspx?CoursewareKey=' + encodeURIComponent(k); }
    function exam() { var k = selectedKey(); if (k) location.href = '/Training/TrainingTest/GetExamList.aspx?key=' + encodeURIComponent(k); }
</script>
</form>
</body>
</html>
