<%@ Page Language="C#" MasterPageFile="../simple.master" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.change_prop" Title="用工性质" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>用工性质：<asp:RadioButtonList ID="rbl_prop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem>全职</asp:ListItem>
        <asp:ListItem>兼职</asp:ListItem>
        <asp:ListItem>正式</asp:ListItem>
        <asp:ListItem>试用</asp:ListItem>
        <asp:ListItem>实习</asp:ListItem>
    </asp:RadioButtonList><asp:RequiredFieldValidator ID="requires" runat="server" ControlToValidate="rbl_prop" ErrorMessage="请选择用工性质" Display="Dynamic" /></p>
    <asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
</asp:Content>
