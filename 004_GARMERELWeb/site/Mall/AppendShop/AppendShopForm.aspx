<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AppendShop.AppendShopForm" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商店物品</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <input type="hidden" id="ShopPhoto" runat="server" />
    <input type="hidden" id="AppendProperty_value" runat="server" />
    <p><label for="ShopWare_Name">名称</label> <input type="text" id="ShopWare_Name" runat="server" /></p>
    <p><label for="ShopWare_Type">分类</label> <select id="ShopWare_Type" runat="server"></select></p>
    <p><label for="ShopWare_Price">价格</label> <input type="text" id="ShopWare_Price" runat="server" />
       <label for="ShopWare_Unit">单位</label> <select id="ShopWare_Unit" runat="server"></select></p>
    <p><label for="ShopWare_Dispatching">配送</label> <select id="ShopWare_Dispatching" runat="server"></select>
       <label for="ShopWare_City">城市</label> <input type="text" id="ShopWare_City" runat="server" /></p>
    <p><label for="ShopWare_Discription">描述</label> <textarea id="ShopWare_Discription" runat="server"></textarea></p>
    <table><%= appenstr %></table>
    <input type="hidden" name="KeyF" value="<%= Key %>" />
    <p><label for="ShopPhotoFile">物品图片</label> <input type="file" id="ShopPhotoFile" accept="image/*" /> <input type="button" value="上传图片" onclick="uploadPhoto()" /> <span id="photoMsg"></span></p>
    <button type="submit" formaction="/Mall/AppendShop/AddAppendShop.ashx">保存</button>
</form>
<script>
// 上传物品图片: AddAppendPhoto.ashx 按物品主键 (KeyF) 存图片 (Loadcontrol 为文件域的名称), 答 1 成功, 3 不是图片; 保存物品时用这张图片
function uploadPhoto() {
  var d = new FormData();
  d.append('Key', document.getElementsByName('KeyF')[0].value);
  d.append('Loadcontrol', 'ShopPhotoFile');
  d.append('ShopPhotoFile', document.getElementById('ShopPhotoFile').files[0]);
  var x = new XMLHttpRequest();
  x.open('POST', '/Mall/AppendShop/AddAppendPhoto.ashx', true);
  x.onload = function () { document.getElementById('photoMsg').innerHTML = x.responseText == '1' ? '上传成功' : '上传失败 (' + x.responseText + ')'; };
  x.send(d);
}
</script>
</body>
</html>
