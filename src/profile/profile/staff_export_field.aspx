<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_export_field" Title="导出字段" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>选择导出字段</h3>
    <asp:CheckBoxList ID="cbl_fileds" runat="server" RepeatColumns="6" />
    <asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
</asp:Content>
