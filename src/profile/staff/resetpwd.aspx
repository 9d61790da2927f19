<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.resetpwd" Title="修改密码" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>修改密码</h2>
    <p>新密码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入新密码" /></p>
    <asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
    <a href="default.aspx">返回</a>
</asp:Content>
