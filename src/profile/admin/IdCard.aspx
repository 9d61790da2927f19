<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.admin.idcard" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>身份证接口设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>身份证接口设置</h3>
        <p>接口地址：<asp:TextBox ID="txt_url" runat="server" Columns="60" /></p>
        <p>AppCode：<asp:TextBox ID="txt_appcode" runat="server" Columns="60" /></p>
        <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
    </form>
</body>
</html>
