<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Import_Profile" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入员工档案</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:CheckBox ID="cb_del" runat="server" Text="先清空员工档案" /></p>
        <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="取消" />
    </form>
</body>
</html>
