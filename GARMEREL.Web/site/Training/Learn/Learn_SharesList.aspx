<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_SharesList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件附件</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div class="learn_files"><%=fileShares %></div>
</form>
</body>
</html>
