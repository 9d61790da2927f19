<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.print_calendar" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>培训日历</title>
    <script src="learning.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lbl_dt" runat="server" /> 培训日历</h2>
        <div id="cal"></div>
        <script>drawCalendar(<%=_year%>, <%=_month%>);</script>
    </form>
</body>
</html>
