<%@ Page Language="C#" AutoEventWireup="true" Title="关于" MasterPageFile="Admin.Master" Inherits="Vote.Admin.About_Intro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>投票系统管理后台。</p>
</asp:Content>
