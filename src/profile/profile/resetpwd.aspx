<%@ Page Language="C#" MasterPageFile="simple.master" AutoEventWireup="true" Inherits="profile.profile.resetpwd" Title="重置自助密码" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>新密码：<asp:TextBox ID="txt_pwd" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入密码" Display="Dynamic" /></p>
    <asp:Button ID="Button1" runat="server" Text="重置" OnClick="btn_submit_Click" />
</asp:Content>
