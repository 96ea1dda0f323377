<%@ Page Language="C#" %>
<%-- 签到失败时 PeopleCheck 跳到这里 --%>
<!DOCTYPE html>
<html><head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>签到失败</title></head>
<body><h3>签到失败, 请联系管理员</h3><a href="javascript:history.back()">返回</a></body></html>
