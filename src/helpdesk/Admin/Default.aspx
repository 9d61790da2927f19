<%@ Page Language="C#" AutoEventWireup="true" Inherits="Helpdesk.Admin.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="Config_Email.aspx">邮件设置</a></li>
            <li><a href="Setting_Tool.aspx">系统工具</a></li>
        </ul>
        <p>网站路径：<asp:Label ID="lb_path" runat="server" /></p>
    </form>
</body>
</html>
