<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Interacts_reply" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>回复互动</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>回复内容</p>
    <textarea id="Shares_AnswerContext" runat="server" rows="5" cols="60"></textarea>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="回复" /> <a href="/Training/Learn/Interacts_List.aspx">返回</a></p>
</form>
</body>
</html>
