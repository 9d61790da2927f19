<%@ Page Language="C#" MasterPageFile="ContractHtCenter.Master" AutoEventWireup="true" Inherits="profile.profile.contract_param" Title="合同类型" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>合同类型</h3>
    <p>名称：<asp:TextBox ID="txt_name" runat="server" />
        合同模板：<asp:TextBox ID="txt_filename" runat="server" />
        合同年限：<asp:TextBox ID="txt_year" runat="server" />
        试用期(月)：<asp:TextBox ID="txt_shiyongmonth" runat="server" />
        排序：<asp:TextBox ID="txt_orderid" runat="server" />
        <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" DataSourceID="sds" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="name" HeaderText="名称" />
            <asp:BoundField DataField="pname" HeaderText="合同模板" />
            <asp:BoundField DataField="pvalue" HeaderText="合同年限" />
            <asp:BoundField DataField="pid" HeaderText="试用期(月)" />
            <asp:BoundField DataField="orderid" HeaderText="排序" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select name, pname, pvalue, pid, orderid from hr_config where types=@types order by orderid asc, id asc">
        <SelectParameters><asp:Parameter Name="types" DefaultValue="contracttype" /></SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
