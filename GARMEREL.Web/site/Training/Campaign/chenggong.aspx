<%@ Page Language="C#" %>
<%-- 签到成功后 PeopleCheck 跳到这里 (key 活动, ckey 人员) --%>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>签到成功</title></head>
<body><h3>签到成功</h3><a href="PeopleCheck.aspx?key=<%= HttpUtility.UrlEncode(Request["key"] ?? "") %>">返回</a></body></html>
