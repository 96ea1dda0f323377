<%@ Control Language="C#" AutoEventWireup="true" Inherits="GARMEREL.Web.UserControl.mobile_head" %>
<div class="mobile_head" style="position:relative;height:44px;line-height:44px;text-align:center;">
    <a href="javascript:history.back();" class="mhead_back" style="position:absolute;left:10px;">&lt; <%=back_text %></a>
    <span class="mhead_title"><%=head_title %></span>
    <a href="<%=home_url %>" class="mhead_home" style="position:absolute;right:10px;"><%=home_text %></a>
</div>
