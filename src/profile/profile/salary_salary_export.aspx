<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.salary_salary_export" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>导出工资</title>
</head>
<body>
    <form id="form2" runat="server">
        <p><asp:DropDownList ID="ddl_year" runat="server" />年 <asp:DropDownList ID="ddl_month" runat="server" />月</p>
        <asp:Button ID="Button1" runat="server" Text="导出" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="取消" />
    </form>
</body>
</html>
