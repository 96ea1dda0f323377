<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysConfig.face_configform" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>人脸设置</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table class="frm">
        <tr><th>学习人脸验证：</th><td><asp:RadioButtonList ID="cblisVali" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">停用</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>摄像方式：</th><td><asp:RadioButtonList ID="cblFace_camType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">电脑摄像头</asp:ListItem><asp:ListItem Value="2">手机拍照</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>验证方式：</th><td><asp:RadioButtonList ID="cblFace_valiType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">定时验证</asp:ListItem><asp:ListItem Value="2">随机验证</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>验证次数：</th><td><input type="text" id="txtFace_Num" runat="server" /></td></tr>
        <tr><th>验证间隔(分钟)：</th><td><input type="text" id="txtFace_Time" runat="server" /></td></tr>
        <tr><th>相似度：</th><td><input type="text" id="txtFace_Like" runat="server" /></td></tr>
        <tr><th>考试人脸验证：</th><td><asp:RadioButtonList ID="cblisVali2" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">停用</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><th>考试相似度：</th><td><input type="text" id="txtFace_Like2" runat="server" /></td></tr>
        <tr><th>录像：</th><td><asp:RadioButtonList ID="cblisvide" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">停用</asp:ListItem></asp:RadioButtonList></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
