<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AppendShop.AppendProductForm" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商品</title>
<script src="/Themes/Scripts/DollarShow.js" type="text/javascript"></script>
<script type="text/javascript">
    var n = 0;
    // 在 box 里加一个勾选项: name=列名 value="序号|编号", 名称放在 namePrefix+序号
    function addItem(box, list, namePrefix, id, name) {
        n++;
        document.getElementById(box).innerHTML += '<label><input type="checkbox" name="' + list + '" checked="checked" value="' + n + '|' + id + '" />' + name
            + '<input type="hidden" name="' + namePrefix + n + '" value="' + name + '" /></label> ';
        document.getElementById(box).style.display = "";
    }
    function addNew(id, name) { addItem("cslist", "checkbox_cs", "checkbox_name_", id, name); }           // 课程
    // 课程和直播的选择表 (GetCourseware.ashx / GetLive.ashx) 的行都调 setcs, 翻页都调 CowTabPage: pick 为当前打开的表 (cs 课程, le 直播)
    var pick = "cs";
    function setcs(box, id, name) { if (box.checked) { if (pick == "le") addLive(id, name); else addNew(id, name); } }
    function addChapList(id, name) { addItem("chapshowlist", "checkbox_chap", "checkbox_name_chap_", id, name); } // 章节
    function OnChapSelect(tr) { addChapList(tr.cells[1].innerHTML, tr.cells[0].innerText); }
    function addLive(id, name) { addItem("livelist", "checkbox_le", "checkbox_name_le_", id, name); }     // 直播
    // 试卷和商品随授权对象一起发出 (users 的 "编号|类别|名称", 保存时按类别记入产品), 编辑时代码写出的回显也调这两个
    function addOther(val, label) { var f = document.getElementById("users"); f.value += (f.value == "" ? "" : ",") + val; document.getElementById("otherlist").innerHTML += label + " "; }
    function SelectedExam(id, name) { addOther(id + "|试卷|" + name, "试卷: " + name); }
    function SelectShop(id, name) { addOther(id + "|商品|" + name, "商品: " + name); }  // GetAppendShop.ashx 列出的商品行点击时调它
    function CowTabPage(page, key) {
        if (pick == "le") load("/Mall/AppendShop/GetLive.ashx?page=" + page + "&key=" + encodeURIComponent(key || ""), "lePick");
        else load("/Training/plan/GetCourseware.ashx?page=" + page + "&key=" + encodeURIComponent(key || ""), "csPick");
    }
    function load(url, box) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th><label for="AppendProduct_Name">名称</label></th><td><input type="text" id="AppendProduct_Name" runat="server" /></td></tr>
        <tr><th><label for="AppendProduct_Type">分类</label></th><td><select id="AppendProduct_Type" runat="server"></select> <label for="AppendProduct_Specialty">专业</label> <select id="AppendProduct_Specialty" runat="server"></select></td></tr>
        <tr><th><label for="AppendProduct_ClassCount">课时</label></th><td><input type="text" id="AppendProduct_ClassCount" runat="server" /></td></tr>
        <tr><th><label for="AppendProduct_Price">价格</label></th><td><input type="text" id="AppendProduct_Price" runat="server" /> <label for="Base_AppendProduct_OldPrice">原价</label> <input type="text" id="Base_AppendProduct_OldPrice" runat="server" /> <label for="AppendProduct_Unit">单位</label> <select id="AppendProduct_Unit" runat="server"></select></td></tr>
        <tr><th><label for="AppendProduct_Recommended">推荐</label></th><td><select id="AppendProduct_Recommended" runat="server"></select> <label for="AppendProduct_Dispatching">配送</label> <select id="AppendProduct_Dispatching" runat="server"><option value="0">否</option><option value="1">是</option></select></td></tr>
        <tr><th><label for="AppendProduct_TeacherName">讲师</label></th><td><input type="text" id="AppendProduct_TeacherName" runat="server" /><input type="hidden" id="AppendProduct_TeacherID" runat="server" /></td></tr>
        <tr><th><label for="Base_AppendProduct_CustomGroup">自定义组</label></th><td><input type="text" id="Base_AppendProduct_CustomGroup" runat="server" /></td></tr>
        <tr><th><label for="MoiveUrl">视频地址</label></th><td><input type="text" id="MoiveUrl" runat="server" /></td></tr>
        <tr><th><label for="mate">关键字</label></th><td><input type="text" id="mate" runat="server" /></td></tr>
        <tr><th><label for="FileUpload1">封面</label></th><td><img src="<%= src %>" alt="" style="max-width:200px" /><asp:FileUpload ID="FileUpload1" runat="server" />
            <input type="hidden" id="picW" runat="server" /><input type="hidden" id="picHi" runat="server" /></td></tr>
        <tr><th><label for="AppendProduct_Discription">介绍</label></th><td><textarea id="AppendProduct_Discription" runat="server"></textarea></td></tr>
        <tr><th>课程</th><td><span id="cslist" style="display:none"></span> <input type="button" value="选择课程" onclick="pick = 'cs'; CowTabPage(1, '')" /><table id="csPick"></table></td></tr>
        <tr><th>章节 (双击加入)</th><td><span id="chapshowlist" style="display:none"></span><table><tbody><%= TableTree_CoursewareType %></tbody></table></td></tr>
        <tr><th>直播</th><td><span id="livelist" style="display:none"></span> <input type="button" value="选择直播" onclick="pick = 'le'; CowTabPage(1, '')" /><table id="lePick"></table></td></tr>
        <tr><th>其他</th><td><span id="otherlist"></span> <label for="shopKey">商品名称</label> <input type="text" id="shopKey" /> <input type="button" value="查询商品" onclick="load('/Mall/AppendShop/GetAppendShop.ashx?key=' + encodeURIComponent(document.getElementById('shopKey').value), 'shopPick')" /> (点击商品加入)<div id="shopPick"></div></td></tr>
        <tr><th>授权对象</th><td><uc:UsersPick runat="server" Classes="所属部门,所属角色,用户工作组" /></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
    <script type="text/javascript"><%= liststr %></script>
</form>
</body>
</html>
