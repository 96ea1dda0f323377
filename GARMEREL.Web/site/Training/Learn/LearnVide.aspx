<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnVide" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <div class="recorder"><%=username %></div>
    <video id="video" controls="controls" style="width:100%"></video>
<script>
    learnGet('/Training/Learn/GetInteracts.ashx?action=vide&key=<%=key %>', function (t) {
        var d; try { d = JSON.parse(t); } catch (e) { d = []; }
        if (d.length > 0) play(d[0].Recorded_url, d[0].Recorded_Id);
    });
</script>
</form>
</body>
</html>
