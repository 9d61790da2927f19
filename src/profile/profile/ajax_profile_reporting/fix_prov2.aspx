<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile_reporting.fix_prov2" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>根据户籍地址更新籍贯</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>按户籍地址（省或市之前的部分）更新所有员工的籍贯。</p>
        <asp:Button ID="Button1" runat="server" Text="更新籍贯" OnClick="Button1_Click" />
    </form>
</body>
</html>
