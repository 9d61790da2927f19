<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.staff.getpwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>取回密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>您的邮箱：<asp:TextBox ID="myemail" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="myemail" ErrorMessage="请输入邮箱" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="myemail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不正确" /></p>
        <asp:Button ID="btn_getpassword" runat="server" Text="取回密码" OnClick="btn_getpassword_Click" />
        <a href="../login.aspx">返回登录</a>
    </form>
</body>
</html>
