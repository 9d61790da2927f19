<%@ Page Language="C#" AutoEventWireup="true" Inherits="Appform.Admin.Config_Email_EWS" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Exchange邮件设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>发送邮件</td><td><asp:CheckBox ID="cb_issendmail" runat="server" Text="启用" /></td></tr>
            <tr><td>用户名</td><td><asp:TextBox ID="txt_ews_username" runat="server" /></td></tr>
            <tr><td>密码</td><td><asp:TextBox ID="txt_ews_password" runat="server" /></td></tr>
            <tr><td>域</td><td><asp:TextBox ID="txt_ews_domain" runat="server" /></td></tr>
            <tr><td>邮箱</td><td><asp:TextBox ID="txt_ews_mail" runat="server" /></td></tr>
            <tr><td>组织者</td><td><asp:TextBox ID="txt_organizer" runat="server" /></td></tr>
            <tr><td>Exchange版本</td><td><asp:DropDownList ID="ddl_ews_exchangeversion" runat="server">
                <asp:ListItem>Exchange2007_SP1</asp:ListItem>
                <asp:ListItem>Exchange2010</asp:ListItem>
                <asp:ListItem>Exchange2010_SP1</asp:ListItem>
                <asp:ListItem>Exchange2010_SP2</asp:ListItem>
                <asp:ListItem>Exchange2013</asp:ListItem>
                <asp:ListItem>Exchange2013_SP1</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>EWS地址</td><td><asp:TextBox ID="txt_ews_exchangewebservice" runat="server" /></td></tr>
            <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
            <tr><td>测试收件人</td><td><asp:TextBox ID="txt_text" runat="server" /> <asp:Button ID="btn_test" runat="server" Text="发送测试邮件" OnClick="btn_test_Click" /></td></tr>
        </table>
    </form>
</body>
</html>
