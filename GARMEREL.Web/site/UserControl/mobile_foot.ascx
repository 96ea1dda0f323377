<%@ Control Language="C#" AutoEventWireup="true" Inherits="GARMEREL.Web.UserControl.mobile_foot" %>
<div class="mobile_foot">
    <a href="/Training/Learn/Learn_ListMoblie.aspx" class="<%= fontClass1 %>"><img src="<%= img_url1 %>" alt="" /><br />课程</a>
    <a href="/Training/Learn/course_center.aspx" class="<%= fontClass2 %>"><img src="<%= img_url2 %>" alt="" /><br />任务</a>
    <a href="/Training/tiku/frame.aspx" class="<%= fontClass3 %>"><img src="<%= img_url3 %>" alt="" /><br />题库</a>
    <a href="/Member/stuInfo_mobile.aspx" class="<%= fontClass4 %>"><img src="<%= img_url4 %>" alt="" /><br />个人</a>
</div>
