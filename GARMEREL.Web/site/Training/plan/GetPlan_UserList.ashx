<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.plan.GetPlan_UserList" %>
