<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile._default" Title="人事管理系统" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>人事管理首页</h2>
    <p>请从上方菜单选择要办理的业务。</p>
</asp:Content>
