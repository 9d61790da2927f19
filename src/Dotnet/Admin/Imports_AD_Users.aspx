<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Imports_AD_Users" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>从AD导入用户</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>从AD域导入全部用户，已有的用户更新资料。</p>
        <asp:Button ID="btn_import" runat="server" Text="导入" OnClick="btn_imports_Click" />
    </form>
</body>
</html>
