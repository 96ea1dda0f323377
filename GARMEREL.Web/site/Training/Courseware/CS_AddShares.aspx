<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.CS_AddShares" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传附件</title>
<script type="text/javascript">
    function guid() { return "xxxxxxxx-xxxx-4xxx-yxxx-xxxxxxxxxxxx".replace(/[xy]/g, function (c) { var r = Math.random() * 16 | 0; return (c == "x" ? r : (r & 3 | 8)).toString(16); }); }
    // 先把文件交给 UpLoadShares.ashx (返回保存路径), 再由 CoursewareShares_Add.ashx 记下分享
    function addShare(btn) {
        var f = document.getElementById("Filedata").files[0];
        if (!f) { alert("请选择文件"); return; }
        var data = new FormData(); data.append("Filedata", f);
        var x = new XMLHttpRequest();
        x.open("POST", "/Training/Courseware/UpLoadShares.ashx");
        x.onload = function () {
            var path = x.responseText;
            if (path.charAt(0) != "/") { document.getElementById("msg").innerHTML = "上传失败 (" + path + ")"; return; }
            var dot = f.name.lastIndexOf("."), key = new URLSearchParams(location.search).get("CoursewareKey") || "";
            var q = "Shares_SaId=" + guid() + "&DeleteMark=1&Shares_SaDownloadCount=0&Shares_SaCsId=" + encodeURIComponent(key)
                + "&Shares_SaMemberId=" + encodeURIComponent(btn.getAttribute("ffuser") || "")
                + "&Shares_FileName=" + encodeURIComponent(dot > 0 ? f.name.substring(0, dot) : f.name)
                + "&Shares_FilePostfix=" + encodeURIComponent(dot > 0 ? f.name.substring(dot) : "")
                + "&Shares_FileSize=" + f.size + "&Shares_FilePath=" + encodeURIComponent(path)
                + "&Shares_SaDiscription=" + encodeURIComponent(document.getElementById("discription").value);
            var y = new XMLHttpRequest();
            y.open("GET", "/Training/Courseware/CoursewareShares_Add.ashx?" + q);
            y.onload = function () { document.getElementById("msg").innerHTML = y.responseText == "true" ? "分享成功" : "分享失败"; };
            y.send();
        };
        x.send(data);
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>文件 <input type="file" id="Filedata" /></p>
    <p>说明 <textarea id="discription"></textarea></p>
    <a id="btnOK" runat="server" href="javascript:;" onclick="addShare(this)">确定</a> <span id="msg"></span>
</form>
</body>
</html>
