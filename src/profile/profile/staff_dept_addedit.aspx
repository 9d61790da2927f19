<%@ Page Language="C#" MasterPageFile="profile.master" AutoEventWireup="true" Inherits="profile.profile.staff_dept_addedit" Title="部门" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript" src="../UserControls/dept_js.aspx?index=1"></script>
    <h2>部门</h2>
    <p>部门名称：<asp:TextBox ID="txt_deptname" runat="server" /></p>
    <p>上级部门：<asp:DropDownList ID="ddl_parentname" runat="server"><asp:ListItem Value="0">顶级部门</asp:ListItem></asp:DropDownList></p>
    <p>排序：<asp:TextBox ID="txt_orderid" runat="server" /></p>
    <asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
    <asp:Button ID="edit" runat="server" Text="修改" OnClick="edit_Click" />
    <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" />
</asp:Content>
