<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.ImportNowData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入成绩</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="statisticsName">统计名称</label> <input type="text" id="statisticsName" runat="server" /></p>
    <p><label for="imgFile">成绩文件</label> <input type="file" name="imgFile" id="imgFile" /> (Excel 文件, 每个班一个工作表, 第 3 行表头, 第 4 行起数据)</p>
    <table>
        <tr><th>科目</th><th>及格线</th><th>良好线</th><th>优秀线</th><th>特优线</th></tr>
        <tr><th>语文</th><td><input type="text" id="input_ChinesePass" runat="server" title="语文及格线" /></td><td><input type="text" id="input_ChineseGood" runat="server" title="语文良好线" /></td><td><input type="text" id="input_ChineseFine" runat="server" title="语文优秀线" /></td><td><input type="text" id="input_ChineseBestFine" runat="server" title="语文特优线" /></td></tr>
        <tr><th>数学</th><td><input type="text" id="input_MathPass" runat="server" title="数学及格线" /></td><td><input type="text" id="input_MathGood" runat="server" title="数学良好线" /></td><td><input type="text" id="input_MathFine" runat="server" title="数学优秀线" /></td><td><input type="text" id="input_MathBestFine" runat="server" title="数学特优线" /></td></tr>
        <tr><th>英语</th><td><input type="text" id="input_EnglishPass" runat="server" title="英语及格线" /></td><td><input type="text" id="input_EnglishGood" runat="server" title="英语良好线" /></td><td><input type="text" id="input_EnglishFine" runat="server" title="英语优秀线" /></td><td><input type="text" id="input_EnglishBestFine" runat="server" title="英语特优线" /></td></tr>
        <tr><th>物理</th><td><input type="text" id="input_PhysicsPass" runat="server" title="物理及格线" /></td><td><input type="text" id="input_PhysicsGood" runat="server" title="物理良好线" /></td><td><input type="text" id="input_PhysicsFine" runat="server" title="物理优秀线" /></td><td><input type="text" id="input_PhysicsBestFine" runat="server" title="物理特优线" /></td></tr>
        <tr><th>化学</th><td><input type="text" id="input_ChemPass" runat="server" title="化学及格线" /></td><td><input type="text" id="input_ChemGood" runat="server" title="化学良好线" /></td><td><input type="text" id="input_ChemFine" runat="server" title="化学优秀线" /></td><td><input type="text" id="input_ChemBestFine" runat="server" title="化学特优线" /></td></tr>
        <tr><th>政治</th><td><input type="text" id="input_PoliticsPass" runat="server" title="政治及格线" /></td><td><input type="text" id="input_PoliticsGood" runat="server" title="政治良好线" /></td><td><input type="text" id="input_PoliticsFine" runat="server" title="政治优秀线" /></td><td><input type="text" id="input_PoliticsBestFine" runat="server" title="政治特优线" /></td></tr>
        <tr><th>历史</th><td><input type="text" id="input_HistoryPass" runat="server" title="历史及格线" /></td><td><input type="text" id="input_HistoryGood" runat="server" title="历史良好线" /></td><td><input type="text" id="input_HistoryFine" runat="server" title="历史优秀线" /></td><td><input type="text" id="input_HistoryBestFine" runat="server" title="历史特优线" /></td></tr>
        <tr><th>生物</th><td><input type="text" id="input_OrganismPass" runat="server" title="生物及格线" /></td><td><input type="text" id="input_OrganismGood" runat="server" title="生物良好线" /></td><td><input type="text" id="input_OrganismFine" runat="server" title="生物优秀线" /></td><td><input type="text" id="input_OrganismBestFine" runat="server" title="生物特优线" /></td></tr>
        <tr><th>地理</th><td><input type="text" id="input_GeographyPass" runat="server" title="地理及格线" /></td><td><input type="text" id="input_GeographyGood" runat="server" title="地理良好线" /></td><td><input type="text" id="input_GeographyFine" runat="server" title="地理优秀线" /></td><td><input type="text" id="input_GeographyBestFine" runat="server" title="地理特优线" /></td></tr>
    </table>
    <asp:Button ID="submitBtn" runat="server" OnClick="submitBtn_Click" Text="导入" />
</form>
</body>
</html>
