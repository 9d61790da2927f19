<%@ Page Language="C#" AutoEventWireup="true" Inherits="Helpdesk.Admin.Setting_Tool" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统工具</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Button ID="btn_clear" runat="server" Text="清理临时文件" OnClick="btn_clear_ext_Click" /></p>
        <p><asp:Button ID="btn_del" runat="server" Text="清空数据" OnClick="btn_del_ext_Click" /></p>
        <p><asp:Button ID="btn_back" runat="server" Text="备份数据库" OnClick="btn_back_ext_Click" /></p>
        <p><asp:Button ID="btn_install" runat="server" Text="安装数据库" OnClick="btn_install_ext_Click" /></p>
    </form>
</body>
</html>
