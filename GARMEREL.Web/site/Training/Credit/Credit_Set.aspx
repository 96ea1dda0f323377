<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Credit_Set" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学分设置</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>统计期间 <input type="text" id="Credit_Startdate" runat="server" /> - <input type="text" id="Credit_Enddate" runat="server" /></p>
    <p>计算方式 <label><input type="checkbox" id="Checkbox1" runat="server" />学习时长</label> <label><input type="checkbox" id="Checkbox2" runat="server" />考试通过</label>
       <label><input type="checkbox" id="Checkbox3" runat="server" />互动</label> <label><input type="checkbox" id="Checkbox4" runat="server" />公式</label></p>
    <p>公式 <textarea id="jsgongshi" runat="server"></textarea> 系数 <input type="text" id="txtParam_Coeffic" runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
