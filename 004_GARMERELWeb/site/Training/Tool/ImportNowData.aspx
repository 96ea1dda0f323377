<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.ImportNowData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    统计名称 <input type="text" id="statisticsName" runat="server" />
    成绩文件 (xls/xlsx, 每个班一个工作表, 第 3 行表头, 第 4 行起数据) <input type="file" name="imgFile" />
    <input type="text" id="input_ChinesePass" runat="server" />
    <input type="text" id="input_ChineseGood" runat="server" />
    <input type="text" id="input_ChineseFine" runat="server" />
    <input type="text" id="input_ChineseBestFine" runat="server" />
    <input type="text" id="input_MathPass" runat="server" />
    <input type="text" id="input_MathGood" runat="server" />
    <input type="text" id="input_MathFine" runat="server" />
    <input type="text" id="input_MathBestFine" runat="server" />
    <input type="text" id="input_EnglishPass" runat="server" />
    <input type="text" id="input_EnglishGood" runat="server" />
    <input type="text" id="input_EnglishFine" runat="server" />
    <input type="text" id="input_EnglishBestFine" runat="server" />
    <input type="text" id="input_PhysicsPass" runat="server" />
    <input type="text" id="input_PhysicsGood" runat="server" />
    <input type="text" id="input_PhysicsFine" runat="server" />
    <input type="text" id="input_PhysicsBestFine" runat="server" />
    <input type="text" id="input_ChemPass" runat="server" />
    <input type="text" id="input_ChemGood" runat="server" />
    <input type="text" id="input_ChemFine" runat="server" />
    <input type="text" id="input_ChemBestFine" runat="server" />
    <input type="text" id="input_PoliticsPass" runat="server" />
    <input type="text" id="input_PoliticsGood" runat="server" />
    <input type="text" id="input_PoliticsFine" runat="server" />
    <input type="text" id="input_PoliticsBestFine" runat="server" />
    <input type="text" id="input_HistoryPass" runat="server" />
    <input type="text" id="input_HistoryGood" runat="server" />
    <input type="text" id="input_HistoryFine" runat="server" />
    <input type="text" id="input_HistoryBestFine" runat="server" />
    <input type="text" id="input_OrganismPass" runat="server" />
    <input type="text" id="input_OrganismGood" runat="server" />
    <input type="text" id="input_OrganismFine" runat="server" />
    <input type="text" id="input_OrganismBestFine" runat="server" />
    <input type="text" id="input_GeographyPass" runat="server" />
    <input type="text" id="input_GeographyGood" runat="server" />
    <input type="text" id="input_GeographyFine" runat="server" />
    <input type="text" id="input_GeographyBestFine" runat="server" />
    <asp:Button ID="submitBtn" runat="server" OnClick="submitBtn_Click" />
</form>
</body>
</html>
