<%@ Page Language="C#" MasterPageFile="job.Master" AutoEventWireup="true" Inherits="profile.profile.hr_jl_cat" Title="简历类别" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder2" runat="server">
    <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" DefaultMode="Insert" AutoGenerateRows="False">
        <Fields>
            <asp:BoundField DataField="name" HeaderText="类别名称" />
            <asp:BoundField DataField="orderid" HeaderText="排序" />
            <asp:CommandField ButtonType="Button" ShowInsertButton="True" InsertText="添加" CancelText="取消" />
        </Fields>
    </asp:DetailsView>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" DataKeyNames="id" AutoGenerateColumns="False">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="编号" ReadOnly="True" />
            <asp:BoundField DataField="name" HeaderText="类别名称" />
            <asp:BoundField DataField="orderid" HeaderText="排序" />
            <asp:CommandField ButtonType="Button" ShowEditButton="True" ShowDeleteButton="True" EditText="编辑" DeleteText="删除" UpdateText="保存" CancelText="取消" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, name, issys, orderid from hr_jl_cat order by issys desc, orderid asc"
        InsertCommand="insert into hr_jl_cat(name, orderid) values(@name, @orderid)"
        UpdateCommand="update hr_jl_cat set name=@name, orderid=@orderid where id=@id"
        DeleteCommand="delete from hr_jl_cat where id=@id">
        <InsertParameters>
            <asp:Parameter Name="name" Type="String" />
            <asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" />
        </InsertParameters>
        <UpdateParameters>
            <asp:Parameter Name="name" Type="String" />
            <asp:Parameter Name="orderid" Type="Int32" DefaultValue="0" />
            <asp:Parameter Name="id" Type="Int32" />
        </UpdateParameters>
        <DeleteParameters>
            <asp:Parameter Name="id" Type="Int32" />
        </DeleteParameters>
    </asp:SqlDataSource>
</asp:Content>
