<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_Form" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>作业</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="PRINOVIO_Review_Name">名称</label> <input type="text" id="PRINOVIO_Review_Name" runat="server" />
       <label for="RWorksAttribute_id">作品属性</label> <select id="RWorksAttribute_id" runat="server"></select></p>
    <p><label for="PRINOVIO_Review_sudate">上传开始</label> <input type="text" id="PRINOVIO_Review_sudate" runat="server" />
       <label for="PRINOVIO_Review_eudate">上传结束</label> <input type="text" id="PRINOVIO_Review_eudate" runat="server" />
       <label for="PRINOVIO_Review_rdate">评审日期</label> <input type="text" id="PRINOVIO_Review_rdate" runat="server" /> (如 2024-01-01)</p>
    <p><label for="PRINOVIO_Review_Description">说明</label> <textarea id="PRINOVIO_Review_Description" runat="server"></textarea></p>
    <p>作业人 <uc:UsersPick runat="server" Classes="所属部门,所属角色,用户工作组" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
    <script type="text/javascript"><%= getuserlist %><%= moreScript %></script>
</form>
</body>
</html>
