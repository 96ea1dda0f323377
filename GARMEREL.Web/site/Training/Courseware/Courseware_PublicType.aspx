<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_PublicType" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>公开课程</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul id="types"><%=strHtml %></ul>
    <iframe id="courses" name="courses" src="Courseware_PublicCours.aspx" style="width:100%;height:600px;border:0"></iframe>
<script>
    // 点分类: 右边列出这一分类的公开课程 (分类编号在隐藏的 span 里; 没有编号的是"全部")
    var divs = document.getElementById('types').getElementsByTagName('div');
    for (var i = 0; i < divs.length; i++) divs[i].onclick = function () {
        var s = this.getElementsByTagName('span')[0];
        document.getElementById('courses').src = 'Courseware_PublicCours.aspx' + (s ? '?ctid=' + s.innerHTML : '');
    };
</script>
</form>
</body>
</html>
