<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff._default" Title="员工自助服务" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>员工自助服务</h2>
    <p>请从上方菜单选择要办理的业务。</p>
</asp:Content>
