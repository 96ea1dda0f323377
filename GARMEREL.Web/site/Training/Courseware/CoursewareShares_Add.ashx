<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Courseware.CoursewareShares_Add" %>
