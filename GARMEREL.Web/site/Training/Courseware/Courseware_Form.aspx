<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Form" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>课件</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="Courseware_CsName">课程名称</label> <input type="text" id="Courseware_CsName" runat="server" />
       <label for="Courseware_CtId">课件分类</label> <select id="Courseware_CtId" runat="server"></select>
       <label for="Courseware_Pattern">学习模式</label> <select id="Courseware_Pattern" runat="server"></select></p>
    <p><label for="FileUpload1">封面图片</label> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p><label for="Courseware_SumDate">课程时长 (分钟)</label> <input type="text" id="Courseware_SumDate" runat="server" />
       <label for="Courseware_Xuefen">学分</label> <input type="text" id="Courseware_Xuefen" runat="server" />
       <label for="Courseware_Price">价格</label> <input type="text" id="Courseware_Price" runat="server" value="0" />
       <label><input type="checkbox" id="Courseware_recommended" runat="server" />推荐</label></p>
    <p><label for="Courseware_State">课程类型</label> <select id="Courseware_State" runat="server"></select>
       <label for="Courseware_SortNo">排序</label> <input type="text" id="Courseware_SortNo" runat="server" /></p>
    <p><label for="Courseware_CsTeacher">讲师</label> <input type="text" id="Courseware_CsTeacher" runat="server" onkeyup="findTeacher(this.value)" /> (输入姓名查找, 点击选中)
       <input type="hidden" id="Courseware_CsTeacherId" runat="server" /><span id="teacherList"></span></p>
    <p><label for="Courseware_CsDiscription">课程简介</label><br /><textarea id="Courseware_CsDiscription" runat="server" rows="4" cols="60"></textarea></p>
    <p><label for="dd_type">下载权限</label> <select id="dd_type" runat="server"></select> 可下载的人员: <uc:UsersPick runat="server" /></p>
    <p>课件的各节 (章节, 名称, 排序, 文件地址, 试看):</p>
    <ul id="parts"><%=ziyuan %></ul>
    <p><label for="movieFile">上传视频</label> <input type="file" id="movieFile" onchange="UploadMovie(this)" /> <%=anniu %></p>
    <p>附件 (名称, 排序, 文件地址):</p>
    <ul id="sharesList"><%=fujian %></ul>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
<script>
    // 讲师: SearchUserInfoTeacher.ashx 按姓名列出用户, 点击 (choiseExam) 选中
    function findTeacher(k) {
        var x = new XMLHttpRequest();
        x.open('GET', '/Training/Courseware/SearchUserInfoTeacher.ashx?key=' + encodeURIComponent(k), true);
        x.onload = function () { document.getElementById('teacherList').innerHTML = x.responseText == '-1' ? '' : x.responseText; };
        x.send();
    }
    function choiseExam(li) {
        document.getElementById('Courseware_CsTeacherId').value = li.getAttribute('data');
        document.getElementById('Courseware_CsTeacher').value = li.innerText;
        document.getElementById('teacherList').innerHTML = '';
    }
    // 预览: 打开课程的学习页
    function browse() { window.open('/Training/Learn/LearnPC.aspx?key=<%=CoursewareKey %>'); }
    function moviedelete(b) { b.parentNode.parentNode.removeChild(b.parentNode); }
    // 视频: 传到 Courseware_movieAdd.ashx, 回来的地址作为新的一节
    function UploadMovie(f) {
        if (!f.files.length) return;
        var d = new FormData(), x = new XMLHttpRequest(), n = f.files[0].name;
        d.append('Filedata', f.files[0]);
        x.open('POST', '/Training/Courseware/Courseware_movieAdd.ashx', true);
        x.onload = function () {
            var p = x.responseText.replace(/^\s+|\s+$/g, '');
            if (p.charAt(0) != '/') { alert(p); return; }
            var ul = document.getElementById('parts'), li = document.createElement('li'), k = ul.getElementsByTagName('li').length + 1;
            li.innerHTML = '<input type="text" name="fileChapters" value="' + k + '" /><input type="text" name="filename" value="' + n.replace(/\.[^.]*$/, '') + '" />'
                + '<input type="text" name="fileSort" value="' + k + '" /><input type="hidden" name="filenid" value="" /><input type="text" name="filepath" value="' + p + '" style="width: 300px" />'
                + '<select name="fileTrySess"><option value="允许">允许</option><option value="不允许">不允许</option></select><input type="button" value="×" onclick="moviedelete(this)" />';
            ul.appendChild(li);
        };
        x.send(d);
    }
    <%=getuserlist %>
</script>
</form>
</body>
</html>
