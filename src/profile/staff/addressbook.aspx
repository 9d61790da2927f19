<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.addressbook" Title="通讯录" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>通讯录</h2>
    <asp:GridView ID="gv_list" runat="server" DataSourceID="sds" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="displayname" HeaderText="姓名" />
            <asp:BoundField DataField="dept" HeaderText="部门" />
            <asp:BoundField DataField="title" HeaderText="职位" />
            <asp:BoundField DataField="tel" HeaderText="电话" />
            <asp:BoundField DataField="mobile" HeaderText="手机" />
            <asp:BoundField DataField="email" HeaderText="邮箱" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select displayname, dept, title, tel, mobile, email from hr_profiles order by dept, displayname" />
</asp:Content>
