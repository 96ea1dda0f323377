<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AD.Mall_ADForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>广告</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th><label for="AD_Size">尺寸 (宽*高)</label></th><td><input type="text" id="AD_Size" runat="server" placeholder="960*300" /></td></tr>
        <tr><th>图片</th><td><img src="<%= photopath %>" alt="" style="max-width:300px" /><br /><label for="FileUpload1">上传图片</label> <asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
        <tr><th><label for="AD_Href">链接</label></th><td><input type="text" id="AD_Href" runat="server" /></td></tr>
        <tr><th><label for="AD_EndTime">截止时间</label></th><td><input type="text" id="AD_EndTime" runat="server" placeholder="yyyy-MM-dd" /></td></tr>
        <tr><th><label for="AD_Order">排序</label></th><td><input type="text" id="AD_Order" runat="server" /></td></tr>
        <tr><th><label for="AD_Explain">说明</label></th><td><textarea id="AD_Explain" runat="server"></textarea></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
