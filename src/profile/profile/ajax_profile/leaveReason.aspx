<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.ajax_profile.leaveReason" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>选择离职原因</title>
    <script>
        // Puts the reason into the leave form that opened this window.
        function pick(a) { window.opener.document.getElementById('leavereason').value = a.innerHTML; window.close(); }
    </script>
</head>
<body>
    <p>主动离职：<asp:Repeater ID="rpt_zd" runat="server"><ItemTemplate><a href="javascript:void(0)" onclick="pick(this)"><%#Container.DataItem%></a> </ItemTemplate></asp:Repeater></p>
    <p>被动离职：<asp:Repeater ID="rpt_bd" runat="server"><ItemTemplate><a href="javascript:void(0)" onclick="pick(this)"><%#Container.DataItem%></a> </ItemTemplate></asp:Repeater></p>
</body>
</html>
