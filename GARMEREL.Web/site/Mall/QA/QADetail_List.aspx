<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.QA.QADetail_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>问题的回答</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%-- 按回答时间查 (回发时分页控件引发绑定, 代码读 start/end) --%>
    <p><label for="start">开始日期</label> <input type="text" name="start" id="start" value="<%= HttpUtility.HtmlAttributeEncode(Request["start"]) %>" placeholder="yyyy-MM-dd" />
       <label for="end">结束日期</label> <input type="text" name="end" id="end" value="<%= HttpUtility.HtmlAttributeEncode(Request["end"]) %>" placeholder="yyyy-MM-dd" />
       <input type="submit" value="查询" /></p>
    <%= wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
