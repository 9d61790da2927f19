<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_SetRight" %>
<%@ Register TagPrefix="cc1" Namespace="Dotnetcms.Controls" Assembly="HrWeb" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>设置角色</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>用户：<asp:Label ID="lbl_username" runat="server" /></p>
        <p>左边是可选的角色，右边是用户的角色：</p>
        <cc1:xMover ID="ctlRoles" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
        <asp:Button ID="reset" runat="server" Text="重置角色" OnClick="reset_Click" />
    </form>
</body>
</html>
