<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile_leavejoin.stat_by_dept" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <h4><asp:Label ID="lbl_title" runat="server" /></h4>
        <asp:GridView ID="gv_list" runat="server" AutoGenerateColumns="true" />
    </form>
</body>
</html>
