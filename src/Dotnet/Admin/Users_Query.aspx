<%@ Page Language="C#" AutoEventWireup="true" Inherits="Dotnet.Admin.Users_Query" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>查看用户</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:ListBox ID="lb_lists" runat="server" Rows="15" AutoPostBack="true" OnSelectedIndexChanged="lb_lists_SelectedIndexChanged" /></td>
                <td>共 <asp:Literal ID="lt_number" runat="server" /> 人
                    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="true" /></td>
            </tr>
        </table>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelected="SqlDataSource1_Selected" />
    </form>
</body>
</html>
