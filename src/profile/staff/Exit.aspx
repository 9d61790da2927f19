<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.staff.Exit" %>
<!DOCTYPE html>
<html>
<body>
    <form id="form1" runat="server"></form>
</body>
</html>
