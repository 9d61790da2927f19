<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile_leavejoin.stat_by_workyear" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>统计</title>
</head>
<body>
    <form id="form1" runat="server">
        <h4><asp:Label ID="lbl_title" runat="server" /></h4>
        <table id="gv_list" runat="server" border="1" cellspacing="0"></table>
    </form>
</body>
</html>
