<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Imports_AD_Dept" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>从AD导入部门</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>把AD域用户的部门加入部门列表。</p>
        <asp:Button ID="btn_import" runat="server" Text="导入" OnClick="btn_import_Click" />
    </form>
</body>
</html>
