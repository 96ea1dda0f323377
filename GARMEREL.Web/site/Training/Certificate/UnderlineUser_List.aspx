<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.UnderlineUser_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>线下证书</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <label for="txt_Search">关键字</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="lbtSearch_Click">查询</asp:LinkButton>
    <a href="/Training/Certificate/UnderlineUser_Form.aspx">新增线下人员</a>
    <table class="grid" id="table1"><thead><tr><th></th><th>登录名</th><th>姓名</th><th>英文名</th><th>编号</th><th>证书</th><th>说明</th><th>身份证</th><th>性别</th><th>生日</th><th>手机</th><th>固定电话</th><th>邮箱</th><th>邮编</th><th>入职时间</th><th>学历</th><th>政治面貌</th></tr></thead><tbody><%= htmlStr %></tbody></table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
