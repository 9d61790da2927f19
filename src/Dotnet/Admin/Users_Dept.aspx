<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Dept" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>部门管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>部门名：<asp:TextBox ID="txt_catname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入部门名" />
            排序：<asp:TextBox ID="txt_orderid" runat="server" Text="0" />
            <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" /></p>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="部门">
                    <ItemTemplate><a href="Users_Query.aspx?t=dept&amp;name=<%# Server.UrlEncode(Eval("catname").ToString()) %>"><%# Eval("catname") %></a></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="排序">
                    <ItemTemplate>
                        <asp:HiddenField ID="hf_id" runat="server" Value='<%# Eval("id") %>' />
                        <asp:TextBox ID="txt_orderid" runat="server" Text='<%# Eval("orderid") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="lb_delete" runat="server" OnClick="lb_delete_Click" CausesValidation="false" OnClientClick="return confirm('确定删除选中的部门吗？');">删除选中</asp:LinkButton>
        | <asp:LinkButton ID="lb_update_order" runat="server" OnClick="lb_update_order_Click" CausesValidation="false">保存排序</asp:LinkButton>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, catname, orderid from users_dept order by orderid asc, catname asc" />
    </form>
</body>
</html>
