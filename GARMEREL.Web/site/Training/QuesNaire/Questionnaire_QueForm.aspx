<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.Questionnaire_QueForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问卷题目</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th>题目</th><td><input type="text" id="Questions_Title" runat="server" size="60" /></td></tr>
        <tr><th>选项1</th><td><input type="text" id="Questions_OptionOne" runat="server" /></td></tr>
        <tr><th>选项2</th><td><input type="text" id="Questions_OptionTwo" runat="server" /></td></tr>
        <tr><th>选项3</th><td><input type="text" id="Questions_OptionThree" runat="server" /></td></tr>
        <tr><th>选项4</th><td><input type="text" id="Questions_OptionFour" runat="server" /></td></tr>
        <tr><th>选项5</th><td><input type="text" id="Questions_OptionFive" runat="server" /></td></tr>
        <tr><th>选项6</th><td><input type="text" id="Questions_OptionSix" runat="server" /></td></tr>
        <tr><th>选项7</th><td><input type="text" id="Questions_OptionSeven" runat="server" /></td></tr>
        <tr><th>选项8</th><td><input type="text" id="Questions_OptionEight" runat="server" /></td></tr>
        <tr><th>选项9</th><td><input type="text" id="Questions_OptionNine" runat="server" /></td></tr>
        <tr><th>选项10</th><td><input type="text" id="Questions_OptionTen" runat="server" /></td></tr>
        <tr><th>说明</th><td><textarea id="Questions_Discription" runat="server"></textarea></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
