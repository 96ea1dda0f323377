<%@ WebHandler Language="C#" Class="WebApplication1.GetFaceID" %>
