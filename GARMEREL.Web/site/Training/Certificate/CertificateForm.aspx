<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.CertificateForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>证书名称 <input type="text" id="Certificate_Name" runat="server" /> 类型 <select id="Certificate_TypeId" runat="server"></select></p>
    <p>颁发机构 <input type="text" id="Certificate_Orgran" runat="server" /> 级别 <input type="text" id="Certificate_Level" runat="server" /> 编号 <input type="text" id="Certificate_Number" runat="server" /></p>
    <p>图标 <img id="Img_Menu_Img" runat="server" alt="" /><input type="hidden" id="Certificate_Icon" runat="server" />
       背景 <img id="converImg" runat="server" alt="" /><input type="hidden" id="Certificate_Bg" runat="server" /> <label for="uploadImg">上传图片</label> <input type="file" id="uploadImg" runat="server" />
       模板 <select id="Model" runat="server"></select></p>
    <p>有效期 <input type="text" id="Certificate_StartDate" runat="server" /> - <input type="text" id="Certificate_EndDate" runat="server" /></p>
    <p>证书内容 <textarea id="Certificate_Templent" runat="server"></textarea> 备注 <textarea id="Certificate_Remark" runat="server"></textarea></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
