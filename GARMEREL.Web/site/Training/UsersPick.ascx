<%@ Control Language="C#" %>
<%-- 人员选择 (考试计划、课件、培训计划、作业、自定义组、竞赛、直播、商品的表单共用): 提交 users = "编号|类别|名称,..." (类别: 用户/所属部门/所属角色/用户工作组);
     编辑时页面代码输出 Getusers2Input('编号|类别','名称') 回显已选的人员; 只收部分类别的页面写 Classes="所属部门,所属角色,用户工作组" --%>
<script runat="server">
    /// <summary>可选的类别, 逗号分隔</summary>
    public string Classes = "用户,所属部门,所属角色,用户工作组";
</script>
<span id="userNames"></span><input type="hidden" id="users" name="users" value="" />
<label for="addUserClass">类别</label> <select id="addUserClass" onchange="loadUserChoices()"><% foreach (string c in Classes.Split(',')) { %><option><%= c %></option><% } %></select>
<span id="findUserBox"><label for="findUserKey">姓名或账号</label> <input type="text" id="findUserKey" /> <input type="button" value="查找" onclick="loadUserChoices()" /></span>
<label for="userChoices">选择</label> <select id="userChoices" onchange="choiceUser(this)"><option value="">请选择</option></select>
<label for="addUserId">编号</label> <input type="text" id="addUserId" /> <label for="addUserName">名称</label> <input type="text" id="addUserName" />
<input type="button" value="添加" onclick="addUser()" />
<script type="text/javascript">
    // 已选的人员写进 users, 名称后带 "移除"
    function Getusers2Input(val, name) {
        var f = document.getElementById("users"), s = document.createElement("span");
        f.value += (f.value == "" ? "" : ",") + val + "|" + name;
        s.innerHTML = "<span></span> <a href=\"javascript:;\">移除</a> ";
        s.firstChild.innerText = name;
        s.lastChild.previousSibling.onclick = function () {
            var a = f.value.split(","), i = a.indexOf(val + "|" + name);
            if (i >= 0) a.splice(i, 1);
            f.value = a.join(",");
            s.parentNode.removeChild(s);
        };
        document.getElementById("userNames").appendChild(s);
    }
    function addUser() {
        var id = document.getElementById("addUserId").value, name = document.getElementById("addUserName").value;
        if (id != "") Getusers2Input(id + "|" + document.getElementById("addUserClass").value, name || id);
    }
    // 类别的可选项: 部门、角色、用户组取自 GetRegisterTo.ashx (rows: Obj1 编号, Obj2 名称); 用户按姓名或账号由 User_serlect.ashx 查出
    // (没有可选项时照旧填写编号和名称)
    var userClassAction = { "所属部门": "org", "所属角色": "role", "用户工作组": "grope" };
    function loadUserChoices() {
        var c = document.getElementById("addUserClass").value, key = document.getElementById("findUserKey").value;
        document.getElementById("findUserBox").style.display = c == "用户" ? "" : "none";
        document.getElementById("userChoices").length = 1;
        if (c != "用户") {
            userRequest("GET", "/RMBase/SysUser/GetRegisterTo.ashx?action=" + userClassAction[c], null, function (r) {
                for (var i = 0; r.rows && i < r.rows.length; i++) addUserChoice(r.rows[i].Obj1, r.rows[i].Obj2, r.rows[i].Obj2);
            });
        }
        else if (key != "") {
            var fields = ["User_Name", "User_Account"];
            for (var n = 0; n < fields.length; n++)
                userRequest("POST", "/Training/UserStudents/User_serlect.ashx", "json=" + encodeURIComponent(JSON.stringify({ userlist: [fields[n] + "|" + key] })), function (r) {
                    if (!r.Item1) return; // 没有查到: 答 1
                    var rows = JSON.parse(r.Item1);
                    for (var i = 0; i < rows.length; i++) addUserChoice(rows[i].User_ID, rows[i].User_Name, rows[i].User_Name + " (" + rows[i].User_Account + ")");
                });
        }
    }
    function userRequest(method, url, data, done) {
        var x = new XMLHttpRequest();
        x.open(method, url, true);
        if (data) x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { var r; try { r = JSON.parse(x.responseText); } catch (e) { return; } if (r) done(r); };
        x.send(data);
    }
    function addUserChoice(id, name, text) {
        var sel = document.getElementById("userChoices");
        for (var i = 0; i < sel.options.length; i++) if (sel.options[i].value == id) return;
        var o = new Option(text, id);
        o.setAttribute("data-name", name);
        sel.options.add(o);
    }
    // 选中一项: 编号和名称填进输入框, 再按 "添加"
    function choiceUser(sel) {
        var o = sel.options[sel.selectedIndex];
        document.getElementById("addUserId").value = o.value;
        document.getElementById("addUserName").value = o.value == "" ? "" : o.getAttribute("data-name");
    }
    loadUserChoices();
</script>
