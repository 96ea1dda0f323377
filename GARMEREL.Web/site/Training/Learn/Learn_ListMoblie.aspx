<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_ListMoblie" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课程</title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
    <div class="tabs"><a href="Learn_ListMoblie.aspx?lt=1">我的课程</a> <a href="Learn_ListMoblie.aspx?lt=2">课程中心</a></div>
    <ul id="types"></ul>
    <div id="courselist"></div>
<script>
    var kemu = <%=kemuStr %>, learnType = '<%=learnType %>', h = '';
    for (var i = 0; i < kemu.length; i++) if (kemu[i].CoursewareType_ParentId == '0') h += '<li><span onclick="OnType(\'' + kemu[i].CoursewareType_CtId + '\')">' + kemu[i].CoursewareType_CtName + '</span></li>';
    if (learnType != '1') document.getElementById('types').innerHTML = h;
    loadHtml('courselist', 'Learn_ListMoblie.aspx?action=' + (learnType == '1' ? 'mycourse' : 'courselist'));
</script>
</form>
</body>
</html>
