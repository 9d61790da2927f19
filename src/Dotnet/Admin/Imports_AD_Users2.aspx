<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Imports_AD_Users2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>从LDAP路径导入用户</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>LDAP路径：<asp:TextBox ID="txt_ad" runat="server" Columns="50" />（例如 LDAP://127.0.0.1:389/DC=hr,DC=local）</p>
        <p>测试用的用户名：<asp:TextBox ID="txt_username" runat="server" />
            <asp:Button ID="btn_test" runat="server" Text="测试" OnClick="btn_test_Click1" /></p>
        <asp:Button ID="btn_imports" runat="server" Text="导入数据" OnClick="btn_imports_Click" />
    </form>
</body>
</html>
