<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Courseware.CoursewareDetail_Add" %>
