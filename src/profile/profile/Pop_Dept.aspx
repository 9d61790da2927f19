<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.Pop_Dept" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>选择部门</title>
</head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="isadmin" value="<%=isadmin%>" />
        <asp:TreeView ID="tv_dept" runat="server" />
        <p>我管理的部门：<asp:TextBox ID="txt_myid" runat="server" /></p>
        <input type="button" id="btn_set" runat="server" value="确定" />
    </form>
</body>
</html>
