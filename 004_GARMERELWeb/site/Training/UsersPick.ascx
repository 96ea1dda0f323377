<%@ Control Language="C#" %>
<%-- 人员选择 (与考试计划表单的相同): 提交 users = "编号|类别|名称,..." (类别: 用户/所属部门/所属角色/用户工作组);
     编辑时页面代码输出 Getusers2Input('编号|类别','名称') 回显已选的人员 --%>
<span id="userNames"></span><input type="hidden" id="users" name="users" value="" />
<label for="addUserClass">类别</label> <select id="addUserClass"><option>用户</option><option>所属部门</option><option>所属角色</option><option>用户工作组</option></select>
<label for="addUserId">编号</label> <input type="text" id="addUserId" /> <label for="addUserName">名称</label> <input type="text" id="addUserName" />
<input type="button" value="添加" onclick="addUser()" />
<script type="text/javascript">
    function Getusers2Input(val, name) {
        var f = document.getElementById("users");
        f.value += (f.value == "" ? "" : ",") + val + "|" + name;
        document.getElementById("userNames").innerHTML += name + " ";
    }
    function addUser() {
        var id = document.getElementById("addUserId").value, name = document.getElementById("addUserName").value;
        if (id != "") Getusers2Input(id + "|" + document.getElementById("addUserClass").value, name || id);
    }
</script>
