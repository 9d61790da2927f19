<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_print_list" Title="打印工资单" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>打印工资单</h3>
    <p><asp:DropDownList ID="ddl_year" runat="server" />年 <asp:DropDownList ID="ddl_month" runat="server" />月</p>
    <asp:Button ID="Button1" runat="server" Text="生成工资单" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="取消" />
</asp:Content>
