<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Dept_Reset" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>重建部门</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>清空部门列表，再按用户资料中的部门重新建立。</p>
        <asp:Button ID="Button2" runat="server" Text="重建部门" OnClick="Button1_Click" OnClientClick="return confirm('确定清空并重建部门列表吗？');" />
    </form>
</body>
</html>
