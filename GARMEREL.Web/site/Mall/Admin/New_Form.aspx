<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.New_Form" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>新闻</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="N_title">标题</label> <input type="text" id="N_title" runat="server" /></p>
    <p><label for="N_type">分类</label> <select id="N_type" runat="server"></select></p>
    <p><label for="N_Author">作者</label> <input type="text" id="N_Author" runat="server" /></p>
    <p><label for="N_Source">来源</label> <input type="text" id="N_Source" runat="server" /></p>
    <p><label for="N_Recommend">推荐</label> <select id="N_Recommend" runat="server"><option value="0">不推荐</option><option value="1">推荐</option></select></p>
    <p><label for="N_Number">点击数</label> <input type="text" id="N_Number" runat="server" value="0" /></p>
    <p><label for="FileUpload1">封面图片</label> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p><label for="mate">关键字</label> <input type="text" id="mate" runat="server" /></p>
    <p><label for="N_cantent">内容</label><br /><textarea id="N_cantent" runat="server" rows="10" cols="80"></textarea></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
