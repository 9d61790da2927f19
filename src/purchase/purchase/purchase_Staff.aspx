<%@ Page Language="C#" AutoEventWireup="true" Inherits="purchase.purchase.Pop_Staff" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>选择员工</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul class="cat">
            <asp:Repeater ID="rpt_cat" runat="server">
                <ItemTemplate><li><asp:LinkButton ID="lb_cat" runat="server" Text='<%# Eval("name") %>' CommandArgument='<%# Eval("name") %>' OnClick="btnFilter" /></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <table class="list">
            <tr><th>员工号</th><th>姓名</th><th>登录名</th><th>部门</th><th>邮箱</th><th>电话</th></tr>
            <asp:Repeater ID="rpt_lists" runat="server">
                <ItemTemplate>
                    <tr class="<%# Eval("keys") %>" data-staffid="<%# Eval("staffid") %>"><td><%# Eval("staffcode") %></td><td><%# Eval("displayname") %></td><td><%# Eval("username") %></td><td><%# Eval("dept") %></td><td><%# Eval("email") %></td><td><%# Eval("tel") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </form>
</body>
</html>
