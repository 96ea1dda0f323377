<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.QA.QA_SysInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>回答问题</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="QADetail_Content">回答内容</label></p>
    <textarea id="QADetail_Content" runat="server" rows="6" cols="60"></textarea>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="提交回答" /> <a href="/Mall/QA/QAInfo.aspx?qid=<%= qaid %>">返回问题</a></p>
</form>
</body>
</html>
