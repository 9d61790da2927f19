<%@ Page Language="C#" AutoEventWireup="true" Inherits="Book.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>人事管理系统 - 登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>人事管理系统</h1>
        <asp:RadioButtonList ID="rbl_type" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="user" Selected="True">管理用户</asp:ListItem>
            <asp:ListItem Value="staff">员工自助</asp:ListItem>
        </asp:RadioButtonList>
        <p>用户名/员工号：<asp:TextBox ID="txt_username" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" /></p>
        <asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
        <a href="staff/getpwd.aspx">忘记密码</a>
    </form>
</body>
</html>
