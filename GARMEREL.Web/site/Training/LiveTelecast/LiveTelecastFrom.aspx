<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.LiveTelecast.LiveTelecastFrom" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>直播信息</title>
<script src="/Themes/Scripts/DollarShow.js" type="text/javascript"></script>
<script type="text/javascript">
    // 讲师/助教的名称随选择写进隐藏框
    function nameOf(sel, box) { document.getElementById(box).value = sel.selectedIndex >= 0 ? sel.options[sel.selectedIndex].text : ""; }
    // 封面: 交给 UploadImg.ashx, 返回保存的文件名 (1/2/3/4 为错误)
    function uploadCover() {
        var f = document.getElementById("uploadImg").files[0];
        if (!f) return;
        var data = new FormData(); data.append("uploadImg", f);
        var x = new XMLHttpRequest();
        x.open("POST", "/LiveTelecast/UploadImg.ashx");
        x.onload = function () {
            if (x.responseText.length > 1) {
                document.getElementById("LiveTelecast_CoverName").value = x.responseText;
                document.getElementById("converImg").src = "/LiveTelecast/UserImg/" + x.responseText;
            } else alert("封面上传失败 (" + x.responseText + ")");
        };
        x.send(data);
    }
    window.onload = function () {
        nameOf(document.getElementById("LiveTelecast_TeacherId"), "LiveTelecast_Teacher");
        nameOf(document.getElementById("LiveTelecast_AssTeacherid"), "LiveTelecast_AssTeacher");
        <%= getuserlist %>
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table class="frm">
        <tr><th>直播名称：</th><td><input type="text" id="LiveTelecast_Name" runat="server" /></td></tr>
        <tr><th>分类：</th><td><select id="LiveTelecast_InType" runat="server"></select></td></tr>
        <tr><th>讲师：</th><td><select id="LiveTelecast_TeacherId" runat="server" onchange="nameOf(this, 'LiveTelecast_Teacher')"></select><input type="hidden" id="LiveTelecast_Teacher" runat="server" />
            助教 <select id="LiveTelecast_AssTeacherid" runat="server" onchange="nameOf(this, 'LiveTelecast_AssTeacher')"></select><input type="hidden" id="LiveTelecast_AssTeacher" runat="server" /></td></tr>
        <tr><th>最大人数：</th><td><input type="text" id="LiveTelecast_MaxCount" runat="server" value="100" /></td></tr>
        <tr><th>开始时间：</th><td><input type="text" id="LiveTelecast_StartDate" runat="server" /> (如 2024-01-01 08:00)</td></tr>
        <tr><th>直播模式：</th><td><select id="LiveTelecast_Modle" runat="server"><option value="0">视频直播</option><option value="1">文档直播</option></select></td></tr>
        <tr><th>直播地址：</th><td><select id="LiveTelecast_RedUrl" runat="server"></select></td></tr>
        <tr><th>密码：</th><td><input type="text" id="LiveTelecast_pwd" runat="server" /></td></tr>
        <tr><th>视频：</th><td><select id="IsVideo" runat="server"><option value="1">是</option><option value="0">否</option></select></td></tr>
        <tr><th>收费：</th><td><select id="LiveTelecast_CollectFees" runat="server"><option value="0">免费</option><option value="1">收费</option></select> 价格 <input type="text" id="LiveTelecast_Price" runat="server" value="0" /></td></tr>
        <tr><th>显示：</th><td><select id="LiveTelecast_IsShow" runat="server"><option value="1">是</option><option value="0">否</option></select></td></tr>
        <tr><th>封面：</th><td><img id="converImg" runat="server" src="/LiveTelecast/UserImg/TestImg.jpg" alt="" style="max-width:160px" /><input type="hidden" id="LiveTelecast_CoverName" runat="server" />
            <input type="file" id="uploadImg" runat="server" accept="image/*" onchange="uploadCover()" /></td></tr>
        <tr><th>公开：</th><td><select id="LiveTelecast_IsOpen" runat="server"><option value="1">公开</option><option value="0">授权用户</option></select></td></tr>
        <tr><th>授权对象：</th><td><uc:UsersPick runat="server" /></td></tr>
        <tr><th>简介：</th><td><input type="text" id="LiveTelecast_Discription" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
    <div id="mask" style="display:none;position:fixed;left:0;top:0;width:100%;height:100%;background:#000;opacity:.3"></div>
    <div id="msgedu" style="display:none;position:fixed;left:30%;top:30%;padding:20px;background:#fff;border:1px solid #999">直播服务地址异常或者没有配置, 或者没有购买 Edupass 直播, 直播没有保存。</div>
</form>
</body>
</html>
