<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.CampaignPeopleForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>活动人员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    手机号 <input type="text" id="CampaignPeople_No" runat="server" />
    密码 <input type="password" id="CampaignPeople_Pwd" runat="server" />
    姓名 <input type="text" id="CampaignPeople_Name" runat="server" />
    性别 <select id="CampaignPeople_sex" runat="server"><option value="男">男</option><option value="女">女</option></select>
    单位 <input type="text" id="CampaignPeople_Company" runat="server" />
    部门 <input type="text" id="CampaignPeople_Depart" runat="server" />
    职务 <input type="text" id="CampaignPeople_Position" runat="server" />
    电话 <input type="text" id="CampaignPeople_Tel" runat="server" />
    邮箱 <input type="text" id="CampaignPeople_Email" runat="server" />
    照片 <asp:FileUpload ID="FileUpload1" runat="server" />
    签到 <select id="CampaignPeople_Flag" runat="server"><option value="0">未签到</option><option value="1">已签到</option></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
