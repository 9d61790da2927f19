<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.notlearning_userbylid2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>未参训人员</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>未参加此课程的在职人员</h3>
        <asp:ListView ID="lv_member" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>员工号</th><th>姓名</th><th>部门</th><th>账号</th><th>职位</th><th>状态</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("staffcode") %></td><td><%# Eval("displayname") %></td><td><%# Eval("dept") %></td><td><%# Eval("enname") %></td><td><%# Eval("title") %></td><td><%# Eval("status") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>没有记录</EmptyDataTemplate>
        </asp:ListView>
    </form>
</body>
</html>
