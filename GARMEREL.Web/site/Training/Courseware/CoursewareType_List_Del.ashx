<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Courseware.CoursewareType_List_Del" %>
