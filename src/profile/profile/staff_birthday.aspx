<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_staff_birthday" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>生日提醒</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>生日提醒</h2>
        <p>
            日期：<asp:TextBox ID="txt_birthday" runat="server" />
            <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
            <asp:Button ID="Button0" runat="server" Text="今天" CommandArgument="0" OnClick="Button_Click" />
            <asp:Button ID="Button1" runat="server" Text="明天" CommandArgument="1" OnClick="Button_Click" />
            <asp:Button ID="Button2" runat="server" Text="后天" CommandArgument="2" OnClick="Button_Click" />
            <asp:Button ID="Button3" runat="server" Text="大后天" CommandArgument="3" OnClick="Button_Click" />
        </p>
        <asp:ListView ID="lv_lists" runat="server">
            <LayoutTemplate>
                <table class="list">
                    <tr><th>姓名</th><th>性别</th><th>部门</th><th>职位</th><th>邮箱</th><th>生日</th><th>婚姻</th><th>入职日期</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("displayname") %></td>
                    <td><%# Eval("sex") %></td>
                    <td><%# Eval("dept") %></td>
                    <td><%# Eval("title") %></td>
                    <td><%# Eval("email") %></td>
                    <td><%# FormatDate(Eval("birthday")) %></td>
                    <td><%# Eval("marry") %></td>
                    <td><%# FormatDate(Eval("joinin")) %></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate><p>这一天没有员工过生日</p></EmptyDataTemplate>
        </asp:ListView>
    </form>
</body>
</html>
