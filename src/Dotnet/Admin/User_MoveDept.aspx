<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.User_MoveDept" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>转移部门</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>把选中的用户转到部门：<asp:DropDownList ID="ddl_dept" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="转移" OnClick="update_Click" /></p>
    </form>
</body>
</html>
