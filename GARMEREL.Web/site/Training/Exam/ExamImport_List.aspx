<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamImport_List" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>导入试题</title></head>
<body>
<form id="form1" runat="server" method="post">
    <a href="ExamImport.aspx">上传 Excel</a>
    试题分类: <select id="examtype" runat="server"></select>
    <asp:LinkButton ID="Save" runat="server" OnClientClick="setType(); return false;" Text="设置分类" />
    <a href="javascript:void(0)" onclick="act('All')">全部确认导入</a> <a href="javascript:void(0)" onclick="act('Del')">全部删除</a>
    <table id="quesList"></table>
</form>
<script type="text/javascript">
    // 导入的试题 (待确认) 由 GetExamImport_List.ashx 列出、确认 (All)、删除 (Del/KeyDel)、设置分类 (updatetype)
    function post(data, done) {
        var x = new XMLHttpRequest();
        x.open('POST', 'GetExamImport_List.ashx', true);
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.onload = function () { done(x.responseText); };
        x.send(data);
    }
    function load() {
        post('action=Get', function (r) {
            var t = document.getElementById('quesList'), h = '';
            if (r != 'no') {
                var q = JSON.parse(r).quest;
                for (var i = 0; i < q.length; i++)
                    h += '<tr><td><input type="checkbox" name="ques" value="' + q[i].Questions_Id + '" /></td><td>' + q[i].Questions_Title + '</td><td>' + q[i].Questions_Answer
                        + '</td><td><a href="javascript:void(0)" onclick="post(\'action=KeyDel&key=' + q[i].Questions_Id + '\', load)">删除</a></td></tr>';
            }
            t.innerHTML = h;
        });
    }
    function act(a) { post('action=' + a, load); }
    function setType() {
        var c = document.querySelectorAll('input[name=ques]:checked'), k = [];
        for (var i = 0; i < c.length; i++) k.push(c[i].value);
        post('action=updatetype&key=' + k.join(',') + '&type=' + document.getElementById('examtype').value, load);
    }
    load();
</script>
</body>
</html>
