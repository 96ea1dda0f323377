<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.MyShare" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的分享</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
<p><a href="/Member/MemberCenter.aspx">会员中心</a> | <a href="/Mall/QZ/quanzi_Index.aspx">圈子</a> | <a href="/Mall/DataCenter.aspx">数据中心</a></p>
<iframe src="/Mall/QZ/myshare.aspx" width="100%" height="700" frameborder="0"></iframe>
</form>
</body>
</html>
