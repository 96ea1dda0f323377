<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.Chapter_Manager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>章节管理</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul>
        <li><a href="/Training/Courseware/CoursewareType_Form.aspx" target="main">新建章节 (课程分类, 勾选章节/试听)</a></li>
        <li><a href="/Training/Courseware/GetTypeQs.ashx" target="main">更新章节试题数</a></li>
        <li><a href="/Training/Chapter/ChapterPlan_List.aspx" target="main">章节计划</a></li>
        <li><a href="/Training/Chapter/QuestionsErr_List.aspx" target="main">错题统计</a></li>
        <li><a href="/Training/Chapter/Que_home.aspx" target="main">题库练习</a></li>
    </ul>
    <iframe name="main" src="/Training/Chapter/QuestionsErr_List.aspx" style="width:100%;height:600px;border:0"></iframe>
</form>
</body>
</html>
