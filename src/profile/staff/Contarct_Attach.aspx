<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.staff.Contarct_Attach" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>合同附件</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="没有附件">
            <Columns>
                <asp:BoundField DataField="contractname" HeaderText="合同名称" />
                <asp:TemplateField HeaderText="附件">
                    <ItemTemplate><a href="../profile/Binn.ashx?id=<%# Eval("id") %>&guid=<%# Eval("guid") %>" target="_blank"><%# HttpUtility.HtmlEncode(Eval("filename")) %></a></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
