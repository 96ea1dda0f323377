<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.CustomGroup_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自定义组</title>
<script type="text/javascript">
    // 可见范围: users = "编号|类别|名称,..." (部门/角色/工作组/用户)
    function Getusers2Input(val, name) {
        var f = document.getElementById("users");
        f.value += (f.value == "" ? "" : ",") + val + "|" + name;
        document.getElementById("userNames").innerHTML += name + " ";
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>名称 <input type="text" id="CGName" runat="server" /> 上级 <select id="ddlCGName" runat="server"></select> 类别 <input type="text" id="Remark1" runat="server" /> (职位: 用于岗位学习进度)</p>
    <p>图标 <img id="Image1" runat="server" alt="" /><asp:FileUpload ID="FileUpload1" runat="server" /> 排序 <input type="text" id="CustomGroup_sort" runat="server" /></p>
    <p>说明 <textarea id="CGDescr" runat="server"></textarea> 资料 <input type="text" id="CustomGroup_FileResource" runat="server" /></p>
    <p>课程 (编号, 逗号分隔) <input type="hidden" id="csids" runat="server" /></p>
    <p>可见范围 <span id="userNames"></span><input type="hidden" id="users" name="users" value="" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
