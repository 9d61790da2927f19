<%@ Page Language="C#" MasterPageFile="../simple.master" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.change_status" Title="员工状态" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>员工状态：<asp:RadioButtonList ID="rbl_status" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem>在职</asp:ListItem>
        <asp:ListItem>离职</asp:ListItem>
        <asp:ListItem>返聘</asp:ListItem>
    </asp:RadioButtonList><asp:RequiredFieldValidator ID="requires" runat="server" ControlToValidate="rbl_status" ErrorMessage="请选择状态" Display="Dynamic" /></p>
    <asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
</asp:Content>
