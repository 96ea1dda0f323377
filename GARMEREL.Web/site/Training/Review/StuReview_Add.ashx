<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Review.StuReview_Add" %>
