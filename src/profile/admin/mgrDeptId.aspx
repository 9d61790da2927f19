<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.admin.MgrDeptId" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>部门权限</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>可管理的部门</h3>
        <asp:TreeView ID="tv_dept" runat="server" ShowCheckBoxes="All" OnPreRender="tv_dept_PreRender" />
        <asp:Button ID="btn_add" runat="server" Text="保存" OnClick="btn_add_Click" />
    </form>
</body>
</html>
