<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.stuInfo_mobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的信息</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:mobile_head ID="Head1" runat="server" />
<div id="stuinfo">
<p><img src="<%= userimg %>" alt="" width="60" /> <b id="username"><%= username %></b></p>
<p>部门: <%= UserOrganization %> | 角色: <%= UserRoles %> | 用户工作组: <%= UserGroup %></p>
<p>学分: <span id="credit"><%= credit %></span> | 等级: <%= ParamNameup %> <%= ParamNamedown == "" ? "" : "(下一级: " + ParamNamedown + ", 还差 " + chafen + ")" %> | 排名: <%= myPlace %> / 部门内排名: <%= OrganPlace %></p>
<p>总学习时长: <%= huizong %> | 共参加考试: <%= kaoNum %> | 通过率: <%= tongguolv %></p>
<p>余额: <%= FIN_AvailableMoney %> | 账单数: <%= FIN_BillCount %></p>
<p><a href="/Training/ExamPlan/MyExamPlan_ListMoblie.aspx">我的考试</a> | <a href="/Mall/Affichet/AffichetList_Mobile.aspx">通知公告</a> | <a href="/Mall/UserCeneter/User_Data_Moblie.aspx">我的资料</a></p>
<div><%= kaoshiStr %></div>
<div><%= tongji %></div>
</div>
<uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
