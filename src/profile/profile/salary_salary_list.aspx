<%@ Page Language="C#" MasterPageFile="salary_salary.master" AutoEventWireup="true" Inherits="profile.profile.salary_salary_list" Title="薪资" %>
<%@ Register Src="~/Rpt.ascx" TagPrefix="uc" TagName="Rpt" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Rpt ID="Rpt1" runat="server" OnMonthChanged="monthchanged" />
    <asp:GridView ID="gv_list" runat="server" DataSourceID="sds" AutoGenerateColumns="false" EmptyDataText="本月没有工资记录">
        <Columns>
            <asp:BoundField DataField="displayname" HeaderText="姓名" />
            <asp:BoundField DataField="staffcode" HeaderText="员工号" />
            <asp:BoundField DataField="dept" HeaderText="部门" />
            <asp:BoundField DataField="basic" HeaderText="工资" />
            <asp:BoundField DataField="overtime" HeaderText="加班费" />
            <asp:BoundField DataField="bonus" HeaderText="奖金" />
            <asp:BoundField DataField="othersubsidy" HeaderText="其他补贴" />
            <asp:BoundField DataField="highsubsidy" HeaderText="高温津贴" />
            <asp:BoundField DataField="fullday" HeaderText="满勤奖" />
            <asp:BoundField DataField="retire" HeaderText="养老保险金" />
            <asp:BoundField DataField="medical" HeaderText="医疗保险金" />
            <asp:BoundField DataField="unemployeed" HeaderText="失业保险金" />
            <asp:BoundField DataField="housing" HeaderText="住房公积金" />
            <asp:BoundField DataField="nosalary" HeaderText="无薪假期" />
            <asp:BoundField DataField="tax" HeaderText="个人所得税" />
            <asp:BoundField DataField="adjust" HeaderText="其他调整" />
            <asp:BoundField DataField="total" HeaderText="实发薪金" />
            <asp:HyperLinkField Text="编辑" DataNavigateUrlFields="id" DataNavigateUrlFormatString="salary_salary_addedit.aspx?id={0}" />
        </Columns>
    </asp:GridView>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select * from hr_salary where year=@year and month=@month order by id" OnSelecting="sds_Selecting">
        <SelectParameters>
            <asp:Parameter Name="year" Type="Int32" />
            <asp:Parameter Name="month" Type="Int32" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
