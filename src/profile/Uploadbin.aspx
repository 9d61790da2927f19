<%@ Page Language="C#" AutoEventWireup="true" Inherits="Uploadbin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传附件</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
    </form>
</body>
</html>
