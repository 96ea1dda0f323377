<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>作业</title>
<script type="text/javascript">
    // 作业人: 值为 "编号|类别", 提交时 users = "编号|类别|名称,..."
    function Getusers2Input(val, name) {
        var f = document.getElementById("users");
        f.value += (f.value == "" ? "" : ",") + val + "|" + name;
        document.getElementById("userNames").innerHTML += name + " ";
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    名称 <input type="text" id="PRINOVIO_Review_Name" runat="server" />
    上传开始 <input type="text" id="PRINOVIO_Review_sudate" runat="server" />
    上传结束 <input type="text" id="PRINOVIO_Review_eudate" runat="server" />
    评审日期 <input type="text" id="PRINOVIO_Review_rdate" runat="server" />
    作品属性 <select id="RWorksAttribute_id" runat="server"></select>
    <textarea id="PRINOVIO_Review_Description" runat="server"></textarea>
    作业人 <span id="userNames"></span><input type="hidden" id="users" name="users" value="" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
    <script type="text/javascript"><%= getuserlist %><%= moreScript %></script>
</form>
</body>
</html>
