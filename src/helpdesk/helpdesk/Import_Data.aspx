<%@ Page Language="C#" AutoEventWireup="true" Inherits="helpdesk.helpdesk.Import_Data" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导入数据</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hf_tablename" runat="server" />
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <p>Excel文件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:CheckBox ID="cb_del" runat="server" Text="导入前清空原有数据" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="取消" /></p>
    </form>
</body>
</html>
