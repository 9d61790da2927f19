<%@ Page Language="C#" AutoEventWireup="true" Inherits="profile.profile.hrsetting" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>字典设置</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="default.aspx">首页</a> | <a href="setting_param.aspx">参数设置</a></p>
        <h3>字典设置</h3>
        <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" DefaultMode="Insert" AutoGenerateRows="False">
            <Fields>
                <asp:BoundField DataField="types" HeaderText="类型" />
                <asp:BoundField DataField="name" HeaderText="名称" />
                <asp:BoundField DataField="orderid" HeaderText="排序" />
                <asp:CommandField ButtonType="Button" ShowInsertButton="True" InsertText="添加" CancelText="取消" />
            </Fields>
        </asp:DetailsView>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" AutoGenerateColumns="False">
            <Columns>
                <asp:BoundField DataField="types" HeaderText="类型" />
                <asp:BoundField DataField="name" HeaderText="名称" />
                <asp:BoundField DataField="orderid" HeaderText="排序" />
                <asp:CommandField ButtonType="Button" ShowEditButton="True" ShowDeleteButton="True" EditText="编辑" DeleteText="删除" UpdateText="保存" CancelText="取消" />
            </Columns>
        </asp:GridView>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, types, name, orderid from hr_config order by types, orderid"
            InsertCommand="insert into hr_config(types, name, orderid) values(@types, @name, @orderid)"
            UpdateCommand="update hr_config set types=@types, name=@name, orderid=@orderid where id=@id"
            DeleteCommand="delete from hr_config where id=@id">
            <InsertParameters>
                <asp:Parameter Name="types" Type="String" />
                <asp:Parameter Name="name" Type="String" />
                <asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" />
            </InsertParameters>
            <UpdateParameters>
                <asp:Parameter Name="types" Type="String" />
                <asp:Parameter Name="name" Type="String" />
                <asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="id" Type="Int32" />
            </UpdateParameters>
            <DeleteParameters>
                <asp:Parameter Name="id" Type="Int32" />
            </DeleteParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
