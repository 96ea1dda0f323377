<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Form" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <input type="text" id="Courseware_CsName" runat="server" />
    <select id="Courseware_Pattern" runat="server"></select>
    <select id="Courseware_CtId" runat="server"></select>
    <input type="text" id="Courseware_SumDate" runat="server" />
    <input type="text" id="Courseware_Xuefen" runat="server" />
    <label for="Courseware_Price">价格</label> <input type="text" id="Courseware_Price" runat="server" value="0" />
    <label><input type="checkbox" id="Courseware_recommended" runat="server" />推荐</label>
    <select id="Courseware_State" runat="server"></select>
    <input type="text" id="Courseware_SortNo" runat="server" />
    <input type="text" id="Courseware_CsTeacher" runat="server" />
    <input type="hidden" id="Courseware_CsTeacherId" runat="server" />
    <textarea id="Courseware_CsDiscription" runat="server"></textarea>
    <select id="dd_type" runat="server"></select>
    <input type="hidden" name="users" id="users" value="" />
    <div id="userNames"></div>
    <ul id="parts"><%=ziyuan %></ul>
    <input type="file" id="movieFile" onchange="UploadMovie(this)" /> <%=anniu %>
    <ul id="sharesList"><%=fujian %></ul>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" />
<script>
    // 下载权限的对象 (id|类别|名称), 多个用逗号隔开
    function Getusers2Input(idclass, name) {
        var u = document.getElementById('users');
        u.value += (u.value ? ',' : '') + idclass + '|' + name;
        document.getElementById('userNames').innerHTML += '<span>' + name + '</span> ';
    }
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
