<%@ Page Language="C#" AutoEventWireup="true" Inherits="SimpleUpload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传照片</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>照片：<asp:FileUpload ID="f" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
    </form>
</body>
</html>
