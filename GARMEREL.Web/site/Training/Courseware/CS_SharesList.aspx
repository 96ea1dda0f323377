<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.CS_SharesList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>课件附件</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/Courseware/CS_AddShares.aspx?CoursewareKey=<%=CoursewareKey %>">上传附件</a>
    <table class="grid" id="table1">
        <thead><tr><td>文件名</td><td>课件</td><td>类型</td><td>大小</td><td>上传人</td><td>下载次数</td><td>上传时间</td></tr></thead>
        <tbody>
    <asp:Repeater ID="rp_Item" runat="server"><ItemTemplate>
        <tr><td><a href="<%#Eval("Shares_FilePath") %>"><%#Eval("Shares_FileName") %></a><input type="checkbox" name="checkbox" value="<%#Eval("Shares_SaId") %>" /></td><td><%#Eval("Courseware_CsName") %></td><td><%#Eval("Shares_FilePostfix") %></td><td><%#Eval("Shares_FileSize") %></td><td><%#Eval("Shares_SaMemberId") %></td><td><%#Eval("Shares_SaDownloadCount") %></td><td><%#Eval("Shares_SaShareDate") %></td></tr>
    </ItemTemplate></asp:Repeater>
        </tbody>
    </table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
