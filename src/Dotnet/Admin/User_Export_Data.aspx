<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.User_Export_Data" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导出</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <asp:HiddenField ID="hf_sql" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="导出到Excel" OnClick="Button1_Click" />
    </form>
</body>
</html>
