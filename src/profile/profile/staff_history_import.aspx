<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.staff_history_import" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入履历</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>模板：<a href="../template/<%= template_name %>"><%= template_name %></a></p>
        <p>文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="导入" OnClick="btn_submit_Click" />
    </form>
</body>
</html>
