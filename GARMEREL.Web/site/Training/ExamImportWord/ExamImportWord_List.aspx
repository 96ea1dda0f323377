<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamImportWord.ExamImportWord_List" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Word 导入试题: 核对</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <a href="ExamImportWord_Form.aspx">上传 Word 文档</a>
    <%-- 每个 textarea 是 Word 里的一段 [题型]...[题型END]; 保存时按题拆开, 交 ExamImportWordSave.ashx (待确认, 在 /Training/Exam/ExamImport_List.aspx 确认入库) --%>
    <div id="questions"><%= tableHtml %></div>
    <input type="button" value="保存" onclick="save()" />
    <a href="/Training/Exam/ExamImport_List.aspx">确认导入的试题</a>
    <div id="msg"></div>
</form>
<script type="text/javascript">
    var types = { danxuan: '单选题', duoxuan: '多选题', wenda: '问答题', panduan: '判断题', tiankong: '填空题', paixu: '排序题' };
    // 一段文字拆成试题: "1、题目" 开始一题, "A、选项", "答案：", "分值：", "解析："
    function parse(type, text) {
        var list = [], q = null;
        text.split(/\r?\n/).forEach(function (line) {
            line = line.replace(/^\s+|\s+$/g, '');
            if (!line) return;
            var m;
            if ((m = line.match(/^\d+\s*[、.．]\s*(.*)$/))) { q = { Id: '', Type: type, Score: '0', Dis: '', Title: [m[1]], Answer: [''], Option: [] }; list.push(q); }
            else if (!q) return;
            else if ((m = line.match(/^[A-J]\s*[、.．]\s*(.*)$/))) q.Option.push(m[1]);
            else if ((m = line.match(/^答案\s*[:：]\s*(.*)$/))) q.Answer = [m[1]];
            else if ((m = line.match(/^(分值|分数)\s*[:：]\s*(\d+)/))) q.Score = m[2];
            else if ((m = line.match(/^解析\s*[:：]\s*(.*)$/))) q.Dis = m[1];
            else q.Title[0] += '\n' + line;
        });
        return list;
    }
    function save() {
        var all = [];
        var areas = document.getElementById('questions').getElementsByTagName('textarea');
        for (var i = 0; i < areas.length; i++) all = all.concat(parse(types[areas[i].name], areas[i].value));
        var fd = new FormData();
        fd.append('array', JSON.stringify(all));
        var x = new XMLHttpRequest();
        x.open('POST', 'ExamImportWordSave.ashx');
        x.onload = function () {
            var r = JSON.parse(x.responseText);
            document.getElementById('msg').innerHTML = r.str || (r.error ? '第 ' + r.error + ' 题保存失败' : '已保存 ' + all.length + ' 题, 请到 "确认导入的试题" 确认');
        };
        x.send(fd);
    }
</script>
</body>
</html>
