<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Face.Face" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>人脸采集</title>
<script type="text/javascript">
    // 照片的字节提交给 GetFaceID.ashx (拍照上传: 存为 id_core.jpg, 返回检测到的脸)
    function detect(idCore, file, done) {
        var x = new XMLHttpRequest();
        x.open("POST", "/WebApplication1/GetFaceID.ashx?id_core=" + encodeURIComponent(idCore));
        x.setRequestHeader("Content-Type", "application/octet-stream");
        x.onload = function () {
            if (x.responseText == "") { msg("照片中没有检测到人脸"); return; }
            done(JSON.parse(x.responseText).photoface[0].face_id);
        };
        x.send(file);
    }
    function get(url, done) {
        var x = new XMLHttpRequest();
        x.open("GET", url);
        x.onload = function () { done(x.responseText); };
        x.send();
    }
    function msg(s) { document.getElementById("faceMsg").innerHTML = s; }
    function file() { var f = document.getElementById("facePhoto").files[0]; if (!f) msg("请选择或拍摄照片"); return f; }
    // 采集: 检测 -> faceidSave.ashx 建人并训练 -> SaveUserFace.ashx 存到用户资料
    function enroll() {
        var f = file(); if (!f) return;
        var id = "<%=_key %>";
        detect(id, f, function () {
            get("/Training/Face/faceidSave.ashx?filename=" + id + ".jpg", function (person) {
                if (person.length < 2) { msg("人脸采集失败"); return; }
                get("/Training/Face/SaveUserFace.ashx?action=saveface&f2=" + person + "&purl=/Resources/Face/" + id + ".jpg", function (r) {
                    msg(r == "1" ? "人脸采集成功" : "保存失败");
                    if (r == "1") { document.getElementById("faceImg").src = "/Resources/Face/" + id + ".jpg?" + new Date().getTime(); faceid = person; }
                });
            });
        });
    }
    // 验证: 检测 -> FaceCompare.ashx 与采集的人比对 -> 通过则记入人脸记录
    var faceid = "<%=faceid %>";
    function verify() {
        var f = file(); if (!f) return;
        if (faceid == "") { msg("请先采集人脸"); return; }
        var id = "<%=_key %>_" + new Date().getTime();
        detect(id, f, function (face) {
            get("/WebApplication1/FaceCompare.ashx?f1=" + face + "&f2=" + faceid, function (r) {
                var p = r.split(",");
                if (p[0] != "1") { msg("验证未通过 (" + p[1] + ")"); return; }
                get("/Training/Face/SaveUserFace.ashx?action=savefacelog&f2=" + face + "&purl=Resources/Face/" + id + ".jpg", function () {
                    msg("验证通过 (" + p[1] + ") <a href=\"WebForm1.aspx?purl=" + id + ".jpg\">查看</a>");
                });
            });
        });
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="AppendProperty_value" runat="server" />
    <table class="frm">
        <tr><th>用户编号：</th><td><span id="User_Code" runat="server"></span></td></tr>
        <tr><th>用户名：</th><td><span id="User_Name" runat="server"></span></td></tr>
        <tr><th>邮箱：</th><td><span id="Email" runat="server"></span></td></tr>
        <%=propertyStr %>
        <tr><th>人脸照片：</th><td><img id="faceImg" src="<%=faceImg %>" alt="" style="max-width:200px" /></td></tr>
        <tr><th>照片：</th><td><input type="file" id="facePhoto" accept="image/*" capture="user" /></td></tr>
        <tr><th></th><td><input type="button" value="采集人脸" onclick="enroll()" /> <input type="button" value="人脸验证" onclick="verify()" /> <span id="faceMsg"></span></td></tr>
    </table>
</form>
</body>
</html>
