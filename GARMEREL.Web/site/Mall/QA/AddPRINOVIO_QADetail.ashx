<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.QA.AddPRINOVIO_QADetail" %>
