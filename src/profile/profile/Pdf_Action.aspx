<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Pdf_Action" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>导出PDF</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
