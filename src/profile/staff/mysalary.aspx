<%@ Page Language="C#" MasterPageFile="staff.Master" AutoEventWireup="true" Inherits="profile.staff.mysalary" Title="我的薪资" %>
<%@ Register Src="~/Rpt.ascx" TagName="Rpt" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>我的薪资</h2>
    <uc1:Rpt ID="Rpt1" runat="server" OnMonthChanged="monthchanged" />
    <asp:GridView ID="gv_list" runat="server" DataSourceID="sds" AutoGenerateColumns="true" EmptyDataText="本月没有薪资记录" />
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelecting="sds_Selecting"
        SelectCommand="select * from hr_salary where staffcode=@staffcode and year=@year and month=@month">
        <SelectParameters>
            <asp:Parameter Name="staffcode" Type="String" />
            <asp:Parameter Name="year" Type="Int32" />
            <asp:Parameter Name="month" Type="Int32" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
