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
    <p>扩展属性 <input type="button" value="添加属性" onclick="AddTitle()" /></p>
    <table id="trappend"><%= appenstr %></table>
    <input type="hidden" name="KeyF" value="<%= Key %>" />
    <p>已有图片: <% foreach (CalroTra.Models.Base_AppendPhoto p in photos) { %><span id="ph_<%= p.AppendPhoto_ID %>"><img src="<%= p.AppendPhoto_Path %>" height="60" alt="" /> <a href="#" onclick="return delPhoto('<%= p.AppendPhoto_ID %>')">删除</a></span> <% } %></p>
    <p><label for="ShopPhotoFile">物品图片</label> <input type="file" id="ShopPhotoFile" accept="image/*" /> <input type="button" value="上传图片" onclick="uploadPhoto()" /> <span id="photoMsg"></span></p>
    <button type="submit" formaction="/Mall/AppendShop/AddAppendShop.ashx" onclick="setAppend()">保存</button>
</form>
<script>
// 扩展属性 (编辑时代码写出的行也是这样): 第 n 行 Pfunction{n} 名称, typeid{n} 自定义格式 (1 文本, 2 多选, 3 日期, 5 输入后的文字), ths{n} 自定义内容 value{n};
// 多选的选项为 selectvalue{m}{n}, 选项图片的文件域同名, 路径框 textfield{m}{n}
var hang = document.querySelectorAll('#trappend tr[id^=hang]').length;
function AddTitle() {
  hang++;
  var tr = document.createElement('tr');
  tr.id = 'hang' + hang;
  tr.innerHTML = '<td><input id=",Pfunction' + hang + '" name="Pfunction' + hang + '" type="text" placeholder="属性名称" /></td>'
    + '<td>自定义格式: <select name="typeid' + hang + '" id="typeid' + hang + '" onchange="AppendStyel(\'' + hang + '\')"><option value="1">文本</option><option value="2">多选</option><option value="3">日期</option><option value="5">输入后的文字</option></select></td>'
    + '<td id="ths' + hang + '"></td><td><a href="#" onclick="return DelTitle(\'' + hang + '\')">删除</a> <a href="#" style="display:none" id="a' + hang + '" onclick="return selectdown(\'' + hang + '\')">添加选项</a></td>';
  document.getElementById('trappend').appendChild(tr);
  AppendStyel(hang);
}
function DelTitle(n) { var r = document.getElementById('hang' + n); r.parentNode.removeChild(r); return false; }
function AppendStyel(n) {
  var t = document.getElementById('typeid' + n).value, c = document.getElementById('ths' + n);
  c.innerHTML = t == '2' ? '' : '自定义内容: ' + (t == '5' ? '<textarea id="value' + n + '" name="value' + n + '"></textarea>'
    : '<input id="value' + n + '" name="value' + n + '" type="text"' + (t == '3' ? ' placeholder="yyyy-MM-dd"' : '') + ' />');
  document.getElementById('a' + n).style.display = t == '2' ? 'inline' : 'none';
  if (t == '2') selectdown(n);
}
function selectdown(n) {
  var c = document.getElementById('ths' + n), m = c.getElementsByTagName('p').length + 1, id = '' + m + n, p = document.createElement('p');
  p.id = 'p' + id;
  p.innerHTML = '选项 ' + m + ': <input id="selectvalue' + id + '" name="selectvalue " type="text" /> 上传图片 <input type="text" name="textfield' + id + '" id="textfield' + id + '" />'
    + ' <input type="file" name="selectvalue' + id + '" onchange="document.getElementById(\'textfield' + id + '\').value=this.value" /> <a href="#" onclick="return deleteselectdown(\'' + id + '\')">删除</a>';
  c.appendChild(p);
  return false;
}
function deleteselectdown(id) { var p = document.getElementById('p' + id); p.parentNode.removeChild(p); return false; }
// 日期属性按 yyyy-MM-dd 填写 (没有日期控件)
function WdatePicker() { }
// 保存前把各行写进 AppendProperty_value (AddAppendShop.ashx 读它): 行间 ",", 项间 ";", 每项 "控件名|值"
function setAppend() {
  var rows = document.querySelectorAll('#trappend tr[id^=hang]'), s = [];
  for (var i = 0; i < rows.length; i++) {
    var n = rows[i].id.substring(4), v = document.getElementById('value' + n), o = rows[i].querySelectorAll('input[id^=selectvalue]');
    var items = ['Pfunction' + n + '|' + document.getElementsByName('Pfunction' + n)[0].value, 'typeid' + n + '|' + document.getElementById('typeid' + n).value];
    if (v) items.push('value' + n + '|' + v.value);
    for (var j = 0; j < o.length; j++) items.push(o[j].id + '|' + o[j].value);
    s.push(items.join(';'));
  }
  document.getElementById('AppendProperty_value').value = s.join(',');
}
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
// 删除已有图片: DeleteAppendPhoto.ashx 按图片编号 (Key) 删除, 答 1 成功, 2 失败
function delPhoto(id) {
  var x = new XMLHttpRequest();
  x.open('POST', '/Mall/AppendShop/DeleteAppendPhoto.ashx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { if (x.responseText == '1') { var e = document.getElementById('ph_' + id); e.parentNode.removeChild(e); } else alert('删除失败'); };
  x.send('Key=' + encodeURIComponent(id));
  return false;
}
</script>
</body>
</html>
