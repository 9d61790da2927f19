<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Role" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>角色管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>角色名：<asp:TextBox ID="txt_catname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入角色名" />
            <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" /></p>
        <asp:GridView ID="RoleList" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="角色">
                    <ItemTemplate><a href="Users_Query.aspx?t=role&amp;name=<%# Server.UrlEncode(Eval("rolename").ToString()) %>"><%# Eval("rolename") %></a></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="lb_delete" runat="server" OnClick="lb_delete_Click" CausesValidation="false" OnClientClick="return confirm('确定删除选中的角色吗？');">删除选中</asp:LinkButton>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, rolename from users_roles order by id asc" />
    </form>
</body>
</html>
