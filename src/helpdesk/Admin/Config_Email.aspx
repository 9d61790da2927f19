<%@ Page Language="C#" AutoEventWireup="true" Inherits="Helpdesk.Admin.Config_Email" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>邮件设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>发送邮件</td><td><asp:CheckBox ID="cb_issendmail" runat="server" Text="启用" /></td></tr>
            <tr><td>用户名</td><td><asp:TextBox ID="txt_username" runat="server" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="txt_pwd" runat="server" /></td></tr>
            <tr><td>SMTP服务器</td><td><asp:TextBox ID="txt_smtp" runat="server" /></td></tr>
            <tr><td>发件人邮箱</td><td><asp:TextBox ID="txt_mail" runat="server" /></td></tr>
            <tr><td>发件人名称</td><td><asp:TextBox ID="txt_friendlyname" runat="server" /></td></tr>
            <tr><td>端口</td><td><asp:TextBox ID="txt_port" runat="server" /></td></tr>
            <tr><td>SSL</td><td><asp:CheckBox ID="cb_isssl" runat="server" Text="使用SSL" /></td></tr>
            <tr><td>组织者</td><td><asp:TextBox ID="txt_organizer" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" /></td></tr>
            <tr><td>测试收件人</td><td><asp:TextBox ID="txt_testemail" runat="server" /> <asp:Button ID="test" runat="server" Text="发送测试邮件" OnClick="test_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
