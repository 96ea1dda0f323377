<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamCompet_Form" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <input type="text" id="ExamCompet_Name" runat="server" />
    <input type="text" id="Exam_Plan_ExamName" runat="server" />
    <input type="hidden" id="ExamCompet_ExamId" runat="server" />
    <input type="text" id="ExamCompet_MaxUserCount" runat="server" />
    <input type="text" id="ExamCompet_PlanStart" runat="server" />
    <input type="text" id="ExamCompet_PlanEnd" runat="server" />
    <input type="text" id="ExamCompet_XueFen" runat="server" />
    <input type="text" id="SortIndex" runat="server" />
    <select id="ExamCompet_State" runat="server"></select>
    <select id="ExamCompet_type" runat="server"></select>
    <textarea id="ExamCompet_Description" runat="server"></textarea>
    <%-- 参赛人员: "编号|类别|名称" 逗号分隔 (类别: 用户/所属部门/用户组/角色); 试卷: checkbox_cs = "序号|试卷编号", 名称在 checkbox_name_序号 --%>
    参赛人员: <input type="text" name="users" value="<%= HttpUtility.HtmlAttributeEncode(Request.Form["users"]) %>" />
    试卷: <input type="text" name="checkbox_cs" /> <input type="text" name="checkbox_name_0" />
    <ul id="typeTree"><%= strHtml %></ul>
    <%= prompt %>
    <input type="submit" value="保存" />
</form>
<script type="text/javascript"><%= getuserlist %></script>
</body>
</html>
