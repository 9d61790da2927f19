<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_staff_Import" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入员工档案</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Excel文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" />
    </form>
</body>
</html>
