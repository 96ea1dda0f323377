<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.CreditRanking.DeleteRanking" %>
