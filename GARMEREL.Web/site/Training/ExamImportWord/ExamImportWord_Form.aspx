<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamImportWord.ExamImportWord_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Word 导入试题</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- 1. 上传 Word (/Member/UploadFile.ashx) 2. 转成文本 (ExamImportWordSever_.ashx, PathArray=路径|文件名) 3. 在 ExamImportWord_List.aspx 核对并保存 --%>
    <p>Word 文档里每类试题写在 [单选题] ... [单选题END] 之间 (多选题 判断题 填空题 问答题 排序题 同样), 每题一段:
       "1、题目" 一行, 选项 "A、选项" 各一行, "答案：B", "分值：10", 可有 "解析：..."。</p>
    <label for="wordFile">Word 文档</label> <input type="file" id="wordFile" accept=".doc,.docx,.rtf" />
    <input type="button" value="导入" onclick="upload()" />
    <div id="msg"></div>
</form>
<script type="text/javascript">
    function post(url, data, done) {
        var x = new XMLHttpRequest();
        x.open('POST', url);
        x.onload = function () { done(x.responseText); };
        x.send(data);
    }
    function upload() {
        var f = document.getElementById('wordFile').files[0];
        if (!f) return;
        var fd = new FormData();
        fd.append('fillName', f);
        post('/Member/UploadFile.ashx', fd, function (r) {
            var p = r.split(',');
            if (p.length < 3) { document.getElementById('msg').innerHTML = '上传失败'; return; }
            var fd2 = new FormData();
            fd2.append('PathArray', p[0] + '|' + f.name);
            post('ExamImportWordSever_.ashx', fd2, function (j) {
                var m = JSON.parse(j);
                if (m.Count > 0) location.href = 'ExamImportWord_List.aspx?json=' + encodeURIComponent(m.SuccessList.join(','));
                else document.getElementById('msg').innerHTML = '转换失败: ' + m.FailList.join('; ');
            });
        });
    }
</script>
</body>
</html>
