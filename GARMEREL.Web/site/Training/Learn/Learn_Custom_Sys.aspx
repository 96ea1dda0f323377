<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_Custom_Sys" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=name %></title>
<script src="/Template/default/tpl.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="name"><%=name %></h2>
    <p><label for="Name">名称</label> <input type="text" id="Name" value="<%=name %>" /></p>
    <p><label for="Data">布局</label><br /><textarea id="Data" rows="12" style="width:100%"></textarea></p>
    <input type="button" value="保存" onclick="saveModel()" />
<script>
    // 学习模式 (?Key=): 名称重复由 GetLearningModel.ashx 查 (1 为已有), 保存交给 AddLearningModel.ashx (Name, ID, Data)
    var key = new URLSearchParams(location.search).get('Key') || '';
    document.getElementById('Data').value = "<%=json %>";
    function saveModel() {
        var n = document.getElementById('Name').value, d = document.getElementById('Data').value;
        post('/Training/Learn/GetLearningModel.ashx', { Name: n, Key: key }, function (t) {
            if (t == '1') { alert('名称已存在'); return; }
            post('/Training/Learn/AddLearningModel.ashx', { Name: n, ID: key, Data: d }, function (r) {
                if (r == 'True') { alert('操作成功'); location.href = '/Training/Learn/LearnModel_List.aspx'; } else alert('操作失败');
            });
        });
    }
</script>
</form>
</body>
</html>
