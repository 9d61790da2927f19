<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_dept_list" Title="部门" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="../UserControls/dept_js.aspx?index=0"></script>
    <h2>部门</h2>
    <asp:TreeView ID="TreeView1" runat="server" />
</asp:Content>
