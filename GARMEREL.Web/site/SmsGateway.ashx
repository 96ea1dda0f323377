<%@ WebHandler Language="C#" Class="SmsGateway.SmsGatewayHandler" %>
