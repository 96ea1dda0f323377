<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.Order.DeleteShopCart" %>
