<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.staff.resetpwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>新密码：<asp:TextBox ID="txt_pwd" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_pwd" ErrorMessage="请输入新密码" /></p>
        <asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
        <a href="default.aspx">返回</a>
    </form>
</body>
</html>
