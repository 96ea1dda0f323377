<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ExamPlan.ExamPlan_UserList" %>
