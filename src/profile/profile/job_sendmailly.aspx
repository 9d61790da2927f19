<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="profile.profile.job_sendmailly" %>
<%@ Register Src="~/UserControls/HtmlEdit.ascx" TagPrefix="uc" TagName="HtmlEdit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发送邮件</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>收件人：<asp:TextBox ID="txt_to" runat="server" /></p>
        <p>主题：<asp:TextBox ID="txt_subject" runat="server" /></p>
        <uc:HtmlEdit ID="HtmlEdit1" runat="server" HtmlModule="multiline" Width="600" Height="300" />
        <asp:Button ID="btn_send" runat="server" Text="发送" OnClick="btn_send_Click" />
    </form>
</body>
</html>
