<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_staff_export" Title="导出员工档案" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>导出全部员工档案</h3>
    <asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="取消" />
</asp:Content>
