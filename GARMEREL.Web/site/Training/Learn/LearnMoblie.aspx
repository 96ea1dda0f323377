<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnMoblie" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
    <h2 id="csname"><%=csname %></h2>
    <video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:360px"></iframe>
    <div id="Span1" runat="server"><div id="progress"></div></div>
    <div id="leartStat" runat="server"><%=mylearn == "true" ? "在学课程" : "" %></div>
    <div id="ljgm_buy" runat="server"><%=mycsmodel != null && mycsmodel.Courseware_Price > 0 && mylearn != "true" ? "<a href=\"/Mall/Mall_Finance_Order.aspx?Citem=" + Server.UrlEncode("'" + mycsmodel.Courseware_CsID + "',") + "&cwcountitem=1,\">立即购买</a>" : "" %></div>
    <ul id="parts"><%=ziyuan %></ul>
    <ul id="downloads"><%=xiazai %></ul>
<script>
    var learnKey = '<%=Request.QueryString["Key"] %>';
    <%=varstring %>
    if (learnKey && '<%=userid %>') { loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey); startTimer(learnKey); }
</script>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
