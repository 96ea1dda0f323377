<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Affichet.AffichetList_Mobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>通知公告</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
    <div id="affichets"><%=sbHtml %></div>
    <p><label for="keyword">公告名称</label> <input type="text" id="keyword" /> <input type="button" value="查询" onclick="location.href='/Mall/Affichet/M_Affichet_List.aspx?keyword=' + encodeURIComponent(document.getElementById('keyword').value)" /></p>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
